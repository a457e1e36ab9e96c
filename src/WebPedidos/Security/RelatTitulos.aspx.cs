/*
 * Backs the Relat_Titulos report page; on every request its load handler just stores
 * "Relat_Titulos" in session key Gerais.Pagina, as the other pages do.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Reporting.WebForms;

namespace WebPedidos.Security
{
    public partial class Relat_Titulos : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Relat_Titulos";
        }
        
    }
}
