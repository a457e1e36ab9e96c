/*
 * Runs a client-registration page. On first load it shows two grids: clients still pending, and
 * the client list seen by the logged-in profile. From there the user opens an entry form, saves a
 * new client or goes back. Saving goes Button_Salvar_Click → ConsultaDataSet duplicate check on
 * the CPF/CNPJ → IncluirCliente, which recomputes the code with NovoCodigo, copies the form into
 * TabCli.* session keys via MontaTabela and passes them to ComandoSQL.RetornaInclusaoCliente. The
 * chosen person type lives in session key TabCli.Tipo_Pessoa, written by Posiciona or the
 * radio-list handler and read at save time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace WebPedidos
{
    public partial class Clientes : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the MAX(CodCli_Web) result that NovoCodigo loads.
        /// </summary>
        public DataSet DataCliente = new DataSet();
        /// <summary>
        /// Query helper used by PreencheGrid, NovoCodigo and IncluirCliente; ConsultaDataSet opens
        /// its own connection instead.
        /// </summary>
        public ComandoSQL pesquisas = new ComandoSQL();
        /// <summary>
        /// SQL buffer shared by PreencheGrid and PreencheCliRep, which both Clear it first because
        /// Page_Load runs them back to back in one request; NovoCodigo and Button_Salvar_Click use
        /// a local StringBuilder of the same name instead.
        /// </summary>
        public StringBuilder StrSql = new StringBuilder();

        /// <summary>
        /// Next client code computed by NovoCodigo; ASP.NET builds a new page instance per request,
        /// so the value lasts only for that request.
        /// </summary>
        double CodigoNovo;
        
        /// <summary>
        /// Records the page name in session on every request. Grids, panels and the person-type
        /// layout are set up only on the first GET; on postbacks their state comes back through
        /// view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Clientes";

             if (!this.Page.IsPostBack)
                {
                    // Index 0 is the branch Posiciona treats as "F" (CPF and RG), so the form
                    // starts in that mode and TabCli.Tipo_Pessoa is set before any save.
                    RadioButtonList_Pessoa.SelectedIndex = 0;

                    Posiciona();

                    PanelPesquisa.Visible = true;
                    Panelincluir.Visible = false;


                    PreencheGrid();
                    PreencheCliRep();
            }


        }

        /// <summary>
        /// Binds GridViewCliente to clients with Status 'P', highest code first, with a null Repres
        /// shown as 'NAO ASSOCIADO'. A failure while building the SQL redirects to Erro.aspx with
        /// the message in Gerais.MensagemErro. A failure in the query or binding is caught and
        /// ignored, leaving the grid as it was.
        /// </summary>
        protected void PreencheGrid()
        {
            try
            {
                StrSql.Clear();
                StrSql.Append("Select CodCli_Web,Razao_Social, 'PENDENTE' as Status, ISNULL(Repres,'NAO ASSOCIADO') AS Representante from Web_Cliente ");
                StrSql.Append(" where Status = 'P' Order By CodCli_Web Desc");

            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                // Re-querying on each call is what lets paging and the return from the entry form
                // show current rows; MontaTabela saves new clients with Status 'P', so they appear
                // here.
                DataSet dsLocal = pesquisas.RetornaDataSet(StrSql.ToString());
                GridViewCliente.DataSource = dsLocal.Tables[0].DefaultView;
                GridViewCliente.DataBind();
            }
            catch
            { }
        }

        /// <summary>
        /// Binds GridView_CliRepr to clients with their municipality name, turning codes into text:
        /// Status 'P' becomes Pendente, else Importado; Tipo_Pessoa 'F' shows Cpf, else Cnpj;
        /// Liberado 'True' becomes SIM, else NAO. The inner join leaves out any client whose
        /// Municipio has no WEB_Municip row.
        /// </summary>
        protected void PreencheCliRep()
        {
            SqlParameter spRepres = new SqlParameter("@Repres", SqlDbType.VarChar);
            // DBNull stays as the value when no filter is added; the parameter is passed to
            // ConsultaDataSet either way, and for profile 'A' the SQL simply never references
            // @Repres.
            spRepres.Value = DBNull.Value;
            try
            {
                StrSql.Clear();
                StrSql.Append("Select C.CodCli_Web,Razao_Social, (Case When C.Status = 'P' Then 'Pendente' Else 'Importado' End) as Status, (Case When C.Tipo_Pessoa = 'F' Then C.Cpf else C.Cnpj End) as Cnpj, M.Descricao as Municipio , C.Estado, C.Email,C.Fone_01, (Case When C.Liberado = 'True' Then 'SIM' Else 'NAO' End) as Liberado from Web_Cliente  as C");
                StrSql.Append(" inner Join WEB_Municip  as M on M.Codigo = C.Municipio");
                
                // Only profile 'A' sees every client; any other profile gets just the rows whose
                // Repres equals the session's representative code. A missing session key makes
                // ToString throw here, and the catch below routes that to Erro.aspx.
                if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() != "A")
                {
                    StrSql.Append(" Where C.Repres = @Repres");
                    spRepres.Value = HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString();
                }
                
                StrSql.Append(" Order By C.Razao_Social Asc");
                
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                // When the query fails, ConsultaDataSet returns null and the Tables access throws;
                // the catch below absorbs it, so the grid keeps its previous data.
                DataSet dsLocal = ConsultaDataSet(StrSql.ToString(), spRepres);
                GridView_CliRepr.DataSource = dsLocal.Tables[0].DefaultView;
                GridView_CliRepr.DataBind();
            }
            catch
            { }
        }
        
        /// <summary>
        /// Runs a parameterized SELECT on a fresh connection and returns the filled DataSet.
        /// Conexao opens the connection in its constructor, so no Open call appears here, and the
        /// using blocks dispose the connection and the command afterwards. Any failure stores the
        /// message in Gerais.MensagemErro and returns null, so callers test for null;
        /// Button_Salvar_Click then redirects to Erro.aspx with the message already in session.
        /// </summary>
        private DataSet ConsultaDataSet(string sql, params SqlParameter[] parametros)
        {
            try
            {
                using (SqlConnection conexao = new Conexao().getConexao())
                using (SqlCommand comando = new SqlCommand(sql, conexao))
                {
                    // A SqlParameter can sit in only one command's collection, which is why both
                    // callers build new parameter objects on every call.
                    comando.Parameters.AddRange(parametros);
                    SqlDataAdapter adapter = new SqlDataAdapter(comando);
                    DataSet ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Puts the next client code, MAX(CodCli_Web) + 1, into TextBox_Codigo as zero-padded
        /// digits and moves focus to the person-type list. It runs when the form opens, for
        /// display, and again inside IncluirCliente just before the insert. The saved code
        /// therefore reflects the maximum at save time, not when the form opened.
        /// </summary>
        protected void NovoCodigo()
        {
            
            StringBuilder StrSql = new StringBuilder();

            StrSql.Append("Select Max(CodCli_Web) as CodCli_Web From Web_Cliente");

            // This query runs outside the try below, so a failure here propagates to the caller.
            DataCliente = pesquisas.RetornaDataSet(StrSql.ToString());

            try
            {
                // MAX always yields a single row, so the loop assigns exactly once.
                foreach (DataRow dRow in DataCliente.Tables[0].Rows)
                {                    
                    CodigoNovo = Convert.ToDouble(dRow["CodCli_Web"]);
                }
            }
            catch
            {
                // Reached when the conversion throws, for example when MAX is NULL on an empty
                // table; the increment below then turns 1 into 2.
                CodigoNovo = 1;
            }

            CodigoNovo ++;

            // Example: a maximum of 41 becomes 42 and shows as "000042"; above 999999 the format
            // adds digits rather than truncating.
            this.TextBox_Codigo.Text = String.Format("{0:000000}", CodigoNovo);
            this.RadioButtonList_Pessoa.Focus();

        }

        protected void FV_Clientes_PageIndexChanging(object sender, FormViewPageEventArgs e)
        {
           

        }
       
        /// <summary>
        /// Leaves the entry form without saving: shows the search and client panels again and
        /// re-queries the pending grid. Button_Cancela_Click performs the same steps.
        /// </summary>
        protected void Button_Limpar_Click(object sender, EventArgs e)
        {
            Panelincluir.Visible = false;
            PanelPesquisa.Visible = true;
            PreencheGrid();
            PanelClientes.Visible = true;
        }

        /// <summary>
        /// Refuses to save when any client already has the typed document in either its CNPJ or its
        /// CPF column; otherwise it inserts through IncluirCliente. The SQL text is identical in
        /// both branches; only the source box differs. Tipo_Pessoa "F" reads TextBox_CPF, while
        /// "j", "" or any other value reads TextBox_Cnpj.
        /// </summary>
        protected void Button_Salvar_Click(object sender, EventArgs e)
        {
            StringBuilder StrSql = new StringBuilder();
            SqlParameter spDocumento = new SqlParameter("@Documento", SqlDbType.VarChar);
            try
            {
                

                // If TabCli.Tipo_Pessoa is absent from the session, ToString throws and the catch
                // sends the user to Erro.aspx.
                if (HttpContext.Current.Session["TabCli.Tipo_Pessoa"].ToString() == "F")
                {
                    StrSql.Append("Select * from Web_Cliente Where CNPJ = @Documento");
                    StrSql.Append(" or CPF = @Documento");
                    spDocumento.Value = this.TextBox_CPF.Text;
                   
                }
                else
                {
                    StrSql.Append("Select * from Web_Cliente Where CNPJ = @Documento");
                    StrSql.Append(" or CPF = @Documento");
                    spDocumento.Value = this.TextBox_Cnpj.Text;
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            // Null means the query failed and ConsultaDataSet has already stored the message in
            // Gerais.MensagemErro.
            DataSet DsCliente = ConsultaDataSet(StrSql.ToString(), spDocumento);

            if (DsCliente != null)
            {
                if (DsCliente.Tables[0].Rows.Count > 0)
                {
                    ExibirMensagem("Cliente já cadastrado !");
                    return;
                }
                else
                {
                    IncluirCliente();
                }
            }
            else
            {
                Response.Redirect("Erro.aspx");
            }

        }

        /// <summary>
        /// Queues a browser alert that runs when the page renders. The type and key pair is fixed,
        /// and ASP.NET registers a given pair only once per page, so only the first message of a
        /// request is shown.
        /// </summary>
        protected void ExibirMensagem(string mensagem)
        {
            ClientScript.RegisterStartupScript(Type.GetType("System.String"), "Alert",
            "<script language='javascript'> { window.alert(\"" + mensagem + "\") }</script>");
        }

        /// <summary>
        /// Inserts the client. When RetornaInclusaoCliente returns a positive value, it returns to
        /// the search view with the pending grid refreshed; otherwise the entry form stays open
        /// with no message. Call order matters: NovoCodigo writes TextBox_Codigo, and MontaTabela
        /// then copies it into TabCli.CodCli_Web.
        /// </summary>
        protected void IncluirCliente()
        {
            NovoCodigo();
            MontaTabela();

            // Arguments are positional and must follow the order of RetornaInclusaoCliente's
            // parameters. Every key is written by MontaTabela except TabCli.Tipo_Pessoa, which
            // comes from the person-type selection. A null key makes ToString throw, and nothing
            // in this method catches it.
            int iResult = pesquisas.RetornaInclusaoCliente(
                HttpContext.Current.Session["TabCli.CodCli_Web"].ToString(),
                HttpContext.Current.Session["TabCli.CodCli_Renlara"].ToString(),
                HttpContext.Current.Session["TabCli.Razao_Social"].ToString(),
                HttpContext.Current.Session["TabCli.Nome_Fantasia"].ToString(),
                HttpContext.Current.Session["TabCli.Contato"].ToString(),
                HttpContext.Current.Session["TabCli.Fone_01"].ToString(),
                HttpContext.Current.Session["TabCli.Fone_02"].ToString(),
                HttpContext.Current.Session["TabCli.Endereco"].ToString(),
                HttpContext.Current.Session["TabCli.Bairro"].ToString(),
                HttpContext.Current.Session["TabCli.CEP"].ToString(),
                HttpContext.Current.Session["TabCli.Municipio"].ToString(),
                HttpContext.Current.Session["TabCli.Estado"].ToString(),
                HttpContext.Current.Session["TabCli.Segmento"].ToString(),
                HttpContext.Current.Session["TabCli.Tipo_Pessoa"].ToString(),
                HttpContext.Current.Session["TabCli.CNPJ"].ToString(),
                HttpContext.Current.Session["TabCli.CPF"].ToString(),
                HttpContext.Current.Session["TabCli.IE"].ToString(),
                HttpContext.Current.Session["TabCli.RG"].ToString(),
                HttpContext.Current.Session["TabCli.Insc_Municipal"].ToString(),
                HttpContext.Current.Session["TabCli.Insc_ProdRural"].ToString(),
                HttpContext.Current.Session["TabCli.Suframa"].ToString(),
                HttpContext.Current.Session["TabCli.Data_Aber_Nasc"].ToString(),
                HttpContext.Current.Session["TabCli.Email"].ToString(),
                HttpContext.Current.Session["TabCli.Email_WorkFlow"].ToString(),
                HttpContext.Current.Session["TabCli.Status"].ToString(),
                Convert.ToBoolean(HttpContext.Current.Session["TabCli.Liberado"]),
                HttpContext.Current.Session["TabCli.usuario"].ToString(),
                HttpContext.Current.Session["TabCli.Endereco_Cob"].ToString(),
                HttpContext.Current.Session["TabCli.Contato_Cob"].ToString(),
                HttpContext.Current.Session["TabCli.Fone_01_Cob"].ToString(),
                HttpContext.Current.Session["TabCli.Fone_02_Cob"].ToString(),
                HttpContext.Current.Session["TabCli.Bairro_Cob"].ToString(),
                HttpContext.Current.Session["TabCli.Cep_Cob"].ToString(),
                HttpContext.Current.Session["TabCli.Municipio_Cob"].ToString(),
                HttpContext.Current.Session["TabCli.Estado_Cob"].ToString(),
                HttpContext.Current.Session["TabCli.Endereco_Ent"].ToString(),
                HttpContext.Current.Session["TabCli.Contato_Ent"].ToString(),
                HttpContext.Current.Session["TabCli.Fone_01_Ent"].ToString(),
                HttpContext.Current.Session["TabCli.Fone_02_Ent"].ToString(),
                HttpContext.Current.Session["TabCli.Bairro_Ent"].ToString(),
                HttpContext.Current.Session["TabCli.Cep_Ent"].ToString(),
                HttpContext.Current.Session["TabCli.Municipio_Ent"].ToString(),
                HttpContext.Current.Session["TabCli.Estado_Ent"].ToString(),
                HttpContext.Current.Session["TabCli.CondPag"].ToString(),
                HttpContext.Current.Session["TabCli.ModeloPedVend"].ToString(),
                HttpContext.Current.Session["TabCli.TipoVenda"].ToString(),
                HttpContext.Current.Session["TabCli.Repres"].ToString()   
                );


            if (iResult > 0)
            {

                Panelincluir.Visible = false;
                PanelPesquisa.Visible = true;
                PreencheGrid();
                PanelClientes.Visible = true;
            }
        }

        /// <summary>
        /// Copies the entry form into TabCli.* session keys for IncluirCliente. It also adds values
        /// the user never types: the session's Gerais.DataAtual as Data_Aber_Nasc, Status "P",
        /// Liberado true, fixed codes for CondPag, ModeloPedVend and TipoVenda, and the logged-in
        /// representative as Repres.
        /// </summary>
        protected void MontaTabela()
        {
            HttpContext.Current.Session["TabCli.CodCli_Web"] = this.TextBox_Codigo.Text;
            HttpContext.Current.Session["TabCli.CodCli_Renlara"] = "";
            HttpContext.Current.Session["TabCli.Razao_Social"] = this.TextBox_Razao.Text;
            HttpContext.Current.Session["TabCli.Nome_Fantasia"] = this.TextBox_Fantasia.Text;
            HttpContext.Current.Session["TabCli.Contato"] = this.TextBox_Contato.Text;
            HttpContext.Current.Session["TabCli.Fone_01"] = this.TextBox_Fone1.Text;
            HttpContext.Current.Session["TabCli.Fone_02"] = this.TextBox_Fone2.Text;
            // Street and number are joined with no separator, so "Rua A" and "10" give "Rua A10";
            // the billing and delivery addresses below are built the same way.
            HttpContext.Current.Session["TabCli.Endereco"] = this.TextBox_Endereco.Text + this.TextBox_Numero.Text;
            HttpContext.Current.Session["TabCli.Bairro"] = this.TextBox_Bairro.Text;
            HttpContext.Current.Session["TabCli.CEP"] = this.TextBox_Cep.Text;
            // SelectedItem is null when the list has no items, which makes this line throw; the
            // same holds for the segment list and the billing and delivery municipality lists.
            HttpContext.Current.Session["TabCli.Municipio"] = Convert.ToString(DropDownList_Municipio.SelectedItem.Value);
            HttpContext.Current.Session["TabCli.Estado"] = this.TextBox_Estado.Text;
            HttpContext.Current.Session["TabCli.Segmento"] = Convert.ToString(DropDownList_Segmento.SelectedItem.Value);
           
            // Both CNPJ and CPF are stored whatever the person type; the hidden box contributes
            // whatever text it currently holds.
            HttpContext.Current.Session["TabCli.CNPJ"] = TextBox_Cnpj.Text;
            HttpContext.Current.Session["TabCli.CPF"] = TextBox_CPF.Text;
           
            HttpContext.Current.Session["TabCli.IE"] = TextBox_IE.Text;
            HttpContext.Current.Session["TabCli.RG"] = TextBox_RG.Text;
            HttpContext.Current.Session["TabCli.Insc_Municipal"] = TextBox_IMunicip.Text;
            HttpContext.Current.Session["TabCli.Insc_ProdRural"] = TextBox_ProdRural.Text;
            HttpContext.Current.Session["TabCli.Suframa"] = TextBox_Suframa.Text;
            HttpContext.Current.Session["TabCli.Data_Aber_Nasc"] = HttpContext.Current.Session["Gerais.DataAtual"].ToString();
            HttpContext.Current.Session["TabCli.Email"] = TextBox_EmailComp.Text;
            HttpContext.Current.Session["TabCli.Email_WorkFlow"] = TextBox_EmailNFe.Text;
            // Status "P" is what PreencheGrid filters on, so the new client shows up in the
            // pending grid after saving.
            HttpContext.Current.Session["TabCli.Status"] = "P";
            HttpContext.Current.Session["TabCli.Liberado"] = true;
            HttpContext.Current.Session["TabCli.usuario"] = TextBox_Comprador.Text;
            HttpContext.Current.Session["TabCli.Endereco_Cob"] = TextBox_CobEndereco.Text + TextBox_CobNumero.Text;
            HttpContext.Current.Session["TabCli.Contato_Cob"] = TextBox_CobContato.Text;
            HttpContext.Current.Session["TabCli.Fone_01_Cob"] = TextBox_CobFone1.Text;
            HttpContext.Current.Session["TabCli.Fone_02_Cob"] = TextBox_CobFone2.Text;
            HttpContext.Current.Session["TabCli.Bairro_Cob"] = TextBox_CobBairro.Text;
            HttpContext.Current.Session["TabCli.Cep_Cob"] = TextBox_CobCep.Text;
            HttpContext.Current.Session["TabCli.Municipio_Cob"] = Convert.ToString(DropDownList_CobMunicipio.SelectedItem.Value);
            HttpContext.Current.Session["TabCli.Estado_Cob"] = TextBox_CobEstado.Text;
            HttpContext.Current.Session["TabCli.Endereco_Ent"] = TextBox_EntEndereco.Text + TextBox_EntNumero.Text;
            HttpContext.Current.Session["TabCli.Contato_Ent"] = TextBox_Entcontato.Text;
            HttpContext.Current.Session["TabCli.Fone_01_Ent"] = TextBox_EntFone1.Text;
            HttpContext.Current.Session["TabCli.Fone_02_Ent"] = TextBox_EntFone2.Text;
            HttpContext.Current.Session["TabCli.Bairro_Ent"] = TextBox_EntBairro.Text;
            HttpContext.Current.Session["TabCli.Cep_Ent"] = TextBox_EntCep.Text;
            HttpContext.Current.Session["TabCli.Municipio_Ent"] = Convert.ToString(DropDownList_EntMunicipio.SelectedItem.Value);
            HttpContext.Current.Session["TabCli.Estado_Ent"] = TextBox_EntEstado.Text;

            HttpContext.Current.Session["TabCli.CondPag"] = "0028";
            HttpContext.Current.Session["TabCli.ModeloPedVend"] = "01";
            HttpContext.Current.Session["TabCli.TipoVenda"] = "01";
            // Ties the client to the logged-in representative, the same column PreencheCliRep
            // filters on for profiles other than 'A'.
            HttpContext.Current.Session["TabCli.Repres"] = HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString();  
            

        }

        protected void FVclientes_PageIndexChanging(object sender, FormViewPageEventArgs e)
        {

        }
       

        /// <summary>
        /// Keeps the document boxes and their validators in step with the chosen person type. Index
        /// 0 shows CPF and RG and stores "F"; index 1 shows CNPJ and IE and stores "j". Any other
        /// index hides all four boxes, stores "" and enables all four validators. Posiciona repeats
        /// this logic for the first load, so a change here must also be made there.
        /// </summary>
        protected void RadioButtonList_Pessoa_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (RadioButtonList_Pessoa.SelectedIndex == 0)
            {
                TextBox_Cnpj.Visible = false;
                TextBox_IE.Visible = false;
                TextBox_RG.Visible = true;
                TextBox_CPF.Visible = true;
                HttpContext.Current.Session["TabCli.Tipo_Pessoa"] = "F";
                RV_Cnpj.Enabled = false;
                RV_IE.Enabled = false;
                RV_RG.Enabled = true;
                RV_CPF.Enabled = true;
                
            }
            else
            {
                if (RadioButtonList_Pessoa.SelectedIndex == 1)
                {
                    RV_Cnpj.Enabled = true;
                    RV_IE.Enabled = true;
                    RV_RG.Enabled = false;
                    RV_CPF.Enabled = false;

                    TextBox_Cnpj.Visible = true;
                    TextBox_IE.Visible = true;
                    TextBox_RG.Visible = false;
                    TextBox_CPF.Visible = false;
                    HttpContext.Current.Session["TabCli.Tipo_Pessoa"] = "j";
                }
                else
                {
                    TextBox_Cnpj.Visible = false;
                    TextBox_IE.Visible = false;
                    TextBox_RG.Visible = false;
                    TextBox_CPF.Visible = false;
                    HttpContext.Current.Session["TabCli.Tipo_Pessoa"] = "";
                    RV_Cnpj.Enabled = true;
                    RV_IE.Enabled = true;
                    RV_RG.Enabled = true;
                    RV_CPF.Enabled = true;
                   
                }
            }
        }

        /// <summary>
        /// Applies the same person-type layout as RadioButtonList_Pessoa_SelectedIndexChanged;
        /// Page_Load calls it once, right after selecting index 0.
        /// </summary>
        protected void Posiciona()
        {
            if (RadioButtonList_Pessoa.SelectedIndex == 0)
            {
                TextBox_Cnpj.Visible = false;
                TextBox_IE.Visible = false;
                TextBox_RG.Visible = true;
                TextBox_CPF.Visible = true;
                HttpContext.Current.Session["TabCli.Tipo_Pessoa"] = "F";
                RV_Cnpj.Enabled = false;
                RV_IE.Enabled = false;
                RV_RG.Enabled = true;
                RV_CPF.Enabled = true;
               
            }
            else
            {
                if (RadioButtonList_Pessoa.SelectedIndex == 1)
                {
                    RV_Cnpj.Enabled = true;
                    RV_IE.Enabled = true;
                    RV_RG.Enabled = false;
                    RV_CPF.Enabled = false;

                    TextBox_Cnpj.Visible = true;
                    TextBox_IE.Visible = true;
                    TextBox_RG.Visible = false;
                    TextBox_CPF.Visible = false;
                    HttpContext.Current.Session["TabCli.Tipo_Pessoa"] = "j";
                }
                else
                {
                    TextBox_Cnpj.Visible = false;
                    TextBox_IE.Visible = false;
                    TextBox_RG.Visible = false;
                    TextBox_CPF.Visible = false;
                    HttpContext.Current.Session["TabCli.Tipo_Pessoa"] = "";
                    RV_Cnpj.Enabled = true;
                    RV_IE.Enabled = true;
                    RV_RG.Enabled = true;
                    RV_CPF.Enabled = true;
                    
                }
            }
        }

        protected void GridViewCliente_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            
        }

        protected void GridViewCliente_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
           
        }

        protected void GridViewCliente_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Switches to the entry view and shows the next code; IncluirCliente computes the code
        /// again at save time.
        /// </summary>
        protected void BtnNovoCli_Click(object sender, EventArgs e)
        {
            
            PanelClientes.Visible = false;
            PanelPesquisa.Visible = false;
            Panelincluir.Visible = true;
            NovoCodigo();
        }

        /// <summary>
        /// A GridView bound through DataSource in code does not page by itself, so the new index is
        /// stored and the grid is re-queried and rebound.
        /// </summary>
        protected void GridViewCliente_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            try
            {
                GridViewCliente.PageIndex = e.NewPageIndex;
                PreencheGrid();

            }
            catch (Exception ex)
            {

                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }

        /// <summary>
        /// Same paging pattern as GridViewCliente; rerunning PreencheCliRep reapplies the
        /// representative filter.
        /// </summary>
        protected void GridView_CliRepr_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            try
            {
                GridView_CliRepr.PageIndex = e.NewPageIndex;
                PreencheCliRep();

            }
            catch (Exception ex)
            {

                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }

        protected void GridView_CliRepr_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

        }

        protected void GridView_CliRepr_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        protected void Button_Cancela_Click(object sender, EventArgs e)
        {
            Panelincluir.Visible = false;
            PanelPesquisa.Visible = true;
            PreencheGrid();
            PanelClientes.Visible = true;

        }

        protected void TextBox_CPF_Load(object sender, EventArgs e)
        {
            
        }
        protected void TextBox_CPF_TextChanged(object sender, EventArgs e)
        {
            string cpf = TextBox_CPF.Text;
            try
            {
                TextBox_CPF.Text = String.Format(@"{0:000\.000\.000\-00}", Convert.ToDouble(cpf));
            }
            catch
            { }
        }
    }
}
