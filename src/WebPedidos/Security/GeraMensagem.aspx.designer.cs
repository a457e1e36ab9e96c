namespace WebPedidos.Security
{
    public partial class GeraMensagem
    {
        protected global::System.Web.UI.WebControls.LinkButton Lbtn_Grupo;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList_Grupo;
        protected global::System.Web.UI.WebControls.TextBox TextBox_usuario;
        protected global::System.Web.UI.WebControls.TextBox TextBox_Nome;
        protected global::System.Web.UI.WebControls.Button Btn_Pesquisar;
        protected global::System.Web.UI.WebControls.Button Btn_Voltar;
        protected global::System.Web.UI.WebControls.GridView GridView_UsuarioSel;
        protected global::System.Web.UI.WebControls.TextBox TextBox_Assunto;
        protected global::System.Web.UI.WebControls.TextBox TextBox_Mensagem;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Button Btn_Limpar;
        protected global::System.Web.UI.WebControls.Button Btn_Salvar;
    }
}
