/*
 * Data access for a web ordering site: each database method creates a Conexao, takes its
 * SqlConnection from getConexao, runs one or more SQL commands and closes the connection in a
 * finally block. Read methods return a DataSet, a page of rows, a single string, or write computed
 * prices into the session, while insert methods return the affected row count with 0 meaning no
 * connection or a failed command. The StrSql builder is an instance field shared by every method
 * that builds SQL, and each one clears it before appending, so one instance must not run two of
 * these methods at the same time. RetornaExclusaoPedido and ExecutaComandoSQL have no catch, so
 * their database errors reach the caller instead of becoming 0. ExportPDF needs no connection: it
 * renders an order report to a PDF file, mails it using SMTP settings read from the session, then
 * deletes the file.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Net.Mime;
using System.Data.SqlClient;
using System.Text;
using System.Web.UI.WebControls;
using System.IO;

namespace WebPedidos
{
    /// <summary>
    /// Holds no connection between calls; only StrSql persists, so the same instance can serve many
    /// requests in sequence but not in parallel.
    /// </summary>
    public class ComandoSQL
    {
        /// <summary>
        /// Scratch buffer for the SQL text of the insert, delete and price methods; its content is
        /// only meaningful between a method's Clear call and the SqlCommand built from it.
        /// </summary>
        public System.Text.StringBuilder StrSql = new System.Text.StringBuilder();

        /// <summary>
        /// Runs the caller's SQL text exactly as given and loads every result set into a new
        /// DataSet; null means either no connection or any exception during the query, and the
        /// caller cannot tell which.
        /// </summary>
        public DataSet RetornaDataSet(string StrSqlQuery)
        {
            // ClearAllPools empties every SqlClient pool in the process, so each call ends up on a
            // fresh physical connection and pooled connections held for other requests are
            // discarded when they close; every database method here repeats this step.
            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            // A null connection from getConexao is the only failure reported before a command is
            // built.
            if (Conn == null)
            {
                return null;
            }
            else
            {
                try
                {
                    SqlCommand Cmm = new SqlCommand(StrSqlQuery, Conn);
                    SqlDataAdapter mAdapter = new SqlDataAdapter(Cmm);
                    DataSet vDs = new DataSet();
                    // Fill opens the connection itself if it is closed and leaves it as it found
                    // it; the finally block closes it in every case.
                    mAdapter.Fill(vDs);

                    return vDs;
                }
                catch
                {
                    // Swallows the exception, so syntax errors and timeouts look the same as a
                    // missing connection to the caller.
                    return null;
                }
                finally
                {
                    Conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns at most TamanhoPagina rows starting at the zero-based row Inicio of the query's
        /// first result set; with Tipo "proximo" an empty page past the end is replaced by the
        /// previous page, and null means no connection or a failure.
        /// </summary>
        public DataTable RetornaDataSetC(string StrSqlQuery, int Inicio, int TamanhoPagina, string Tipo)
        {
            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return null;
            }
            else
            {
                try
                {
                    SqlCommand Cmm = new SqlCommand(StrSqlQuery, Conn);
                    SqlDataAdapter mAdapter = new SqlDataAdapter(Cmm);
                    DataTable vDt = new DataTable();
                    // This Fill overload still runs the whole query and skips the first Inicio
                    // rows on the client side, so a later page costs as much server work as
                    // reading all earlier rows.
                    mAdapter.Fill(Inicio, TamanhoPagina, vDt);
                    // Only the exact, case-sensitive text "proximo" enables the step-back; any
                    // other Tipo returns the empty page as is.
                    if (Tipo == "proximo")
                    {
                        if (vDt.Rows.Count == 0)
                        {
                            if (Inicio > 0)
                            {
                                // Example: page size 20, query with 35 rows, Inicio 40 returns
                                // nothing, so Inicio becomes 20 and the refill gives rows 20 to 34
                                // (15 rows); Inicio is a local copy, so the caller never learns
                                // the start was moved back, and an Inicio below TamanhoPagina
                                // becomes negative here and makes Fill throw, which the catch
                                // turns into null.
                                Inicio = Inicio - TamanhoPagina;
                                mAdapter.Fill(Inicio, TamanhoPagina, vDt);
                            }

                        }
                    }
                    return vDt;

                }
                catch
                {
                    return null;
                }
                finally
                {
                    Conn.Close();
                }
            }
        }

        /// <summary>
        /// Computes two prices for one product and leaves them in the session under
        /// Gerais.ValorSemIPI and Gerais.ValorComIPI; it returns nothing, so callers read the
        /// session afterwards.
        /// </summary>
        public void RetornaPrecoproduto(string ModeloPedido, string Produto, string TipoVenda)
        {
            double vlrMaximo = 0;
            double peripi = 0;
            double Percent_ = 0;

            // Both session values are reset first, so they read 0 when the connection is missing
            // and the method returns early.
            HttpContext.Current.Session["Gerais.ValorComIPI"] = 0;
            HttpContext.Current.Session["Gerais.ValorSemIPI"] = 0;

            StrSql.Clear();
            // Looks up the product's maximum price from the price list linked to the order model,
            // together with the product's Peripi percentage used later for the with-IPI price.
            StrSql.Append("select ValorMaximo, PR.Peripi from Web_Produto_ListaPreco as P ");
            StrSql.Append(" Inner Join Web_Modelo as M on M.Modelo = @ModeloPedido And M.ListaPreco = P.CodigoLista");
            StrSql.Append(" Inner Join Web_ListaPreco as L on L.Codigo = P.CodigoLista ");
            StrSql.Append(" Inner Join Web_Produtos as PR on PR.Codigo_Asix = P.Produto");
            StrSql.Append(" Where p.Produto = @Produto");

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return;
            }
            else
            {
                try
                {
                    SqlCommand Cmm = new SqlCommand(StrSql.ToString(), Conn);
                    Cmm.Parameters.AddWithValue("@ModeloPedido", (object)ModeloPedido ?? DBNull.Value);
                    Cmm.Parameters.AddWithValue("@Produto", (object)Produto ?? DBNull.Value);
                    SqlDataAdapter mAdapter = new SqlDataAdapter(Cmm);

                    DataSet vDs = new DataSet();
                    mAdapter.Fill(vDs);

                    if (vDs != null)
                    {
                        if (vDs.Tables[0].Rows.Count > 0)
                        {
                            // With several matching rows the loop keeps the values of the last
                            // one, in whatever order the server returns them.
                            foreach (DataRow vRows in vDs.Tables[0].Rows)
                            {
                                vlrMaximo = Convert.ToDouble(vRows["ValorMaximo"]);
                                peripi = Convert.ToDouble(vRows["Peripi"]);
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure of the first query zeroes both values, which makes both computed
                    // prices 0 whatever the second query returns.
                    vlrMaximo = 0;
                    peripi = 0;
                }
            }

            StrSql.Clear();
            StrSql.Append("Select Percent_ From Web_TipVenda Where Tabela = @TipoVenda");

            // The second query reuses the connection from the first block, which was not closed
            // there; the finally below is what closes it for both queries.
            try
            {
                SqlCommand Cmm = new SqlCommand(StrSql.ToString(), Conn);
                Cmm.Parameters.AddWithValue("@TipoVenda", (object)TipoVenda ?? DBNull.Value);
                SqlDataAdapter mAdapter = new SqlDataAdapter(Cmm);

                DataSet vDs = new DataSet();
                mAdapter.Fill(vDs);

                if (vDs != null)
                {
                    if (vDs.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow vRows in vDs.Tables[0].Rows)
                        {
                            // Percent_ is the discount rate for the sale type; an empty result
                            // leaves it 0, so no discount is taken.
                            Percent_ = Convert.ToDouble(vRows["Percent_"]);
                        }
                    }
                }
            }
            catch
            {
                Percent_ = 0;
            }
            finally
            {
                Conn.Close();
            }

            //Vlr SemIPI
            HttpContext.Current.Session["Gerais.ValorSemIPI"] = vlrMaximo;
            // Both prices start from the same list price, so the two results differ only by the
            // Peripi increase.
            HttpContext.Current.Session["Gerais.ValorComIPI"] = vlrMaximo;

            // Without IPI: the list price minus Percent_ percent; for a price of 100 and Percent_
            // 5 this stores 95.
            double Resultado = (Convert.ToDouble(HttpContext.Current.Session["Gerais.ValorSemIPI"]) * Percent_) / 100;
            HttpContext.Current.Session["Gerais.ValorSemIPI"] = Convert.ToDouble(HttpContext.Current.Session["Gerais.ValorSemIPI"]) - Resultado;

            // With IPI the Peripi percentage is added before the discount: price 100 with Peripi
            // 10 gives 110 here.
            Resultado = (Convert.ToDouble(HttpContext.Current.Session["Gerais.ValorComIPI"]) * peripi) / 100;
            HttpContext.Current.Session["Gerais.ValorComIPI"] = Convert.ToDouble(HttpContext.Current.Session["Gerais.ValorComIPI"]) + Resultado;
            // The discount is then taken from the price that already includes IPI, so 110 minus 5
            // percent stores 104.5, not 100 plus 10 minus 5.
            Resultado = (Convert.ToDouble(HttpContext.Current.Session["Gerais.ValorComIPI"]) * Percent_) / 100;
            HttpContext.Current.Session["Gerais.ValorComIPI"] = Convert.ToDouble(HttpContext.Current.Session["Gerais.ValorComIPI"]) - Resultado;
        }

        /// <summary>
        /// Runs the caller's SQL and returns the ValorGerado column of its last row as text,
        /// falling back to "00"; a missing connection instead returns an empty string, so callers
        /// see two different fallback values.
        /// </summary>
        public string RetornaValor(string StrSqlQuery)
        {
            // "00" is the result when the query yields no rows, throws, or yields a value shorter
            // than two characters.
            string retorno = "00";
            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return System.String.Empty;
            }
            else
            {
                try
                {
                    SqlCommand Cmm = new SqlCommand(StrSqlQuery, Conn);
                    SqlDataAdapter mAdapter = new SqlDataAdapter(Cmm);

                    DataSet vDs = new DataSet();
                    mAdapter.Fill(vDs);

                    if (vDs != null)
                    {
                        if (vDs.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vRows in vDs.Tables[0].Rows)
                            {
                                // Convert.ToString turns a database null into an empty string,
                                // which the check below then maps to "00".
                                retorno = Convert.ToString(vRows["ValorGerado"]);
                            }
                        }
                    }

                    // Catches a ValorGerado value that was present but empty.
                    if (retorno == "")
                        retorno = "00";

                    // Substring never returns null, so the comparison itself never matches; the
                    // fallback comes from the exception Substring(2) throws for a value of length
                    // 0 or 1. Example: "7" becomes "00", while "12" gives an empty substring and
                    // stays "12".
                    try
                    {
                        if (retorno.Substring(2) == null)
                            retorno = "00";
                    }
                    catch
                    {
                        retorno = "00";
                    }

                    return retorno;
                }
                catch
                {
                    return retorno;
                }
                finally
                {
                    Conn.Close();
                }
            }
        }

        /// <summary>
        /// Cancels web order NumPed_Web in one transaction: deletes its kit lines, deletes its
        /// items and marks the order with status 'C'.
        /// </summary>
        public int RetornaExclusaoPedido(string NumPed_Web)
        {
            int retorno = 0;

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                try
                {
                    // BeginTransaction needs an open connection, so this method depends on
                    // getConexao handing one back already open; there is no catch, so a failure
                    // skips the commit and the exception reaches the caller after the finally
                    // closes the connection.
                    SqlTransaction Transacao = Conn.BeginTransaction();

                    StrSql.Clear();
                    StrSql.Append("Delete From Web_ListaPV Where NumPed_Web = @NumPed_Web");

                    SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn, Transacao);
                    LCmd.Parameters.AddWithValue("@NumPed_Web", (object)NumPed_Web ?? DBNull.Value);
                    // retorno is overwritten by each statement, so only the row count of the last
                    // command survives.
                    retorno = LCmd.ExecuteNonQuery();
                    LCmd.Dispose();

                    StrSql.Clear();
                    StrSql.Append("Delete From Web_ItemPed Where NumPed_Web = @NumPed_Web");

                    SqlCommand ICmd = new SqlCommand(StrSql.ToString(), Conn, Transacao);
                    ICmd.Parameters.AddWithValue("@NumPed_Web", (object)NumPed_Web ?? DBNull.Value);
                    retorno = ICmd.ExecuteNonQuery();
                    ICmd.Dispose();

                    StrSql.Clear();
                    StrSql.Append("Update Web_Pedido Set Status = 'C' Where NumPed_Web = @NumPed_Web");

                    SqlCommand Cmd = new SqlCommand(StrSql.ToString(), Conn, Transacao);
                    Cmd.Parameters.AddWithValue("@NumPed_Web", (object)NumPed_Web ?? DBNull.Value);
                    // The final result is the number of Web_Pedido rows updated, normally 1 for an
                    // existing order and 0 when no order has that number, even if item rows were
                    // deleted.
                    retorno = Cmd.ExecuteNonQuery();
                    Cmd.Dispose();

                    // Nothing is committed until all three statements succeed, so a failure in any
                    // of them leaves the lines, items and status unchanged.
                    Transacao.Commit();
                }
                finally
                {
                    Conn.Close();
                }
            }

            // Also reached with 0 when the connection was null, which matches the result for an
            // order that does not exist.
            return retorno;
        }

        /// <summary>
        /// Inserts one row into Web_PedidoCancel from text arguments and returns the affected row
        /// count, or 0 on a missing connection or failed insert.
        /// </summary>
        public int RetornaInclusaoPedidoCanc(string NumLancto_Renlara, string NumPed_Renlara, string Sequencia, string Data_C, string Motivo, string CancReconsiderado)
        {
            int retorno = 0;

            SqlParameter lDate = new SqlParameter();
            lDate.ParameterName = "@Date";
            lDate.SqlDbType = System.Data.SqlDbType.Date;
            // Convert.ToDateTime parses Data_C with the current culture, and this runs before the
            // try, so an unparseable date throws out of the method instead of returning 0; lDate
            // is never added to a command, only its formatted string value is used.
            lDate.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(Data_C));

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                StrSql.Clear();
                // VALUES without a column list fills columns by position, so the parameter order
                // here must match the table's column order exactly.
                StrSql.Append("Insert into Web_PedidoCancel Values (@NumLancto_Renlara, @NumPed_Renlara, @Sequencia, @Data_C, @Motivo, @CancReconsiderado)");

                SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn);

                LCmd.Parameters.AddWithValue("@NumLancto_Renlara", (NumLancto_Renlara));
                LCmd.Parameters.AddWithValue("@NumPed_Renlara", (NumPed_Renlara));
                LCmd.Parameters.AddWithValue("@Sequencia", (Sequencia));
                LCmd.Parameters.AddWithValue("@Data_C", (lDate.Value));
                LCmd.Parameters.AddWithValue("@Motivo", (Motivo));
                // Converted outside the try, so a value that is not a number from 0 to 255 throws
                // to the caller.
                LCmd.Parameters.AddWithValue("@CancReconsiderado", Convert.ToByte(CancReconsiderado));

                try
                {
                    retorno = LCmd.ExecuteNonQuery();
                }
                catch
                {
                    retorno = 0;
                }
                finally
                {
                    Conn.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Inserts the order header into Web_Pedido and returns the affected row count; the four
        /// byte flags are passed as numbers and 0 means no connection or a failed insert.
        /// </summary>
        public int RetornaInclusaoPedido(string NumPed_Web, string NumPed_Renlara, string NumLancto_Renlara,
            string TipoVenda, string Modelo, string Codigo_Cliente, string Codigo_Representante, string SeuPedido,
            string Status, string Data_Cadastro, string CondPag, string Vlr_Total, string Vlr_Total_Liquido,
            string Observacao, byte CobrarFrete, string Codigo_Empresa, string Comprador, byte Impresso, byte Ped_RY, byte Encomenda,
            byte PodeAlterar)
        {
            int retorno = 0;

            SqlParameter lDate = new SqlParameter();
            lDate.ParameterName = "@Date";
            lDate.SqlDbType = System.Data.SqlDbType.Date;
            // The registration timestamp comes from the session value Gerais.DataAtual, not the
            // server clock, and keeps hours, minutes and seconds; a missing or unparseable session
            // value throws here, before the connection is opened.
            lDate.Value = string.Format("{0:yyyy/MM/dd HH:mm:ss}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataAtual"]));

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                StrSql.Clear();
                // The positional list places @PodeAlterar before @Encomenda, the reverse of the
                // method's argument order, so that is the column order the table must have.
                StrSql.Append("Insert into Web_Pedido Values (@NumPed_Web, @NumPed_Renlara, @NumLancto_Renlara, @TipoVenda, @Modelo, @Codigo_Cliente, @Codigo_Representante, @SeuPedido, @Status, @Data_Cadastro, @CondPag, @Vlr_Total, @Vlr_Total_Liquido, @Observacao, @CobrarFrete, @Codigo_Empresa, @Comprador, @Impresso, @Ped_RY, @PodeAlterar, @Encomenda)");

                SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn);

                LCmd.Parameters.AddWithValue("@NumPed_web", (NumPed_Web));
                LCmd.Parameters.AddWithValue("@NumPed_Renlara", (NumPed_Renlara));
                LCmd.Parameters.AddWithValue("@NumLancto_Renlara", (NumLancto_Renlara));
                LCmd.Parameters.AddWithValue("@TipoVenda", (TipoVenda));
                LCmd.Parameters.AddWithValue("@Modelo", (Modelo));
                LCmd.Parameters.AddWithValue("@Codigo_Cliente", (Codigo_Cliente));
                LCmd.Parameters.AddWithValue("@Codigo_Representante", (Codigo_Representante));
                LCmd.Parameters.AddWithValue("@SeuPedido", (SeuPedido));
                LCmd.Parameters.AddWithValue("@Status", (Status));

                // Sent as the formatted string, not as a typed date, so the server converts the
                // text when storing it.
                LCmd.Parameters.AddWithValue("@Data_Cadastro", (lDate.Value));

                LCmd.Parameters.AddWithValue("@CondPag", (CondPag));
                // Both totals are parsed with the current culture's decimal separator outside the
                // try, so bad input throws rather than returning 0.
                LCmd.Parameters.AddWithValue("@Vlr_Total", Convert.ToDecimal(Vlr_Total));
                LCmd.Parameters.AddWithValue("@Vlr_Total_Liquido", Convert.ToDecimal(Vlr_Total_Liquido));
                LCmd.Parameters.AddWithValue("@Observacao", (Observacao));
                LCmd.Parameters.AddWithValue("@CobrarFrete", CobrarFrete);
                LCmd.Parameters.AddWithValue("@Codigo_Empresa", (Codigo_Empresa));
                LCmd.Parameters.AddWithValue("@Comprador", (Comprador));
                LCmd.Parameters.AddWithValue("@Impresso", Impresso);
                LCmd.Parameters.AddWithValue("@Ped_RY", Ped_RY);
                LCmd.Parameters.AddWithValue("@PodeAlterar", PodeAlterar);
                LCmd.Parameters.AddWithValue("@Encomenda", Encomenda);

                try
                {
                    retorno = LCmd.ExecuteNonQuery();
                }
                catch
                {
                    retorno = 0;
                }
                finally
                {
                    Conn.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Inserts one client row with 47 positional values into Web_Cliente and returns the
        /// affected row count, or 0 on a missing connection or failed insert.
        /// </summary>
        public int RetornaInclusaoCliente(string CodCli_Web, string CodCli_Renlara, string Razao_Social, string Nome_Fantasia, string Contato
                    , string Fone_01, string Fone_02, string Endereco, string Bairro, string CEP, string Municipio, string Estado, string Segmento
                    , string Tipo_Pessoa, string CNPJ, string CPF, string IE, string RG, string Insc_Municipal, string Insc_ProdRural
                    , string Suframa, string Data_Aber_Nasc, string Email, string Email_WorkFlow, string Status, bool Liberado,
                    string usuario, string Endereco_Cob, string Contato_Cob, string Fone_01_Cob, string Fone_02_Cob
                    , string Bairro_Cob, string Cep_Cob, string Municipio_Cob, string Estado_Cob, string Endereco_Ent, string Contato_Ent, string Fone_01_Ent, string Fone_02_Ent
                    , string Bairro_Ent, string Cep_Ent, string Municipio_Ent, string Estado_Ent, string CondPag, string ModeloPedVend, string TipoVenda, string Repres)
        {
            int retorno = 0;

            SqlParameter lDate = new SqlParameter();
            lDate.ParameterName = "@Date";
            lDate.SqlDbType = System.Data.SqlDbType.Date;
            // The opening or birth date must be parseable, since this conversion runs before any
            // error handling and throws otherwise.
            lDate.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(Data_Aber_Nasc));

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                StrSql.Clear();
                // Column order of Web_Cliente must follow this list exactly, as no column names
                // are given.
                StrSql.Append("Insert into Web_Cliente Values (@CodCli_Web, @CodCli_Renlara, @Razao_Social, @Nome_Fantasia, @Contato, @Fone_01, @Fone_02, @Endereco, @Bairro, @CEP, @Municipio, @Estado, @Segmento, @Tipo_Pessoa, @CNPJ, @CPF, @IE, @RG, @Insc_Municipal, @Insc_ProdRural, @Suframa, @Data_Aber_Nasc, @Email, @Email_WorkFlow, @Status, @Liberado, @usuario, @Endereco_Cob, @Contato_Cob, @Fone_01_Cob, @Fone_02_Cob, @Bairro_Cob, @Cep_Cob, @Municipio_Cob, @Estado_Cob, @Endereco_Ent, @Contato_Ent, @Fone_01_Ent, @Fone_02_Ent, @Bairro_Ent, @Cep_Ent, @Municipio_Ent, @Estado_Ent, @CondPag, @ModeloPedVend,  @TipoVenda, @Repres)");

                SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn);

                LCmd.Parameters.AddWithValue("@CodCli_Web", (CodCli_Web));
                LCmd.Parameters.AddWithValue("@CodCli_Renlara", (CodCli_Renlara));
                LCmd.Parameters.AddWithValue("@Razao_Social", (Razao_Social));
                LCmd.Parameters.AddWithValue("@Nome_Fantasia", (Nome_Fantasia));
                LCmd.Parameters.AddWithValue("@Contato", (Contato));
                LCmd.Parameters.AddWithValue("@Fone_01", (Fone_01));
                LCmd.Parameters.AddWithValue("@Fone_02", (Fone_02));
                LCmd.Parameters.AddWithValue("@Endereco", (Endereco));
                LCmd.Parameters.AddWithValue("@Bairro", (Bairro));
                LCmd.Parameters.AddWithValue("@CEP", (CEP));
                LCmd.Parameters.AddWithValue("@Municipio", (Municipio));
                LCmd.Parameters.AddWithValue("@Estado", (Estado));
                LCmd.Parameters.AddWithValue("@Segmento", (Segmento));
                LCmd.Parameters.AddWithValue("@Tipo_Pessoa", (Tipo_Pessoa));
                LCmd.Parameters.AddWithValue("@CNPJ", (CNPJ));
                LCmd.Parameters.AddWithValue("@CPF", (CPF));
                LCmd.Parameters.AddWithValue("@IE", (IE));
                LCmd.Parameters.AddWithValue("@RG", (RG));
                LCmd.Parameters.AddWithValue("@Insc_Municipal", (Insc_Municipal));

                LCmd.Parameters.AddWithValue("@Insc_ProdRural", (Insc_ProdRural));
                LCmd.Parameters.AddWithValue("@Suframa", (Suframa));
                LCmd.Parameters.AddWithValue("@Data_Aber_Nasc", (lDate.Value));
                LCmd.Parameters.AddWithValue("@Email", (Email));
                LCmd.Parameters.AddWithValue("@Email_WorkFlow", (Email_WorkFlow));
                LCmd.Parameters.AddWithValue("@Status", (Status));
                // Liberado is the only bool argument; every other field is passed as the caller's
                // string.
                LCmd.Parameters.AddWithValue("@Liberado", Liberado);
                LCmd.Parameters.AddWithValue("@usuario", (usuario));
                LCmd.Parameters.AddWithValue("@Endereco_Cob", (Endereco_Cob));
                LCmd.Parameters.AddWithValue("@Contato_Cob", (Contato_Cob));
                LCmd.Parameters.AddWithValue("@Fone_01_Cob", (Fone_01_Cob));
                LCmd.Parameters.AddWithValue("@Fone_02_Cob", (Fone_02_Cob));
                LCmd.Parameters.AddWithValue("@Bairro_Cob", (Bairro_Cob));
                LCmd.Parameters.AddWithValue("@Cep_Cob", (Cep_Cob));
                LCmd.Parameters.AddWithValue("@Municipio_Cob", (Municipio_Cob));
                LCmd.Parameters.AddWithValue("@Estado_Cob", (Estado_Cob));
                LCmd.Parameters.AddWithValue("@Endereco_Ent", (Endereco_Ent));
                LCmd.Parameters.AddWithValue("@Contato_Ent", (Contato_Ent));
                LCmd.Parameters.AddWithValue("@Fone_01_Ent", (Fone_01_Ent));
                LCmd.Parameters.AddWithValue("@Fone_02_Ent", (Fone_02_Ent));
                LCmd.Parameters.AddWithValue("@Bairro_Ent", (Bairro_Ent));
                LCmd.Parameters.AddWithValue("@Cep_Ent", (Cep_Ent));
                LCmd.Parameters.AddWithValue("@Municipio_Ent", (Municipio_Ent));
                LCmd.Parameters.AddWithValue("@Estado_Ent", (Estado_Ent));
                LCmd.Parameters.AddWithValue("@CondPag", (CondPag));
                LCmd.Parameters.AddWithValue("@ModeloPedVend", (ModeloPedVend));
                LCmd.Parameters.AddWithValue("@TipoVenda", (TipoVenda));
                LCmd.Parameters.AddWithValue("@Repres", (Repres));

                try
                {
                    retorno = LCmd.ExecuteNonQuery();
                }
                catch
                {
                    retorno = 0;
                }
                finally
                {
                    Conn.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Inserts one order item into Web_ItemPed and returns the affected row count, or 0 on a
        /// missing connection or failed insert.
        /// </summary>
        public int RetornaInclusaoItemPedido(string NumPed_Web, string NumPed_Renlara, string NumLancto_Renlara,
            string ItemPed, string CodigoProduto, string Qtde, string PrVenda_Unitario, string PrVenda_Unitario_Liq, string Porcent_Desconto, string Valor_Item, string Valor_Desconto,
            string Valor_Item_Liq, string ListaPreco, string FretenoItem, string ObsItem)
        {
            int retorno = 0;

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                StrSql.Clear();
                // The list has 15 positional values; ObsItem goes into the sixth position as
                // @Compl1.
                StrSql.Append("Insert into Web_ItemPed Values (@NumPed_Web, @NumPed_Renlara, @NumLancto_Renlara, @ItemPed, @CodigoProduto, @Compl1, @Qtde, @PrVenda_Unitario, @PrVenda_Unitario_Liq, @Porcent_Desconto, @Valor_Item, @Valor_Desconto, @Valor_Item_Liq, @ListaPreco, @FretenoItem)");

                SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn);

                LCmd.Parameters.AddWithValue("@NumPed_web", (NumPed_Web));
                LCmd.Parameters.AddWithValue("@NumPed_Renlara", (NumPed_Renlara));
                LCmd.Parameters.AddWithValue("@NumLancto_Renlara", (NumLancto_Renlara));
                LCmd.Parameters.AddWithValue("@ItemPed", (ItemPed));
                LCmd.Parameters.AddWithValue("@CodigoProduto", (CodigoProduto));
                // The item observation is stored under Compl1, so callers pass free text in
                // ObsItem to fill that column.
                LCmd.Parameters.AddWithValue("@Compl1", (ObsItem));
                // Quantity and prices are parsed as doubles with the current culture before the
                // try, so an invalid number throws to the caller.
                LCmd.Parameters.AddWithValue("@Qtde", Convert.ToDouble(Qtde));
                LCmd.Parameters.AddWithValue("@PrVenda_Unitario", Convert.ToDouble(PrVenda_Unitario));
                LCmd.Parameters.AddWithValue("@PrVenda_Unitario_Liq", Convert.ToDouble(PrVenda_Unitario_Liq));
                // The discount percentage, discount value and freight flag are written as 0
                // whatever Porcent_Desconto, Valor_Desconto and FretenoItem hold, so those three
                // arguments have no effect.
                LCmd.Parameters.AddWithValue("@Porcent_Desconto", 0);
                LCmd.Parameters.AddWithValue("@Valor_Item", Convert.ToDouble(Valor_Item));
                LCmd.Parameters.AddWithValue("@Valor_Desconto", 0);
                LCmd.Parameters.AddWithValue("@Valor_Item_Liq", Convert.ToDouble(Valor_Item_Liq));
                LCmd.Parameters.AddWithValue("@ListaPreco", (ListaPreco));
                LCmd.Parameters.AddWithValue("@FretenoItem", (0));

                try
                {
                    retorno = LCmd.ExecuteNonQuery();
                }
                catch
                {
                    retorno = 0;
                }
                finally
                {
                    Conn.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Inserts one kit line into Web_ListaPV, the table that RetornaExclusaoPedido clears when
        /// an order is cancelled, and returns the affected row count or 0.
        /// </summary>
        public int RetornaInclusaoItemPedidoPV(string NumPed_Web, string NumPed_Renlara, string NumLancto_Renlara,
            string ItemKit, string ItemPed, string CodProd, string Qtd)
        {
            int retorno = 0;

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                StrSql.Clear();
                StrSql.Append("Insert into Web_ListaPV Values (@NumPed_Web, @NumPed_Renlara, @NumLancto_Renlara, @ItemKit, @ItemPed, @CodProd, @Qtd)");

                SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn);

                LCmd.Parameters.AddWithValue("@NumPed_web", (NumPed_Web));
                LCmd.Parameters.AddWithValue("@NumPed_Renlara", (NumPed_Renlara));
                LCmd.Parameters.AddWithValue("@NumLancto_Renlara", (NumLancto_Renlara));
                LCmd.Parameters.AddWithValue("@ItemKit", (ItemKit));
                LCmd.Parameters.AddWithValue("@ItemPed", (ItemPed));
                LCmd.Parameters.AddWithValue("@CodProd", (CodProd));
                // Qtd is sent as text, unlike the parsed quantity in RetornaInclusaoItemPedido,
                // leaving any conversion to the server.
                LCmd.Parameters.AddWithValue("@Qtd", (Qtd));

                try
                {
                    retorno = LCmd.ExecuteNonQuery();
                }
                catch
                {
                    retorno = 0;
                }
                finally
                {
                    Conn.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Inserts a message group with its code and description and returns the affected row
        /// count, or 0 on a missing connection or failure.
        /// </summary>
        public int RetornaInclusaoGrupo(string Codigo, string Descricao)
        {
            int retorno = 0;

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                StrSql.Clear();
                StrSql.Append("Insert into Web_GrupoMensagem Values (@Codigo, @Descricao)");

                SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn);

                LCmd.Parameters.AddWithValue("@Codigo", (Codigo));
                LCmd.Parameters.AddWithValue("@Descricao", (Descricao));

                try
                {
                    retorno = LCmd.ExecuteNonQuery();
                }
                catch
                {
                    retorno = 0;
                }
                finally
                {
                    Conn.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Inserts a user row and returns the affected row count, or 0 on a missing connection or
        /// failure; the account password and the SMTP password are stored exactly as passed in.
        /// </summary>
        public int RetornaInclusaoUsuario(string Usuario, string Nome, string Senha, string Email, string Perfil,
            string CodRepr, string ServSaida, string PortaSmtp, string ContaSmtp, string SenhaSmtp, string PastaAnexos)
        {
            int retorno = 0;

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                StrSql.Clear();
                StrSql.Append("Insert into Usuarios Values (@Usuario, @Nome, @Senha, @Email, @Perfil, @Ativo, @CodRepr, @ServSaida, @PortaSmtp, @ContaSmtp, @SenhaSmtp, @PastaAnexos)");

                SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn);

                LCmd.Parameters.AddWithValue("@Usuario", (Usuario));
                LCmd.Parameters.AddWithValue("@Nome", (Nome));
                LCmd.Parameters.AddWithValue("@Senha", (Senha));
                LCmd.Parameters.AddWithValue("@Email", (Email));
                LCmd.Parameters.AddWithValue("@Perfil", (Perfil));
                // New users are always created active; no argument controls this.
                LCmd.Parameters.AddWithValue("@Ativo", true);
                LCmd.Parameters.AddWithValue("@CodRepr", (CodRepr));
                LCmd.Parameters.AddWithValue("@ServSaida", (ServSaida));
                LCmd.Parameters.AddWithValue("@PortaSmtp", (PortaSmtp));
                LCmd.Parameters.AddWithValue("@ContaSmtp", (ContaSmtp));
                LCmd.Parameters.AddWithValue("@SenhaSmtp", (SenhaSmtp));
                LCmd.Parameters.AddWithValue("@PastaAnexos", (PastaAnexos));

                try
                {
                    retorno = LCmd.ExecuteNonQuery();
                }
                catch
                {
                    retorno = 0;
                }
                finally
                {
                    Conn.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Links a user to a message group in Web_GrupoMensagemUsu and returns the affected row
        /// count, or 0 on a missing connection or failure.
        /// </summary>
        public int RetornaInclusaoGrupoUsu(string Grupo, string Usuario)
        {
            int retorno = 0;

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                StrSql.Clear();
                StrSql.Append("Insert into Web_GrupoMensagemUsu Values (@Grupo, @Usuario)");

                SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn);

                LCmd.Parameters.AddWithValue("@Grupo", (Grupo));
                LCmd.Parameters.AddWithValue("@Usuario", (Usuario));

                try
                {
                    retorno = LCmd.ExecuteNonQuery();
                }
                catch
                {
                    retorno = 0;
                }
                finally
                {
                    Conn.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Runs any non-query SQL with caller-built parameters and returns the affected row count;
        /// unlike the other write methods it has no null check on the connection and no catch, so
        /// every failure reaches the caller.
        /// </summary>
        public int ExecutaComandoSQL(string Query, params SqlParameter[] Parametros)
        {
            int retorno = 0;

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            SqlCommand LCmd = new SqlCommand(Query, Conn);
            // A SqlParameter can belong to only one command's collection at a time, so callers
            // must build new parameter objects for each call.
            LCmd.Parameters.AddRange(Parametros);

            try
            {
                retorno = LCmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }

            return retorno;
        }

        /// <summary>
        /// Stores a message with its uploaded attachment in Web_Mensagem, marked unread, and
        /// returns the affected row count or 0.
        /// </summary>
        public int RetornaInclusaoMensagem(string Usuario, string UsuarioDestino, string Assunto, string Mensagem, FileUpload Anexo)
        {
            int retorno = 0;

            SqlParameter lDate = new SqlParameter();
            lDate.ParameterName = "@Date";
            lDate.SqlDbType = System.Data.SqlDbType.Date;
            // Uses the web server's local clock, including the time of day, as the send timestamp.
            lDate.Value = string.Format("{0:yyyy/MM/dd HH:mm:ss}", System.DateTime.Now);

            SqlConnection.ClearAllPools();
            Conexao objConexao;

            objConexao = new Conexao();

            SqlConnection Conn;
            Conn = objConexao.getConexao();

            if (Conn == null)
            {
                return 0;
            }
            else
            {
                // Anexo must hold a posted file; the value stored under @Mime is the lowercased
                // file extension such as ".pdf", not a MIME type.
                string Mime = Path.GetExtension(Anexo.PostedFile.FileName).ToLower();

                // The whole upload is held in memory as one array sized from the stream length, so
                // the attachment size is bounded by available memory.
                byte[] Arquivo = new byte[Anexo.PostedFile.InputStream.Length];
                string nomeArquivo = Anexo.FileName;

                // A single Read call fills the array; the return value giving the number of bytes
                // actually read is not checked.
                Anexo.PostedFile.InputStream.Read(Arquivo, 0, Arquivo.Length);

                StrSql.Clear();
                StrSql.Append("Insert into Web_Mensagem Values (@Usuario, @Data, @UsuarioDestino, @Assunto, @Mensagem, @Lido, @Anexo, @Mime, @NomeAnexo)");

                SqlCommand LCmd = new SqlCommand(StrSql.ToString(), Conn);

                LCmd.Parameters.AddWithValue("@Usuario", (Usuario));
                LCmd.Parameters.AddWithValue("@Data", (lDate.Value));
                LCmd.Parameters.AddWithValue("@UsuarioDestino", (UsuarioDestino));
                LCmd.Parameters.AddWithValue("@Assunto", (Assunto));
                LCmd.Parameters.AddWithValue("@Mensagem", (Mensagem));
                LCmd.Parameters.AddWithValue("@Lido", false);
                LCmd.Parameters.AddWithValue("@Anexo", (Arquivo));
                LCmd.Parameters.AddWithValue("@Mime", (Mime));
                LCmd.Parameters.AddWithValue("@NomeAnexo", (nomeArquivo));

                try
                {
                    retorno = LCmd.ExecuteNonQuery();
                }
                catch
                {
                    retorno = 0;
                }
                finally
                {
                    Conn.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Renders the order report to PDF, writes it under the attachments folder, emails it to
        /// the client with the representative in Bcc and deletes the file; returns an empty string
        /// on success or the message of the last exception caught.
        /// </summary>
        public static string ExportPDF(Microsoft.Reporting.WebForms.ReportViewer Rv, string Caminho, int TipoRel)
        {
            string retorno = String.Empty;


            Rv.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;

            // TipoRel 1 selects the CopiaPedido report; every other value selects the
            // CopiaPedidoIpi report.
            if (TipoRel == 1)
            {
                Rv.LocalReport.ReportPath = Caminho + "\\App_Data\\CopiaPedido.rdlc";
            }
            else
            {

                Rv.LocalReport.ReportPath = Caminho + "\\App_Data\\CopiaPedidoIpi.rdlc";
            }
            
            string mimeType;
            string encoding;
            string extension;
            string[] streams;
            Microsoft.Reporting.WebForms.Warning[] warnings;
            // The folder path is Caminho followed directly by the session's Gerais.PastaAnexos
            // value, so that value must begin with a separator; it is created when absent, outside
            // any try, so a failure here throws to the caller.
            DirectoryInfo pasta_lote = new DirectoryInfo(Caminho + System.Web.HttpContext.Current.Session["Gerais.PastaAnexos"].ToString());

            if (!pasta_lote.Exists)
                pasta_lote.Create();

            try
            {
                // Rendering depends on the data sources the caller has already attached to the
                // ReportViewer's LocalReport.
                byte[] bytes = Rv.LocalReport.Render("Pdf", null, out mimeType, out encoding, out extension, out streams, out warnings);

                // The file name joins folder, "Pedido", the order number and ".pdf" with no
                // separator added, so PastaAnexos must also end with one: PastaAnexos "\Anexos\"
                // and order 123 give Caminho + "\Anexos\Pedido123.pdf". FileMode.Create overwrites
                // an existing file of that name.
                FileStream fs = new FileStream(Caminho + System.Web.HttpContext.Current.Session["Gerais.PastaAnexos"].ToString() + "Pedido" + System.Web.HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString() + ".pdf"
                , System.IO.FileMode.Create);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
            }
            catch (Exception exc)
            {
                // A rendering or writing error is recorded but does not stop the method; the mail
                // step still runs if the file exists.
                retorno = (exc.Message);
            }

            // Rebuilds the same path used for writing; both expressions must stay identical or the
            // mail step will look for a different file.
            string Arquivo = Caminho + System.Web.HttpContext.Current.Session["Gerais.PastaAnexos"].ToString() + "Pedido" + System.Web.HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString() + ".pdf";
            // No email is sent when the file is absent, so a rendering failure with no earlier
            // file returns only the rendering error.
            if (System.IO.File.Exists(Arquivo))
            {
                System.Web.Mail.MailMessage objMail = new System.Web.Mail.MailMessage();

                // These configuration fields set the SMTP server, port, authentication and
                // credentials for the CDO-based System.Web.Mail sender, all taken from ConfigEmail
                // session values that must be present or ToString throws.
                objMail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver", System.Web.HttpContext.Current.Session["ConfigEmail.ServidorSmtp"].ToString());
                objMail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", System.Web.HttpContext.Current.Session["ConfigEmail.PortaServidorSmtp"].ToString());

                objMail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusing", 2);
                objMail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", 1);
                objMail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", System.Web.HttpContext.Current.Session["ConfigEmail.SendUserName"].ToString());
                objMail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", System.Web.HttpContext.Current.Session["ConfigEmail.SendPasswd"].ToString());

                objMail.From = System.Web.HttpContext.Current.Session["ConfigEmail.SendUserName"].ToString();
                objMail.To = System.Web.HttpContext.Current.Session["Gerais.Email_Cliente"].ToString();
                objMail.Bcc = System.Web.HttpContext.Current.Session["Gerais.Email_Representante"].ToString();

                //requere uma confirmacao de leitura do email pelo destinatario
                objMail.Headers.Add("Disposition-Notification-To", System.Web.HttpContext.Current.Session["ConfigEmail.SendUserName"].ToString());

                objMail.Subject = "Pedido Web Número " + System.Web.HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString();
                objMail.Body = "Segue em anexo o pedido.";

                //anexo do email
                System.Web.Mail.MailAttachment objAttachment = new System.Web.Mail.MailAttachment(Arquivo);
                objMail.Attachments.Add(objAttachment);

                // SmtpServer is a static property, so setting it changes the server for every
                // System.Web.Mail send in the process.
                System.Web.Mail.SmtpMail.SmtpServer = System.Web.HttpContext.Current.Session["ConfigEmail.ServidorSmtp"].ToString();

                try
                {
                    // The file is still open as an attachment only during Send; afterwards it can
                    // be deleted.
                    System.Web.Mail.SmtpMail.Send(objMail);
                }
                catch (Exception exc)
                {
                    // A mail failure overwrites any earlier rendering message, so only the last
                    // error is returned.
                    retorno = (exc.Message);
                }

                // The PDF is removed whether or not the email was sent, and a failed delete is
                // ignored, leaving the file in place without reporting it.
                try
                {
                    System.IO.File.Delete(Arquivo);
                }
                catch
                {
                }
            }


            // Empty means both the report and the email succeeded; callers test for String.Empty
            // to detect success.
            return retorno;
        }

    }
}
