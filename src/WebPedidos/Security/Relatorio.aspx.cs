/*
 * Order report page whose code only records "Relat_Pedido" as the current page in session. The
 * viewer and its data source are declared as controls with no logic here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;

namespace WebPedidos
{
    public class Relatorio : System.Web.UI.Page
    {
        string StrSql = string.Empty;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
        protected System.Web.UI.WebControls.ObjectDataSource ODS_Pedido;

        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Relat_Pedido";
        }
    }
}
