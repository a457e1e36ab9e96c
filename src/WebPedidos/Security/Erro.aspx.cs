/*
 * Error page: each load records its name in the session and shows Session["Gerais.MensagemErro"]
 * in Mensagem, or a blank box when it is unset.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebPedidos
{
    public partial class Erro : System.Web.UI.Page
    {
        #region EVENTOS

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["Gerais.Pagina"] = "Erro";
           
            this.Mensagem.Text = Convert.ToString(HttpContext.Current.Session["Gerais.MensagemErro"]);
        }

        #endregion
    }
}
