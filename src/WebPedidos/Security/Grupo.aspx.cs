/*
 * Creates groups in Web_GrupoMensagem and adds active users to them. Page_Load stores the page
 * name in the session. On the first request only, it fills the group list and the user list from
 * the database. Saving a group reloads both lists so the new group shows. Both buttons return
 * early when a box or selection is empty. They write a confirmation to the label only when the
 * insert call returns a count above zero. A failure while loading the lists puts the error message
 * in the session and redirects to Erro.aspx.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

namespace WebPedidos.Security
{
    public class Grupo : System.Web.UI.Page
    {
        protected Label Label_Mensagem;
        protected TextBox TextBox_Codigo;
        protected TextBox TextBox_Descricao;
        protected DropDownList DropDownList_Grupo;
        protected DropDownList DropDownList_Usuario;

        /// <summary>
        /// One builder is shared by every query on the page, so each query first calls Clear;
        /// without it, a second query's text would follow the first's and give invalid SQL.
        /// </summary>
        private StringBuilder StrSql = new StringBuilder();
        private ComandoSQL comandosql = new ComandoSQL();

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["Gerais.Pagina"] = "Grupo";
            // Binding only on the first request leaves the user's selections in place on
            // postbacks; rebinding here would rebuild the items before the click handlers read
            // SelectedValue.
            if (!Page.IsPostBack) { CarregaCombos(); }
        }

        protected void CarregaCombos()
        {
            try
            {
                StrSql.Clear();
                StrSql.Append("Select * From Web_GrupoMensagem Order By Descricao");
                DropDownList_Grupo.DataSource = comandosql.RetornaDataSet(StrSql.ToString()).Tables[0].DefaultView;
                DropDownList_Grupo.DataBind();

                StrSql.Clear();
                StrSql.Append("Select Usuario, Nome From Usuarios Where Ativo = 'True' Order By Nome");
                DropDownList_Usuario.DataSource = comandosql.RetornaDataSet(StrSql.ToString()).Tables[0].DefaultView;
                DropDownList_Usuario.DataBind();
            }
            catch (Exception er)
            {
                Session["Gerais.MensagemErro"] = er.Message;
                Response.Redirect("Erro.aspx");
            }
        }

        protected void Btn_SalvarGrupo_Click(object sender, EventArgs e)
        {
            if (TextBox_Codigo.Text == string.Empty | TextBox_Descricao.Text == string.Empty) { return; }

            if (comandosql.RetornaInclusaoGrupo(TextBox_Codigo.Text, TextBox_Descricao.Text) > 0)
            {
                Label_Mensagem.Text = "Grupo " + TextBox_Descricao.Text + " incluído.";
                TextBox_Codigo.Text = string.Empty;
                TextBox_Descricao.Text = string.Empty;
                CarregaCombos();
            }
        }

        protected void Btn_IncluirUsuario_Click(object sender, EventArgs e)
        {
            if (DropDownList_Grupo.SelectedValue == string.Empty | DropDownList_Usuario.SelectedValue == string.Empty) { return; }

            if (comandosql.RetornaInclusaoGrupoUsu(DropDownList_Grupo.SelectedValue, DropDownList_Usuario.SelectedValue) > 0)
            {
                Label_Mensagem.Text = "Usuário " + DropDownList_Usuario.SelectedValue + " incluído no grupo " + DropDownList_Grupo.SelectedItem.Text + ".";
            }
        }

        protected void Btn_Voltar_Click(object sender, EventArgs e)
        {
            Response.Redirect("GeraMensagem.aspx");
        }
    }
}
