/*
 * Admin menu page whose four server-click handlers each redirect to another page. Three of them
 * (user e-mail, notice and e-mail pages) first require the session value "LoginAcesso.TipoPerfil"
 * to equal "A". If it doesn't, the user stays here and sees a browser alert. The password handler
 * redirects with no profile check.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace WebPedidos
{
    public class Administrador : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlAnchor tab1;
        protected System.Web.UI.HtmlControls.HtmlAnchor tab2;
        protected System.Web.UI.HtmlControls.HtmlAnchor tab3;
        protected System.Web.UI.HtmlControls.HtmlAnchor tab4;
     
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Chamada1_ServerClick(object sender, System.EventArgs e)
        {
            // The comparison is exact and case-sensitive, so only the single letter "A" passes.
            // The session entry must be present, since ToString is called on it directly.
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                Response.Redirect("UsuarioEmail.aspx");
            }
            else
            {
                string script = "alert('Você não é Administrador!')";
                // The final true makes ASP.NET wrap the text in script tags. The "msgbox" key lets
                // only one block with that key be registered per page type in a response.
                ScriptManager.RegisterClientScriptBlock(this, typeof(System.Web.UI.Page), "msgbox", script, true);
            }
        }

        protected void Chamada2_ServerClick(object sender, System.EventArgs e)
        {
            Response.Redirect("SenhaUsuario.aspx");
        }

        protected void Chamada3_ServerClick(object sender, System.EventArgs e)
        {
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                Response.Redirect("Informativo.aspx");
            }
            else
            {
                string script = "alert('Você não é Administrador!')";
                ScriptManager.RegisterClientScriptBlock(this, typeof(System.Web.UI.Page), "msgbox", script, true);
            }
        }

        protected void Chamada4_ServerClick(object sender, System.EventArgs e)
        {
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                Response.Redirect("Email.aspx");
            }
            else
            {
                string script = "alert('Você não é Administrador!')";
                ScriptManager.RegisterClientScriptBlock(this, typeof(System.Web.UI.Page), "msgbox", script, true);
            }
        }
    }
}
