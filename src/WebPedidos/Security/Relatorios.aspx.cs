/*
 * Report filter page that, on first load, fills both date boxes with the session's
 * Gerais.DataAtual as yyyy-MM-dd and copies them to the session keys for the start and end dates.
 * A static page method returns the server's current time to client script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebPedidos.Security
{
    public partial class Relatorios : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["Gerais.Pagina"] = "Relatorios";

            if (!Page.IsPostBack)
            {
                // Both bounds start on the same day, so the default range covers that single day.
                TxtDataIni.Text = Convert.ToDateTime(Session["Gerais.DataAtual"]).ToString("yyyy-MM-dd");
                TxtDataFim.Text = Convert.ToDateTime(Session["Gerais.DataAtual"]).ToString("yyyy-MM-dd");
                Session["Gerais.DataInicioSelecionada"] = TxtDataIni.Text;
                Session["Gerais.DataFinalSelecionada"] = TxtDataFim.Text;

            }


        }
               [System.Web.Services.WebMethod]
        public static string VerificaHora()
        {
            return System.DateTime.Now.ToString();
        }

 
      

    }
}
