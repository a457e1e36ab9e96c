/*
 * Edits the single notice text kept in Web_Informativo and mirrored in session
 * "Gerais.Informativo". The form is filled from session, and saving writes both the table and the
 * session.
 */
using System;
using System.Web;
using System.Web.Security;
using WebPedidos;
using System.Text;

namespace WebPedidos.Security
{
    public class Informativo : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox TxtMensagem;
        protected System.Web.UI.WebControls.Button btnSalvar;
        protected System.Web.UI.WebControls.Button Btn_Voltar;

        public ComandoSQL executa = new ComandoSQL();
        public StringBuilder StrSql = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.IsPostBack != true)
            {
                // The text comes from session, not the database. Reading it only on the first
                // request keeps the user's edits across postbacks.
                TxtMensagem.Text = (HttpContext.Current.Session["Gerais.Informativo"].ToString());
            }
        }

        protected void btnCancelar_Click(object sender, EventArgs e)
        {
            Response.Redirect("Principal.aspx");
        }

        protected void btnSalvar_Click(object sender, EventArgs e)
        {
            StrSql.Clear();
            // The update has no Where clause, so it sets Mensagem on every row of Web_Informativo.
            StrSql.Append("Update Web_Informativo Set Mensagem  = '" + TxtMensagem.Text.Replace("'", "''") + "'");
            int nRet = executa.ExecutaComandoSQL(StrSql.ToString());
            // The session copy is updated and the page redirects only when at least one row
            // changed. Otherwise the page stays open with no message.
            if (nRet > 0)
            {
                HttpContext.Current.Session["Gerais.Informativo"] = TxtMensagem.Text;
                Response.Redirect("Principal.aspx");
            }
        }
    }
}
