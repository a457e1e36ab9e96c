/*
 * Runs the order header page. On first load it fills the payment-condition, client, model and
 * sale-type lists. It then either loads an existing order, when the session holds an order number,
 * or prepares a blank header for a new one. Methods pass data through session keys prefixed
 * TabPedido, TabCli, Gerais and LoginAcesso instead of through parameters, so call order matters:
 * InsereNovoPedido needs CarregaClienteSelecionado and MontaTabelaInclusao to have filled the
 * session first. SQL text is built in the shared StrSql builder and run through pesquisa, and most
 * failures store the exception message in session and redirect to Erro.aspx. Which buttons are
 * enabled depends on the order status, the login profile and a check for overdue titles that can
 * block the order.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using System.Data;

namespace WebPedidos
{
    public partial class Pedidos : System.Web.UI.Page
    {

        /// <summary>
        /// The one query object behind every database call on the page. It returns DataSets, runs
        /// commands, or returns an integer that callers here treat as success when it is greater
        /// than zero.
        /// </summary>
        public ComandoSQL pesquisa = new ComandoSQL();
        /// <summary>
        /// Shared by all query methods, and each of them calls Clear before appending. A statement
        /// must therefore be fully built and executed before any other method that uses StrSql is
        /// called, or its text is lost.
        /// </summary>
        public System.Text.StringBuilder StrSql = new System.Text.StringBuilder();
        /// <summary>
        /// Scratch holder for the dropdown value read last. Methods reset it to empty before
        /// reading, and empty means no usable selection.
        /// </summary>
        public string ValorSelecionado = String.Empty;
        /// <summary>
        /// Records the current page in session on every request. Initialisation runs only on the
        /// first request, because postbacks rely on view state to keep the bound lists and the
        /// user's selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Pedido";
            if (!Page.IsPostBack)
            {
                StartPedido();
            }

        }

        /// <summary>
        /// Puts the page in its starting state. It is called on first load and again by
        /// InsereNovoPedido after a successful inclusion. Session keys TabPedido.NumPed_Web and
        /// LoginAcesso.TipoPerfil must be non-null, as must LoginAcesso.RepresRazao when there is
        /// no order number, because ToString is called on them directly.
        /// </summary>
        protected void StartPedido()
        {
            OpcRazao.Checked = true;
            // Clears the title filter keys that VerificaPendencia fills when the chosen client has
            // overdue installments.
            HttpContext.Current.Session["Gerais.DataFimTitulo"] = String.Empty;
            HttpContext.Current.Session["Gerais.DataIniTitulo"] = String.Empty;
            HttpContext.Current.Session["Gerais.ClienteTitulo"] = String.Empty;
            HttpContext.Current.Session["Gerais.RepresTitulo"] = String.Empty;
            // The lists must be bound before PreenchePedido, which selects items in them by text
            // or value. A lookup in an empty list finds nothing and leaves the selection at index
            // -1.
            CarregaCondicaoPagamento();
            CarregaClientes();
            CarregaModeloPedido();
            CarregaTipoPedido();
            // Model and sale type are not editable by the user. They are set from the client's
            // defaults in PosicionaCombosClientes and only read back from the lists.
            DDL_Modelo.Enabled = false;
            DDL_TipoVenda.Enabled = false;

            BtnFiltro.Enabled = true;

            // A non-empty order number in session means an existing order is being opened. An
            // empty string means a new order is being typed.
            if (HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString() != String.Empty)
            {
                // Button_Edit_Click branches on this flag: 1 updates the loaded header, 0 inserts
                // a new order.
                HttpContext.Current.Session["Gerais.Tipo"] = 1;  // Modo alteração 
                PreenchePedido();
                CarregaItensPedido();
                // Compares against the display text produced by the CASE in PreenchePedido, so 'D'
                // arrives here as "DIGITADO". Only DIGITADO and NOVO PEDIDO orders keep their
                // action buttons. Because & on bools evaluates both sides, both session reads
                // always happen.
                if ((HttpContext.Current.Session["TabPedido.Status"].ToString() != "DIGITADO") & (HttpContext.Current.Session["TabPedido.Status"].ToString() != "NOVO PEDIDO"))
                {
                    Button_Edit.Enabled = false;
                    Button_ExcluirPed.Enabled = false;
                    Button_Finalizar.Enabled = false;
                    Button_Itens.Enabled = false;
                }
                else
                {
                    Button_Itens.Enabled = true;
                    Button_ExcluirPed.Enabled = true;
                    Button_Finalizar.Enabled = true;
                }
                // Once an order exists its client cannot be changed, so both the client list and
                // the search filter are locked.
                DropDownList_Cli.Enabled = false;
                BtnFiltro.Enabled = false;
            }
            else
            {
                HttpContext.Current.Session["Gerais.Tipo"] = 0;    // Modo Inclusão
                // Display text only. MontaTabelaInclusao stores the status code "N" whatever this
                // box shows.
                TextBox_Status.Text = "PENDENTE";
                // {0:d} uses the current culture's short date pattern.
                TextBox_DataCadastro.Text = String.Format("{0:d}", DateTime.Now);
                TextBox_RepresRazao.Text = HttpContext.Current.Session["LoginAcesso.RepresRazao"].ToString();
                Button_Itens.Enabled = false;
                Button_ExcluirPed.Enabled = false;
                Button_Finalizar.Enabled = false;
                DropDownList_Cli.Focus();
                RB_Alterar.Enabled = true;
                RB_Encomenda.Enabled = true;
            }

            // Only profiles R and A may change orders. This check runs after the status branch, so
            // it overrides any enabling done there.
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() != "R" & HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() != "A")
            {
                Button_Edit.Enabled = false;
                Button_ExcluirPed.Enabled = false;
                Button_Finalizar.Enabled = false;
                Button_Itens.Enabled = false;
            }
            // Runs last so that an overdue-title block overrides both the status and the profile
            // rules. It reads Gerais.BloqueiaInclusao as it stands in session, and this method
            // does not reset that key.
            BloqueiaPedido();


        }
        /// <summary>
        /// Binds every row of Web_CondPag to the payment-condition list. Errors are swallowed, so a
        /// failed query just leaves the list unbound.
        /// </summary>
        protected void CarregaCondicaoPagamento()
        {
            StrSql.Clear();
            StrSql.Append("Select * From Web_CondPag");

            DataSet ds = new DataSet();
            // If the query throws, ds stays a DataSet with no tables. Tables[0] then throws in the
            // second try, and that is swallowed too, so the page renders with an empty list
            // instead of an error page. A null result skips binding.
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch
            {


            }

            try
            {
                if (ds != null)
                {
                    DropDownList_Condicao.DataSource = ds.Tables[0].DefaultView;
                    DropDownList_Condicao.DataBind();
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Builds the client list. The display text joins the name, PF or PJ, the city and the
        /// state, for example "X LTDA - (PJ) - CIDADE/UF". The value is CodCli_Asix, which later
        /// code matches with FindByValue. Only clients with status 'I' are listed.
        /// </summary>
        protected void CarregaClientes()
        {
            StrSql.Clear();
            StrSql.Append("Select CodCli_Asix, (Razao_Social + ' - (' + (Case When Tipo_Pessoa = 'F' Then 'PF' Else 'PJ' End) + ') - '  + RTRIM(WEB_Municip.Descricao) + '/' + Web_Cliente.Estado ) as Razao_Social from web_cliente ");
            // A left join, so clients with no matching municipality are still returned. With SQL
            // Server's default null concatenation, their display text becomes NULL.
            StrSql.Append(" Left Join WEB_Municip on Codigo = Web_Cliente.Municipio ");
            StrSql.Append(" where status = 'I'");
            // Profile R sees only clients whose Repres equals the representative code from the
            // login session. Other profiles see every client with status 'I'.
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R")
            {
                StrSql.Append(" And Repres = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString() + "'");
            }
            StrSql.Append(" Order By Razao_Social Asc");

            DataSet ds = new DataSet();
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch
            {


            }

            try
            {
                if (ds != null)
                {
                    DropDownList_Cli.DataSource = ds.Tables[0].DefaultView;
                    DropDownList_Cli.DataBind();
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Fills DDL_Modelo with model codes and descriptions. Errors leave the list empty, as in
        /// CarregaCondicaoPagamento.
        /// </summary>
        protected void CarregaModeloPedido()
        {
            StrSql.Clear();
            StrSql.Append("Select Modelo,Descricao From Web_Modelo");

            DataSet ds = new DataSet();
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch
            {


            }

            try
            {
                if (ds != null)
                {
                    DDL_Modelo.DataSource = ds.Tables[0].DefaultView;
                    DDL_Modelo.DataBind();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fills DDL_TipoVenda from Web_TipVenda. Errors leave the list empty, as in
        /// CarregaCondicaoPagamento.
        /// </summary>
        protected void CarregaTipoPedido()
        {
            StrSql.Clear();
            StrSql.Append("Select Tabela,Descricao From Web_TipVenda");

            DataSet ds = new DataSet();
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch
            {


            }

            try
            {
                if (ds != null)
                {
                    DDL_TipoVenda.DataSource = ds.Tables[0].DefaultView;
                    DDL_TipoVenda.DataBind();
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Loads the header of the order numbered in TabPedido.NumPed_Web, copies every column into
        /// TabPedido session keys, and then shows those keys in the controls. Any exception stores
        /// its message and redirects to Erro.aspx. If no row matches, for example because the
        /// representative is inactive, the controls keep their earlier values.
        /// </summary>
        protected void PreenchePedido()
        {
            try
            {
                StrSql.Clear();
                StrSql.Append("Select P.NumPed_Web,P.NumPed_Asix,P.NumLancto_Asix,P.SeuPedido,P.Data_Cadastro,");
                StrSql.Append(" P.Codigo_Cliente,P.Codigo_Representante, C.Razao_Social, R.Razao,");
                // Turns the one-letter status into display text. StartPedido,
                // Button_ExcluirPed_Click and LbtnRepetirPed_Click compare against these texts, so
                // renaming a label changes which orders stay editable. Codes not listed pass
                // through unchanged.
                StrSql.Append("(case when P.Status = 'P' then 'FAT.PARCIAL'");
                StrSql.Append("      when P.Status = 'A' then 'NÃO LIBERADO'");
                StrSql.Append("      when P.Status = 'D' then 'DIGITADO'");
                StrSql.Append("      when P.Status = 'N' then 'NOVO PEDIDO'");
                StrSql.Append("      when P.Status = 'I' then 'IMPORTADO'");
                StrSql.Append("      when P.Status = 'C' then 'CANCELADO'");
                StrSql.Append("      when P.Status = 'F' then 'FATURADO'");
                StrSql.Append("      when P.Status = 'B' then 'ENCERRADO'");
                StrSql.Append("      when P.Status = 'L' then 'LIBERADO'");
                StrSql.Append("      else P.Status end) as status,P.CondPag, CP.Descricao, P.Vlr_Total,P.Vlr_Total_Liquido,");
                StrSql.Append(" P.Observacao,P.CobrarFrete,P.Codigo_Empresa,P.Comprador,p.Impresso,");
                // Ped_RY is wrapped in isnull so its byte conversion below cannot meet DBNull.
                // CobrarFrete, Impresso, PodeAlterar and Encomenda have no such guard, and
                // Convert.ToByte throws on DBNull, which ends on the error page.
                StrSql.Append(" isnull(P.Ped_RY,0) as Ped_Ry, P.PodeAlterar, P.Encomenda, P.Modelo, P.TipoVenda, C.Email ");
                StrSql.Append(" From Web_Pedido as P");
                StrSql.Append(" Inner Join Web_Cliente as C on C.CodCli_Asix = p.Codigo_Cliente");
                // The inner joins need both the client and an active representative. If either is
                // missing the query returns no rows.
                StrSql.Append(" Inner Join Web_Representante as R on R.Codigo = P.Codigo_Representante and R.Ativo = 1");
                StrSql.Append(" Left Join Web_CondPag as CP on CP.Codigo = P.CondPag");
                StrSql.Append(" Where P.NumPed_Web = '" + HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString() + "'");
            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                // Response.Redirect with one argument ends the response by aborting the request
                // thread, so the return after it is not reached in practice.
                Response.Redirect("Erro.aspx");
                return;
            }


            DataSet dsPedido = new DataSet();
            try
            {
                dsPedido = pesquisa.RetornaDataSet(StrSql.ToString());

            }
            catch (Exception Ex)
            {

                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                if (dsPedido != null)
                {
                    if (dsPedido.Tables[0].Rows.Count > 0)
                    {
                        // Every column is copied into session as a string or byte. If more than
                        // one row came back, the values of the last row win.
                        foreach (DataRow row in dsPedido.Tables[0].Rows)
                        {

                            HttpContext.Current.Session["TabPedido.NumLancto_Asix"] = Convert.ToString(row["NumLancto_Asix"]);
                            HttpContext.Current.Session["TabPedido.NumPed_Asix"] = Convert.ToString(row["NumPed_Asix"]);
                            HttpContext.Current.Session["TabPedido.NumPed_Web"] = Convert.ToString(row["NumPed_Web"]);
                            HttpContext.Current.Session["TabPedido.SeuPedido"] = Convert.ToString(row["SeuPedido"]);
                            HttpContext.Current.Session["TabPedido.Codigo_Cliente"] = Convert.ToString(row["Codigo_Cliente"]);
                            HttpContext.Current.Session["TabPedido.Codigo_Representante"] = Convert.ToString(row["Codigo_Representante"]);
                            HttpContext.Current.Session["TabPedido.Status"] = Convert.ToString(row["Status"]);
                            HttpContext.Current.Session["TabPedido.Data_Cadastro"] = Convert.ToString(row["Data_Cadastro"]);
                            HttpContext.Current.Session["TabPedido.CondPag"] = Convert.ToString(row["CondPag"]);
                            HttpContext.Current.Session["TabPedido.Vlr_Total"] = Convert.ToString(row["Vlr_Total"]);
                            HttpContext.Current.Session["TabPedido.Vlr_Total_Liquido"] = Convert.ToString(row["Vlr_Total_Liquido"]);
                            HttpContext.Current.Session["TabPedido.Observacao"] = Convert.ToString(row["Observacao"]);
                            HttpContext.Current.Session["TabPedido.CobrarFrete"] = Convert.ToByte(row["CobrarFrete"]);
                            HttpContext.Current.Session["TabPedido.Codigo_Empresa"] = Convert.ToString(row["Codigo_Empresa"]);
                            HttpContext.Current.Session["TabPedido.Comprador"] = Convert.ToString(row["Comprador"]);
                            HttpContext.Current.Session["TabPedido.Impresso"] = Convert.ToByte(row["Impresso"]);
                            HttpContext.Current.Session["TabPedido.Ped_RY"] = Convert.ToByte(row["Ped_RY"]);
                            HttpContext.Current.Session["TabPedido.Nome_Cliente"] = Convert.ToString(row["Razao_Social"]);
                            HttpContext.Current.Session["TabPedido.Nome_Representante"] = Convert.ToString(row["Razao"]);
                            HttpContext.Current.Session["TabPedido.ConPag_Descricao"] = Convert.ToString(row["Descricao"]);
                            HttpContext.Current.Session["TabPedido.PodeAlterar"] = Convert.ToByte(row["PodeAlterar"]);
                            HttpContext.Current.Session["TabPedido.Encomenda"] = Convert.ToByte(row["Encomenda"]);
                            HttpContext.Current.Session["TabPedido.Modelo"] = Convert.ToString(row["Modelo"]);
                            HttpContext.Current.Session["TabPedido.TipoVenda"] = Convert.ToString(row["TipoVenda"]);
                            HttpContext.Current.Session["Gerais.Email_Cliente"] = Convert.ToString(row["Email"]);
                            String Ls_NumPedAsix;


                            // Normalises the Asix order number. A non-empty value of zero or less
                            // becomes "0", so "-5" becomes "0", while an empty value stays empty.
                            // Non-numeric text makes Convert.ToInt64 throw, which leads to the
                            // error page.
                            Ls_NumPedAsix = HttpContext.Current.Session["TabPedido.NumPed_Asix"].ToString();
                            if (Ls_NumPedAsix != "")
                            {
                                if (Convert.ToInt64(HttpContext.Current.Session["TabPedido.NumPed_Asix"]) <= 0)
                                    HttpContext.Current.Session["TabPedido.NumPed_Asix"] = "0";
                            }
                        }

                        TextBox_SeuPedido.Text = HttpContext.Current.Session["TabPedido.SeuPedido"].ToString();
                        TextBox_NumPed_Web.Text = HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString();
                        // Data_Cadastro must parse under the current culture, and is shown as
                        // day/month/year, such as "05/03/" followed by the year.
                        TextBox_DataCadastro.Text = String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(HttpContext.Current.Session["TabPedido.Data_Cadastro"]));
                        TextBox_RepresRazao.Text = HttpContext.Current.Session["TabPedido.Nome_Representante"].ToString();
                        TextBox_Obs.Text = HttpContext.Current.Session["TabPedido.Observacao"].ToString();
                        TextBox_Status.Text = HttpContext.Current.Session["TabPedido.Status"].ToString();
                        // N2 gives two decimals with culture grouping. In an invariant-style
                        // culture 1234.5 shows as "1,234.50".
                        TextBox_TotalLiq.Text = String.Format("{0:N2}", Convert.ToDecimal(HttpContext.Current.Session["TabPedido.Vlr_Total_Liquido"]));

                        TextBox_NumeroLancto.Text = HttpContext.Current.Session["TabPedido.NumLancto_Asix"].ToString();
                        // The payment condition is matched by its description text, and the other
                        // lists by value. If no item matches, IndexOf returns -1 and the selection
                        // is cleared.
                        DropDownList_Condicao.SelectedIndex = DropDownList_Condicao.Items.IndexOf(DropDownList_Condicao.Items.FindByText(HttpContext.Current.Session["TabPedido.ConPag_Descricao"].ToString()));
                        DDL_TipoVenda.SelectedIndex = DDL_TipoVenda.Items.IndexOf(DDL_TipoVenda.Items.FindByValue(HttpContext.Current.Session["TabPedido.TipoVenda"].ToString()));
                        DDL_Modelo.SelectedIndex = DDL_Modelo.Items.IndexOf(DDL_Modelo.Items.FindByValue(HttpContext.Current.Session["TabPedido.Modelo"].ToString()));

                        DropDownList_Cli.SelectedIndex = DropDownList_Cli.Items.IndexOf(DropDownList_Cli.Items.FindByValue(HttpContext.Current.Session["TabPedido.Codigo_Cliente"].ToString()));
                        // Mirrors the order's client into TabCli.CodCli_Asix, the key the
                        // inclusion path reads.
                        HttpContext.Current.Session["TabCli.CodCli_Asix"] = (Convert.ToString(HttpContext.Current.Session["TabPedido.Codigo_Cliente"]));
                        // Encomenda takes precedence over PodeAlterar. When neither flag is 1,
                        // both radio buttons keep whatever state they already had.
                        if (Convert.ToInt32(HttpContext.Current.Session["TabPedido.Encomenda"]) == 1)
                        {
                            RB_Encomenda.Checked = true;
                            RB_Alterar.Checked = false;
                        }
                        else
                        {
                            if (Convert.ToInt32(HttpContext.Current.Session["TabPedido.PodeAlterar"]) == 1)
                            {
                                RB_Encomenda.Checked = false;
                                RB_Alterar.Checked = true;
                            }
                        }
                        DDL_Modelo.Enabled = false;
                    }
                }

            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }

        /// <summary>
        /// Binds all item rows of the current order to GridView_Itens, with the product
        /// description. The inner join drops items whose product code has no row in Web_Produtos.
        /// Button_Finalizar_Click later uses this grid's row count.
        /// </summary>
        protected void CarregaItensPedido()
        {
            try
            {
                StrSql.Clear();
                StrSql.Append("Select I.*,P.Descricao From Web_ItemPed as I ");
                StrSql.Append(" Inner Join Web_Produtos as P on P.Codigo_Asix = I.CodigoProduto ");
                // The order number comes from session, the same key PreenchePedido may have just
                // rewritten from the database.
                StrSql.Append(" Where I.NumPed_Web = '" + HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString() + "'");
            }
            catch (Exception Ex)
            {

                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }


            DataSet ds = new DataSet();
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());

            }
            catch (Exception Ex)
            {

                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                if (ds != null)
                {
                    GridView_Itens.DataSource = ds.Tables[0].DefaultView;
                    GridView_Itens.DataBind();
                }


            }


            catch (Exception Ex)
            {

                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
            }

        }
        protected void TextBox_SeuPedido_TextChanged(object sender, EventArgs e)
        {

        }
        protected void Btn_LimparPed_Click(object sender, EventArgs e)
        {

        }
        protected void BtnAddPed_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Goes to the item page. The current order stays identified only through the TabPedido
        /// session keys.
        /// </summary>
        protected void Button_Itens_Click(object sender, EventArgs e)
        {
            Response.Redirect("ItemPedido.aspx");
        }
        /// <summary>
        /// When Gerais.Tipo is 1, the click updates the loaded header. Otherwise it inserts a new
        /// order through InsereNovoPedido.
        /// </summary>
        protected void Button_Edit_Click(object sender, EventArgs e)
        {

            if (Convert.ToInt32(HttpContext.Current.Session["Gerais.Tipo"]) == 1) //faz Alteração do Cabeçalho 
            {

                ValorSelecionado = string.Empty;
                try
                {
                    // The update needs a real payment condition. With no value or "Selecione",
                    // ValorSelecionado stays empty and the click changes nothing and shows
                    // nothing.
                    if (!String.IsNullOrEmpty(DropDownList_Condicao.SelectedValue))
                    {
                        if (DropDownList_Condicao.SelectedValue != "Selecione")
                        {
                            ValorSelecionado = DropDownList_Condicao.SelectedValue;
                        }
                        else
                        {
                            ValorSelecionado = string.Empty;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                    Response.Redirect("Erro.aspx");
                    return;
                }

                if (ValorSelecionado != string.Empty)
                {

                    StrSql.Clear();
                    // TrataAspas doubles single quotes so that free text stays inside its SQL
                    // literal, for example D'Avila becomes D''Avila.
                    StrSql.Append("Update Web_Pedido set Observacao = '" + TrataAspas(TextBox_Obs.Text) + "',");
                    // ValorSelecionado is a string, and strings ignore numeric format patterns, so
                    // "0000" has no effect here: "12" is written as "12".
                    StrSql.Append("CondPag = '" + TrataAspas(String.Format("{0:0000}", ValorSelecionado)) + "',");
                    StrSql.Append("SeuPedido = '" + TrataAspas(TextBox_SeuPedido.Text) + "'");
                    StrSql.Append(" Where NumPed_web = '" + TrataAspas(TextBox_NumPed_Web.Text) + "'");
                    try
                    {
                        pesquisa.ExecutaComandoSQL(StrSql.ToString());
                    }
                    catch (Exception Ex)
                    {
                        HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                        Response.Redirect("Erro.aspx");
                    }

                }
            }
            else
            {
                InsereNovoPedido();
            }

        }
        /// <summary>
        /// Deletes the order only when the status box reads exactly "NOVO PEDIDO" and the profile
        /// is R or A. Other cases return silently. The user is sent to Principal.aspx only when
        /// CancelaPedido reports success.
        /// </summary>
        protected void Button_ExcluirPed_Click(object sender, EventArgs e)
        {
            Int32 lnResultado = 0;
            // DIGITADO orders have this button enabled by StartPedido but still stop here, because
            // only the NOVO PEDIDO text passes.
            if (TextBox_Status.Text != "NOVO PEDIDO")
            {
                return;
            }

            //só exclui o pedido se estiver com status = Novo pedido
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R" | HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                try
                {
                    // The order number is reduced to letters, digits and whitespace before it
                    // reaches the SQL built in CancelaPedido.
                    lnResultado = CancelaPedido(TiraCaractereWeb(TextBox_NumPed_Web.Text));
                }
                catch (Exception Ex)
                {
                    HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                    Response.Redirect("Erro.aspx");
                    return;
                }
                if (lnResultado > 0)
                {
                    Response.Redirect("Principal.aspx");
                }
            }

        }

        /// <summary>
        /// Records a cancellation and then deletes the order. It computes the next cancellation
        /// sequence, reloads the order's Asix numbers, and inserts the cancellation row with the
        /// reason "Exclusao WEB". Only when that insert returns a value greater than zero does it
        /// delete the order, returning the result of the deletion. It returns 0 when the
        /// cancellation insert reports no success.
        /// </summary>
        private Int32 CancelaPedido(String NumeroPedido)
        {
            //Registra cancelamento e exclui o pedido 
            Int32 lnResultado;
            Int32 lnInclui;
            // Stays 0 when the table is empty, because Max returns NULL, so the first cancellation
            // gets sequence 1.
            Double dSequencia = 0;
            lnInclui = 0;

            // pega a última sequencia para pedidos Cancelados
            StrSql.Clear();
            StrSql.Append("Select Max(Sequencia) as Sequencia From Web_PedidoCancel");

            try
            {
                DataSet ds = pesquisa.RetornaDataSet(StrSql.ToString());


                if (ds != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (row["Sequencia"] != DBNull.Value)
                        {
                            dSequencia = Convert.ToDouble(row["Sequencia"]);
                        }
                        else
                        {
                            dSequencia = 0;
                        }

                    }
                }
                else
                {
                    //cria um novo
                    dSequencia = 0;

                }
            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
            }

            // The next sequence is one past the current maximum, for example 41 becomes 42, and is
            // later passed as the string "42".
            dSequencia = dSequencia + 1;


            StrSql.Clear();
            StrSql.Append("Select * From Web_Pedido Where NumPed_Web = '" + NumeroPedido + "'");

            {
                try
                {
                    DataSet ds;
                    ds = pesquisa.RetornaDataSet(StrSql.ToString());
                    // When no row matches, the loop does nothing and the three session keys keep
                    // their previous values. Only a null DataSet clears them.
                    if (ds != null)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            HttpContext.Current.Session["TabPedido.NumPed_Web"] = Convert.ToString(row["NumPed_Web"]);
                            HttpContext.Current.Session["TabPedido.NumLancto_Asix"] = Convert.ToString(row["NumLancto_Asix"]);
                            HttpContext.Current.Session["TabPedido.NumPed_Asix"] = Convert.ToString(row["NumPed_Asix"]);
                        }
                    }
                    else
                    {
                        HttpContext.Current.Session["TabPedido.NumPed_Web"] = "";
                        HttpContext.Current.Session["TabPedido.NumLancto_Asix"] = "";
                        HttpContext.Current.Session["TabPedido.NumPed_Asix"] = "";
                    }
                }
                catch (Exception Ex)
                {
                    HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                    Response.Redirect("Erro.aspx");
                }

                //inclui o cancelamento
                lnResultado = 0;
                try
                {
                    // The date comes from Gerais.DataAtual in session, not from the clock. The
                    // final argument is passed as the text "0".
                    lnInclui = pesquisa.RetornaInclusaoPedidoCanc(HttpContext.Current.Session["TabPedido.NumLancto_Asix"].ToString(), HttpContext.Current.Session["TabPedido.NumPed_Asix"].ToString(), Convert.ToString(dSequencia), HttpContext.Current.Session["Gerais.DataAtual"].ToString(), "Exclusao WEB", "0");
                }
                catch (Exception Ex)
                {
                    HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                    Response.Redirect("Erro.aspx");
                }

                if (lnInclui > 0)
                {
                    try
                    {
                        // Deletes using the order number just re-read from the database, not the
                        // text box value.
                        lnInclui = pesquisa.RetornaExclusaoPedido(HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString());
                    }
                    catch (Exception Ex)
                    {
                        HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                        Response.Redirect("Erro.aspx");
                    }
                    lnResultado = lnInclui;
                }
                return lnResultado;


            }
        }
        /// <summary>
        /// Keeps only characters that Char.IsLetter, Char.IsNumber or Char.IsWhiteSpace accept, so
        /// "0001'2-3" becomes "000123". Char.IsNumber also accepts non-ASCII numeric characters.
        /// </summary>
        private string TiraCaractereWeb(string Campo)
        {
            String lsCampo;
            lsCampo = string.Empty;

            foreach (char c in Campo)
            {
                if (Char.IsLetter(c) || Char.IsNumber(c) || Char.IsWhiteSpace(c))
                {
                    lsCampo = lsCampo + c;
                }
            }
            return lsCampo;
        }

        /// <summary>
        /// Returns null unchanged. Otherwise it doubles each single quote for use inside a SQL
        /// string literal.
        /// </summary>
        private string TrataAspas(string Valor)
        {
            if (Valor == null)
            {
                return Valor;
            }
            return Valor.Replace("'", "''");
        }

        /// <summary>
        /// Fills the client search grid. Non-admin profiles see only their representative's
        /// clients, and profile A sees clients with Liberado = '1'. Both require an active
        /// representative through the inner join. The selected radio button then adds a prefix
        /// filter on name, web code, or CNPJ or CPF.
        /// </summary>
        protected void PreencheGridCliente()
        {
            StrSql.Clear();
            StrSql.Append("Select C.CodCli_Asix, C.CodCli_Web, C.Razao_Social,(Case When C.Tipo_Pessoa = 'F' Then C.CPF Else C.CNPJ End) as CNpj, M.Descricao as Municipio, C.Estado ");
            StrSql.Append(" From Web_Cliente as C ");
            StrSql.Append(" Inner Join Web_Municip as M on M.Codigo = C.Municipio ");
            StrSql.Append(" Inner Join Web_Representante as R on R.Codigo = C.Repres and R.Ativo = 1");
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() != "A")
            {
                StrSql.Append(" Where C.Repres = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString() + "'");
            }
            else // Administrador
            {
                StrSql.Append(" Where C.Liberado = '1'");
            }


            try
            {
                if (OpcRazao.Checked)
                {
                    // Name search is a prefix match: typing "CASA" finds names that start with
                    // CASA.
                    StrSql.Append(" And C.Razao_Social Like '" + TrataAspas(TxtConteudo.Text) + "%'");
                }
                else if (OpcCodigo.Checked)
                {
                    // The typed text is parsed as a number and padded to six digits, so "42"
                    // searches for codes that start with "000042". Longer numbers keep all their
                    // digits, so "1234567" stays "1234567".
                    StrSql.Append(" And C.CodCli_Web Like '" + String.Format("{0:000000}", Convert.ToDouble(TxtConteudo.Text)) + "%'");
                }
                else if (OpcCnpj.Checked)
                {
                    // The same six-digit padding applies to both CNPJ and CPF, and either column
                    // may match.
                    StrSql.Append(" And (C.Cnpj Like '" + String.Format("{0:000000}", Convert.ToDouble(TxtConteudo.Text)) + "%'");
                    StrSql.Append(" Or C.Cpf Like '" + String.Format("{0:000000}", Convert.ToDouble(TxtConteudo.Text)) + "%')");
                }
            }
            catch
            {
                return;
            }
            StrSql.Append(" Order By C.Razao_Social Asc");

            DataSet ds = new DataSet();
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception Ex)
            {

                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            if (ds != null)
            {
                GridView_Cli.DataSource = ds.Tables[0].DefaultView;
                GridView_Cli.DataBind();
            }
        }

        /// <summary>
        /// Loads the client chosen in DropDownList_Cli into the TabCli keys and the client email
        /// key. Both client code keys are emptied first, so if no client is selected or no row is
        /// found they stay empty, and InsereNovoPedido stops on that.
        /// </summary>
        protected void CarregaClienteSelecionado()
        {
            ValorSelecionado = string.Empty;
            HttpContext.Current.Session["TabPedido.Codigo_Cliente"] = string.Empty;
            HttpContext.Current.Session["TabCli.CodCli_Asix"] = string.Empty;
            try
            {
                if (!String.IsNullOrEmpty(DropDownList_Cli.SelectedValue))
                {
                    // "Selecione" is treated like no selection, so the query below runs with an
                    // empty code and returns nothing.
                    if (DropDownList_Cli.SelectedValue != "Selecione")
                    {
                        ValorSelecionado = DropDownList_Cli.SelectedValue;

                    }
                }
            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }



            StrSql.Clear();
            StrSql.Append("Select CodCli_Asix,isnull(CodCli_Web,'') as CodCli_Web,Razao_Social,Nome_Fantasia,(Case When CNPJ is not null  Then CNPJ Else CPF End) as CPF_CNPJ,Endereco,Bairro,Municipio,Estado, Email, TipoVenda,ModeloPedVend, Repres From Web_Cliente");
            StrSql.Append(" Where CodCli_Asix = '" + TrataAspas(ValorSelecionado) + "'");

            DataSet dsCli = new DataSet();
            try
            {
                dsCli = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                if (dsCli != null)
                {
                    foreach (DataRow row in dsCli.Tables[0].Rows)
                    {
                        // Keys are set only for a row with a non-null code. With several rows, the
                        // last one wins.
                        if (row["CodCli_Asix"] != DBNull.Value)
                        {
                            HttpContext.Current.Session["TabCli.CodCli_Asix"] = Convert.ToString(row["CodCli_Asix"]);
                            HttpContext.Current.Session["TabCli.Razao_Social"] = Convert.ToString(row["Razao_Social"]);
                            HttpContext.Current.Session["Gerais.Email_Cliente"] = Convert.ToString(row["Email"]);
                        }

                    }
                }


            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        /// <summary>
        /// Creates a new order. The client code must be non-empty and numerically above zero, and a
        /// customer order number is required. After MontaTabelaInclusao fills the session, a model
        /// and a sale type are also required. Each failed check returns silently. On success the
        /// page switches to edit mode and StartPedido reloads the new order from the number stored
        /// in session.
        /// </summary>
        protected void InsereNovoPedido()
        {
            CarregaClienteSelecionado();
            if (HttpContext.Current.Session["TabCli.CodCli_Asix"].ToString() == "") { return; }
            if (Convert.ToDouble(HttpContext.Current.Session["TabCli.CodCli_Asix"]) <= 0) { return; }

            if (TextBox_SeuPedido.Text == "") { return; }
            if (TextBox_SeuPedido.Text == string.Empty) { return; }


            // This also computes a new order number through GeraNovoLancamento. When the checks
            // below return early, that number is held in session but nothing is written to the
            // database.
            MontaTabelaInclusao();

            // If a list had no value at all, MontaTabelaInclusao leaves the earlier session value
            // in place, so this check can pass on a model or sale type left by an earlier request.
            if (HttpContext.Current.Session["TabPedido.TipoVenda"].ToString() == string.Empty) { return; }
            if (HttpContext.Current.Session["TabPedido.Modelo"].ToString() == string.Empty) { return; }

            Int32 lnResultado = 0;

            try
            {
                // Passes every TabPedido key in a fixed positional order. The flag keys are
                // converted to bytes, and Convert.ToByte on a null key returns 0.
                lnResultado = pesquisa.RetornaInclusaoPedido(HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString(), HttpContext.Current.Session["TabPedido.NumPed_Asix"].ToString(), HttpContext.Current.Session["TabPedido.NumLancto_Asix"].ToString(), HttpContext.Current.Session["TabPedido.TipoVenda"].ToString(), HttpContext.Current.Session["TabPedido.Modelo"].ToString(), HttpContext.Current.Session["TabPedido.Codigo_Cliente"].ToString(), HttpContext.Current.Session["TabPedido.Codigo_Representante"].ToString(), HttpContext.Current.Session["TabPedido.SeuPedido"].ToString(), HttpContext.Current.Session["TabPedido.Status"].ToString(), HttpContext.Current.Session["TabPedido.Data_Cadastro"].ToString(), HttpContext.Current.Session["TabPedido.CondPag"].ToString(), HttpContext.Current.Session["TabPedido.Vlr_Total"].ToString(), HttpContext.Current.Session["TabPedido.Vlr_Total_Liquido"].ToString(), HttpContext.Current.Session["TabPedido.Observacao"].ToString(), Convert.ToByte(HttpContext.Current.Session["TabPedido.CobrarFrete"]), HttpContext.Current.Session["TabPedido.Codigo_Empresa"].ToString(), HttpContext.Current.Session["TabPedido.Comprador"].ToString(), Convert.ToByte(HttpContext.Current.Session["TabPedido.Impresso"]), Convert.ToByte(HttpContext.Current.Session["TabPedido.Ped_RY"]), Convert.ToByte(HttpContext.Current.Session["TabPedido.Encomenda"]), Convert.ToByte(HttpContext.Current.Session["TabPedido.PodeAlterar"]));
            }
            catch (Exception Ex)
            {

                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            if (lnResultado > 0)
            {
                HttpContext.Current.Session["Gerais.Tipo"] = 1;  // Modo alteração 
                // StartPedido reads TabPedido.NumPed_Web, now the generated number, so the page
                // reopens the order just inserted in edit mode.
                StartPedido();
            }
        }
        /// <summary>
        /// Fills the TabPedido keys for a new order: a fresh number, the logged-in representative,
        /// status "N", the session's current date, zero totals and cleared flags. It then copies
        /// model, sale type, payment condition and the two option flags from the controls.
        /// </summary>
        protected void MontaTabelaInclusao()
        {
            GeraNovoLancamento();
            HttpContext.Current.Session["TabPedido.Codigo_Representante"] = HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString();
            HttpContext.Current.Session["TabPedido.SeuPedido"] = TextBox_SeuPedido.Text;
            HttpContext.Current.Session["TabPedido.Status"] = "N";
            // Stored as ddMMyyyy, so day 5 of month 3 becomes "0503" followed by the four-digit
            // year. Gerais.DataAtual must parse under the current culture.
            HttpContext.Current.Session["TabPedido.Data_Cadastro"] = String.Format("{0:ddMMyyyy}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataAtual"]));
            // Reset to empty here, then overwritten below only when the payment-condition list has
            // a value.
            HttpContext.Current.Session["TabPedido.CondPag"] = "";
            HttpContext.Current.Session["TabPedido.Vlr_Total"] = "0";
            HttpContext.Current.Session["TabPedido.Vlr_Total_Liquido"] = "0";
            HttpContext.Current.Session["TabPedido.Observacao"] = TextBox_Obs.Text;
            HttpContext.Current.Session["TabPedido.CobrarFrete"] = 0;
            HttpContext.Current.Session["TabPedido.Codigo_Empresa"] = "";
            HttpContext.Current.Session["TabPedido.Comprador"] = "";
            HttpContext.Current.Session["TabPedido.Impresso"] = 0;
            HttpContext.Current.Session["TabPedido.Ped_RY"] = 0;
            HttpContext.Current.Session["TabPedido.Codigo_Cliente"] = HttpContext.Current.Session["TabCli.CodCli_Asix"].ToString();
            HttpContext.Current.Session["TabPedido.Nome_Cliente"] = HttpContext.Current.Session["TabCli.Razao_Social"].ToString();

            ValorSelecionado = string.Empty;
            // When the list has no value at all, TabPedido.Modelo is left as it was. "Selecione"
            // clears it, and that blocks the insert in InsereNovoPedido.
            if (!String.IsNullOrEmpty(DDL_Modelo.SelectedValue))
            {
                if (DDL_Modelo.SelectedValue != "Selecione")
                {
                    ValorSelecionado = DDL_Modelo.SelectedValue;
                    // The "00" pattern does not apply to a string value, so the selected value is
                    // stored exactly as it is.
                    HttpContext.Current.Session["TabPedido.Modelo"] = (String.Format("{0:00}", ValorSelecionado));
                }
                else
                {
                    HttpContext.Current.Session["TabPedido.Modelo"] = string.Empty;

                }
            }

            ValorSelecionado = string.Empty;
            if (!String.IsNullOrEmpty(DDL_TipoVenda.SelectedValue))
            {
                if (DDL_TipoVenda.SelectedValue != "Selecione")
                {
                    ValorSelecionado = DDL_TipoVenda.SelectedValue;
                    HttpContext.Current.Session["TabPedido.TipoVenda"] = String.Format("{0:00}", ValorSelecionado);
                }
                else
                {
                    HttpContext.Current.Session["TabPedido.TipoVenda"] = string.Empty;

                }
            }

            if (!String.IsNullOrEmpty(DropDownList_Condicao.SelectedValue))
            {
                if (DropDownList_Condicao.SelectedValue != "Selecione")
                {
                    ValorSelecionado = DropDownList_Condicao.SelectedValue;
                    HttpContext.Current.Session["TabPedido.CondPag"] = ValorSelecionado;
                }
                else
                {
                    HttpContext.Current.Session["TabPedido.CondPag"] = string.Empty;

                }
            }
            //Encomenda - Pode transformar o pedido em novo pedido
            if (RB_Encomenda.Checked == true)
            {
                HttpContext.Current.Session["TabPedido.Encomenda"] = 1;
            }
            else
            {
                HttpContext.Current.Session["TabPedido.Encomenda"] = 0;
            }

            //PodeAlterar - Pode alterar a quantidade de itens
            if (RB_Alterar.Checked == true)
            {
                HttpContext.Current.Session["TabPedido.PodeAlterar"] = 1;
            }
            else
            {
                HttpContext.Current.Session["TabPedido.PodeAlterar"] = 0;
            }
        }

        /// <summary>
        /// Looks for the client's installments that are due (DtVenc on or before now) and not fully
        /// paid (Vlr_Pago below Parc_Vlr). If any exist, it stores their details for the titles
        /// page, sets Gerais.BloqueiaInclusao to 1 and calls BloqueiaPedido. When there are none,
        /// only the flag is reset to 0, and controls that were already disabled stay disabled.
        /// </summary>
        protected void VerificaPendencia(String Cliente)
        {

            // Reset first, so a client with no overdue installments leaves the flag at 0 for later
            // BloqueiaPedido calls.
            HttpContext.Current.Session["Gerais.BloqueiaInclusao"] = 0;
            StrSql.Clear();
            StrSql.Append("Select * From  Web_Parc_Rec Where Cliente = '" + TrataAspas(Cliente) + "' And Vlr_Pago < Parc_Vlr and DtVenc<= GETDATE() ");

            DataSet ds = new DataSet();
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception Ex)
            {

                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            try
            {
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // Both date keys get the same due date, and with several overdue rows
                            // the last row's date is the one kept.
                            HttpContext.Current.Session["Gerais.DataFimTitulo"] = Convert.ToString(row["DtVenc"]);
                            HttpContext.Current.Session["Gerais.DataIniTitulo"] = Convert.ToString(row["DtVenc"]);
                            //código do cliente
                            if (!String.IsNullOrEmpty(DropDownList_Cli.SelectedValue))
                            {
                                if (DropDownList_Cli.SelectedValue != "Selecione")
                                {
                                    HttpContext.Current.Session["Gerais.ClienteTitulo"] = DropDownList_Cli.SelectedValue;
                                }
                                else
                                {
                                    HttpContext.Current.Session["Gerais.ClienteTitulo"] = String.Empty;
                                }
                            }
                            HttpContext.Current.Session["Gerais.RepresTitulo"] = HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString();

                        }
                        HttpContext.Current.Session["Gerais.BloqueiaInclusao"] = 1;
                        BloqueiaPedido();
                    }

                }
            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }

        /// <summary>
        /// Hides the stop image by default. When the overdue flag is 1, it shows the image and
        /// disables edit, delete and finish. A missing flag key converts to 0, so it counts as not
        /// blocked.
        /// </summary>
        protected void BloqueiaPedido()
        {
            ImgPare.Visible = false;

            //Bloqueado por título em aberto
            if (Convert.ToInt32(HttpContext.Current.Session["Gerais.BloqueiaInclusao"]) == 1)
            {
                // ImgPare_Click opens Titulos.aspx, which can use the title keys that
                // VerificaPendencia filled.
                ImgPare.Visible = true;
                Button_Edit.Enabled = false;
                Button_ExcluirPed.Enabled = false;
                Button_Finalizar.Enabled = false;
            }
        }

        /// <summary>
        /// Puts the next web order number in session, one past the current maximum and padded to
        /// twelve digits: a maximum of 41 gives "000000000042". An empty table yields NULL, the
        /// counter stays 0 and becomes "000000000001". Both Asix number keys are set to empty.
        /// </summary>
        protected void GeraNovoLancamento()
        {
            double iNumPedWeb = 0;
            StrSql.Clear();
            StrSql.Append("Select Max(NumPed_Web) as NumPed_Web, Max(NumPed_Asix) as NumPed_Asix From Web_Pedido ");



            DataSet ds = pesquisa.RetornaDataSet(StrSql.ToString());
            try
            {
                if (ds != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (row["NumPed_Web"] != DBNull.Value)
                        {


                            //Somente um registro
                            iNumPedWeb = Convert.ToDouble(row["NumPed_Web"]) + 1;
                            Convert.ToDouble(row["NumPed_Asix"]);


                            // Twelve-digit zero padding keeps the numbers in step when NumPed_Web
                            // values are compared as text.
                            HttpContext.Current.Session["TabPedido.NumPed_Web"] = String.Format("{0:000000000000}", iNumPedWeb);
                            HttpContext.Current.Session["TabPedido.NumPed_Asix"] = "";
                            HttpContext.Current.Session["TabPedido.NumLancto_Asix"] = "";
                        }
                    }
                    if (iNumPedWeb == 0)
                    {
                        iNumPedWeb = 1;
                        HttpContext.Current.Session["TabPedido.NumPed_Web"] = String.Format("{0:000000000000}", iNumPedWeb);
                        HttpContext.Current.Session["TabPedido.NumPed_Asix"] = "";
                        HttpContext.Current.Session["TabPedido.NumLancto_Asix"] = "";
                    }
                }

            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        protected void DropDownList_Condicao_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void DropDownList_Condicao_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Finishes the order only if the item grid shows at least one row. The grid rows come from
        /// the last binding, kept in view state. The status becomes 'D', shown as DIGITADO, and
        /// panel1 then reveals the report choices.
        /// </summary>
        protected void Button_Finalizar_Click(object sender, EventArgs e)
        {

            if (GridView_Itens.Rows.Count > 0)
            {
                StrSql.Clear();
                // The order number is taken from the text box, with quotes doubled.
                StrSql.Append("Update Web_Pedido set Status = 'D' Where NumPed_web = '" + TrataAspas(TextBox_NumPed_Web.Text) + "'");

                try
                {
                    pesquisa.ExecutaComandoSQL(StrSql.ToString());
                }
                catch (Exception Ex)
                {
                    HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                    Response.Redirect("Erro.aspx");
                    return;
                }
                // panel1 holds the report options that lbtngerar_Click reads.
                panel1.Visible = true;
            }
        }
        /// <summary>
        /// Keeps the session flags in step with the radio buttons. When Encomenda is checked it
        /// wins and returns early, setting PodeAlterar to 0. RB_Selecao_CheckedChanged contains the
        /// same logic.
        /// </summary>
        protected void RB_Opcao_CheckedChanged(object sender, EventArgs e)
        {
            if (RB_Encomenda.Checked == true)
            {
                HttpContext.Current.Session["TabPedido.PodeAlterar"] = 0;
                HttpContext.Current.Session["TabPedido.Encomenda"] = 1;
                return;
            }

            if (RB_Alterar.Checked == true)
            {
                HttpContext.Current.Session["TabPedido.PodeAlterar"] = 1;
                HttpContext.Current.Session["TabPedido.Encomenda"] = 0;
            }


        }

        /// <summary>
        /// Same logic as RB_Opcao_CheckedChanged: Encomenda takes precedence, and if neither button
        /// is checked the flags stay as they were.
        /// </summary>
        protected void RB_Selecao_CheckedChanged(object sender, EventArgs e)
        {
            if (RB_Encomenda.Checked == true)
            {
                HttpContext.Current.Session["TabPedido.PodeAlterar"] = 0;
                HttpContext.Current.Session["TabPedido.Encomenda"] = 1;
                return;
            }

            if (RB_Alterar.Checked == true)
            {
                HttpContext.Current.Session["TabPedido.PodeAlterar"] = 1;
                HttpContext.Current.Session["TabPedido.Encomenda"] = 0;
            }

        }
        protected void DDL_Modelo_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void DDLI_ModeloPedido_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void DDL_TipoVenda_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void DDLI_TipoVenda_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void DropDownList_Cli_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void TextBox_SeuPedidoCapa_TextChanged(object sender, EventArgs e)
        {

        }
        protected void DropDownList_Cli_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Runs when the client list loads on a request. For a selected client it reruns the
        /// overdue check every time. It copies the client's defaults into the lists only when the
        /// postback was raised by this dropdown, so other postbacks keep the model, sale type and
        /// condition already chosen.
        /// </summary>
        protected void DropDownList_Cli_Load(object sender, EventArgs e)
        {
            String lsCodCliAsix;
            lsCodCliAsix = string.Empty;
            //Reposiciona o cliente após reload
            if (!String.IsNullOrEmpty(DropDownList_Cli.SelectedValue))
            {
                if (DropDownList_Cli.SelectedValue != "Selecione")
                {
                    lsCodCliAsix = DropDownList_Cli.SelectedValue;
                    VerificaPendencia(lsCodCliAsix);
                    // __EVENTTARGET is the form field ASP.NET sets to the UniqueID of the control
                    // that caused an automatic postback.
                    if (Request.Form["__EVENTTARGET"] == DropDownList_Cli.UniqueID)
                        PosicionaCombosClientes(lsCodCliAsix);
                }
            }

        }
        /// <summary>
        /// Reads the client's default payment condition, sale type and model and selects them in
        /// the three lists. The session keys are overwritten only when the client's CondPag is not
        /// null. Otherwise the previous session values drive the selection. A value with no
        /// matching item clears that list's selection.
        /// </summary>
        protected void PosicionaCombosClientes(String Cliente)
        {

            StrSql.Clear();
            StrSql.Append("Select CondPag,TipoVenda,ModeloPedVend,Repres From Web_Cliente Where CodCli_Asix = '" + TrataAspas(Cliente) + "'");

            DataSet ds;
            ds = pesquisa.RetornaDataSet(StrSql.ToString());
            try
            {
                if (ds != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (row["CondPag"] != DBNull.Value)
                        {
                            HttpContext.Current.Session["TabPedido.CondPag"] = Convert.ToString(row["CondPag"]);
                            HttpContext.Current.Session["TabPedido.Modelo"] = Convert.ToString(row["ModeloPedVend"]);
                            HttpContext.Current.Session["TabPedido.TipoVenda"] = Convert.ToString(row["TipoVenda"]);
                        }

                    }
                }
            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            // Matches by value, unlike PreenchePedido, which matches the payment condition by
            // description text.
            DropDownList_Condicao.SelectedIndex = DropDownList_Condicao.Items.IndexOf(DropDownList_Condicao.Items.FindByValue(HttpContext.Current.Session["TabPedido.CondPag"].ToString()));
            DDL_TipoVenda.SelectedIndex = DDL_TipoVenda.Items.IndexOf(DDL_TipoVenda.Items.FindByValue(HttpContext.Current.Session["TabPedido.TipoVenda"].ToString()));
            DDL_Modelo.SelectedIndex = DDL_Modelo.Items.IndexOf(DDL_Modelo.Items.FindByValue(HttpContext.Current.Session["TabPedido.Modelo"].ToString()));

        }
        protected void DropDownList_Cli_PreRender(object sender, EventArgs e)
        {

        }
        protected void ImgPare_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("Titulos.aspx");
        }
        /// <summary>
        /// With rbrelat1 checked, the report type is 2 and CopiaPedidoIpi.aspx opens. Otherwise the
        /// type is 1 and CopiaPedido.aspx opens.
        /// </summary>
        protected void lbtngerar_Click(object sender, EventArgs e)
        {
            if (rbrelat1.Checked)
            {
                HttpContext.Current.Session["Gerais.TipoRelat"] = 2;
                Response.Redirect("CopiaPedidoIpi.aspx");
                return;
            }
            HttpContext.Current.Session["Gerais.TipoRelat"] = 1;
            Response.Redirect("CopiaPedido.aspx");
        }
        /// <summary>
        /// Copies the current order. It keeps the source number, generates a new one, copies the
        /// header, the item rows and the kit rows under the new number, and then reopens the page
        /// in edit mode on the copy. Each copy is a separate command. A failure redirects to
        /// Erro.aspx and the later copies do not run.
        /// </summary>
        protected void LbtnRepetirPed_Click(object sender, EventArgs e)
        {
            // Read before GeraNovoLancamento overwrites TabPedido.NumPed_Web with the new number.
            String lsNumeroPedido = HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString();
            HttpContext.Current.Session["TabPedido.NumLancto_Asix"] = "";
            GeraNovoLancamento();


            //Copia o Cabeçalho
            StrSql.Clear();
            // A positional Insert ... Select, so the selected columns must line up with
            // Web_Pedido's column order. SeuPedido is blank, the status is 'N' and the date is the
            // server's current time, so the copy opens as NOVO PEDIDO.
            StrSql.Append("Insert Into Web_Pedido Select '" + HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString() + "','" + HttpContext.Current.Session["TabPedido.NumPed_Asix"].ToString() + "','"+ HttpContext.Current.Session["TabPedido.NumLancto_Asix"].ToString()+"', TipoVenda, Modelo, Codigo_Cliente, Codigo_Representante, '', 'N', GetDate(), CondPag, Vlr_Total, Vlr_Total_Liquido, Observacao, CobrarFrete, Codigo_Empresa, Comprador, Impresso, Ped_RY, PodeAlterar, Encomenda From Web_Pedido Where NumPed_Web = '" + lsNumeroPedido + "'");

            try
            {
                pesquisa.ExecutaComandoSQL(StrSql.ToString());
            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            //Copia os itens 
            StrSql.Clear();
            // Items keep their item numbers, products, quantities and prices, and only the three
            // order number columns change.
            StrSql.Append("Insert Into Web_ItemPed Select '" + HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString() + "','" + HttpContext.Current.Session["TabPedido.NumPed_Asix"].ToString() + "','"+ HttpContext.Current.Session["TabPedido.NumLancto_Asix"].ToString() + "', ItemPed, CodigoProduto, Compl1, Qtde, PrVenda_Unitario, PrVenda_Unitario_Liq, Porcent_Desconto, Valor_Item, Valor_Desconto, Valor_Item_Liq, ListaPreco, FretenoItem From Web_ItemPed Where NumPed_Web = '" + lsNumeroPedido +"'");

            try
            {
                pesquisa.ExecutaComandoSQL(StrSql.ToString());
            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            //Copia os KITS 
            StrSql.Clear();
            // Kit rows get the new web number and an empty third column. Their item numbers still
            // match the copied items.
            StrSql.Append("Insert Into Web_ListaPV Select '" + HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString() + "','" + HttpContext.Current.Session["TabPedido.NumPed_Asix"].ToString() + "','', ItemKit, ItemPed, CodProd, Qtd From Web_ListaPV  Where NumPed_Web = '" + lsNumeroPedido + "'");

            try
            {
                pesquisa.ExecutaComandoSQL(StrSql.ToString());

            }
            catch (Exception Ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = Ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }


            StrSql.Clear();
            HttpContext.Current.Session["Gerais.Tipo"] = 1; // Alteração(Carrega pedido digitado)
            // Reloads the copy from the database so that the controls and the TabPedido keys
            // describe the new order.
            PreenchePedido();
            CarregaItensPedido();
            // Repeats StartPedido's status rule on the copy's display status. NOVO PEDIDO keeps
            // the item, delete and finish buttons enabled.
            if ((HttpContext.Current.Session["TabPedido.Status"].ToString() != "DIGITADO") & (HttpContext.Current.Session["TabPedido.Status"].ToString() != "NOVO PEDIDO"))
            {
                Button_Edit.Enabled = false;
                Button_ExcluirPed.Enabled = false;
                Button_Finalizar.Enabled = false;
                Button_Itens.Enabled = false;
            }
            else
            {
                Button_Itens.Enabled = true;
                Button_ExcluirPed.Enabled = true;
                Button_Finalizar.Enabled = true;
            }
            DropDownList_Cli.Enabled = false;

        }
        protected void RB_Encomenda_CheckedChanged(object sender, EventArgs e)
        {

        }
        protected void RB_Alterar_CheckedChanged(object sender, EventArgs e)
        {

        }
        protected void BtnPesqFiltro_Click(object sender, EventArgs e)
        {
            PreencheGridCliente();
        }
        protected void GridView_Cli_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void GridView_Cli_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

        }
        protected void BtnCancFiltro_Click(object sender, EventArgs e)
        {
            Panel_Filtro.Visible = false;
        }
        /// <summary>
        /// Moves to the requested page and reruns the search with the current filter text and
        /// option.
        /// </summary>
        protected void GridView_Cli_PageIndexChanging1(object sender, GridViewPageEventArgs e)
        {
            GridView_Cli.PageIndex = e.NewPageIndex;
            PreencheGridCliente();
        }
        protected void GridView_Cli_RowCommand(object sender, GridViewCommandEventArgs e)
        {

        }
        /// <summary>
        /// Takes the second cell's text of the selected grid row as the client code. It selects the
        /// matching item in DropDownList_Cli (no match leaves it unselected), runs the overdue
        /// check, applies the client's defaults to the lists, and closes the filter panel.
        /// </summary>
        protected void GridView_Cli_SelectedIndexChanged1(object sender, EventArgs e)
        {

            DropDownList_Cli.SelectedIndex = DropDownList_Cli.Items.IndexOf(DropDownList_Cli.Items.FindByValue(GridView_Cli.SelectedRow.Cells[1].Text));
            String lsCodCliAsix;
            lsCodCliAsix = string.Empty;

            lsCodCliAsix = GridView_Cli.SelectedRow.Cells[1].Text;
            VerificaPendencia(lsCodCliAsix);
            PosicionaCombosClientes(lsCodCliAsix);
            Panel_Filtro.Visible = false;
            TextBox_SeuPedido.Focus();

        }
        protected void GridView_Cli_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }
        /// <summary>
        /// Opens the client search panel and puts the cursor in its text box. StartPedido disables
        /// this button for an existing order.
        /// </summary>
        protected void BtnFiltro_Click(object sender, EventArgs e)
        {
            Panel_Filtro.Visible = true;
            TxtConteudo.Focus();
        }
        protected void Btn_Voltar_Click(object sender, EventArgs e)
        {
            Response.Redirect("Principal.aspx");
        }
    }
}
