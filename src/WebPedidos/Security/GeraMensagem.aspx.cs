/*
 * Code-behind for a page that sends a message, with a subject, a body and an optional uploaded
 * file, either to one user or to every member of a chosen group. On first load the group list is
 * filled from Web_GrupoMensagem. The user box doubles as a search prefix: Pesquisar stores it
 * under the session key TabItemPed.PesqUsuario and lists matching Usuarios in the grid, and
 * picking a grid row stores that row's login under the same key and loads it back into the boxes.
 * Saving inserts messages through ComandoSQL and clears the form when the returned count is
 * positive, while errors are stored in the session and sent to Erro.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;


namespace WebPedidos.Security
{
    public partial class GeraMensagem : System.Web.UI.Page
    {
        /// <summary>
        /// Single SQL buffer shared by every query method in the page; CarregaGrupo, PreencheGrid
        /// and CarregaUsuarioSelecionado call Clear before building their text.
        /// </summary>
        private StringBuilder StrSql = new StringBuilder();
        private ComandoSQL comandosql = new ComandoSQL() ;
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["Gerais.Pagina"] = "GeraMensagem";
            // Groups are bound only on the first request, so a postback doesn't rebind the
            // dropdown and lose the user's selection.
            if (!Page.IsPostBack){ this.CarregaGrupo(); }
        }
        #endregion
        #region CarregaGrupo
            protected void CarregaGrupo()
            {
                StrSql.Clear();
                StrSql.Append("Select * From Web_GrupoMensagem ");
                DataSet ds = new DataSet();

            // On failure the message goes to the session and the return keeps the binding step
            // from running.
            try{ds = comandosql.RetornaDataSet (StrSql.ToString ());}
                catch (Exception er)
                { 
                    Session["Gerais.MensagemErro"] = er.Message;
                    Response.Redirect("Erro.aspx");
                    return;
                }
            try
            {
                // Binds the first table's default view; the null check skips binding when the
                // helper returns nothing.
                if (ds != null){ DropDownList_Grupo.DataSource = ds.Tables[0].DefaultView; DropDownList_Grupo.DataBind(); }
            }
            catch (Exception er)
            {

                Session["Gerais.MensagemErro"] = er.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        #endregion
        #region Btn_SalvarItem_Click
        protected void Btn_SalvarItem_Click(object sender, EventArgs e)
        {
       
            String GrupoSelect = String.Empty;
    
            // A group counts as chosen only when the value is neither empty nor the "Selecione"
            // placeholder.
            if (DropDownList_Grupo.SelectedValue != String.Empty && DropDownList_Grupo.SelectedValue != "Selecione")
            {
                GrupoSelect = DropDownList_Grupo.SelectedValue;
            }
                // A recipient is required, either a group or a typed user, and subject and body
                // must be filled; any missing field makes the click return silently.
                if (GrupoSelect == String.Empty && (TextBox_usuario.Text == "" | TextBox_usuario.Text == string.Empty)){ return; }
            if (TextBox_Assunto.Text == "" | TextBox_Assunto.Text == string.Empty) { return; }
            if (TextBox_Mensagem.Text == "" | TextBox_Mensagem.Text == string.Empty) { return; }

            // The sender is the logged-in user from the session; a typed user takes precedence
            // over the group inside IncluirMensagem.
            Boolean Ret = IncluirMensagem(Session["LoginAcesso.Usuario"].ToString(),TextBox_usuario.Text,GrupoSelect , TextBox_Assunto.Text, TextBox_Mensagem.Text,FileUpload1);

                if (Ret == true)
                {
                    // The form is reset only when IncluirMensagem reports success.
                    Limpar ();

                }
         
        }
        #endregion
        #region Limpar
        protected void Limpar()
        {
            // Index 0 goes back to the first item of the group list.
            DropDownList_Grupo.SelectedIndex = 0;
            TextBox_usuario.Text = String.Empty;
            GridView_UsuarioSel.DataSource = null;
            GridView_UsuarioSel.DataBind();

            TextBox_Assunto.Text = String.Empty;
            TextBox_Mensagem.Text = String.Empty;

        }
        #endregion
       #region IncluirMensagem
        /// <summary>
        /// Sends to the single user when UsuarioSelect is filled; otherwise it expands GrupoSelect
        /// to its member rows through Web_GrupoMensagemUsu and inserts one message per member.
        /// Returns true only when RetInc, the count from the last insert run, is above zero. For
        /// example, members whose inserts return 1, 1, 0 give false.
        /// </summary>
        private Boolean IncluirMensagem(String Usuario,String UsuarioSelect,String GrupoSelect, String Assunto, String Mensagem,FileUpload Anexo)
        {

            Boolean Ret = false;
            int RetInc = 0;

                if (UsuarioSelect == "" | UsuarioSelect == string.Empty  )
                    {
                        StrSql.Append("Select Usuario from Web_GrupoMensagem ");
                        StrSql.Append(" Inner Join Web_GrupoMensagemUsu on Grupo = CodigoGrupo");
                        // Single quotes in the group code are doubled so it stays one SQL string
                        // literal.
                        StrSql.Append (" Where CodigoGrupo = '" + GrupoSelect.Replace("'", "''") + "'");
                        DataSet ds = comandosql.RetornaDataSet(StrSql.ToString());

                        try
                        {
                            // A group with no members leaves RetInc at 0, so the method returns
                            // false and the form is kept.
                            if (ds != null && ds.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // RetInc is overwritten on each pass, not summed.
                                    RetInc = comandosql.RetornaInclusaoMensagem(Usuario, Convert.ToString(dr["Usuario"]), Assunto, Mensagem, Anexo);
                                }
                            }
                        }
                        catch (Exception er)
                        {

                            Session["Gerais.MensagemErro"] = er.Message;
                            Response.Redirect("Erro.aspx");
                            Ret = false;
                        }

                    }
                else
                    {
                        RetInc = comandosql.RetornaInclusaoMensagem(Usuario, UsuarioSelect, Assunto, Mensagem, Anexo);
                    }

                if (RetInc > 0) { Ret = true; }
        
                return Ret;
            }
            #endregion
        protected void DropDownList_Grupo_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }
        #region
        protected void Btn_Grupo_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region TextBox_usuario_TextChanged
        protected void TextBox_usuario_TextChanged(object sender, EventArgs e)
        {

        }
        #endregion
        #region PreencheGrid
        protected void PreencheGrid()
            {

                try
                {
                    StrSql.Clear();
                    // Prefix search: the stored term plus '%' in LIKE matches logins that start
                    // with it, so "jo" finds "joao" and "jose". Quotes are doubled first.
                    // Convert.ToString turns a missing session value into an empty string, which
                    // lists every user.
                    StrSql.Append("Select Usuario,Nome From Usuarios Where Usuario Like '" + Convert.ToString(Session["TabItemPed.PesqUsuario"]).Replace("'", "''") + "%'");
                }
                catch (Exception er)
                {
                    Session["Gerais.MensagemErro"] = er.Message;
                    Response.Redirect("Erro.aspx");
                    return;
                }


                DataSet ds = comandosql.RetornaDataSet(StrSql.ToString());

                if (ds != null)
                {
                    // Rebinding here also shows the page chosen through PageIndexChanging.
                    GridView_UsuarioSel.DataSource = ds.Tables[0].DefaultView;
                    GridView_UsuarioSel.DataBind();
                }
            }
        #endregion
        #region CarregaUsuarioSelecionado
        protected void CarregaUsuarioSelecionado()
            {
                try
                {
                    StrSql.Clear();
                    // Exact match on the login, unlike the prefix match in PreencheGrid.
                    StrSql.Append("Select * From Usuarios Where Usuario = '" + Convert.ToString(Session["TabItemPed.PesqUsuario"]).Replace("'", "''") + "'");
                }
                catch (Exception er)
                {
                    Session["Gerais.MensagemErro"] = er.Message;
                    Response.Redirect("Erro.aspx");
                    return;
                }

                DataSet ds = comandosql.RetornaDataSet(StrSql.ToString());
                try
                {
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        // If several rows come back, the boxes end up holding the last row's
                        // values.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            TextBox_usuario.Text = Convert.ToString(dr["Usuario"]);
                            TextBox_Nome.Text = Convert.ToString(dr["Nome"]);
                        }
                    }
                }
                catch (Exception er)
                {

                    Session["Gerais.MensagemErro"] = er.Message;
                    Response.Redirect("Erro.aspx");
                }

                // The search grid is emptied and focus moves to the subject so the user can go on
                // writing.
                GridView_UsuarioSel.DataSource = null;
                GridView_UsuarioSel.DataBind();

                TextBox_Assunto.Focus();
            }
        #endregion
        #region DropDownList_Grupo_Load
        protected void DropDownList_Grupo_Load(object sender, EventArgs e)
        {
         
          }
        #endregion
        #region DropDownList_Grupo_TextChanged
        protected void DropDownList_Grupo_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion
        #region DropDownList_Grupo_Disposed
        protected void DropDownList_Grupo_Disposed(object sender, EventArgs e)
        {
        }
        #endregion
        #region GridView_UsuarioSel_SelectedIndexChange
        protected void GridView_UsuarioSel_SelectedIndexChanged(object sender, EventArgs e)
            {
                try
                {
                    // Takes the login from the second cell of the selected row and stores it under
                    // the session key the search uses, which is where CarregaUsuarioSelecionado
                    // reads it.
                    Session["TabItemPed.PesqUsuario"] = GridView_UsuarioSel.SelectedRow.Cells[1].Text;
                    CarregaUsuarioSelecionado();
                }

                catch(Exception er)
                { Session["Gerais.MensagemErro"] = er.Message; Response.Redirect("Erro.aspx"); }
         
            }
        #endregion
        #region GridView_UsuarioSel_PageIndexChanging
        protected void GridView_UsuarioSel_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index must be set before PreencheGrid rebinds; the query reruns with
            // the search term still in the session.
            GridView_UsuarioSel.PageIndex = e.NewPageIndex;
            this.PreencheGrid();
        }
        #endregion
        #region Btn_Pesquisar_Click
        protected void Btn_Pesquisar_Click(object sender, EventArgs e)
            {
                // The term is reset first, so an empty box leaves it empty and the grid is not
                // refreshed.
                Session["TabItemPed.PesqUsuario"] = String.Empty;
                if (TextBox_usuario.Text != "")
                {
                    Session["TabItemPed.PesqUsuario"] = TextBox_usuario.Text;
                    PreencheGrid();
                }
            }
        #endregion
        #region Lbtn_Grupo_Click
        protected void Lbtn_Grupo_Click(object sender, EventArgs e)
        {
            // Only profile type "A" is sent to Grupo.aspx; other profiles stay on the page with no
            // feedback.
            if (Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                Response.Redirect("Grupo.aspx");
            }
        }
        #endregion
        #region Btn_Limpar_Click
        protected void Btn_Limpar_Click(object sender, EventArgs e)
        {
            // Clears only the body, unlike Limpar, which also resets group, user, grid and
            // subject.
            TextBox_Mensagem.Text = String.Empty;
        }
        #endregion
        #region Btn_Anexo_Click
        protected void Btn_Anexo_Click(object sender, EventArgs e)
        {
            Response.Redirect("MensagemAnexar.aspx");
        }
        #endregion
    }
}
