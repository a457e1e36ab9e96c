/*
 * Exports the page's ReportViewer report to PDF once the viewer reports a current page. Session
 * key Gerais.MensagemSeleciona serves as a flag, so the export runs only once until the viewer is
 * back below page 1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace WebPedidos
{
    public partial class CopiaPedido : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {

            HttpContext.Current.Session["Gerais.Pagina"] = "CopiaPedido";

            // A CurrentPage below 1 clears the flag, re-arming the export for the next rendered
            // report.
            if (this.ReportViewer1.CurrentPage >= 1)
            {
                if (HttpContext.Current.Session["Gerais.MensagemSeleciona"].ToString() == string.Empty)
                {
                    string sErro = ComandoSQL.ExportPDF(this.ReportViewer1, Server.MapPath(Request.ApplicationPath), Convert.ToInt32(HttpContext.Current.Session["Gerais.TipoRelat"]));
                    // A non-empty return is treated as error text and sent to Erro.aspx through
                    // Gerais.MensagemErro.
                    if (sErro != string.Empty)
                    {
                        HttpContext.Current.Session["Gerais.MensagemErro"] = sErro;
                        Response.Redirect("Erro.aspx");
                        return;
                    }
                    else
                    {
                        // Setting "OK" makes later loads skip the export.
                        HttpContext.Current.Session["Gerais.MensagemSeleciona"] = "OK";
                        return;
                    }
                }
            }
            else
            {
                HttpContext.Current.Session["Gerais.MensagemSeleciona"] = string.Empty;
            }

        }
       

     

      

    }
}
