namespace WebPedidos.Security
{
    public partial class Catalogo
    {
        protected global::System.Web.UI.WebControls.DropDownList DropDownList_Catalogo;

        protected global::System.Web.UI.WebControls.TextBox TxtReferencia;

        protected global::System.Web.UI.WebControls.Button Button_Pesquisa;

        protected global::System.Web.UI.WebControls.Button Button_Voltar;

        protected global::System.Web.UI.WebControls.Image Image_Modelo;

        protected global::System.Web.UI.WebControls.DataList DL;
    }
}
