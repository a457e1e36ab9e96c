/*
 * Edits the SMTP settings kept in Web_Email. On a first, non-postback load, the settings are read
 * into four ConfigEmail session keys and shown in the text boxes. On save, the box values are
 * written back into those keys, and the UPDATE takes its parameters from them, so the session and
 * the table end up with the same values. Any exception stores its message in Gerais.MensagemErro
 * and redirects to Erro.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace WebPedidos.Security
{
    public partial class Email : System.Web.UI.Page
    {
        public ComandoSQL comandosql = new ComandoSQL();
        /// <summary>
        /// Used by both the load path and the save path, and cleared before each statement is built
        /// so that no earlier text ends up in the next command.
        /// </summary>
        public StringBuilder StrSql = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Recorded under Gerais.Pagina on every request, postbacks included.
            HttpContext.Current.Session["Gerais.Pagina"] = "Email";
            // Loading only on the first request means a postback does not overwrite what the user
            // typed before BtnSalvar_Click reads the boxes.
            if (!Page.IsPostBack)
            {
                CarregaEmailConfig();
            }
        }
//procura as informações na tabela
        protected void CarregaEmailConfig()
        {
            try
            {
                StrSql.Clear();
                StrSql.Append("Select * From Web_Email");
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            DataSet ds = new DataSet();
            try
            {
                ds = comandosql.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            try
            {
                // With no rows, the session keys are not touched and the text boxes keep their
                // rendered values.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Each row overwrites the same four keys, so if there are several rows, the
                    // last row's values are the ones shown.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        HttpContext.Current.Session["ConfigEmail.ServidorSmtp"] = Convert.ToString(dr["ServSaida"]);
                        HttpContext.Current.Session["ConfigEmail.PortaServidorSmtp"] = Convert.ToString(dr["PortaSmtp"]);
                        HttpContext.Current.Session["ConfigEmail.SendUserName"] = Convert.ToString(dr["ContaSmtp"]);
                        HttpContext.Current.Session["ConfigEmail.SendPasswd"] = Convert.ToString(dr["SenhaSmtp"]);
                    }
                    TxtServidor.Text = HttpContext.Current.Session["ConfigEmail.ServidorSmtp"].ToString();
                    TxtPorta.Text = HttpContext.Current.Session["ConfigEmail.PortaServidorSmtp"].ToString();
                    TxtConta.Text = HttpContext.Current.Session["ConfigEmail.SendUserName"].ToString();
                    TxtSenha.Text = HttpContext.Current.Session["ConfigEmail.SendPasswd"].ToString();
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        protected void BtnSalvar_Click(object sender, EventArgs e)
        {
            // The session keys are updated first because the command parameters below are read
            // from them, not from the text boxes.
            HttpContext.Current.Session["ConfigEmail.ServidorSmtp"] = TxtServidor.Text;
            HttpContext.Current.Session["ConfigEmail.PortaServidorSmtp"] = TxtPorta.Text;
            HttpContext.Current.Session["ConfigEmail.SendUserName"] = TxtConta.Text;
            HttpContext.Current.Session["ConfigEmail.SendPasswd"] = TxtSenha.Text;
            
            StrSql.Clear();
            // There is no WHERE clause, so the four columns are set on every row of Web_Email,
            // with the values passed as parameters.
            StrSql.Append("Update Web_Email set " +
                          "ServSaida = @ServSaida," +
                          "PortaSmtp = @PortaSmtp," +
                          "ContaSmtp = @ContaSmtp," +
                          "SenhaSmtp = @SenhaSmtp");
            try
            {
                SqlConnection conexao = new Conexao().getConexao();
                // The connection is opened only if it comes back closed, and the finally block
                // closes it only in that case, so a connection that was already open stays open.
                bool abriuConexao = conexao.State == ConnectionState.Closed;
                if (abriuConexao)
                {
                    conexao.Open();
                }
                try
                {
                    using (SqlCommand comando = new SqlCommand(StrSql.ToString(), conexao))
                    {
                        comando.Parameters.AddWithValue("@ServSaida", HttpContext.Current.Session["ConfigEmail.ServidorSmtp"].ToString());
                        comando.Parameters.AddWithValue("@PortaSmtp", HttpContext.Current.Session["ConfigEmail.PortaServidorSmtp"].ToString());
                        comando.Parameters.AddWithValue("@ContaSmtp", HttpContext.Current.Session["ConfigEmail.SendUserName"].ToString());
                        comando.Parameters.AddWithValue("@SenhaSmtp", HttpContext.Current.Session["ConfigEmail.SendPasswd"].ToString());
                        comando.ExecuteNonQuery();
                    }
                }
                finally
                {
                    if (abriuConexao)
                    {
                        conexao.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures both when opening the connection and when running the update.
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }
        
        }

        protected void BtnVoltar_Click(object sender, EventArgs e)
        {
        }
    }
}
