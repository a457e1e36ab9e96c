/*
 * Authenticates a user against the Usuarios table and, on success, loads the user's profile,
 * representative, team, regional and e-mail settings into session keys that other pages read.
 * Page_Load resets the login message and, on the first visit, marks access as denied. The button
 * handler runs one parameterized query, copies the matching row into the session, issues a
 * forms-authentication ticket and redirects to Principal.aspx. On no match it keeps access false
 * and shows a browser alert.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web.Security;

namespace WebPedidos
{
    public partial class Login : System.Web.UI.Page
    {

        /// <summary>
        /// Reused query buffer; it is cleared before each build, so text from an earlier click
        /// never leaks into a new query.
        /// </summary>
        StringBuilder StrSql = new StringBuilder();

        /// <summary>
        /// Runs on every request, postbacks included, so the page name and the "LogOff" message are
        /// reset even when the login button is clicked.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Login";
            HttpContext.Current.Session["Gerais.MensagemLogin"] = "LogOff";

            // Access is forced to false only on the first GET; on a postback the click handler
            // decides the flag instead.
            if (!Page.IsPostBack)
            {
                HttpContext.Current.Session["LoginAcesso.Acesso"] = false;
            }
        }

        /// <summary>
        /// Builds and runs the login query, copies the result into the session, then either
        /// redirects or alerts. Database errors are recorded in the session and rethrown, so the
        /// caller sees the exception instead of a failed login.
        /// </summary>
        protected void btnAutenticar_Click(object sender, EventArgs e)
        {
            String Usuario = txtUsuario.Text;
            String Senha = txtSenha.Text;
            bool ret = false;

            // Stored as text, for example "05/03/2024" for 5 March 2024.
            HttpContext.Current.Session["Gerais.DataAtual"] = String.Format("{0:dd/MM/yyyy}", System.DateTime.Now);

            StrSql.Clear();
            StrSql.Append("Select U.Usuario,U.Senha,U.Nome,P.Codigo as CodPerfil,P.Descricao as DescPerfil, R.Codigo as CodRepres, R.Razao,E.Descricao as DescEquipe,E.Responsavel as RespEquipe, ");
            StrSql.Append(" E.Codigo as CodEquipe,RE.Codigo as CodRegional,RE.Descricao as DescRegional,RE.Responsavel as RespRegional, P.Tipo, U.Email,");
            StrSql.Append(" EM.ServSaida, EM.PortaSmtp, EM.ContaSmtp, EM.SenhaSmtp, EM.PastaAnexos ");
            StrSql.Append(" From Usuarios as U ");
            StrSql.Append(" Inner Join Perfil as P on P.Codigo = U.Perfil ");
            StrSql.Append(" Inner Join Web_Representante as R on R.Codigo = U.CodRepr and R.Ativo = 1 ");
            // Joins on a constant condition, so every user row is paired with each Web_Email row.
            // If Web_Email is empty no row comes back and every login fails; with several rows the
            // loop below keeps the last.
            StrSql.Append(" Inner Join Web_Email as EM on 1 = 1 ");
            StrSql.Append(" Left Join Web_Equipe as E on E.Codigo = R.Equipe ");
            StrSql.Append(" Left Join Web_Regional as RE on RE.Codigo = E.Regional ");
            // Concatenating true yields the literal 'True', so only users whose Ativo column
            // compares equal to 'True' can log in.
            StrSql.Append(" Where U.Ativo = '" + true + "' And U.Usuario = @Usuario And U.Senha = @Senha");

            Conexao Cn = new Conexao();
            SqlConnection CnSql = Cn.getConexao();

            try
            {
                SqlDataAdapter Dt = new SqlDataAdapter(StrSql.ToString(), CnSql);
                // A null text value is sent as an empty string, so it is compared like an empty
                // field instead of as SQL NULL.
                Dt.SelectCommand.Parameters.AddWithValue("@Usuario", Usuario ?? string.Empty);
                Dt.SelectCommand.Parameters.AddWithValue("@Senha", Senha ?? string.Empty);
                DataSet Ds = new DataSet();
               

                Dt.Fill(Ds);

                if (Ds.Tables[0].Rows.Count > 0)
                {
                    // Every returned row overwrites the same session keys, so with several rows
                    // the values from the last one win.
                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {                        
                        HttpContext.Current.Session["LoginAcesso.Usuario"] = Convert.ToString(row["Usuario"]);
                        HttpContext.Current.Session["LoginAcesso.Senha"] = Convert.ToString(row["Senha"]);
                        HttpContext.Current.Session["LoginAcesso.NomeUsuario"] = Convert.ToString(row["Nome"]);
                        HttpContext.Current.Session["LoginAcesso.CodPerfil"] = Convert.ToString(row["CodPerfil"]);
                        HttpContext.Current.Session["LoginAcesso.DescPerfil"] = Convert.ToString(row["DescPerfil"]);

                        HttpContext.Current.Session["LoginAcesso.RepresCodigo"] = Convert.ToString(row["CodRepres"]);
                        HttpContext.Current.Session["LoginAcesso.RepresRazao"] = Convert.ToString(row["Razao"]);
                        HttpContext.Current.Session["LoginAcesso.CodEquipe"] = Convert.ToString(row["CodEquipe"]);
                        HttpContext.Current.Session["LoginAcesso.DescEquipe"] = Convert.ToString(row["DescEquipe"]);
                        HttpContext.Current.Session["LoginAcesso.RespEquipe"] = Convert.ToString(row["RespEquipe"]);
                        HttpContext.Current.Session["LoginAcesso.CodRegional"] = Convert.ToString(row["CodRegional"]);
                        HttpContext.Current.Session["LoginAcesso.DescRegional"] = Convert.ToString(row["DescRegional"]);
                        HttpContext.Current.Session["LoginAcesso.RespRegional"] = Convert.ToString(row["RespRegional"]);
                        HttpContext.Current.Session["LoginAcesso.TipoPerfil"] = Convert.ToString(row["Tipo"]);                     

                        // SMTP settings come from the Web_Email row, not from the user, and are
                        // kept as strings; the port is not parsed here.
                        HttpContext.Current.Session["ConfigEmail.ServidorSmtp"] = Convert.ToString(row["ServSaida"]);
                        HttpContext.Current.Session["ConfigEmail.PortaServidorSmtp"] = Convert.ToString(row["PortaSmtp"]);
                        HttpContext.Current.Session["ConfigEmail.SendUserName"] = Convert.ToString(row["ContaSmtp"]);
                        HttpContext.Current.Session["ConfigEmail.SendPasswd"] = Convert.ToString(row["SenhaSmtp"]);

                        HttpContext.Current.Session["Gerais.Email_Representante"] = Convert.ToString(row["Email"]);
                        HttpContext.Current.Session["Gerais.PastaAnexos"] = Convert.ToString(row["PastaAnexos"]);


                        ret = true;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                // The message is kept for an error page to show, and throw rethrows the exception
                // unchanged.
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                throw;
            }
            finally
            {
                // Runs on success, no match and exception alike, so the connection is closed
                // before any redirect happens.
                CnSql.Close();
            }

            if (ret)
            {
                // Keeps the first 11 characters of the name for the greeting. CountNome starts at
                // 0 and the test is <= 10, so indices 0 to 10 pass. For example, "Maria Aparecida"
                // (15 characters) becomes "Maria Apare".
                int CountNome = 0;
                string NomeUsuario = string.Empty;
                string StrNome = HttpContext.Current.Session["LoginAcesso.NomeUsuario"].ToString();

                foreach (char Letra in StrNome)
                {
                    if (CountNome <= 10)
                    {
                        NomeUsuario = NomeUsuario + Letra;
                    }
                    
                    CountNome = CountNome + 1;
                }


                // The ticket carries the full name, not the truncated one, and is not persistent,
                // so it lasts only for the browser session.
                FormsAuthentication.RedirectFromLoginPage(HttpContext.Current.Session["LoginAcesso.NomeUsuario"].ToString(), false);

                // These keys must be set before the next redirect, because Response.Redirect with
                // its default argument ends the request and no later line would run.
                HttpContext.Current.Session["Gerais.MensagemLogin"] = "Bem Vindo (" + NomeUsuario + ") LogOff";
                HttpContext.Current.Session["LoginAcesso.Acesso"] = true;

                Response.Redirect("~/Security/Principal.aspx");
            }
            else
            {
                HttpContext.Current.Session["LoginAcesso.Acesso"] = false;
                // Registered through ScriptManager so the alert also appears when the click came
                // from a partial-page postback.
                ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "msgbox", "alert('Usuário ou Senha Inválido!')", true);
            }
        }
       
    }
}
