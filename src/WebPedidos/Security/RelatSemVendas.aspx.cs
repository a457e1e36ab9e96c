/*
 * Hosts a report viewer page; its code only records "Relat_SemVendas" in Session["Gerais.Pagina"]
 * on every request, postbacks included.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;

namespace WebPedidos.Security
{
    public partial class RelatSemVendas : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Relat_SemVendas"; // Identificação da Página Atual
        }
    }
}
