namespace WebPedidos.Security
{
    public partial class Email
    {
        protected global::System.Web.UI.WebControls.TextBox TxtServidor;
        protected global::System.Web.UI.WebControls.TextBox TxtPorta;
        protected global::System.Web.UI.WebControls.TextBox TxtConta;
        protected global::System.Web.UI.WebControls.TextBox TxtSenha;
        protected global::System.Web.UI.WebControls.Button BtnSalvar;
        protected global::System.Web.UI.WebControls.Button BtnVoltar;
    }
}
