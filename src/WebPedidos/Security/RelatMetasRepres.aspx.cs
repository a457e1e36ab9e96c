/*
 * Backs a report page whose load handler only stores "Relat_MetasRepres" in session key
 * Gerais.Pagina on each request.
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
    public partial class RelatMetasRepres : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Relat_MetasRepres";
        }
    }
}
