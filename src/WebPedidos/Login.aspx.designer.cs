namespace WebPedidos
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.TextBox txtUsuario;

        protected global::System.Web.UI.WebControls.TextBox txtSenha;

        protected global::System.Web.UI.WebControls.Button btnAutenticar;
    }
}
