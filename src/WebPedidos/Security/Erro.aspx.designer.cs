namespace WebPedidos
{
    public partial class Erro
    {
        protected global::System.Web.UI.WebControls.Button Btn_Voltar;

        protected global::System.Web.UI.WebControls.Label Texto;

        protected global::System.Web.UI.WebControls.TextBox Mensagem;
    }
}
