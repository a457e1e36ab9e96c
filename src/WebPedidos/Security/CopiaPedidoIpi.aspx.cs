/*
 * Report page that exports the order report in ReportViewer1 to PDF once. The session value
 * "Gerais.MensagemSeleciona" serves as a done flag. It is reset to empty while the viewer's
 * CurrentPage is below 1. Once a page exists, the first pass exports and sets the flag to "OK", so
 * later postbacks skip the export.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;

namespace WebPedidos.Security
{
    public class CopiaPedidoIpi : System.Web.UI.Page
    {
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
        protected System.Web.UI.WebControls.ObjectDataSource ODS_Pedido;
        protected System.Web.UI.WebControls.ObjectDataSource ODS_Itens;

        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "CopiaPedidoIpi";

            if (this.ReportViewer1.CurrentPage >= 1)  //Passa somente uma Vez
            {
                if (HttpContext.Current.Session["Gerais.MensagemSeleciona"].ToString() == string.Empty)
                {
                    // Receives the viewer, the physical application root path and the report type
                    // from session; a non-empty return is an error text.
                    string sErro = WebPedidos.ComandoSQL.ExportPDF(ReportViewer1, Server.MapPath(Request.ApplicationPath), Convert.ToInt32(HttpContext.Current.Session["Gerais.TipoRelat"]));
                    if (sErro != string.Empty)
                    {
                        // The error text goes to Erro.aspx through the session message key; the
                        // flag stays empty.
                        HttpContext.Current.Session["Gerais.MensagemErro"] = sErro;
                        Response.Redirect("Erro.aspx");
                        return;
                    }
                    HttpContext.Current.Session["Gerais.MensagemSeleciona"] = "OK";
                }
            }
            else
            {
                HttpContext.Current.Session["Gerais.MensagemSeleciona"] = string.Empty;
            }
        }
    }
}
