/*
 * On each new session, reads Mensagem from Web_Informativo and stores the text of the first row
 * under the session key Gerais.Informativo.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;

namespace WebPedidos {
    public class Global : System.Web.HttpApplication {
        private void Application_Start(object sender, EventArgs e) {
        }

        private void Application_End(object sender, EventArgs e) {
        }

        private void Application_Error(object sender, EventArgs e) {
        }

        private void Session_Start(object sender, EventArgs e) {
            StringBuilder StrSql = new StringBuilder();
            StrSql.Append("Select Mensagem From Web_Informativo");

            // The empty string goes in first, so the key still holds a string when the query
            // returns null or no rows.
            HttpContext.Current.Session["Gerais.Informativo"] = string.Empty;
            DataSet ds = new ComandoSQL().RetornaDataSet(StrSql.ToString());
            // Only the first row of the first table is used, and any further rows are ignored.
            if (ds != null && ds.Tables[0].Rows.Count > 0) {
                HttpContext.Current.Session["Gerais.Informativo"] = Convert.ToString(ds.Tables[0].Rows[0]["Mensagem"]);
            }
        }

        private void Session_End(object sender, EventArgs e) {
        }
    }
}
