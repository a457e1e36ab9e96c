/*
 * Lists receivable installments whose paid amount is still below the installment value, filtered
 * by representative and client, and shows the filtered totals in the grid footer. On the first
 * request the page fills both drop-downs. If session holds a saved representative filter, it
 * restores that filter and searches. If that session value is absent, it fixes the list to the
 * logged-in representative. Btn_Pesquisar runs Totaliza before Pesquisar: Totaliza stores three
 * sums in session, and RowDataBound reads them back when the grid binds its footer. Query failures
 * store the message in session and redirect to Erro.aspx.
 */
namespace WebPedidos
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Text;

    public class Titulos : System.Web.UI.Page
    {
        protected DropDownList DDL_Representante;
        protected DropDownList DDL_Cliente;
        protected Button Btn_Pesquisar;
        protected Button Btn_Liberar;
        protected Button Btn_Voltar;
        protected GridView GridView_Titulos;

        /// <summary>
        /// A single instance serves every query on this page and the update in Btn_Liberar_Click.
        /// </summary>
        public ComandoSQL pesquisa = new ComandoSQL();
        /// <summary>
        /// Every method that builds SQL shares this buffer and must call Clear first; otherwise the
        /// new text is appended to the previous query, for example when Totaliza and Pesquisar run
        /// in one click.
        /// </summary>
        public StringBuilder StrSql = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Titulos";
            // The drop-downs are filled only on the first request; on postbacks they keep their
            // items and selections from view state, and rebinding here would replace the user's
            // choices.
            if (!Page.IsPostBack)
            {
                DDL_Representante.Enabled = true;
                // Both lists must be bound before the saved values below can be looked up among
                // their items.
                this.CarregaRepresentantes();
                this.CarregaClientes();
                if (HttpContext.Current.Session["Gerais.RepresTitulo"] != null)
                {
                    if (HttpContext.Current.Session["Gerais.RepresTitulo"].ToString() != string.Empty)
                    {
                        // If the saved code is not among the items, FindByValue gives null,
                        // IndexOf returns -1, and the selection is cleared.
                        DDL_Representante.SelectedIndex = DDL_Representante.Items.IndexOf(DDL_Representante.Items.FindByValue(HttpContext.Current.Session["Gerais.RepresTitulo"].ToString()));
                        // Reads Gerais.ClienteTitulo without a null check, so that key must be set
                        // whenever Gerais.RepresTitulo holds a non-empty value.
                        DDL_Cliente.SelectedIndex = DDL_Cliente.Items.IndexOf(DDL_Cliente.Items.FindByValue(HttpContext.Current.Session["Gerais.ClienteTitulo"].ToString()));
                        // Only Pesquisar runs here, so the footer shows whatever totals session
                        // already holds from an earlier Totaliza.
                        this.Pesquisar();
                        HttpContext.Current.Session["Gerais.BloqueiaInclusao"] = 0;
                    }
                }
                else
                {
                    // Preselects the logged-in representative's own code and disables the list.
                    // This happens only when no saved filter key exists, not when the key holds an
                    // empty string.
                    DDL_Representante.SelectedIndex = DDL_Representante.Items.IndexOf(DDL_Representante.Items.FindByValue(HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString()));
                    DDL_Representante.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Loads active representatives ordered by Razao; profile "R" sees only its own code.
        /// Doubling single quotes keeps the session value inside the SQL string literal.
        /// </summary>
        protected void CarregaRepresentantes()
        {
            StrSql.Clear();
            StrSql.Append("Select * From Web_Representante Where Ativo = 'True' ");
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R")
            {
                StrSql.Append(" And Codigo = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString().Replace("'", "''") + "'");
            }

            StrSql.Append(" Order By Razao Asc");

            DataSet ds = new DataSet();
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                // Returning after the redirect skips the binding step, because no result set was
                // loaded.
                return;
            }

            try
            {
                // The first table is bound as returned; no rows means an empty list.
                if (ds != null)
                {
                    DDL_Representante.DataSource = ds.Tables[0].DefaultView;
                    DDL_Representante.DataBind();
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }

        /// <summary>
        /// The inner join leaves out any client whose Repres matches no representative row. Unlike
        /// the representative list, this query has no Ativo filter. Profile "R" sees only its own
        /// clients.
        /// </summary>
        protected void CarregaClientes()
        {
            StrSql.Clear();
            StrSql.Append("Select C.CodCli_Asix, C.Razao_Social From Web_Cliente as C");
            StrSql.Append(" Inner Join Web_Representante as R on R.Codigo = C.Repres");
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "R")
            {
                StrSql.Append(" Where R.Codigo = '" + HttpContext.Current.Session["LoginAcesso.RepresCodigo"].ToString().Replace("'", "''") + "'");
            }
            
            StrSql.Append(" Order By C.Razao_Social Asc");

            DataSet ds = new DataSet();
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                if (ds != null)
                {
                    DDL_Cliente.DataSource = ds.Tables[0].DefaultView;
                    DDL_Cliente.DataBind();
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }

        /// <summary>
        /// Sums the same unpaid installments that Pesquisar lists, using the same filter, and
        /// leaves the three totals in session for the grid footer.
        /// </summary>
        protected void Totaliza()
        {
            StrSql.Clear();
            StrSql.Append("Select Sum(Pagar.Parc_Vlr) as Parc_Vlr, Sum(Pagar.Vlr_Pago) as Vlr_Pago, Sum(Pagar.TotalGeral) as TotalGeral");
            StrSql.Append(" From Web_Parc_Rec as Pagar");
            StrSql.Append(" Inner Join Web_Cliente as C On C.CodCli_Asix = Pagar.Cliente");
            // Null amounts count as 0: Parc_Vlr 100 with Vlr_Pago null gives 0 < 100, so the row
            // is kept; Vlr_Pago 100 gives 100 < 100, so it is dropped.
            StrSql.Append(" Where isnull(Pagar.Vlr_Pago,0) < isnull(Pagar.Parc_Vlr,0)");

            try
            {
                if (!string.IsNullOrEmpty(DDL_Representante.SelectedValue))
                {
                    if (DDL_Representante.SelectedValue != "Todos")
                    {
                        StrSql.Append(" And C.Repres = '" + DDL_Representante.SelectedValue.Replace("'", "''") + "'");
                    }
                }

            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }


            try
            {
                if (!string.IsNullOrEmpty(DDL_Cliente.SelectedValue))
                {
                    if (DDL_Cliente.SelectedValue != "Todos")
                    {
                        StrSql.Append(" And Pagar.Cliente = '" + DDL_Cliente.SelectedValue.Replace("'", "''") + "'");
                    }
                }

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
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                // The totals are reset first so that a failure below leaves zeros rather than the
                // previous search's figures.
                HttpContext.Current.Session["Gerais.TotalTitGeral"] = 0;
                HttpContext.Current.Session["Gerais.TotalTitPago"] = 0;
                HttpContext.Current.Session["Gerais.TotalTitParc"] = 0;
                if (ds != null)
                {
                    foreach (DataRow linha in ds.Tables[0].Rows)
                    {
                        HttpContext.Current.Session["Gerais.TotalTitGeral"] = Convert.ToDouble(linha["TotalGeral"]);
                        HttpContext.Current.Session["Gerais.TotalTitPago"] = Convert.ToDouble(linha["Vlr_Pago"]);
                        HttpContext.Current.Session["Gerais.TotalTitParc"] = Convert.ToDouble(linha["Parc_Vlr"]);                        
                    }  
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Builds the same filtered query as Totaliza, without aggregation, ordered by
        /// representative and then client name, and binds it to the grid.
        /// </summary>
        protected void Pesquisar()
        {
            StrSql.Clear();
            StrSql.Append("Select Pagar.DtVenc,Pagar.Cliente,C.Razao_Social,Pagar.NumDoc,Pagar.Parc_N,Pagar.Parc_Vlr,Pagar.Vlr_Pago,Pagar.TotalGeral, C.Repres");
            StrSql.Append(" From Web_Parc_Rec as Pagar");
            StrSql.Append(" Inner Join Web_Cliente as C On C.CodCli_Asix = Pagar.Cliente");
            StrSql.Append(" Where isnull(Pagar.Vlr_Pago,0) < isnull(Pagar.Parc_Vlr,0)");
            
            try
            {
                if (!string.IsNullOrEmpty(DDL_Representante.SelectedValue))
                {
                    if (DDL_Representante.SelectedValue != "Todos")
                    {
                        StrSql.Append(" And C.Repres = '" + DDL_Representante.SelectedValue.Replace("'", "''") + "'");
                    }
                }

            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }


            try
            {
                if (!string.IsNullOrEmpty(DDL_Cliente.SelectedValue))
                {
                    if (DDL_Cliente.SelectedValue != "Todos")
                    {
                        StrSql.Append(" And Pagar.Cliente = '" + DDL_Cliente.SelectedValue.Replace("'", "''") + "'");
                    }
                }

            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            // Paging depends on this order staying stable, since each page change runs the query
            // again.
            StrSql.Append(" Order By C.Repres, C.Razao_Social Asc");

            DataSet ds = new DataSet();
            try
            {
                ds = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                if (ds != null)
                {
                    GridView_Titulos.DataSource = ds.Tables[0].DefaultView;
                    GridView_Titulos.DataBind();
                }
                else
                {
                    // This message is set only when no DataSet comes back; a table with zero rows
                    // is bound through the branch above.
                    GridView_Titulos.EmptyDataText = "Não Há Títulos Para Listar !";
                }
            }
            catch (Exception)
            { }
        }

        protected void Btn_Pesquisar_Click(object sender, EventArgs e)
        {
            // Totaliza must come first: binding in Pesquisar raises RowDataBound for the footer,
            // which reads the session totals written here.
            Totaliza();
            Pesquisar();
        }

        protected void GridView_Titulos_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new index takes effect only after rebinding, so the query runs again and the
            // grid shows that page of the full result.
            GridView_Titulos.PageIndex = e.NewPageIndex;
            Pesquisar();
        }

        protected void GridView_Titulos_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        protected void DDL_Representante_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        protected void DDL_Cliente_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        protected void GridView_Titulos_DataBound(object sender, EventArgs e)
        {
        }

        protected void GridView_Titulos_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only the footer row is filled. Cells 7, 6 and 5 receive the overall, paid and
            // installment totals, so those positions must match the grid's column order.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                try
                {
                    double Tgeral = Convert.ToDouble(HttpContext.Current.Session["Gerais.TotalTitGeral"]);
                    double TPago = Convert.ToDouble(HttpContext.Current.Session["Gerais.TotalTitPago"]);
                    double TParc = Convert.ToDouble(HttpContext.Current.Session["Gerais.TotalTitParc"]);
                    
                    // N2 gives two decimals with group separators from the current culture; under
                    // en-US, 1234.5 becomes "1,234.50".
                    e.Row.Cells[7].Text = Tgeral.ToString("N2");
                    e.Row.Cells[6].Text = TPago.ToString("N2");
                    e.Row.Cells[5].Text = TParc.ToString("N2");
                }
                catch (Exception)
                { }
            }
        }

        protected void Btn_Liberar_Click(object sender, EventArgs e)
        {
            // Only profile "A" may settle installments; for other profiles the click does nothing.
            if (HttpContext.Current.Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                try
                {
                    if (!string.IsNullOrEmpty(DDL_Cliente.SelectedValue))
                    {
                        if (DDL_Cliente.SelectedValue != "Todos")
                        {
                            StrSql.Clear();
                            // Sets the paid amount to the installment value for every installment
                            // of the selected client. Parc_Vlr 250 with Vlr_Pago 100 becomes
                            // 250/250, so it no longer passes the unpaid filter and drops out of
                            // the refreshed list and totals.
                            StrSql.Append("Update web_parc_rec set vlr_pago = parc_vlr where cliente = '" + DDL_Cliente.SelectedValue.Replace("'", "''") + "'");

                            pesquisa.ExecutaComandoSQL(StrSql.ToString());
                            this.Totaliza();
                            this.Pesquisar();
                        }
                    }

                }
                catch (Exception ex)
                {
                    HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                    Response.Redirect("Erro.aspx");
                }
            }
        }

        protected void Btn_Voltar_Click(object sender, EventArgs e)
        {
        }
    }
}
