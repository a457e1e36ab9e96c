/*
 * Lets a user add, change and remove the items of one web order. On the first request it loads the
 * two filter lists and the order header, then the order's totals and item grid. A product is
 * picked by code or description: in grid mode the search may list several matches and the chosen
 * product's variations are shown with a quantity box each, while in quick-entry mode a single
 * variation fills the form directly. Saving writes per-variation rows to Web_ListaPV before the
 * item row in Web_ItemPed, then recomputes the order total in Web_Pedido. State passes between
 * requests and methods through Session keys (TabPedido.*, TabItemPed.*, Gerais.*) and a shared SQL
 * builder; failures store the message in Gerais.MensagemErro and redirect to Erro.aspx.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Text;
using System.Data.Common;
using System.Data.OleDb;
using System.Net.Mail;

namespace WebPedidos
{
    public partial class ItemPedido : System.Web.UI.Page
    {
        /// <summary>
        /// All database work in this page goes through this one instance: data sets, single values,
        /// commands, price lookups and the two item inclusion calls.
        /// </summary>
        private ComandoSQL comandosql = new ComandoSQL();
        /// <summary>
        /// One builder shared by nearly every method; each one clears it and appends a new
        /// statement. Many methods call others that also clear it, so a statement must be run
        /// before calling any other query method, or its text is lost.
        /// </summary>
        private StringBuilder StrSql = new StringBuilder();
        /// <summary>
        /// Filled by PreencheGrid, PreencheFormulario and CarregaListaPV. The other methods declare
        /// a local DataSet with the same name, which hides this field.
        /// </summary>
        public DataSet Retorno;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included, not only on the first load.
            Session["Gerais.Pagina"] = "ItemPedido";
            // Only the first GET loads lists, header and items; on postbacks the controls keep
            // their data through view state, and event handlers rebind what they change.
            if (!Page.IsPostBack)
            {
                Stard_Itens();
            }
        }
        /// <summary>
        /// Runs the two filter list loads and then the order load; the order load also fills totals
        /// and the item grid.
        /// </summary>
        protected void Stard_Itens()
        {
            CarregaBanho();
            CarregaAcabamento();
            CarregaPedido();
        }
        /// <summary>
        /// Binds every row of Web_Banhos to the bath filter list; the text and value fields come
        /// from the markup. CarregaListaPV treats a selected value of "Selecione" as no filter.
        /// </summary>
        protected void CarregaBanho()
        {
            StrSql.Clear();
            StrSql.Append("Select * From Web_Banhos ");
            DataSet Retorno = new DataSet();
            // The query and the binding have separate try blocks, so both a database failure and a
            // missing table send the user to the error page.
            try
            {
                Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            try
            {
                if (Retorno != null)
                {
                    // Tables[0] assumes the returned set holds at least one table; a null set
                    // skips binding and leaves the list as it was.
                    DropDownList_Banho.DataSource = Retorno.Tables[0].DefaultView;
                    DropDownList_Banho.DataBind();
                }
            }
            catch (Exception er2)
            {
                Session["Gerais.MensagemErro"] = er2.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        /// <summary>
        /// Same pattern as CarregaBanho, for the finish list filled from Web_Acabamentos.
        /// </summary>
        protected void CarregaAcabamento()
        {
            StrSql.Clear();
            StrSql.Append("Select * From Web_Acabamentos ");
            DataSet Retorno = new DataSet();
            try
            {
                Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            try
            {
                if (Retorno != null)
                {
                    DropDownList_Acabamento.DataSource = Retorno.Tables[0].DefaultView;
                    DropDownList_Acabamento.DataBind();
                }
            }
            catch (Exception er2)
            {
                Session["Gerais.MensagemErro"] = er2.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        /// <summary>
        /// Loads the order header into Session and the page, sets up the item note field, then
        /// fills totals and the item grid.
        /// </summary>
        protected void CarregaPedido()
        {
            // Runs only while the item grid is empty; RecalculaPedido empties the grid before
            // calling this, so the header is reloaded after each save or delete.
            if (GridView_Item.Rows.Count <= 0)
            {
                //** carrega dados do pedido
                StrSql.Clear();
                // Needs Session TabPedido.NumPed_Web to be set before the page opens. This line
                // and the query sit outside any try, so a missing key or a query failure is not
                // routed to Erro.aspx.
                StrSql.Append("Select * From Web_Pedido Where NumPed_Web = '" + TrataAspas(Session["TabPedido.NumPed_Web"].ToString()) + "'");
                DataSet Retorno = comandosql.RetornaDataSet(StrSql.ToString());
                try
                {
                    if (Retorno != null)
                    {
                        // Normally one row; if several match, the last row's values remain in
                        // Session.
                        foreach (DataRow Registro in Retorno.Tables[0].Rows)
                        {
                            if (Registro["NumPed_Web"] != DBNull.Value)
                            {
                                // The header values are copied to TabItemPed keys. Later inserts
                                // read TabItemPed.NumPed_Web for the Max(ItemPed) lookup and pass
                                // NumPed_Asix and NumLancto_Asix to both inclusion calls.
                                Session["TabItemPed.NumPed_Web"] = Convert.ToString(Registro["NumPed_Web"]);
                                Session["TabItemPed.NumPed_Asix"] = Convert.ToString(Registro["NumPed_Asix"]);
                                Session["TabItemPed.NumLancto_Asix"] = Convert.ToString(Registro["NumLancto_Asix"]);
                                Session["TabPedido.Observacao"] = Convert.ToString(Registro["Observacao"]);
                                // PodeAlterar and Encomenda are stored as bytes; a NULL column
                                // value makes Convert.ToByte throw, and the catch below redirects
                                // to the error page.
                                Session["TabPedido.PodeAlterar"] = Convert.ToByte(Registro["PodeAlterar"]);
                                Session["TabPedido.Encomenda"] = Convert.ToByte(Registro["Encomenda"]);
                                Session["TabPedido.Vlr_Total_Liquido"] = Convert.ToString(Registro["Vlr_Total_Liquido"]);
                                TextBox_Obs.Text = Session["TabPedido.Observacao"].ToString();
                                TextBox_NumPed.Text = Session["TabItemPed.NumPed_Web"].ToString();
                                var NumPedAsix = Session["TabItemPed.NumPed_Asix"].ToString();
                                // Non-empty values at or below zero are stored as "0": for example
                                // "-1" becomes "0", "15" stays "15", and an empty value stays
                                // empty. A non-numeric value throws in Convert.ToInt64 and goes to
                                // the catch.
                                if (NumPedAsix != "" && Convert.ToInt64(Session["TabItemPed.NumPed_Asix"]) <= 0)
                                {
                                    Session["TabItemPed.NumPed_Asix"] = "0";
                                }
                            }
                        }
                    }
                }
                catch (Exception er1)
                {
                    Session["Gerais.MensagemErro"] = er1.Message;
                    Response.Redirect("Erro.aspx");
                    return;
                }

                // Convert.ToInt32 of a missing key gives 0, so when no header row was ever read
                // the item note field and its label are hidden.
                if (Convert.ToInt32(Session["TabPedido.PodeAlterar"]) == 1)
                {
                    TextBox_ObsItem.Enabled = true;
                    TextBox_ObsItem.Visible = true;
                    lblObs.Visible = true;
                }
                else
                {
                    TextBox_ObsItem.Enabled = false;
                    TextBox_ObsItem.Visible = false;
                    lblObs.Visible = false;
                }
                // Totals must come before the grid bind, because GridView_Item_RowDataBound reads
                // the Gerais total keys for every row it binds.
                TotalizaItensPedido();
                CarregaItensPedido();
            }
        }
        /// <summary>
        /// Runs one aggregate query, so one row is expected. With no items, count(*) gives 0 and
        /// the sums are NULL; the DBNull checks then leave both totals at 0.
        /// </summary>
        protected void TotalizaItensPedido()
        {
            //** Total filtrado
            int iQtItem = 0;
            double dQtde = 0;
            double dTotal = 0;
            try
            {
                StrSql.Clear();
                StrSql.Append("Select count(*) as Itens, Sum(Qtde) as Qtde, Sum(Valor_Item_Liq) as Total From Web_ItemPed as I ");
                // The inner join drops any item whose product code has no Web_Produtos row, so
                // such items are left out of the count and both sums.
                StrSql.Append(" Inner Join Web_Produtos as P on P.Codigo_Asix = I.CodigoProduto ");
                StrSql.Append(" Where NumPed_Web = '" + TrataAspas(Session["TabPedido.NumPed_Web"].ToString()) + "'");
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            // Run outside the try below, so a query failure is not caught here.
            DataSet Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            try
            {
                if ((Retorno != null) && Retorno.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow Registro in Retorno.Tables[0].Rows)
                    {
                        if (Registro["Itens"] != DBNull.Value)
                        {
                            iQtItem += Convert.ToInt32(Registro["Itens"]);
                        }
                        if (Registro["Qtde"] != DBNull.Value)
                        {
                            dQtde += Convert.ToDouble(Registro["Qtde"]);
                        }
                        if (Registro["Total"] != DBNull.Value)
                        {
                            dTotal += Convert.ToDouble(Registro["Total"]);
                        }
                    }
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            // The total and volume are stored as double and the count as int; RowDataBound reads
            // them back through ToString and converts them again.
            Session["Gerais.TotalItemPedido"] = dTotal;
            Session["Gerais.QtdeItemPedido"] = iQtItem;
            Session["Gerais.VolumeItemPedido"] = dQtde;
        }
        /// <summary>
        /// Binds every item of the order with the product description. Other handlers read this
        /// grid by column position: Cells[1] as the item code when deleting, Cells[2] as the
        /// product code when selecting, and Cells[8] as the item value when recalculating.
        /// </summary>
        protected void CarregaItensPedido()
        {
            //** Seleciono o Itens do Pedido
            try
            {
                StrSql.Clear();
                StrSql.Append("Select I.*,P.Descricao From Web_ItemPed as I ");
                StrSql.Append(" Inner Join Web_Produtos as P on P.Codigo_Asix = I.CodigoProduto ");
                StrSql.Append(" Where NumPed_Web = '" + TrataAspas(Session["TabPedido.NumPed_Web"].ToString()) + "'");
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            DataSet Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            try
            {
                if (Retorno != null)
                {
                    GridView_Item.DataSource = Retorno.Tables[0].DefaultView;
                    GridView_Item.DataBind();
                }
            }
            catch (Exception er2)
            {
                Session["Gerais.MensagemErro"] = er2.Message;
                Response.Redirect("Erro.aspx");
            }

        }
        /// <summary>
        /// Hides any product image, takes the code in Cells[1] of the chosen row and loads that
        /// product. A failure here only stores the message; there is no redirect, so the user stays
        /// on the page.
        /// </summary>
        protected void GridView_Produtos_SelectedIndexChanged(object sender, EventArgs e)
        {
            ImgProduto.Visible = false;
            Lbtn_FechaImg.Visible = false;
            try
            {
                Session["TabItemPed.CodigoProduto"] = GridView_Produtos.SelectedRow.Cells[1].Text;
                CarregaProdutoSelecionado();
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
            }
        }
        protected void GridView_Item_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Opens the entry panel and clears quick entry, so the selected item is edited in grid
            // mode with its variations.
            PanelIncluir.Visible = true;
            //** verifico se esta optando por edicao do item
            CheckBox_DigRapida.Checked = false;
            // Cells[2] of the item grid is taken as the product code and passed to
            // CarregaProdutoSelecionado through Session.
            Session["TabItemPed.CodigoProduto"] = GridView_Item.SelectedRow.Cells[2].Text;
            CarregaProdutoSelecionado();
        }

        protected void TextBox_Qtde_TextChanged(object sender, EventArgs e)
        {
            // Recomputes the item totals from the new quantity, then moves focus to the variation
            // grid.
            SubTotalDoItem();
            GridView_Grade.Focus();
        }
        /// <summary>
        /// Stores the item's money values in Session and shows the net total. Valor_Item_Liq is the
        /// quantity times TextBox_PrUnitario_Ipi, and Valor_Item is the quantity times
        /// TextBox_PrUnitario_Liq. Example in a culture with a decimal comma: quantity "3" and Ipi
        /// price "10,50" give 31,50.
        /// </summary>
        protected void SubTotalDoItem()
        {
            // Each guard returns without touching Session: an empty, non-numeric or non-positive
            // quantity, or an empty or non-positive price.
            if (TextBox_Qtde.Text == "") { return; }
            double Qtde;
            if (!double.TryParse(TextBox_Qtde.Text, out Qtde) || Qtde <= 0) { return; }
            if (TextBox_PrUnitario_Ipi.Text == "") { return; }
            // The price is converted without TryParse, so a non-numeric price throws from this
            // line, which is outside the try, instead of returning.
            if (Convert.ToDouble(TextBox_PrUnitario_Ipi.Text) <= 0) { return; }
            try
            {
                Session["TabItemPed.Qtde"] = TextBox_Qtde.Text;
                Session["TabItemPed.PrVenda_Unitario"] = TextBox_PrUnitario_Liq.Text;
                Session["TabItemPed.PrVenda_Unitario_Liq"] = TextBox_PrUnitario_Ipi.Text;
                // Each recalculation resets discount and freight to zero in Session.
                Session["TabItemPed.Porcent_Desconto"] = "0";
                Session["TabItemPed.Valor_Desconto"] = "0";
                Session["TabItemPed.FretenoItem"] = "0";
                decimal valorItem = 0;
                valorItem = Convert.ToDecimal(Session["TabItemPed.Qtde"]) * Convert.ToDecimal(Session["TabItemPed.PrVenda_Unitario_Liq"]);
                Session["TabItemPed.Valor_Item_Liq"] = Convert.ToString(valorItem);
                // The "N" format uses the current culture with two decimals, for example 31.5
                // shown as "31,50" where the decimal separator is a comma.
                TextBox_VlrTotal_Liq.Text = string.Format("{0:N}", valorItem);
                valorItem = Convert.ToDecimal(Session["TabItemPed.Qtde"]) * Convert.ToDecimal(Session["TabItemPed.PrVenda_Unitario"]);
                Session["TabItemPed.Valor_Item"] = Convert.ToString(valorItem);
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                TextBox_VlrTotal_Liq.Text = string.Format("{0:N}", "0,00");
            }
        }
        protected void TextBox_PrUnitario_Liq_TextChanged(object sender, EventArgs e)
        {

        }
        protected void TextBox_PerDesconto_TextChanged(object sender, EventArgs e)
        {

        }
        protected void DropDownList_ListaPreco_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Empties the form and both product grids, then reloads totals before items so the item
        /// footer is bound with current values, and unlocks the code box for the next entry.
        /// </summary>
        protected void Btn_Limpar_Click(object sender, EventArgs e)
        {
            LimparTela();
            GridView_Grade.DataSource = null;
            GridView_Grade.DataBind();
            GridView_Produtos.DataSource = null;
            GridView_Produtos.DataBind();
            TotalizaItensPedido();
            CarregaItensPedido();
            TextBox_CodProd.Enabled = true;
            TextBox_CodProd.Focus();
        }
        /// <summary>
        /// Adds the numbers typed in the TextBox_Grade of each data row and writes the sum to
        /// TextBox_Qtde. For rows "2", "" and "3" the result is "5". Empty boxes are skipped, and a
        /// non-numeric box throws. Only rows on the grid's current page count; CarregaListaPV sets
        /// the page size to the row count so that every variation is on one page.
        /// </summary>
        protected void CalculaItem()
        {
            //percorrer na Grade as quantidades e somar
            double iQtde = 0;
            foreach (GridViewRow row in this.GridView_Grade.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    Control ctr = row.FindControl("TextBox_Grade");
                    if (ctr != null)
                    {
                        string valor = ((TextBox)ctr).Text;
                        if (valor != "")
                        {
                            iQtde += Convert.ToDouble(valor);
                        }
                    }
                }
            }
            TextBox_Qtde.Text = Convert.ToString(iQtde);
        }
        protected void TextBox_CodProd_TextChanged(object sender, EventArgs e)
        {
            // An empty code is ignored; otherwise the code goes to Session and the variation grid
            // is emptied before the new search.
            if (TextBox_CodProd.Text != "")
            {
                Session["TabItemPed.CodigoProduto"] = TextBox_CodProd.Text;
                GridView_Grade.DataSource = null;
                GridView_Grade.DataBind();
                // With quick entry off the code is searched as a parent product and its variations
                // are listed; with quick entry on the form is filled straight from a variation
                // code.
                if (CheckBox_DigRapida.Checked == false)  //** Verificar se esta filtrando por codigo ou grade
                {
                    PreencheGrid(1);
                }
                else
                {
                    PreencheFormulario(1);
                }
            }

        }
        /// <summary>
        /// Searches products that have at least one Web_ReferenciaProduto row. Tipo 1 matches
        /// Codigo_Asix exactly, and any other value matches descriptions that start with the text
        /// held in Session. DISTINCT collapses the duplicates that the join yields for products
        /// with several references.
        /// </summary>
        protected void PreencheGrid(int Tipo)
        {
            int qtde = 0;
            try
            {
                StrSql.Clear();
                StrSql.Append("Select distinct P.Codigo_Asix,P.Descricao,P.PrVenda from Web_Produtos  as P ");
                StrSql.Append("  Inner Join Web_ReferenciaProduto as R on R.Referencia = P.Codigo_Asix");
                if (Tipo == 1)
                {
                    StrSql.Append("  where p.Codigo_Asix = '" + TrataAspas(Session["TabItemPed.CodigoProduto"].ToString()) + "'");
                }
                else
                {
                    // The LIKE prefix match means "ANEL" also finds "ANEL OURO"; any % or _ in the
                    // typed text acts as a wildcard.
                    StrSql.Append("  where p.Descricao like '" + TrataAspas(Session["TabItemPed.DescricaoProduto"].ToString()) + "%'");
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            //Contar retorno SQL ********************
            qtde = Retorno.Tables[0].Rows.Count;
            // No match leaves the page as it was. One match is loaded at once; several are listed
            // for the user to choose.
            if (qtde > 0)
            {
                if (qtde == 1)
                {
                    foreach (DataRow Registro in Retorno.Tables[0].Rows)
                    {
                        Session["TabItemPed.CodigoProduto"] = Convert.ToString(Registro["Codigo_Asix"]);
                    }
                    CarregaProdutoSelecionado();
                }
                else
                {
                    // The page size is set to the match count so all matches show on one page, for
                    // example 7 matches on a single page of 7.
                    GridView_Produtos.PageSize = qtde;
                    GridView_Produtos.DataSource = Retorno.Tables[0].DefaultView;
                    GridView_Produtos.DataBind();
                }
            }
        }
        /// <summary>
        /// Quick-entry lookup that fills the form without the variation grid. It clears the fields
        /// first, then looks up the variation (Tipo 1, by R.Produto) or an exact description (Tipo
        /// 2), keeping only products priced above zero.
        /// </summary>
        protected void PreencheFormulario(int Tipo)
        {
            TextBox_Descricao.Text = string.Empty;
            TextBox_PrUnitario_Liq.Text = "0";
            TextBox_PrUnitario_Ipi.Text = "0";
            TextBox_Qtde.Text = "";
            TextBox_VlrTotal_Liq.Text = "0";
            TextBox_ObsItem.Text = string.Empty;
            try
            {
                StrSql.Clear();
                StrSql.Append("Select distinct R.Produto,P.Codigo_Asix,P.Descricao,P.PrVenda from Web_Produtos  as P ");
                StrSql.Append("  Inner Join Web_ReferenciaProduto as R on R.Referencia = P.Codigo_Asix");
                if (Tipo == 1)
                {
                    StrSql.Append("  where R.Produto = '" + TrataAspas(Session["TabItemPed.CodigoProduto"].ToString()) + "'");
                }
                else
                {
                    StrSql.Append("  where p.Descricao = '" + TrataAspas(Session["TabItemPed.DescricaoProduto"].ToString()) + "'");
                }
                // Products with no positive sale price are excluded, so such a code finds no row.
                StrSql.Append(" And P.PrVenda > 0");
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            try
            {
                if (Retorno != null)
                {
                    foreach (DataRow Registro in Retorno.Tables[0].Rows)
                    {
                        if (Registro["Codigo_Asix"] != DBNull.Value)
                        {
                            // After this loop CodigoProduto holds the variation code and
                            // Referencia holds the parent Codigo_Asix. In quick mode SalvarItem
                            // and GravaItemPedido rely on both: the list row is keyed by the
                            // variation and the item row by the parent. With several rows the last
                            // one wins.
                            Session["TabItemPed.CodigoProduto"] = Convert.ToString(Registro["Produto"]);
                            Session["TabItemPed.DescricaoProduto"] = Convert.ToString(Registro["Descricao"]);
                            Session["TabItemPed.PrVenda_Unitario"] = Convert.ToString(Registro["PrVenda"]);
                            Session["TabItemPed.Referencia"] = Convert.ToString(Registro["Codigo_Asix"]);
                        }
                    }
                }
                else
                {
                    // Taken only when the data set is null: the code box is cleared and refocused
                    // and the method stops.
                    TextBox_CodProd.Text = string.Empty;
                    TextBox_CodProd.Focus();
                    return;
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            try
            {
                // Compares the unit price held in Session with zero; at or below zero the code box
                // is cleared and the form is not filled.
                if (Convert.ToDecimal(Session["TabItemPed.PrVenda_Unitario"]) > Convert.ToDecimal("0,00"))
                {
                    TextBox_CodProd.Text = Session["TabItemPed.CodigoProduto"].ToString();
                    TextBox_Descricao.Text = Session["TabItemPed.DescricaoProduto"].ToString();
                    TextBox_PrUnitario_Liq.Text = string.Format("{0:N2}", Convert.ToDecimal(Session["TabItemPed.PrVenda_Unitario"]));
                    TextBox_PrUnitario_Ipi.Text = string.Format("{0:N2}", Convert.ToDecimal(Session["TabItemPed.PrVenda_Unitario_Liq"]));
                    // VerificaItemPedido runs after the boxes are filled; it clears the per-item
                    // Session values, reloads any saved quantity for this product, and sets both
                    // price boxes again from the price lookup.
                    VerificaItemPedido();
                    GridView_Produtos.DataSource = null;
                    GridView_Produtos.DataBind();
                    // This key is only written in this page: false here, true in
                    // CarregaProdutoSelecionado.
                    Session["Gerais.ListaPvAtiva"] = false;
                    TextBox_CodProd.Enabled = false;
                    // Quick entry lets the user type the quantity. In grid mode the box is
                    // disabled because CalculaItem fills it from the variation rows.
                    if (CheckBox_DigRapida.Checked == true)
                    {
                        TextBox_Qtde.Enabled = true;
                        TextBox_Qtde.Focus();
                    }
                    else
                    {
                        TextBox_Qtde.Enabled = false;
                        GridView_Grade.Focus();
                    }
                }
                else
                {
                    TextBox_CodProd.Text = string.Empty;
                    TextBox_CodProd.Focus();
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        /// <summary>
        /// Saves the bath, finish and size filters to Session, then lists the non-obsolete
        /// variations of the parent code in TextBox_CodProd. Each variation is left-joined to this
        /// order's Web_ListaPV row, so quantities already saved show again in the grid.
        /// </summary>
        protected void CarregaListaPV()
        {

            int qtde = 0;
            //** Verifica filtro de Banho***
            try
            {
                // When a list has no selected value its Session key keeps whatever it held; if it
                // was never set, ToString in the filter step below throws and that step's catch
                // redirects.
                if (!string.IsNullOrEmpty(DropDownList_Banho.SelectedValue))
                {
                    if (DropDownList_Banho.SelectedValue != "Selecione")
                    {
                        Session["TabItemPed.Banho"] = DropDownList_Banho.SelectedValue;
                    }
                    else
                    {
                        Session["TabItemPed.Banho"] = string.Empty;
                    }
                }
            }
            catch (Exception er1)
            {
                Session["TabItemPed.Banho"] = string.Empty;
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            //*** Verifica filtro de acabamento
            try
            {
                if (!string.IsNullOrEmpty(DropDownList_Acabamento.SelectedValue))
                {
                    if (DropDownList_Acabamento.SelectedValue != "Selecione")
                    {
                        Session["TabItemPed.Acabamento"] = DropDownList_Acabamento.SelectedValue;
                    }
                    else
                    {
                        Session["TabItemPed.Acabamento"] = string.Empty;
                    }
                }
            }
            catch (Exception er1)
            {
                Session["TabItemPed.Acabamento"] = string.Empty;
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            //*** Verifica filtro de tamanho
            try
            {
                // The size must be a whole number: "12" becomes 12, an empty box becomes 0, and
                // text such as "abc" throws FormatException and redirects to the error page.
                if (TextBox_Tamanho.Text != string.Empty)
                {
                    Session["TabItemPed.Tamanho"] = Convert.ToInt32(TextBox_Tamanho.Text);
                }
                else
                {
                    Session["TabItemPed.Tamanho"] = 0;
                }
            }
            catch (Exception er1)
            {
                Session["TabItemPed.Tamanho"] = 0;
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            //*** Seleciona a tabela de ListaPV com filtros
            try
            {
                StrSql.Clear();
                StrSql.Append("Select L.*,R.* from Web_ReferenciaProduto R  ");
                StrSql.Append(" Left Join Web_ListaPV L on L.CodProd = R.Produto And L.NumPed_Web = '" + TrataAspas(Session["TabPedido.NumPed_Web"].ToString()) + "'");
                // Filters on the code box text, so the box must already hold the parent reference
                // code, which CarregaProdutoSelecionado writes before calling this.
                StrSql.Append("  Where R.Referencia = '" + TrataAspas(TextBox_CodProd.Text) + "' and R.Obsoleto = '0'");
                if (Session["TabItemPed.Banho"].ToString() != string.Empty)
                {
                    StrSql.Append("  and  R.banho = '" + TrataAspas(Session["TabItemPed.Banho"].ToString()) + "'");
                }
                if (Session["TabItemPed.Acabamento"].ToString() != string.Empty)
                {
                    StrSql.Append("  and  R.acabamento = '" + TrataAspas(Session["TabItemPed.Acabamento"].ToString()) + "'");
                }
                // A size of 0 means no size filter, so a real size of 0 cannot be used as a
                // filter.
                if (Convert.ToInt32(Session["TabItemPed.Tamanho"]) != 0)
                {
                    // Tamanho holds an int from Convert.ToInt32, so it goes into the statement
                    // without quote doubling.
                    StrSql.Append("  and R.tamanho = '" + Session["TabItemPed.Tamanho"].ToString() + "'");
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            //*** Preenche a Grade com os itens da ListaPV
            Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            try
            {
                // Counts the rows to size the page; when there are none the grid keeps its current
                // page size.
                foreach (var item in Retorno.Tables[0].Rows)
                {
                    qtde += 1;
                }
                if (qtde > 0)
                {
                    GridView_Grade.PageSize = qtde;
                }
                if (Retorno != null)
                {
                    GridView_Grade.DataSource = Retorno.Tables[0].DefaultView;
                    GridView_Grade.DataBind();
                }
            }
            catch (Exception er2)
            {
                Session["Gerais.MensagemErro"] = er2.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        protected void GridView_Grade_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Loads the product held in Session TabItemPed.CodigoProduto. It resets both prices,
        /// fetches prices for the order's model and sale type, fills the form, restores any saved
        /// item values, then shows the variation grid. If the product is not found, the Session
        /// code stays as it was given.
        /// </summary>
        protected void CarregaProdutoSelecionado()
        {
            try
            {
                StrSql.Clear();
                StrSql.Append("Select * From Web_Produtos Where Codigo_Asix = '" + TrataAspas(Session["TabItemPed.CodigoProduto"].ToString()) + "'");
                DataSet Retorno = comandosql.RetornaDataSet(StrSql.ToString());
                if (Retorno != null)
                {
                    foreach (DataRow Registro in Retorno.Tables[0].Rows)
                    {
                        if (Registro["Codigo_Asix"] != DBNull.Value)
                        {
                            Session["TabItemPed.CodigoProduto"] = Convert.ToString(Registro["Codigo_Asix"]);
                            Session["TabItemPed.DescricaoProduto"] = Convert.ToString(Registro["Descricao"]);
                            // Both prices are reset to zero first, so no price from an earlier
                            // product can be left over.
                            Session["TabItemPed.PrVenda_Unitario"] = "0,00";
                            Session["TabItemPed.PrVenda_Unitario_Liq"] = "0,00";
                        }
                    }
                }

                // Uses Session TabPedido.Modelo and TabPedido.TipoVenda, which this page never
                // writes; if either is missing, ToString throws and the catch redirects. The
                // prices are read from the Gerais.ValorSemIPI and Gerais.ValorComIPI keys right
                // after this call returns.
                comandosql.RetornaPrecoproduto(Session["TabPedido.Modelo"].ToString(),
                                               Session["TabItemPed.CodigoProduto"].ToString(),
                                               Session["TabPedido.TipoVenda"].ToString());
                Session["TabItemPed.PrVenda_Unitario"] = Convert.ToString(Session["Gerais.ValorSemIPI"]);
                Session["TabItemPed.PrVenda_Unitario_Liq"] = Convert.ToString(Session["Gerais.ValorComIPI"]);
                //*** Preenche o formulario
                TextBox_CodProd.Text = Session["TabItemPed.CodigoProduto"].ToString();
                TextBox_Descricao.Text = Session["TabItemPed.DescricaoProduto"].ToString();
                TextBox_PrUnitario_Liq.Text = string.Format("{0:N2}", Convert.ToDecimal(Session["TabItemPed.PrVenda_Unitario"]));
                TextBox_PrUnitario_Ipi.Text = string.Format("{0:N2}", Convert.ToDecimal(Session["TabItemPed.PrVenda_Unitario_Liq"]));
                // Must run after the price boxes are filled, because it overwrites them and the
                // quantity with saved and looked-up values.
                VerificaItemPedido();
                GridView_Produtos.DataSource = null;
                GridView_Produtos.DataBind();
                Session["Gerais.ListaPvAtiva"] = true;
                // Runs after the code box is set above, because CarregaListaPV filters the
                // variations by TextBox_CodProd.Text.
                CarregaListaPV();
                TextBox_CodProd.Enabled = false;
                if (CheckBox_DigRapida.Checked == true)
                {
                    TextBox_Qtde.Enabled = true;
                    TextBox_Qtde.Focus();
                }
                else
                {
                    TextBox_Qtde.Enabled = false;
                    GridView_Grade.Focus();
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        /// <summary>
        /// Restores the saved quantity and values for the current product, then refreshes both
        /// prices. In quick mode the variation code is first mapped to its parent reference: with
        /// several references the last one is used, with none the code itself is used, and with a
        /// null data set the code stays empty.
        /// </summary>
        protected void VerificaItemPedido()
        {
            LimpaItemPedido();
            string codprod = string.Empty;
            if (CheckBox_DigRapida.Checked == true)
            {
                StrSql.Clear();
                StrSql.Append("select Referencia from Web_ReferenciaProduto where produto = '" + TrataAspas(Session["TabItemPed.CodigoProduto"].ToString()) + "'");
                DataSet RetornoReferencia = comandosql.RetornaDataSet(StrSql.ToString());
                try
                {
                    if (RetornoReferencia != null)
                    {
                        if (RetornoReferencia.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Registro in RetornoReferencia.Tables[0].Rows)
                            {
                                codprod = Convert.ToString(Registro["Referencia"]);
                            }
                        }
                        else
                        {
                            codprod = Session["TabItemPed.CodigoProduto"].ToString();
                        }
                    }
                }
                catch
                {
                    codprod = Session["TabItemPed.CodigoProduto"].ToString();
                }
            }
            else
            {
                codprod = Session["TabItemPed.CodigoProduto"].ToString();
            }
            //*** Inseri valor default no produto
            try
            {
                StrSql.Clear();
                // Branches on Session Gerais.DitacaoRapida, not on the checkbox directly.
                // CheckBox_DigRapida_Load copies the checkbox into that key on every request, so
                // the two normally agree.
                if (Convert.ToBoolean(Session["Gerais.DitacaoRapida"]) == false)
                {
                    // Grid mode: reads the item row of this order whose product code is the parent
                    // code.
                    StrSql.Append("Select * from Web_ItemPed Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                    StrSql.Append(" And CodigoProduto = '" + TrataAspas(codprod) + "'");
                }
                else
                {
                    // Quick mode: the quantity comes from the Web_ListaPV row and the prices from
                    // the parent's item row; Valor_Item and Valor_Item_Liq are computed as list
                    // quantity times each unit price. The filter also admits list rows whose
                    // ItemPed is '0'.
                    StrSql.Append("Select L.Qtd as Qtde,I.PrVenda_Unitario_Liq,I.PrVenda_Unitario,I.Porcent_Desconto,(L.Qtd * I.PrVenda_Unitario) as Valor_Item, (L.Qtd * I.PrVenda_Unitario_Liq) as Valor_Item_Liq,I.Valor_Desconto,");
                    StrSql.Append(" I.ListaPreco,I.FretenoItem,I.Compl1,I.NumLancto_Asix from Web_ListaPV  as L ");
                    StrSql.Append(" Inner Join Web_ReferenciaProduto as R on R.Produto = L.CodProd ");
                    StrSql.Append(" Inner Join Web_ItemPed as I on I.NumPed_Web = L.NumPed_Web and I.CodigoProduto = R.Referencia ");
                    StrSql.Append(" Where L.NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                    StrSql.Append("   and (L.CodProd = '" + TrataAspas(codprod) + "' or L.ItemPed = '0')");
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            DataSet Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            try
            {
                if (Retorno != null && Retorno.Tables[0].Rows.Count > 0)
                {
                    // With several rows the last row's values remain in Session.
                    foreach (DataRow Registro in Retorno.Tables[0].Rows)
                    {
                        Session["TabItemPed.NumLancto_Asix"] = Convert.ToString(Registro["NumLancto_Asix"]);
                        Session["TabItemPed.PrVenda_Unitario"] = Convert.ToString(Registro["PrVenda_Unitario"]);
                        Session["TabItemPed.PrVenda_Unitario_Liq"] = Convert.ToString(Registro["PrVenda_Unitario_Liq"]);
                        Session["TabItemPed.Qtde"] = Convert.ToString(Registro["Qtde"]);
                        Session["TabItemPed.Porcent_Desconto"] = Convert.ToString(Registro["porcent_Desconto"]);
                        Session["TabItemPed.Valor_Item"] = Convert.ToString(Registro["Valor_Item"]);
                        Session["TabItemPed.Valor_Desconto"] = Convert.ToString(Registro["Valor_Desconto"]);
                        Session["TabItemPed.Valor_Item_Liq"] = Convert.ToString(Registro["Valor_Item_Liq"]);
                        Session["TabItemPed.ListaPreco"] = Convert.ToString(Registro["ListaPreco"]);
                        Session["TabItemPed.FretenoItem"] = Convert.ToString(Registro["Fretenoitem"]);
                        Session["TabItemPed.ObsItem"] = Convert.ToString(Registro["Compl1"]);
                    }
                }
                // The price lookup runs again with the resolved code, and its result replaces the
                // unit prices just read from the saved row, both in Session and in the two price
                // boxes.
                comandosql.RetornaPrecoproduto(Session["TabPedido.Modelo"].ToString(),
                                               codprod,
                                               Session["TabPedido.TipoVenda"].ToString());
                Session["TabItemPed.PrVenda_Unitario"] = Convert.ToString(Session["Gerais.ValorSemIPI"]);
                Session["TabItemPed.PrVenda_Unitario_Liq"] = Convert.ToString(Session["Gerais.ValorComIPI"]);
                TextBox_PrUnitario_Ipi.Text = string.Format("{0:N2}", Convert.ToDecimal(Session["TabItemPed.PrVenda_Unitario_Liq"]));
                TextBox_PrUnitario_Liq.Text = string.Format("{0:N2}", Convert.ToDecimal(Session["TabItemPed.PrVenda_Unitario"]));
                // A zero quantity (LimpaItemPedido stores "0" and no saved row replaced it) shows
                // as 1; a saved quantity such as "4" is shown as it is.
                if (Convert.ToDouble(Session["TabItemPed.Qtde"]) <= 0)
                {
                    TextBox_Qtde.Text = "1";
                }
                else
                {
                    TextBox_Qtde.Text = Session["TabItemPed.Qtde"].ToString();
                }
                // Shows the saved net value, which is "0,00" for a new item; it is not recomputed
                // from the default quantity of 1 here. SubTotalDoItem does that when the quantity
                // changes or the item is saved.
                TextBox_VlrTotal_Liq.Text = string.Format("{0:N2}", Convert.ToDecimal(Session["TabItemPed.Valor_Item_Liq"]));
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        /// <summary>
        /// Resets only the per-item quantity, discount, value, price list, freight and note keys,
        /// using comma-decimal zero strings. Product code, reference, unit prices and item code are
        /// left untouched.
        /// </summary>
        private void LimpaItemPedido()
        {
            Session["TabItemPed.Qtde"] = "0";
            Session["TabItemPed.Porcent_Desconto"] = "0,00";
            Session["TabItemPed.Valor_Item"] = "0,00";
            Session["TabItemPed.Valor_Desconto"] = "0";
            Session["TabItemPed.Valor_Item_Liq"] = "0,00";
            Session["TabItemPed.ListaPreco"] = "0";
            Session["TabItemPed.FretenoItem"] = "0";
            Session["TabItemPed.ObsItem"] = string.Empty;
        }
        /// <summary>
        /// Before the product list changes page, the quantities typed in the variation grid are
        /// saved to Web_ListaPV through InsereValorPedidoPv. Cells 0, 1 and 2 are read as product,
        /// reference and collection. The product search is then run again by code.
        /// </summary>
        protected void GridView_Produtos_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                TextBox quantidade;
                foreach (GridViewRow linha in this.GridView_Grade.Rows)
                {
                    if (linha.RowType == DataControlRowType.DataRow)
                    {
                        quantidade = (TextBox)linha.FindControl("TextBox_Grade");
                        string produto = GridView_Grade.Rows[linha.RowIndex].Cells[0].Text;
                        string referencia = GridView_Grade.Rows[linha.RowIndex].Cells[1].Text;
                        string colecao = GridView_Grade.Rows[linha.RowIndex].Cells[2].Text;
                        InsereValorPedidoPv(produto, referencia, colecao, quantidade.Text);
                    }
                }
                GridView_Produtos.PageIndex = e.NewPageIndex;
                PreencheGrid(1);
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        protected void GridView_Grade_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Sets the new page, then rebinds through CarregaListaPV, which sets the page size to
            // the row count again.
            GridView_Grade.PageIndex = e.NewPageIndex;
            CarregaListaPV();
        }
        /// <summary>
        /// Runs whenever the quantity box loads, on every request. It recomputes the subtotal and,
        /// if the variation grid is empty while a quantity exists, loads the variation list.
        /// </summary>
        protected void TextBox_Qtde_Load(object sender, EventArgs e)
        {
            SubTotalDoItem();
            if (GridView_Grade.Rows.Count <= 0)
            {
                if (TextBox_Qtde.Text != "")
                {
                    CarregaListaPV();
                    GridView_Grade.Focus();
                }
            }
        }
        protected void GridView_Grade_RowCommand(object sender, GridViewCommandEventArgs e)
        {

        }
        protected void TextBox_PercDesconto_TextChanged(object sender, EventArgs e)
        {

        }
        protected void GridView_Grade_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }
        protected void GridView_Grade_Load(object sender, EventArgs e)
        {

        }
        protected void GridView_Grade_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {

        }
        /// <summary>
        /// Needs a product code and a positive numeric quantity, otherwise it returns quietly. In
        /// grid mode each variation row is written to Web_ListaPV; in quick mode only the current
        /// variation is. Then the item row is written, the form is cleared and the order totals are
        /// refreshed.
        /// </summary>
        protected void SalvarItem()
        {
            TextBox quantidade;
            string Produto = string.Empty;
            string Referencia = string.Empty;
            string Colecao = string.Empty;
            double QtdeDigitada = 0;
            double QtdeInformada = 0;
            if (TextBox_CodProd.Text == "") { return; }
            if (TextBox_Qtde.Text == "") { return; }
            double Qtde;
            if (!double.TryParse(TextBox_Qtde.Text, out Qtde) || Qtde <= 0) { return; }
            try
            {
                Session["TabItemPed.Qtde"] = TextBox_Qtde.Text;
                // Uses the Session copy of quick entry, which Btn_SalvarItem_Click sets from the
                // checkbox just before calling this.
                if (Convert.ToBoolean(Session["Gerais.DitacaoRapida"]) == false)
                {
                    //** verifico quantidade digitada *******
                    foreach (GridViewRow linha in this.GridView_Grade.Rows)
                    {
                        if (linha.RowType == DataControlRowType.DataRow)
                        {
                            quantidade = (TextBox)linha.FindControl("TextBox_Grade");
                            if (quantidade.Text != "")
                            {
                                QtdeInformada += Convert.ToDouble(quantidade.Text);
                            }
                        }
                    }
                    QtdeDigitada = Convert.ToDouble(TextBox_Qtde.Text);
                    // Exact comparison of the typed total with the sum of the variation boxes, for
                    // example 5 against 2 + 2 shows the alert and nothing is saved.
                    // Btn_SalvarItem_Click runs CalculaItem first in grid mode, so the box
                    // normally already holds this same sum.
                    if (QtdeDigitada != QtdeInformada)
                    {
                        ExibirMensagem("Quantidade digitada diferente da informada !");
                        return;
                    }
                    //** grava iten pedido
                    foreach (GridViewRow linha in this.GridView_Grade.Rows)
                    {
                        if (linha.RowType == DataControlRowType.DataRow)
                        {
                            quantidade = (TextBox)linha.FindControl("TextBox_Grade");
                            Produto = GridView_Grade.Rows[linha.RowIndex].Cells[0].Text;
                            Referencia = GridView_Grade.Rows[linha.RowIndex].Cells[1].Text;
                            Colecao = GridView_Grade.Rows[linha.RowIndex].Cells[2].Text;
                            InsereValorPedidoPv(Produto, Referencia, Colecao, quantidade.Text);
                        }
                    }
                }
                else
                {
                    // Quick entry passes the variation code and its parent reference from Session
                    // and an empty collection.
                    InsereValorPedidoPv(Session["TabItemPed.CodigoProduto"].ToString(),
                                        Session["TabItemPed.Referencia"].ToString(),
                                        "",
                                        Session["TabItemPed.Qtde"].ToString());
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            try
            {
                // The variation grid is emptied once the list rows are written, so a later save
                // cannot write them twice.
                GridView_Grade.DataSource = null;
                GridView_Grade.DataBind();
                Session["TabItemPed.ObsItem"] = TextBox_ObsItem.Text;
                //** Calcula item
                if (Convert.ToDouble(Session["TabItemPed.Valor_Item"]) <= 0)
                {
                    SubTotalDoItem();
                }
                // Order matters: GravaItemPedido reads the text boxes and the list rows written
                // above, so it must run before LimparTela clears them. Totals are loaded before
                // items for the footer, and RecalculaPedido runs last.
                GravaItemPedido();
                LimparTela();
                TotalizaItensPedido();
                CarregaItensPedido();
                RecalculaPedido();
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
            }

        }
        /// <summary>
        /// Clears the per-item Session values and all entry fields, sets the bath and finish lists
        /// back to their "Selecione" item and empties the size box.
        /// </summary>
        protected void LimparTela()
        {
            LimpaItemPedido();
            TextBox_CodProd.Text = string.Empty;
            TextBox_Descricao.Text = string.Empty;
            TextBox_PrUnitario_Liq.Text = "0";
            TextBox_PrUnitario_Ipi.Text = "0";
            TextBox_Qtde.Text = "";
            TextBox_VlrTotal_Liq.Text = "0";
            TextBox_ObsItem.Text = string.Empty;
            try
            {
                DropDownList_Banho.SelectedIndex = DropDownList_Banho.Items.IndexOf(DropDownList_Banho.Items.FindByText("Selecione"));
                DropDownList_Acabamento.SelectedIndex = DropDownList_Acabamento.Items.IndexOf(DropDownList_Acabamento.Items.FindByText("Selecione"));
                TextBox_Tamanho.Text = string.Empty;
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        /// <summary>
        /// Inserts or updates this order's Web_ItemPed row for the current product. In quick mode
        /// the quantity is the sum of the order's list rows for every variation of the parent
        /// reference, leaving out rows with item '00', and the value is that sum times the price
        /// with IPI. Example: variations with 2 and 3 units at 10 give quantity 5 and value 50.
        /// </summary>
        private void GravaItemPedido()
        {
            string CodProduto = string.Empty;
            double Quantidade = 0;
            double ValorItem = 0;
            //** Verifica se o item do pedido já existe
            StrSql.Clear();
            try
            {
                if (Convert.ToBoolean(Session["Gerais.DitacaoRapida"]) == true)
                {
                    StrSql.Append("Select Sum(Qtd) as Quantidade From Web_ListaPV Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "' And ItemPed <> '00' And CodProd in (Select Produto From Web_ReferenciaProduto Where Referencia = '" + TrataAspas(Session["TabItemPed.Referencia"].ToString()) + "')");
                    DataSet retorno = comandosql.RetornaDataSet(StrSql.ToString());
                    if (retorno != null && retorno.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow Registro in retorno.Tables[0].Rows)
                        {
                            Quantidade = Convert.ToDouble(Registro["Quantidade"]);
                        }
                    }
                    ValorItem = Convert.ToDouble(TextBox_PrUnitario_Ipi.Text);
                    ValorItem = ValorItem * Quantidade;
                    StrSql.Clear();
                    StrSql.Append("Select * from Web_ItemPed Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                    StrSql.Append(" And CodigoProduto = '" + TrataAspas(Session["TabItemPed.Referencia"].ToString()) + "'");
                    DataSet Retorno = comandosql.RetornaDataSet(StrSql.ToString());
                    if (Retorno != null)
                    {
                        if (Retorno.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Registro in Retorno.Tables[0].Rows)
                            {
                                StrSql.Clear();
                                // Moeda turns the culture-formatted numbers into dot-decimal text
                                // for the statement, for example 50,5 into 50.5. Valor_Item and
                                // Valor_Item_Liq both receive the same value.
                                StrSql.Append("Update Web_ItemPed set Qtde = " + Moeda(Convert.ToString(Quantidade)) + ",");
                                StrSql.Append("Valor_Item_Liq = " + Moeda(Convert.ToString(ValorItem)) + ",");
                                StrSql.Append("Valor_Item = " + Moeda(Convert.ToString(ValorItem)) + ",");
                                StrSql.Append("Compl1 = '" + TrataAspas(TextBox_ObsItem.Text) + "' ");
                                StrSql.Append(" Where NumPed_web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                                StrSql.Append("  And Codigoproduto = '" + TrataAspas(Session["TabItemPed.Referencia"].ToString()) + "'");
                                comandosql.ExecutaComandoSQL(StrSql.ToString());
                            }
                        }
                        else
                        {
                            // The next item code comes from the order's highest ItemPed advanced
                            // by one step, for example "0A" to "0B", "09" to "0A" and "0Z" to
                            // "10". The value must have at least two characters, or Substring
                            // throws and the catch redirects.
                            string ValorGerado = comandosql.RetornaValor("Select Max(ItemPed) as ValorGerado From Web_ItemPed Where NumPed_Web = '" + TrataAspas(Session["TabItemPed.NumPed_Web"].ToString()) + "'");
                            string novocodigo = GeraNovoCodigoAlpha(ValorGerado.Substring(0, 1), ValorGerado.Substring(1, 1));
                            Session["TabItemPed.ItemPed"] = novocodigo;
                            // The quick-mode insert keys the item by the parent reference and uses
                            // the summed quantity and computed value, not the per-item Session
                            // values.
                            comandosql.RetornaInclusaoItemPedido(TextBox_NumPed.Text,
                                                                 Session["TabItemPed.NumPed_Asix"].ToString(),
                                                                 Session["TabItemPed.NumLancto_Asix"].ToString(),
                                                                 Session["TabItemPed.ItemPed"].ToString(), //** item do lancamento
                                                                 Session["TabItemPed.Referencia"].ToString(),
                                                                 Convert.ToString(Quantidade),
                                                                 Session["TabItemPed.PrVenda_Unitario"].ToString(),
                                                                 Session["TabItemPed.PrVenda_Unitario_Liq"].ToString(),
                                                                 Session["TabItemPed.Porcent_Desconto"].ToString(),
                                                                 Convert.ToString(ValorItem),
                                                                 Session["TabItemPed.Valor_Desconto"].ToString(),
                                                                 Convert.ToString(ValorItem),
                                                                 Session["TabItemPed.ListaPreco"].ToString(),
                                                                 Session["TabItemPed.FretenoItem"].ToString(),
                                                                 Session["TabItemPed.ObsItem"].ToString());
                        }
                    }
                    else
                    {
                        // Reached when the existence query returns a null set; this insert uses
                        // TabItemPed.CodigoProduto as the product code.
                        string ValorGerado = comandosql.RetornaValor("Select Max(ItemPed) as ValorGerado From Web_ItemPed Where NumPed_Web = '" + TrataAspas(Session["TabItemPed.NumPed_Web"].ToString()) + "'");
                        string novocodigo = GeraNovoCodigoAlpha(ValorGerado.Substring(0, 1), ValorGerado.Substring(1, 1));
                        Session["TabItemPed.ItemPed"] = novocodigo;
                        comandosql.RetornaInclusaoItemPedido(TextBox_NumPed.Text,
                                                             Session["TabItemPed.NumPed_Asix"].ToString(),
                                                             Session["TabItemPed.NumLancto_Asix"].ToString(),
                                                             Session["TabItemPed.ItemPed"].ToString(), //** item do lancamento
                                                             Session["TabItemPed.CodigoProduto"].ToString(),
                                                             Convert.ToString(Quantidade),
                                                             Session["TabItemPed.PrVenda_Unitario"].ToString(),
                                                             Session["TabItemPed.PrVenda_Unitario_Liq"].ToString(),
                                                             Session["TabItemPed.Porcent_Desconto"].ToString(),
                                                             Convert.ToString(ValorItem),
                                                             Session["TabItemPed.Valor_Desconto"].ToString(),
                                                             Convert.ToString(ValorItem),
                                                             Session["TabItemPed.ListaPreco"].ToString(),
                                                             Session["TabItemPed.FretenoItem"].ToString(),
                                                             Session["TabItemPed.ObsItem"].ToString());
                    }
                }
                else
                {
                    // Grid mode: the item row is found by the order number box and the code box.
                    StrSql.Clear();
                    StrSql.Append("Select * from Web_ItemPed Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                    StrSql.Append(" And CodigoProduto = '" + TrataAspas(TextBox_CodProd.Text) + "'");
                    DataSet Retorno = comandosql.RetornaDataSet(StrSql.ToString());
                    if (Retorno != null)
                    {
                        if (Retorno.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Registro in Retorno.Tables[0].Rows)
                            {
                                StrSql.Clear();
                                // The update takes quantity, value and both unit prices as
                                // parameters converted by Moeda. Valor_Item gets the same
                                // parameter as Valor_Item_Liq, PrVenda_Unitario comes from the Liq
                                // box and PrVenda_Unitario_Liq from the Ipi box.
                                StrSql.Append("Update Web_ItemPed set Qtde = @Qtde,");
                                StrSql.Append("Valor_Item_Liq = @Valor_Item_Liq,");
                                StrSql.Append("Valor_Item = @Valor_Item_Liq,");
                                StrSql.Append("PrVenda_Unitario = @PrVenda_Unitario,");
                                StrSql.Append("PrVenda_Unitario_Liq = @PrVenda_Unitario_Liq,");
                                StrSql.Append("Compl1 = '" + TrataAspas(TextBox_ObsItem.Text) + "' ");
                                StrSql.Append(" Where NumPed_web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                                StrSql.Append("  And Codigoproduto = '" + TrataAspas(TextBox_CodProd.Text) + "'");
                                comandosql.ExecutaComandoSQL(StrSql.ToString(),
                                                             new SqlParameter("@Qtde", Moeda(TextBox_Qtde.Text)),
                                                             new SqlParameter("@Valor_Item_Liq", Moeda(TextBox_VlrTotal_Liq.Text)),
                                                             new SqlParameter("@PrVenda_Unitario", Moeda(TextBox_PrUnitario_Liq.Text)),
                                                             new SqlParameter("@PrVenda_Unitario_Liq", Moeda(TextBox_PrUnitario_Ipi.Text)));
                            }
                        }
                        else
                        {
                            string ValorGerado = comandosql.RetornaValor("Select Max(ItemPed) as ValorGerado From Web_ItemPed Where NumPed_Web = '" + TrataAspas(Session["TabItemPed.NumPed_Web"].ToString()) + "'");
                            string novocodigo = GeraNovoCodigoAlpha(ValorGerado.Substring(0, 1), ValorGerado.Substring(1, 1));
                            Session["TabItemPed.ItemPed"] = novocodigo;
                            // A new grid-mode item uses the Session values set by SubTotalDoItem
                            // and VerificaItemPedido.
                            comandosql.RetornaInclusaoItemPedido(TextBox_NumPed.Text,
                                                                 Session["TabItemPed.NumPed_Asix"].ToString(),
                                                                 Session["TabItemPed.NumLancto_Asix"].ToString(),
                                                                 Session["TabItemPed.ItemPed"].ToString(), //** item do lancamento
                                                                 Session["TabItemPed.CodigoProduto"].ToString(),
                                                                 Session["TabItemPed.Qtde"].ToString(),
                                                                 Session["TabItemPed.PrVenda_Unitario"].ToString(),
                                                                 Session["TabItemPed.PrVenda_Unitario_Liq"].ToString(),
                                                                 Session["TabItemPed.Porcent_Desconto"].ToString(),
                                                                 Session["TabItemPed.Valor_Item"].ToString(),
                                                                 Session["TabItemPed.Valor_Desconto"].ToString(),
                                                                 Session["TabItemPed.Valor_Item_Liq"].ToString(),
                                                                 Session["TabItemPed.ListaPreco"].ToString(),
                                                                 Session["TabItemPed.FretenoItem"].ToString(),
                                                                 Session["TabItemPed.ObsItem"].ToString());
                        }
                    }
                    else
                    {
                        string ValorGerado = comandosql.RetornaValor("Select Max(ItemPed) as ValorGerado From Web_ItemPed Where NumPed_Web = '" + TrataAspas(Session["TabItemPed.NumPed_Web"].ToString()) + "'");
                        string novocodigo = GeraNovoCodigoAlpha(ValorGerado.Substring(0, 1), ValorGerado.Substring(1, 1));
                        Session["TabItemPed.ItemPed"] = novocodigo;
                        comandosql.RetornaInclusaoItemPedido(TextBox_NumPed.Text,
                                                             Session["TabItemPed.NumPed_Asix"].ToString(),
                                                             Session["TabItemPed.NumLancto_Asix"].ToString(),
                                                             Session["TabItemPed.ItemPed"].ToString(), //** item do lancamento
                                                             Session["TabItemPed.CodigoProduto"].ToString(),
                                                             Session["TabItemPed.Qtde"].ToString(),
                                                             Session["TabItemPed.PrVenda_Unitario"].ToString(),
                                                             Session["TabItemPed.PrVenda_Unitario_Liq"].ToString(),
                                                             Session["TabItemPed.Porcent_Desconto"].ToString(),
                                                             Session["TabItemPed.Valor_Item"].ToString(),
                                                             Session["TabItemPed.Valor_Desconto"].ToString(),
                                                             Session["TabItemPed.Valor_Item_Liq"].ToString(),
                                                             Session["TabItemPed.ListaPreco"].ToString(),
                                                             Session["TabItemPed.FretenoItem"].ToString(),
                                                             Session["TabItemPed.ObsItem"].ToString());
                    }
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        /// <summary>
        /// Advances a two-character code by one step of the 0-9, A-Z sequence. The second character
        /// moves first; when it has no successor it becomes "0" and the first character moves
        /// instead. Example: ("0","9") gives "0A", and ("0","Z") gives "10".
        /// </summary>
        protected string GeraNovoCodigoAlpha(string Campo1, string Campo2)
        {
            string proximo = string.Empty;
            string Campo = string.Empty;
            proximo = BuscaSequenciaAlpha(Campo2);
            if (proximo == "@")
            {
                Campo2 = "0";
                proximo = BuscaSequenciaAlpha(Campo1);
                if (proximo == "@")
                {
                    proximo = "0";
                    Campo2 = "1";
                }
                else
                {
                    Campo1 = proximo;
                }
            }
            else
            {
                Campo2 = proximo;
            }
            proximo = Campo1 + Campo2;
            return proximo;
        }
        /// <summary>
        /// Returns the character after the given one in 0-9 then A-Z; lowercase input is matched
        /// through ToUpper, so "a" gives "B". "Z", an empty string and any other value give "@",
        /// which GeraNovoCodigoAlpha reads as no successor.
        /// </summary>
        protected string BuscaSequenciaAlpha(string Campo2)
        {
            string sequencia = string.Empty;
            switch (Campo2.ToUpper())
            {
                case "0":
                    sequencia = "1";
                    break;
                case "1":
                    sequencia = "2";
                    break;
                case "2":
                    sequencia = "3";
                    break;
                case "3":
                    sequencia = "4";
                    break;
                case "4":
                    sequencia = "5";
                    break;
                case "5":
                    sequencia = "6";
                    break;
                case "6":
                    sequencia = "7";
                    break;
                case "7":
                    sequencia = "8";
                    break;
                case "8":
                    sequencia = "9";
                    break;
                case "9":
                    sequencia = "A";
                    break;
                case "A":
                    sequencia = "B";
                    break;
                case "B":
                    sequencia = "C";
                    break;
                case "C":
                    sequencia = "D";
                    break;
                case "D":
                    sequencia = "E";
                    break;
                case "E":
                    sequencia = "F";
                    break;
                case "F":
                    sequencia = "G";
                    break;
                case "G":
                    sequencia = "H";
                    break;
                case "H":
                    sequencia = "I";
                    break;
                case "I":
                    sequencia = "J";
                    break;
                case "J":
                    sequencia = "K";
                    break;
                case "K":
                    sequencia = "L";
                    break;
                case "L":
                    sequencia = "M";
                    break;
                case "M":
                    sequencia = "N";
                    break;
                case "N":
                    sequencia = "O";
                    break;
                case "O":
                    sequencia = "P";
                    break;
                case "P":
                    sequencia = "Q";
                    break;
                case "Q":
                    sequencia = "R";
                    break;
                case "R":
                    sequencia = "S";
                    break;
                case "S":
                    sequencia = "T";
                    break;
                case "T":
                    sequencia = "U";
                    break;
                case "U":
                    sequencia = "V";
                    break;
                case "V":
                    sequencia = "W";
                    break;
                case "W":
                    sequencia = "X";
                    break;
                case "X":
                    sequencia = "Y";
                    break;
                case "Y":
                    sequencia = "Z";
                    break;
                default:
                    sequencia = "@";
                    break;
            }
            return sequencia;
        }
        protected void ExibirMensagem(string mensagem)
        {
            // The message is placed inside a double-quoted JavaScript alert. The script is
            // registered under the key "Alert", so a second call in the same request with that key
            // is not added again.
            this.ClientScript.RegisterStartupScript(typeof(string), "Alert", "<script language='javascript'> { window.alert(\"" + mensagem + "\") }</script>");
        }

        /// <summary>
        /// Writes two Web_ListaPV rows for this order. The parent reference row gets the total
        /// quantity from TextBox_Qtde and item code "00" when it is new. The variation row gets its
        /// own quantity and, when new, the next item code and the parent row's ItemKit. Each row is
        /// updated if it exists and inserted otherwise.
        /// </summary>
        protected void InsereValorPedidoPv(string Produto, string Referencia, string Colecao, string Quantidade)
        {
            string ItemKit = string.Empty;
            //** verifica se o produto na listapv ja existe
            try
            {
                StrSql.Clear();
                StrSql.Append("Select * from Web_ListaPV Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                StrSql.Append(" And CodProd = '" + TrataAspas(Referencia) + "'");
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            DataSet Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            try
            {
                if (Retorno != null)
                {
                    if (Retorno.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow Registro in Retorno.Tables[0].Rows)
                        {
                            // Keeps the parent row's ItemKit so that a newly inserted variation
                            // row is given the same value.
                            ItemKit = Convert.ToString(Registro["ItemKit"]);
                            StrSql.Clear();
                            // The parent row always gets the total quantity from the quantity box,
                            // whatever quantity was passed for the variation.
                            StrSql.Append("Update Web_ListaPV set Qtd = '" + TrataAspas(TextBox_Qtde.Text) + "'");
                            StrSql.Append(" Where NumPed_web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                            StrSql.Append("  And CodProd = '" + TrataAspas(Referencia) + "'");
                            comandosql.ExecutaComandoSQL(StrSql.ToString());
                        }
                    }
                    else
                    {
                        ItemKit = "";
                        // New parent rows use item code "00", which GravaItemPedido leaves out of
                        // its quantity sum.
                        comandosql.RetornaInclusaoItemPedidoPV(TextBox_NumPed.Text, Session["TabItemPed.NumPed_Asix"].ToString(), Session["TabItemPed.NumLancto_Asix"].ToString(), ItemKit, "00", Referencia, TextBox_Qtde.Text);
                    }
                }
                else
                {
                    ItemKit = "";
                    comandosql.RetornaInclusaoItemPedidoPV(TextBox_NumPed.Text, Session["TabItemPed.NumPed_Asix"].ToString(), Session["TabItemPed.NumLancto_Asix"].ToString(), ItemKit, "00", Referencia, TextBox_Qtde.Text);
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            //** verifica se o produto na listapv ja existe
            try
            {
                StrSql.Clear();
                StrSql.Append("Select * from Web_ListaPV Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                StrSql.Append(" And CodProd = '" + TrataAspas(Produto) + "'");
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            Retorno = comandosql.RetornaDataSet(StrSql.ToString());
            try
            {
                if (Retorno != null)
                {
                    if (Retorno.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow Registro in Retorno.Tables[0].Rows)
                        {
                            // The value read from the variation's own row replaces the parent's
                            // ItemKit, though on this update path it is not used afterwards.
                            ItemKit = Convert.ToString(Registro["ItemKit"]);
                            StrSql.Clear();
                            StrSql.Append("Update Web_ListaPV set Qtd = '" + TrataAspas(Quantidade) + "'");
                            StrSql.Append(" Where NumPed_web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                            StrSql.Append("  And CodProd = '" + TrataAspas(Produto) + "'");
                            // Failures of this update, and of the inserts below, are swallowed by
                            // empty catch blocks, so the save goes on to the next variation.
                            try
                            {
                                comandosql.ExecutaComandoSQL(StrSql.ToString());
                            }
                            catch  { }
                        }
                    }
                    else
                    {
                        // The next code is taken from the highest ItemPed among this order's list
                        // rows, "00" included: a first variation after "00" gets "01".
                        string ValorGerado = comandosql.RetornaValor("Select Max(ItemPed) as ValorGerado From Web_ListaPV Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                        ValorGerado = GeraNovoCodigoAlpha(ValorGerado.Substring(0, 1), ValorGerado.Substring(1, 1));
                        try
                        {
                            comandosql.RetornaInclusaoItemPedidoPV(TextBox_NumPed.Text, Session["TabItemPed.NumPed_Asix"].ToString(),
                                                                   Session["TabItemPed.NumLancto_Asix"].ToString(),
                                                                   ItemKit, ValorGerado, Produto, Quantidade);
                        }
                        catch { }
                    }
                }
                else
                {
                    string ValorGerado = comandosql.RetornaValor("Select Max(ItemPed) as ValorGerado From Web_ListaPV Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                    ValorGerado = GeraNovoCodigoAlpha(ValorGerado.Substring(0, 1), ValorGerado.Substring(1, 1));
                    try
                    {
                        comandosql.RetornaInclusaoItemPedidoPV(TextBox_NumPed.Text, Session["TabItemPed.NumPed_Asix"].ToString(),
                                                               Session["TabItemPed.NumLancto_Asix"].ToString(),
                                                               ItemKit, ValorGerado, Produto, Quantidade);
                    }
                    catch { }
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        protected void GridView_Item_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Only profiles "R" and "A" may delete; the single | evaluates both comparisons, so a
            // missing LoginAcesso.TipoPerfil key throws here. For other profiles nothing is
            // deleted and the event is not cancelled.
            if (Session["LoginAcesso.TipoPerfil"].ToString() == "R" | Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                TableCell cell_Produto = GridView_Item.Rows[e.RowIndex].Cells[1];
                // Cells[1] holds the item code; anything other than letters, digits and spaces is
                // stripped before the lookup.
                int retorno = CancelaItemPed(TiraCaractereWeb(cell_Produto.Text));
                if (retorno > 0)
                {
                    // When rows were deleted the grid's own delete step is cancelled;
                    // CancelaItemPed has already rebound the grid.
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Deletes one item of the order: first the list rows whose code is the item's product or
        /// any variation of it, then the item row itself, then the page is refreshed. Returns the
        /// row count reported for the item delete, or 0 when the item is not found.
        /// </summary>
        private int CancelaItemPed(string Item)
        {
            int retorno = 0;
            try
            {
                StrSql.Clear();
                StrSql.Append("Select * From Web_ItemPed Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "' and ItemPed = '" + TrataAspas(Item) + "'");
                DataSet Retorno = comandosql.RetornaDataSet(StrSql.ToString());
                if (Retorno != null && Retorno.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow Resultado in Retorno.Tables[0].Rows)
                    {
                        StrSql.Clear();
                        StrSql.Append("Delete From Web_ListaPV Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "' and (CodProd = '" + TrataAspas(Convert.ToString(Resultado["CodigoProduto"])) + "' or CodProd in (Select Produto From Web_ReferenciaProduto Where Referencia = '" + TrataAspas(Convert.ToString(Resultado["CodigoProduto"])) + "'))");
                        comandosql.ExecutaComandoSQL(StrSql.ToString());
                        StrSql.Clear();
                        StrSql.Append("Delete From Web_ItemPed Where NumPed_Web = '" + TrataAspas(TextBox_NumPed.Text) + "' and ItemPed = '" + TrataAspas(Item) + "'");
                        retorno = comandosql.ExecutaComandoSQL(StrSql.ToString());
                        LimparTela();
                        TotalizaItensPedido();
                        CarregaItensPedido();
                        RecalculaPedido();
                    }
                }
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return retorno;
            }
            return retorno;
        }
        /// <summary>
        /// Rebinds every item with paging off so rows on other pages are counted, adds the Cells[8]
        /// values, and writes the sum to both order totals. It then empties the item grid and calls
        /// CarregaPedido, which reloads the header and rebinds with paging back on. Example: items
        /// of 31,50 and 18,50 give 50.
        /// </summary>
        protected void RecalculaPedido()
        {
            string valor;
            double novototal = 0;
            //** Verifica os itens alterados *********************************
            try
            {
                //** Soma todos os itens, não só os da página do grid
                GridView_Item.AllowPaging = false;
                CarregaItensPedido();
                foreach (GridViewRow linha in this.GridView_Item.Rows)
                {
                    if (linha.RowType == DataControlRowType.DataRow)
                    {
                        valor = GridView_Item.Rows[linha.RowIndex].Cells[8].Text;
                        novototal += Convert.ToDouble(valor);
                    }
                }
                // Turning paging back on does not rebind; the grid is rebound with paging when
                // CarregaPedido runs below.
                GridView_Item.AllowPaging = true;
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
                return;
            }
            try
            {
                StrSql.Clear();
                StrSql.Append("Update Web_Pedido Set Vlr_Total = " + Moeda(Convert.ToString(novototal)) + ", Vlr_Total_Liquido = " + Moeda(Convert.ToString(novototal)));
                StrSql.Append(" Where Numped_Web = '" + TrataAspas(TextBox_NumPed.Text) + "'");
                comandosql.ExecutaComandoSQL(StrSql.ToString());
                GridView_Item.DataSource = null;
                GridView_Item.DataBind();
                CarregaPedido();
            }
            catch (Exception er1)
            {
                Session["Gerais.MensagemErro"] = er1.Message;
                Response.Redirect("Erro.aspx");
            }
        }
        /// <summary>
        /// Keeps only letters, digits and whitespace, for example "0A*" becomes "0A".
        /// </summary>
        private string TiraCaractereWeb(string Campo)
        {
            //** Tira caracter especiais
            string retorno = string.Empty;
            foreach (char c in Campo)
            {
                if (Char.IsLetter(c) | Char.IsNumber(c) | Char.IsWhiteSpace(c))
                {
                    retorno += c;
                }
            }
            return retorno;

        }
        /// <summary>
        /// Turns a comma-decimal number into dot-decimal text by dropping every dot and replacing
        /// each comma with a dot: "1.234,56" becomes "1234.56" and "50" stays "50".
        /// </summary>
        public static string Moeda(string value)
        {
            String Retorno = string.Empty;
            foreach (char c in value)
            {
                if (c.Equals(','))
                {
                    Retorno += ".";
                }
                else if (c.Equals('.'))
                {
                }
                else
                {
                    Retorno += c;
                }
            }
            return Retorno;
        }
        /// <summary>
        /// A null value gives an empty string; "D'Agua" becomes "D''Agua".
        /// </summary>
        private static string TrataAspas(string valor)
        {
            //** Duplica aspas simples para uso em literais SQL
            return valor == null ? string.Empty : valor.Replace("'", "''");
        }

        /// <summary>
        /// A typed description clears the code and searches by description, as a prefix match in
        /// grid mode or an exact match in quick mode.
        /// </summary>
        protected void TextBox_Descricao_TextChanged(object sender, EventArgs e)
        {
            if (TextBox_Descricao.Text != "")
            {
                Session["TabItemPed.CodigoProduto"] = "";
                Session["TabItemPed.DescricaoProduto"] = TextBox_Descricao.Text;
                if (CheckBox_DigRapida.Checked == false)  //** Verificar se esta filtrando por codigo ou grade
                {
                    PreencheGrid(2);
                }
                else
                {
                    PreencheFormulario(2);
                }
            }
        }

        protected void DropDownList_Acabamento_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void DropDownList_Banho_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void CheckBox_DigRapida_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on every request before the event handlers. It copies the checkbox into
        /// Gerais.DitacaoRapida and, in quick mode, makes the description read-only, empties both
        /// product grids and resets the per-item Session values each time. Focus calls made later
        /// by event handlers replace the focus set here.
        /// </summary>
        protected void CheckBox_DigRapida_Load(object sender, EventArgs e)
        {
            TextBox_CodProd.Focus();
            if (CheckBox_DigRapida.Checked == true)
            {
                Session["Gerais.DitacaoRapida"] = true;
                TextBox_Descricao.ReadOnly = true;
                GridView_Produtos.DataSource = null;
                GridView_Produtos.DataBind();
                GridView_Grade.DataSource = null;
                GridView_Grade.DataBind();
                LimpaItemPedido();
            }
            else
            {
                Session["Gerais.DitacaoRapida"] = false;
                TextBox_Descricao.ReadOnly = false;
            }
        }

        protected void Btn_Novo_Click(object sender, EventArgs e)
        {
            // Only shows the entry panel; no data is loaded.
            PanelIncluir.Visible = true;
        }

        /// <summary>
        /// Reads the Gerais totals on every bound row, so TotalizaItensPedido must run before any
        /// bind of this grid. The footer shows the count padded to two digits (7 becomes "07"), the
        /// summed quantity, and the total in the current culture's currency format.
        /// </summary>
        protected void GridView_Item_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            decimal total = Convert.ToDecimal(Session["Gerais.TotalItemPedido"].ToString());
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Cells[1].Text = string.Format("{0:00}", Convert.ToInt32(Session["Gerais.QtdeItemPedido"].ToString()));
                e.Row.Cells[5].Text = Session["Gerais.VolumeItemPedido"].ToString();
                e.Row.Cells[8].Text = total.ToString("C2");
            }
        }

        protected void TextBox_Grade_TextChanged(object sender, EventArgs e)
        {

        }

        protected void TextBox_Grade_Load(object sender, EventArgs e)
        {

        }

        protected void Lbtn_FechaImg_Click(object sender, EventArgs e)
        {
            // Hides the product image and its close link.
            ImgProduto.Visible = false;
            Lbtn_FechaImg.Visible = false;
        }
        /// <summary>
        /// Returns the product's image path, or the default image when the product has no row or
        /// its path does not end in "jpg". With several rows the last one wins. A local builder is
        /// used, so the shared SQL builder is left as it was.
        /// </summary>
        protected string RetornaImagemProduto(string produto)
        {
            string imagem = string.Empty;
            imagem = @"~\Imagens\SemImagem.jpg";
            StringBuilder StrSql = new StringBuilder();
            StrSql.Append("Select EnderecoURL From Web_Produtos Where Codigo_Asix = '" + TrataAspas(produto) + "'");
            DataSet result = comandosql.RetornaDataSet(StrSql.ToString());
            if (result != null && result.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow Registro in result.Tables[0].Rows)
                {
                    imagem = Convert.ToString(Registro["EnderecoURL"]);
                }
            }
            int tamanho = imagem.Length;
            // The ending check is case-sensitive, so "foto.JPG" falls back to the default. A NULL
            // URL becomes an empty string through Convert.ToString and also falls back.
            if (tamanho < 4 || imagem.Substring(tamanho - 3, 3) != "jpg")
            {
                imagem = "~\\Imagens\\SemImagem.jpg";
            }
            return imagem;
        }

        /// <summary>
        /// The delete command of the product list shows the chosen product's image; no database row
        /// is deleted here.
        /// </summary>
        protected void GridView_Produtos_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            TableCell cell_Produto = GridView_Produtos.Rows[e.RowIndex].Cells[1];
            string imagem = RetornaImagemProduto(cell_Produto.Text);
            if (imagem == "")
            {
                imagem = @"~\Imagens\SemImagem.jpg";
            }
            ImgProduto.ImageUrl = imagem;
            ImgProduto.Visible = true;
            Lbtn_FechaImg.Visible = true;
            e.Cancel = false;
        }

        protected void Lbtn_FechaImg_Click1(object sender, EventArgs e)
        {
            // Hides the product image and its close link, the same as Lbtn_FechaImg_Click.
            ImgProduto.Visible = false;
            Lbtn_FechaImg.Visible = false;
        }

        protected void Btn_Voltar_Click(object sender, EventArgs e)
        {
            // Leaves the item page for the order list.
            Response.Redirect("Pedidos.aspx");
        }

        /// <summary>
        /// Grid mode first sums the variation boxes into the quantity, then the subtotal is worked
        /// out. Only profiles "R" and "A" save, after copying the checkbox into
        /// Gerais.DitacaoRapida. The code box is unlocked in either case.
        /// </summary>
        protected void Btn_SalvarItem_Click(object sender, EventArgs e)
        {
            if (CheckBox_DigRapida.Checked == false)
            {
                CalculaItem();
            }
            SubTotalDoItem();
            if (Session["LoginAcesso.TipoPerfil"].ToString() == "R" | Session["LoginAcesso.TipoPerfil"].ToString() == "A")
            {
                Session["Gerais.DitacaoRapida"] = CheckBox_DigRapida.Checked;
                SalvarItem();
            }
            TextBox_CodProd.Enabled = true;
            TextBox_CodProd.Focus();
        }

        protected void Btn_Voltar_Click1(object sender, EventArgs e)
        {
            // Leaves the item page for the order list, the same as Btn_Voltar_Click.
            Response.Redirect("Pedidos.aspx");
        }

        protected void GridView_Item_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The totals are reloaded before the rebind, because RowDataBound reads them for the
            // footer.
            GridView_Item.PageIndex = e.NewPageIndex;
            TotalizaItensPedido();
            CarregaItensPedido();
        }
    }
}
