namespace WebPedidos.Security
{
    public partial class Relatorios
    {
        protected global::System.Web.UI.WebControls.TextBox TxtDataIni;
        protected global::System.Web.UI.WebControls.TextBox TxtDataFim;
        protected global::System.Web.UI.WebControls.Button Btn_Voltar;
    }
}
