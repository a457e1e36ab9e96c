/*
 * Builds the order dashboard. On first load it fills both date boxes with today's date and
 * computes the total for that range and for the current month. It then binds a grid of orders in
 * the range and a grid of pending orders (status N or D), and draws a chart comparing each quota
 * with the sales summed over the quota's period. Every query is assembled in the shared StrSql
 * builder and run through pedido.RetornaDataSet, so each method clears StrSql before appending.
 * Session carries values between methods and the footer handlers, and users with profile "R" see
 * only rows for their own representative code. Any error stores its message in
 * Session["Gerais.MensagemErro"] and redirects to Erro.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text;
using System.Data;

namespace WebPedidos
{
    public partial class Principal : System.Web.UI.Page
    {
        /// <summary>
        /// Data access helper behind every query here, and also behind the cancellation-log insert
        /// and the order delete used by CancelaPedido.
        /// </summary>
        public ComandoSQL pedido = new ComandoSQL();
        /// <summary>
        /// One builder shared by all methods in the request; each method calls Clear before
        /// appending, so the methods must run one after another and never interleave their appends.
        /// </summary>
        public StringBuilder StrSql = new StringBuilder();

        /// <summary>
        /// TotalizaPedidosDoDia overwrites this with the current-month net total formatted as
        /// currency; it keeps this default when the month has no orders, because that sum comes
        /// back NULL.
        /// </summary>
        public string ValorPedidosDia = "R$ 0,00"; // Armazena o Valor Total do dia
        public string ValorPedidosPendente = "R$ 0,00"; // Armazena Total Pendente

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included, so the session always names this as the
            // current page.
            HttpContext.Current.Session["Gerais.Pagina"] = "Principal"; // Identificação da Página Atual
            // Only the first request loads data; on postbacks the grids keep their view state, and
            // each event handler reloads what it changes.
            if (!Page.IsPostBack)
            {
                CarregaPage();
            }
        }

        /// <summary>
        /// Carrega a Página 
        /// </summary>
        protected void CarregaPage()
        {
            // Clears any previously selected web order number before the page is filled.
            Zera_Variaveis();
            // Both boxes default to today, so the initial range is a single day; the dd/MM/yyyy
            // text is later parsed back with Convert.ToDateTime using the current culture.
            TxtDataIni.Text = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
            TxtDataFim.Text = string.Format("{0:dd/MM/yyyy}", DateTime.Now);

            // Must run before CarregaPedidosDoDia, because GridViewPedidos_RowDataBound reads
            // Session["Gerais.TotalPedido"] when the footer binds.
            TotalizaPedidosDoDia();
            CarregaPedidosDoDia();

            // Same ordering rule: Session["Gerais.TotalPendente"] has to be set before
            // GridViewPendentes binds its footer.
            TotalizaPedidosPendentes();
            CarregaPedidosPendentes();
            CarregaGrafico();
        }

        /// <summary>
        /// Carrega os Pedidos emitidos no Período informado 
        /// </summary>
        protected void CarregaPedidosDoDia()
        {
            // Captura a data atual
            SqlParameter param = new SqlParameter();
            param.ParameterName = "@Date";
            param.SqlDbType = System.Data.SqlDbType.Date;
            // This session-based value is replaced before it is read, because the query takes its
            // dates from the text boxes.
            param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataAtual"]));

            try
            {
                StrSql.Clear();
                // The CASE turns single-letter status codes into labels, and any code not listed
                // is shown as it is.
                StrSql.Append("SELECT WP.NumPed_Web, WP.NumPed_Asix, WP.SeuPedido, WP.Data_Cadastro, ");
                StrSql.Append("(case when WP.Status = 'P' then 'FAT.PARCIAL'");
                StrSql.Append("      when WP.Status = 'A' then 'NÃO LIBERADO'");
                StrSql.Append("      when WP.Status = 'D' then 'DIGITADO'");
                StrSql.Append("      when WP.Status = 'N' then 'NOVO PEDIDO'");
                StrSql.Append("      when WP.Status = 'I' then 'IMPORTADO'");
                StrSql.Append("      when WP.Status = 'C' then 'CANCELADO'");
                StrSql.Append("      when WP.Status = 'F' then 'FATURADO'");
                StrSql.Append("      when WP.Status = 'B' then 'ENCERRADO'");
                StrSql.Append("      when WP.Status = 'L' then 'LIBERADO'");
                StrSql.Append("      else WP.Status end) as status,");
                StrSql.Append("WR.Razao, WC.Razao_Social, WP.Vlr_Total_Liquido ");
                StrSql.Append(" FROM Web_Pedido AS WP ");
                // Inner joins leave out orders whose client or representative has no matching row.
                StrSql.Append(" INNER JOIN Web_Cliente AS WC ON WC.CodCli_Asix = WP.Codigo_Cliente ");
                StrSql.Append(" INNER JOIN Web_Representante AS WR ON WR.Codigo = WP.Codigo_Representante ");

                // param.Value only holds the formatted date string that is concatenated into the
                // SQL text; for example, a box value of 31/01 becomes yyyy/01/31.
                param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(TxtDataIni.Text));
                // Style 111 renders Data_Cadastro as yyyy/mm/dd, so comparing the two strings
                // follows date order and ignores the time of day.
                StrSql.Append(" Where CONVERT(nvarchar(10), WP.Data_Cadastro, 111) >= '" + param.Value + "'");
                param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(TxtDataFim.Text));
                // The end date is inclusive because only the date part is compared, and cancelled
                // orders (C) are excluded.
                StrSql.Append(" And CONVERT(nvarchar(10), WP.Data_Cadastro, 111) <='" + param.Value + "' And WP.Status <> 'C'");

                //Se for Representante, só mostra os pedidos dele
                if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R")
                {
                    // Single quotes in the session code are doubled so the value stays inside the
                    // SQL literal.
                    StrSql.Append("  And WP.Codigo_Representante = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString().Replace("'", "''") + "'");
                }
            }
            catch (Exception ex)
            {
                // Reached when, for example, a date box holds text Convert.ToDateTime cannot
                // parse; the return stops the method before the query runs.
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            // When RetornaDataSet returns null, the grid is not rebound and keeps its previous
            // contents.
            DataSet myDataSet = pedido.RetornaDataSet(StrSql.ToString());

            if (myDataSet != null)
            {
                try
                {
                    GridViewPedidos.DataSource = myDataSet.Tables[0].DefaultView;
                    GridViewPedidos.DataBind();
                }
                catch (Exception ex)
                {
                    HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                    Response.Redirect("Erro.aspx");
                }
            }
        }

        /// <summary>
        /// Builds one chart point per quota row: the x value is the quota end date, Total is the
        /// sales of the quota's representative between the quota start and end dates, and Quota is
        /// the target value.
        /// </summary>
        protected void CarregaGrafico()
        {
            // Captura a data atual
            SqlParameter param = new SqlParameter();

            param.ParameterName = "@Date";
            param.SqlDbType = System.Data.SqlDbType.Date;
            param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataAtual"]));

            // In-memory table that is filled row by row and bound to Chart_Vendas, with columns
            // Data, Total and Quota.
            DataSet dsMes = new DataSet();
            DataTable myDataTable = new DataTable("Temp");

            // Monta Dataset da tabela
            DataColumn column;
            column = new DataColumn();
            column.ColumnName = "Data";
            column.DataType = System.Type.GetType("System.DateTime");
            myDataTable.Columns.Add(column);
            column = new DataColumn();
            column.ColumnName = "Total";
            // Total and Quota are Single columns, so the decimal values assigned later are stored
            // at float precision.
            column.DataType = System.Type.GetType("System.Single");
            myDataTable.Columns.Add(column);
            column = new DataColumn();
            column.ColumnName = "Quota";
            column.DataType = System.Type.GetType("System.Single");
            myDataTable.Columns.Add(column);
            dsMes.Tables.Add(myDataTable);

            DataSet myDataSet = null;
            try
            {
                // Busca todas as Quotas lançadas no Mês
                StrSql.Clear();
                // DtFinal is aliased as Data, so each point is placed on its quota's end date.
                StrSql.Append("Select Repres, DtInicial, DtFinal as Data, Valor From Web_Quota ");
                // The lower bound is the first day of the current month.
                StrSql.Append(" Where DtInicial >= DateAdd(mm, DateDiff(mm,0,GetDate()), 0) ");
                // Adding 2 months to the month count from 0 gives the first day of the month after
                // next, and subtracting one second gives the last instant of next month, so the
                // window covers this month and next.
                StrSql.Append("   and DtFinal <= DATEADD(s,-1,DATEADD(mm, DATEDIFF(m,0,GETDATE())+2,0)) ");

                //Se for Representante, só mostra as quotas dele
                if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R")
                {
                    StrSql.Append(" and Repres = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString().Replace("'", "''") + "'");
                }

                // Ascending start dates put the rows into dsMes in chronological order.
                StrSql.Append(" Order By DtInicial Asc ");
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            myDataSet = pedido.RetornaDataSet(StrSql.ToString());

            // Busca Vendas Geradas no Mês Atual
            try
            {
                if (myDataSet != null)
                {
                    // Each quota row triggers its own sum query, so the number of database calls
                    // grows with the number of quotas.
                    foreach (DataRow row in myDataSet.Tables[0].Rows)
                    {
                        StrSql.Clear();
                        StrSql.Append("Select isnull(Sum(Vlr_Total_Liquido),0) as Total From Web_Pedido ");
                        // Upper bound is the quota end date and lower bound its start date, both
                        // inclusive by the style-111 string comparison.
                        param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(row["Data"]));
                        StrSql.Append(" Where CONVERT(nvarchar(10), Data_Cadastro, 111)  <= '" + param.Value + "'");
                        param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(row["DtInicial"]));
                        StrSql.Append(" And CONVERT(nvarchar(10), Data_Cadastro, 111) >='" + param.Value + "'");

                        //Só soma os pedidos do representante da quota
                        StrSql.Append(" And Codigo_Representante = '" + Convert.ToString(row["Repres"]).Replace("'", "''") + "'");

                        // The query returns one aggregate row, so normally one chart row is added
                        // per quota.
                        DataSet myDataSet2 = pedido.RetornaDataSet(StrSql.ToString());
                        if (myDataSet2 != null)
                        {
                            foreach (DataRow row2 in myDataSet2.Tables[0].Rows)
                            {
                                DataRow addRow = dsMes.Tables[0].NewRow();
                                addRow["Data"] = row["Data"];
                                // isnull in the query turns a period with no orders into 0 rather
                                // than DBNull, so the conversion does not fail.
                                addRow["Total"] = Convert.ToDecimal(row2["Total"]);
                                addRow["Quota"] = Convert.ToDecimal(row["Valor"]);

                                dsMes.Tables[0].Rows.Add(addRow);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            // Carrega o Gráfico
            try
            {
                // Bound even when there are no rows, which gives an empty chart.
                Chart_Vendas.DataSource = dsMes.Tables[0].DefaultView;
                Chart_Vendas.DataBind();
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }

        /// <summary>
        /// Produces two figures: the net total for the date-box range, stored in
        /// Session["Gerais.TotalPedido"] and Label_TotalVendaDia, and the current-month total shown
        /// in Label_TotalVendaLiquida.
        /// </summary>
        protected void TotalizaPedidosDoDia()
        {
            // Captura a data atual
            SqlParameter param = new SqlParameter();

            param.ParameterName = "@Date";
            param.SqlDbType = System.Data.SqlDbType.Date;
            param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataAtual"]));

            try
            {
                StrSql.Clear();
                StrSql.Append("Select isnull(Sum(WP.Vlr_total_Liquido),0) as Total ");
                StrSql.Append(" FROM Web_Pedido AS WP ");
                StrSql.Append(" INNER JOIN Web_Cliente AS WC ON WC.CodCli_Asix = WP.Codigo_Cliente ");
                StrSql.Append(" INNER JOIN Web_Representante AS WR ON WR.Codigo = WP.Codigo_Representante ");

                param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(TxtDataIni.Text));
                // Uses the same style-111 string comparison and inclusive bounds as
                // CarregaPedidosDoDia, so the label matches the grid's rows.
                StrSql.Append(" WHERE CONVERT(nvarchar(10), WP.Data_Cadastro, 111) >= '" + param.Value + "'");
                param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(TxtDataFim.Text));
                StrSql.Append("   And CONVERT(nvarchar(10), WP.Data_Cadastro, 111) <= '" + param.Value + "'");
                StrSql.Append(" And WP.Status <> 'C'");
                //Se for Representante, só mostra os pedidos dele
                if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R")
                {
                    StrSql.Append("  And WP.Codigo_Representante = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString().Replace("'", "''") + "'");
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            DataSet myDataSet = pedido.RetornaDataSet(StrSql.ToString());
            // Reset first, so a null dataset still leaves 0 for the label and for the grid footer.
            HttpContext.Current.Session["Gerais.TotalPedido"] = 0;

            if (myDataSet != null)
            {
                foreach (DataRow myRow in myDataSet.Tables[0].Rows)
                {
                    if (myRow["Total"] != DBNull.Value)
                    {
                        // The aggregate returns a single row, so this is a plain assignment rather
                        // than a running sum.
                        HttpContext.Current.Session["Gerais.TotalPedido"] = Convert.ToDouble(myRow["Total"]);
                    }
                }
            }

            double total = Convert.ToDouble(HttpContext.Current.Session["Gerais.TotalPedido"]);
            // "c2" formats with the current culture's currency symbol and two decimals.
            Label_TotalVendaDia.Text = total.ToString("c2");

            //Traz o total das vendas do Mês atual
            try
            {
                StrSql.Clear();
                // No isnull here: an empty month yields NULL, which the DBNull check skips,
                // leaving ValorPedidosDia at its default.
                StrSql.Append("Select Sum(WP.Vlr_total_Liquido) as Total ");
                StrSql.Append(" FROM Web_Pedido AS WP ");
                StrSql.Append(" INNER JOIN Web_Cliente AS WC ON WC.CodCli_Asix = WP.Codigo_Cliente ");
                StrSql.Append(" INNER JOIN Web_Representante AS WR ON WR.Codigo = WP.Codigo_Representante ");
                //Pega data atual - a data monta o Mês atual para somar
                StrSql.Append(" WHERE WP.Data_Cadastro >= DateAdd(mm, DateDiff(mm,0,GetDate()), 0)");
                // Upper bound is exclusive: CONVERT style 112 to char(6) gives yyyymm, appending
                // '01' gives the first of the month, and adding one month gives the first day of
                // next month.
                StrSql.Append("  And WP.Data_Cadastro < dateadd(m,1,CONVERT(datetime,CONVERT(char(6),GETDATE(),112) + '01',112))");
                StrSql.Append(" And WP.Status <> 'C'");
                //Se for Representante, só mostra os pedidos dele
                if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R")
                {
                    StrSql.Append("   And WP.Codigo_Representante = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString().Replace("'", "''") + "'");
                }
                DataSet myDataSet2 = pedido.RetornaDataSet(StrSql.ToString());

                if (myDataSet2 != null)
                {
                    foreach (DataRow myRow in myDataSet2.Tables[0].Rows)
                    {
                        if (myRow["Total"] != DBNull.Value)
                        {
                            // C2 uses the current culture's currency format.
                            ValorPedidosDia = string.Format("{0:C2}", Convert.ToDecimal(myRow["Total"]));
                        }
                    }
                }
                Label_TotalVendaLiquida.Text = ValorPedidosDia;
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }


        /// <summary>
        /// Lists orders with status N or D, adds a reason derived from the payment condition, and
        /// flags clients with overdue open installments.
        /// </summary>
        protected void CarregaPedidosPendentes()
        {
            // Captura a data atual
            SqlParameter param = new SqlParameter();

            param.ParameterName = "@Date";
            param.SqlDbType = System.Data.SqlDbType.Date;
            param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataAtual"]));

            try
            {
                StrSql.Clear();
                StrSql.Append("SELECT WP.NumPed_Web, WP.NumPed_Asix, WP.SeuPedido, WP.Data_Cadastro,");
                StrSql.Append("(case when WP.Status = 'P' then 'FAT.PARCIAL'");
                StrSql.Append("      when WP.Status = 'A' then 'NÃO LIBERADO'");
                StrSql.Append("      when WP.Status = 'D' then 'DIGITADO'");
                StrSql.Append("      when WP.Status = 'N' then 'NOVO PEDIDO'");
                StrSql.Append("      when WP.Status = 'I' then 'IMPORTADO'");
                StrSql.Append("      when WP.Status = 'C' then 'CANCELADO'");
                StrSql.Append("      when WP.Status = 'F' then 'FATURADO'");
                StrSql.Append("      when WP.Status = 'B' then 'ENCERRADO'");
                StrSql.Append("      when WP.Status = 'L' then 'LIBERADO'");
                StrSql.Append("      else WP.Status end) as status,");
                StrSql.Append("WR.Razao, WC.Razao_Social, ");
                //Verifica o Motivo do pedido estar pendente
                StrSql.Append("(Case When WP.CondPag = '' Then 'CONDICAO DE PAGAMENTO NAO INFORMADO' ");
                StrSql.Append("      When WP.CondPag = '_' Then 'CONDICAO DE PAGAMENTO INVALIDA'");
                StrSql.Append("      When WP.CondPag = 'Avis' Then 'CONDICAO DE PAGAMENTO INVALIDA'");
                StrSql.Append("      Else 'NÃO LIBERADO' End) as Motivo,");
                // 'SIM' appears only when the left join found an installment for the client.
                StrSql.Append(" (Case When Rec.DtVenc is null Then '' else 'SIM' end) as Pendente ");
                StrSql.Append(" FROM Web_Pedido AS WP ");
                //Verificar os Titulos em Aberto
                StrSql.Append(" Left Join Web_Parc_Rec as Rec on Rec.Cliente = WP.Codigo_Cliente AND Rec.Vlr_Pago < rec.Parc_Vlr and DtVenc<= GETDATE() ");
                StrSql.Append(" INNER JOIN Web_Cliente AS WC ON WC.CodCli_Asix = WP.Codigo_Cliente ");
                StrSql.Append(" INNER JOIN Web_Representante AS WR ON WR.Codigo = WP.Codigo_Representante ");
                // Only statuses N and D pass this filter, with no date range.
                StrSql.Append(" WHERE WP.Status in('N','D') And WP.Status <> 'C'");

                //Se for Representante, só mostra os pedidos dele
                if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R")
                {
                    StrSql.Append("  And WP.Codigo_Representante = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString().Replace("'", "''") + "'");
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            DataSet myDataSet = pedido.RetornaDataSet(StrSql.ToString());

            if (myDataSet != null)
            {
                try
                {
                    GridViewPendentes.DataSource = myDataSet.Tables[0].DefaultView;
                    GridViewPendentes.DataBind();
                }
                catch (Exception ex)
                {
                    HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                    Response.Redirect("Erro.aspx");
                }
            }
        }

        /// <summary>
        /// Sums the net value of the same N/D orders and stores it in
        /// Session["Gerais.TotalPendente"] for the pending grid's footer.
        /// </summary>
        protected void TotalizaPedidosPendentes()
        {
            // Captura a data atual
            SqlParameter param = new SqlParameter();

            param.ParameterName = "@Date";
            param.SqlDbType = System.Data.SqlDbType.Date;
            param.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataAtual"]));

            try
            {
                StrSql.Clear();
                StrSql.Append("Select isnull(Sum(WP.Vlr_total_Liquido),0) as Total ");
                StrSql.Append(" FROM Web_Pedido AS WP ");
                StrSql.Append(" INNER JOIN Web_Cliente AS WC ON WC.CodCli_Asix = WP.Codigo_Cliente ");
                StrSql.Append(" INNER JOIN Web_Representante AS WR ON WR.Codigo = WP.Codigo_Representante ");
                StrSql.Append(" WHERE WP.Status in('N','D') And WP.Status <> 'C'");
                //Se for Representante, só mostra os pedidos dele
                if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R")
                {
                    StrSql.Append("  And WP.Codigo_Representante = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString().Replace("'", "''") + "'");
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            DataSet myDataSet = pedido.RetornaDataSet(StrSql.ToString());
            // Starts at 0, so when no result comes back the footer shows zero.
            HttpContext.Current.Session["Gerais.TotalPendente"] = 0;

            if (myDataSet != null)
            {
                foreach (DataRow myRow in myDataSet.Tables[0].Rows)
                {
                    if (myRow["Total"] != DBNull.Value)
                    {
                        // Adds to the session value, but with the single aggregate row it ends up
                        // equal to that row's total.
                        HttpContext.Current.Session["Gerais.TotalPendente"] = Convert.ToDouble(HttpContext.Current.Session["Gerais.TotalPendente"]) + Convert.ToDouble(myRow["Total"]);
                    }
                }
            }
        }

        /// <summary>
        /// Only profiles R and A can start a new order; the non-short-circuit | evaluates both
        /// comparisons, and other profiles stay on the page.
        /// </summary>
        protected void Button_Novo_Click(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R" | HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                // Clears the system order number so Pedidos.aspx receives no previous order.
                HttpContext.Current.Session["TabPedido.NumPed_Asix"] = String.Empty;
                Response.Redirect("Pedidos.aspx");
            }

        }

        protected void GridViewPendentes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards against a selection event arriving without a selected row.
            if (GridViewPendentes.SelectedRow != null)
            {
                // Cell 1 is read as the web order number, so the column order in the markup must
                // keep it second.
                HttpContext.Current.Session["TabPedido.NumPed_Web"] = GridViewPendentes.SelectedRow.Cells[1].Text;
                Response.Redirect("Pedidos.aspx");
            }

        }

        protected void GridViewPedidos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads cell 1 as the order number, like the pending grid, but without a null check on
            // SelectedRow.
            HttpContext.Current.Session["TabPedido.NumPed_Web"] = GridViewPedidos.SelectedRow.Cells[1].Text;
            Response.Redirect("Pedidos.aspx");
        }

        protected void GridViewPedidos_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Teste")
            {
                LinkButton linkButton = (LinkButton)e.CommandSource;
                string Codigo = linkButton.CommandArgument; // Pega o Código do Pedido  para pesquisa
            }
        }

        protected void GridViewPendentes_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Teste")
            {
                LinkButton linkButton = (LinkButton)e.CommandSource;
                string Codigo = linkButton.CommandArgument; // Pega o Código do Pedido  para pesquisa
            }
        }

        protected void LinkButton_Visualizar1_Click1(object sender, EventArgs e)
        {

        }

        protected void Zera_Variaveis()
        {
            // Cleared on every first load, so selecting an order again is required to reopen one.
            HttpContext.Current.Session["TabPedido.NumPed_Web"] = String.Empty; // Zera o Número do Pedido do Web
        }

        protected void GridViewPendentes_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Only profiles R and A may delete pending orders; for others the event does nothing
            // here.
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R" | HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                // Cell 1 holds the order number as rendered text, so it is stripped to letters,
                // digits and spaces first.
                TableCell myCell = GridViewPendentes.Rows[e.RowIndex].Cells[1];
                int myRetorno = CancelaPedido(TiraCaractereWeb(myCell.Text));
                if (myRetorno > 0)
                {
                    // Cancelling the GridView's own delete after a successful removal, since the
                    // rows are reloaded from the database just below.
                    e.Cancel = true;
                }
                // Reloads totals, both grids and the chart, so the removed order disappears from
                // the display.
                CarregaPage();
                CarregaGrafico();
            }
        }

        /// <summary>
        /// Retira Caracteres Inválidos da WEB
        /// </summary>
        /// <param name="Campo"></param>
        /// <returns></returns>
        private string TiraCaractereWeb(String Campo)
        {
            // Keeps only letters, digits and whitespace, so "A-1/2" becomes "A12", and an empty
            // input returns an empty string.
            string myRetorno = String.Empty;

            foreach (char letra in Campo)
            {
                //Mantém apenas letras, números e espaços
                if (Char.IsLetter(letra) | Char.IsNumber(letra) | Char.IsWhiteSpace(letra))
                {
                    myRetorno += letra;
                }
            }

            return myRetorno;
        }

        /// <summary>
        /// Cancela Pedido do Cliente - Grava Log de Pedido
        /// </summary>
        /// <param name="NumeroPedido"></param>
        private int CancelaPedido(String NumeroPedido)
        {
            // Returns the number of rows deleted from the order table, or 0 when the cancellation
            // log insert reports no rows.
            int myRetorno=0;
            double myCodigo = 0;
            DataSet myDataSet;

            // Captura a seqüência de cancelamento do pedido
            StrSql.Clear();
            // The next cancellation sequence is the current maximum plus one, so an empty table
            // gives 1.
            StrSql.Append("Select Max(Sequencia) as Sequencia From Web_PedidoCancel");
            myDataSet = pedido.RetornaDataSet(StrSql.ToString());

            if (myDataSet != null)
            {
                foreach (DataRow myRow in myDataSet.Tables[0].Rows)
                {
                    if (myRow["Sequencia"] != DBNull.Value)
                    {
                        myCodigo = Convert.ToDouble(myRow["Sequencia"]);
                    }
                    else myCodigo = 0;
                }
            }
            else myCodigo = 0;

            //Soma mais um no Código para gravar no cancelamento
            myCodigo = myCodigo + 1;

            // Seleciona informações do Pedido do Web
            try
            {
                StrSql.Clear();
                // Loads the order's identifiers into session so the log insert and the delete that
                // follow can read them.
                StrSql.Append("Select * From Web_Pedido Where NumPed_Web = '" + NumeroPedido.Replace("'", "''") + "'");

                myDataSet = pedido.RetornaDataSet(StrSql.ToString());

                if (myDataSet != null)
                {
                    // If no row matches, the loop assigns nothing and the session keeps whatever
                    // identifiers were there before.
                    foreach (DataRow myRow in myDataSet.Tables[0].Rows)
                    {
                        HttpContext.Current.Session["TabPedido.NumPed_Web"] = Convert.ToString(myRow["NumPed_Web"]);
                        HttpContext.Current.Session["TabPedido.NumLancto_Asix"] = Convert.ToString(myRow["NumLancto_Asix"]);
                        HttpContext.Current.Session["TabPedido.NumPed_Asix"] = Convert.ToString(myRow["NumPed_Asix"]);
                    }
                }
                else
                {
                    HttpContext.Current.Session["TabPedido.NumPed_Web"] = "";
                    HttpContext.Current.Session["TabPedido.NumLancto_Asix"] = "";
                    HttpContext.Current.Session["TabPedido.NumPed_Asix"] = "";
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }

            myRetorno = 0;
            // Grava Log de Cancelamento
            int Exec = pedido.RetornaInclusaoPedidoCanc(HttpContext.Current.Session["TabPedido.NumLancto_Asix"].ToString(), HttpContext.Current.Session["TabPedido.NumPed_Asix"].ToString(), Convert.ToString(myCodigo), HttpContext.Current.Session["Gerais.DataAtual"].ToString(), "Exclusao WEB", "0");
            // The delete runs only after the log insert reports at least one row.
            if (Exec > 0)
            {
                // Exclui o Pedido da Tabela
                Exec = pedido.RetornaExclusaoPedido(HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString());
                myRetorno = Exec;
            }

            return myRetorno;
        }

        protected void Chart1_Load(object sender, EventArgs e)
        {

        }

        protected void Chart_Vendas_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Reruns only the range total, the range grid and the chart; the pending grid and its
        /// total are not refreshed.
        /// </summary>
        protected void Button_Pesquisar_Click(object sender, EventArgs e)
        {
            //Efetua pesquisa 
            
            TotalizaPedidosDoDia();
            // Runs after TotalizaPedidosDoDia so the footer shows the new total.
            CarregaPedidosDoDia();
            CarregaGrafico();

        }

        protected void GridViewPedidos_DataBound(object sender, EventArgs e)
        {
            
        }

        protected void GridViewPedidos_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Cells 6 and 7 of the footer hold the label and the value, which is formatted
                // with N2 and has no currency symbol.
                e.Row.Cells[6].Text = "Total ";
                double total = Convert.ToDouble(HttpContext.Current.Session["Gerais.TotalPedido"]);
                e.Row.Cells[7].Text = total.ToString("N2");
            }
        }

        protected void GridViewPendentes_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                double total = Convert.ToDouble(HttpContext.Current.Session["Gerais.TotalPendente"]);
                // Footer cell 4 shows the pending total from session with a currency symbol.
                e.Row.Cells[4].Text = "Total : " + total.ToString("C2");
            }
        }

        protected void GridViewPedidos_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index is set before rebinding so that the grid shows the requested
            // page.
            GridViewPedidos.PageIndex = e.NewPageIndex;
            TotalizaPedidosDoDia();
            CarregaPedidosDoDia();
            CarregaGrafico();
        }

        protected void GridViewPendentes_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                // Pending totals are recomputed before the grid rebinds so the footer stays
                // current.
                GridViewPendentes.PageIndex = e.NewPageIndex;
                TotalizaPedidosPendentes();
                CarregaPedidosPendentes();
                CarregaGrafico();
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");

            }
            
        }

        protected void BtnDesabilita_Click(object sender, EventArgs e)
        {
            // Hides the chart panel without changing any data.
            Panel_Graf.Visible = false;
        }
    }
}
