/*
 * Message inbox page over the Web_Mensagem table for the logged-in user. It lists either received
 * messages (session "Gerais.TipoLeitura" 0) or sent ones (1), filtered by an unread checkbox and a
 * period dropdown. Selecting a row marks it read and shows its fields. The attachment button then
 * streams the stored bytes as a download. Every query reuses the shared StrSql builder and Retorno
 * field, so each method clears StrSql before appending. The selected subject passes between
 * requests through session "Gerais.MensagemSeleciona".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;
using System.Text;

namespace WebPedidos
{
    public class CondPagamento : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlAnchor tab1;
        protected System.Web.UI.HtmlControls.HtmlAnchor tab2;
        protected System.Web.UI.WebControls.Label Label_Mensagem;
        protected System.Web.UI.WebControls.Button Btn_Nova;
        protected System.Web.UI.WebControls.CheckBox CheckBox_NaoLidas;
        protected System.Web.UI.WebControls.Label Label_Periodo;
        protected System.Web.UI.WebControls.DropDownList DDL_Periodo;
        protected System.Web.UI.WebControls.Button Btn_Voltar;
        protected System.Web.UI.WebControls.GridView GridView_Mensagens;

        protected System.Web.UI.WebControls.TextBox TextBox_De;
        protected System.Web.UI.WebControls.TextBox TextBox_Para;
        protected System.Web.UI.WebControls.TextBox TextBox_DT;
        protected System.Web.UI.WebControls.TextBox TextBox_Assunto;
        protected System.Web.UI.WebControls.TextBox TextBox_Mensagem;

        protected System.Web.UI.WebControls.ImageButton ImbBtn_Anexo;

        /// <summary>
        /// Query helper used for every read and update on this page.
        /// </summary>
        ComandoSQL comandosql = new ComandoSQL();
        /// <summary>
        /// Shared by all query methods; each one calls Clear first so text from an earlier query
        /// doesn't leak into the next.
        /// </summary>
        StringBuilder StrSql = new StringBuilder();

        /// <summary>
        /// Holds the result of the most recent query; each load overwrites it.
        /// </summary>
        public DataSet Retorno;

        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Mensagens";

            // On the first request the received view is the default. Later postbacks keep whatever
            // mode the tabs stored in session.
            if (this.IsPostBack != true)
            {
               HttpContext.Current.Session["Gerais.TipoLeitura"] = 0;
               CarregaMensagens();
            }
        }

        protected void Chamada1_ServerClick(object sender, System.EventArgs e)
        {
            Label_Mensagem.Text = "Mensagens Recebidas";
            HttpContext.Current.Session["Gerais.TipoLeitura"] = 0;
            
            CarregaMensagens();
        }

        protected void Chamada2_ServerClick(object sender, System.EventArgs e)
        {
             Label_Mensagem.Text = "Mensagens Enviadas";
             // Mode 1 switches the Where clause in CarregaMensagens from recipient to sender.
             HttpContext.Current.Session["Gerais.TipoLeitura"] = 1;
             CarregaMensagens();
        }
        
        protected void CarregaMensagens()
        {
            // Dates are counted from the session's current date, not the server clock. If that
            // date is day D, "Semana" keeps messages from D-7 on and "Mês" from D-30 on.
            DateTime hoje = Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataAtual"]);
            DateTime date1Sem = hoje.AddDays(-7); 

            DateTime date1Mes = hoje.AddDays(-30); 

            // Clears the detail boxes so a message shown earlier doesn't stay on screen beside a
            // reloaded list.
            LimpaTela();

            StrSql.Clear();
            StrSql.Append("Select Usuario, Data, UsuarioDestino, Assunto, Mensagem, (Case When Lido = 'True' Then 'SIM' Else 'NAO' End) as Lido, Anexo, NomeAnexo From Web_Mensagem");
           
            if (Convert.ToInt32(HttpContext.Current.Session["Gerais.TipoLeitura"]) == 0)
            {
                // Single quotes in the user name are doubled, as SQL string literals require.
                StrSql.Append(" Where UsuarioDestino = '" + HttpContext.Current.Session["LoginAcesso.Usuario"].ToString().Replace("'", "''") + "'");
            }
            else
            {
                StrSql.Append(" Where Usuario = '" + HttpContext.Current.Session["LoginAcesso.Usuario"].ToString().Replace("'", "''") + "'");
            }

            if (CheckBox_NaoLidas.Checked)
            {
                // Added only while the checkbox is ticked; otherwise read and unread messages both
                // appear.
                StrSql.Append(" And Lido = 'False'");
            }

            if (!string.IsNullOrEmpty(DDL_Periodo.SelectedValue))
            {
                if (DDL_Periodo.SelectedValue == "Hoje")
                {
                    // Style 111 turns Data into yyyy/mm/dd text, matching the C# format, so
                    // comparing the strings orders them by date. "Hoje" needs an exact day match;
                    // the other periods use >= on the lower bound only. "Todas", or any other
                    // value, adds no date filter.
                    StrSql.Append(" And CONVERT(nvarchar(10), Data, 111) = '" + string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataAtual"])) + "'");
                }
                else if (DDL_Periodo.SelectedValue == "Semana")
                {
                    StrSql.Append(" And CONVERT(nvarchar(10), Data, 111) >= '" + string.Format("{0:yyyy/MM/dd}", date1Sem) + "'");
                }
                else if (DDL_Periodo.SelectedValue == "Mês")
                {
                   StrSql.Append(" And CONVERT(nvarchar(10), Data, 111) >= '" + string.Format("{0:yyyy/MM/dd}", date1Mes) + "'");
                }
                else if (DDL_Periodo.SelectedValue == "Todas")
                {
                }
            }

            // Newest messages come first.
            StrSql.Append(" Order By Data Desc");
            Retorno = comandosql.RetornaDataSet(StrSql.ToString());

            // When the helper returns null, the grid is left bound as it was.
            if (Retorno != null)
            {
                GridView_Mensagens.DataSource = Retorno.Tables[0].DefaultView;
                GridView_Mensagens.DataBind();
            }
        }

        protected void GridView_Mensagens_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The subject comes from the third cell of the selected row and is the only key used
            // to find the message.
            string Assunto = GridView_Mensagens.SelectedRow.Cells[2].Text;

            //Setar que chamou está mensagem este real.
            StrSql.Clear();
            // The update matches on recipient and subject, so every message to this user with the
            // same subject is marked read, not just the clicked row.
            StrSql.Append("Update Web_Mensagem set Lido = 'True'");
            StrSql.Append(" Where UsuarioDestino = '" + HttpContext.Current.Session["LoginAcesso.Usuario"].ToString().Replace("'", "''") + "'");
            StrSql.Append("   And Assunto = '" + Assunto.Replace("'", "''") + "'");
            comandosql.ExecutaComandoSQL(StrSql.ToString());

            // VisualizaMensagem and LerAnexo read this session value to find the same message
            // again.
            HttpContext.Current.Session["Gerais.MensagemSeleciona"] = Assunto;

            VisualizaMensagem();
        }

        /// <summary>
        /// Loads the selected message by recipient and subject and fills the detail boxes. If
        /// several rows match, the loop runs for each and the last row's values stay on screen.
        /// Text fields pass through TiraCaractereWeb, so punctuation is removed from what is shown.
        /// </summary>
        protected void VisualizaMensagem()
        {
            StrSql.Clear();
            StrSql.Append("Select * From Web_Mensagem Where UsuarioDestino = '" + HttpContext.Current.Session["LoginAcesso.Usuario"].ToString().Replace("'", "''") + "' And Assunto = '" + HttpContext.Current.Session["Gerais.MensagemSeleciona"].ToString().Replace("'", "''") + "'");
            Retorno = comandosql.RetornaDataSet(StrSql.ToString());

            if (Retorno != null)
            {
                foreach (DataRow row in Retorno.Tables[0].Rows)
                {
                    TextBox_De.Text = TiraCaractereWeb(Convert.ToString(row["Usuario"]));
                    TextBox_Para.Text = TiraCaractereWeb(Convert.ToString(row["UsuarioDestino"]));
                    TextBox_Assunto.Text = TiraCaractereWeb(Convert.ToString(row["Assunto"]));
                    TextBox_Mensagem.Text = TiraCaractereWeb(Convert.ToString(row["Mensagem"]));
                    // "D" is the long date pattern of the current culture; the time of day is not
                    // shown.
                    TextBox_DT.Text = string.Format("{0:D}", Convert.ToDateTime(row["Data"]));
                  

                    // The attachment button shows only when NomeAnexo holds text. A null or empty
                    // name hides it.
                    if (row["NomeAnexo"] == DBNull.Value | row["NomeAnexo"].ToString() == "")
                    {
                        ImbBtn_Anexo.Visible = false;
                    }
                    else
                    {
                        ImbBtn_Anexo.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same recipient-and-subject lookup as VisualizaMensagem and sends each row's
        /// attachment. GeraArquivoAnexo ends the response, so only the first row's file reaches the
        /// browser.
        /// </summary>
        protected void LerAnexo()
        {
            StrSql.Clear();
            StrSql.Append("Select * From Web_Mensagem Where UsuarioDestino = '" + HttpContext.Current.Session["LoginAcesso.Usuario"].ToString().Replace("'", "''") + "' And Assunto = '" + HttpContext.Current.Session["Gerais.MensagemSeleciona"].ToString().Replace("'", "''") + "'");
            Retorno = comandosql.RetornaDataSet(StrSql.ToString());

            if (Retorno != null)
            {
                foreach (DataRow row in Retorno.Tables[0].Rows)
                {
                    byte[] pdf = (byte[])row["Anexo"];  
                    string contentType = row["Mime"].ToString(); 
                    string fileName = row["NomeAnexo"].ToString();

                    GeraArquivoAnexo(pdf, contentType, fileName);
                }
            }
        }


        /// <summary>
        /// Writes bytes to the response as a file download. The contentType argument arrives as a
        /// file extension and is mapped to a MIME type. Matching is exact, so ".PDF" or an unlisted
        /// extension falls to application/octet-stream.
        /// </summary>
        public int GeraArquivoAnexo(byte[] bytes, string contentType, string name)
        {
          
            int vRetorno = 0;
            
            try
            {
                switch (contentType)
                {
                 case ".pdf":
                        contentType = "application/pdf";
                        break;
                 case ".swf":
                        contentType = "application/x-shockwave-flash";
                        break;
                 case ".gif":
                        contentType = "image/gif";
                        break;
                 case ".jpeg":
                        // ".jpeg" and ".jpg" both map to image/jpg.
                        contentType = "image/jpg";
                        break;
                 case ".jpg":
                        contentType = "image/jpg";
                        break;
                 case ".png":
                        contentType = "image/png";
                        break;
                 case ".mp4":
                        contentType = "video/mp4";
                        break;
                 case ".mpeg":
                        contentType = "video/mpeg";
                        break;
                 case ".mov":
                        contentType = "video/quicktime";
                        break;
                 case ".wmv":
                        contentType = "video/x-ms-wmv";
                        break;
                 case ".avi":
                        contentType = "video/x-ms-wmv";
                        break;
                 case ".doc":
                        contentType = "application/msword";
                        break;
                 case ".docx":
                        contentType = "application/vnd.ms-word.document.12";
                        break;
                 case ".txt":
                        contentType = "text/plain";
                        break;
                 case ".xls":
                        contentType = "application/vnd.ms-excel";
                        break;
                case ".xlsx":
                        contentType = "application/vnd.ms-excel.12";
                        break;
                default:
                        contentType = "application/octet-stream";
                        break;
                }

                // Clear drops any page markup already buffered, so the download carries only the
                // file bytes.
                this.Context.Response.Clear();

                Context.Response.Buffer = true;
     
                this.Context.Response.AppendHeader("Content-Disposition", "attachment; filename=" + name);
              
                Context.Response.ContentType = contentType;

                this.Context.Response.BinaryWrite(bytes);

                // Response.End stops the request by raising ThreadAbortException, which the catch
                // below covers. The line setting 1 after it is not reached on that path.
                this.Context.Response.End();

                vRetorno = 1;
                
            } 
            catch (System.Threading.ThreadAbortException)
            {

            }
            return vRetorno;
        }

         /// <summary>
         /// Encodes with ASCII; any character outside that range is written as '?'.
         /// </summary>
         public static byte[] StrToByteArray(string str)
         {
             System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
             
             return encoding.GetBytes(str);
         }

         /// <summary>
         /// Keeps only letters, digits and whitespace; everything else is dropped. Accented letters
         /// count as letters, so "Olá, João!" becomes "Olá João". The result is built by
         /// concatenating strings one character at a time.
         /// </summary>
         private string TiraCaractereWeb(string Campo)
         {
             string NewCampo = string.Empty;
             foreach (char letra in Campo)
             {
                 if (Char.IsLetter(letra) | Char.IsNumber(letra) | Char.IsWhiteSpace(letra))
                 {
                     NewCampo = NewCampo + letra;
                 }
             }

             return NewCampo;
         }

         protected void GridView_Mensagens_PageIndexChanging(object sender, GridViewPageEventArgs e)
         {
             try
             {
                 // The grid is rebound from a fresh query, so the new page index must be set
                 // before CarregaMensagens runs.
                 GridView_Mensagens.PageIndex = e.NewPageIndex;
                 CarregaMensagens();
             }
             catch (Exception er)
             {
                 // Any error is passed to Erro.aspx through the session message key.
                 System.Web.HttpContext.Current.Session["Gerais.MensagemErro"] = er.Message;
                 Response.Redirect("Erro.aspx");
             }
         }
         
         protected void Lbtn_Click(object sender, System.EventArgs e)
         {
             Response.Redirect("GeraMensagem.aspx");
         }

      
         protected void Lbtn_Ant_Click(object sender, System.EventArgs e)
         {
             // Clears the selected subject before leaving, so the next page starts with no message
             // chosen.
             HttpContext.Current.Session["Gerais.MensagemSeleciona"] = string.Empty;
             Response.Redirect("VisualizaMensagem.aspx");
         }
  
         /// <summary>
         /// Picks the attachment icon. Only the empty string gives the no-attachment icon; any
         /// other value, null included, gives the attachment icon.
         /// </summary>
         protected string RetornaImagemProduto(string Anexo)
        {
            string MyImage = string.Empty;
            MyImage = "~\\Img\\SemAnexo.ico";

            if (Anexo != "")
            {
                MyImage = "~\\Img\\Anexo.ico";
            }
            return MyImage;
        }

        protected void LimpaTela()
         {
             TextBox_De.Text = string.Empty;
             TextBox_Para.Text = string.Empty;
             TextBox_Assunto.Text = string.Empty;
             TextBox_Mensagem.Text = string.Empty;
             TextBox_DT.Text = string.Empty;
         }

        /// <summary>
        /// Only profile "A" can go to the new-message page; for others the click does nothing.
        /// </summary>
        protected void Btn_Nova_Click(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                Response.Redirect("GeraMensagem.aspx");
            }
        }

        protected void ImbBtn_Anexo_Click(object sender, ImageClickEventArgs e)
        {
            LerAnexo();
        }

        protected void CheckBox_NaoLidas_CheckedChanged(object sender, EventArgs e)
        {
            CarregaMensagens();
        }

        protected void DDL_Periodo_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Runs on every load of the dropdown, postbacks included, so the list is queried again on
        /// each request with the period already restored from the form. That is how a period change
        /// takes effect while the SelectedIndexChanged handler stays empty. On the first request it
        /// runs in addition to the call in Page_Load.
        /// </summary>
        protected void DDL_Periodo_Load(object sender, EventArgs e)
        {
            CarregaMensagens();
        }
    }
}
