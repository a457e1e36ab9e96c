/*
 * Tests the item screen of a new order: product search by code or description, prices, size grids,
 * quick entry, editing, deleting and totals. Itens(cliente) logs in as joao and opens a new
 * order's items for a customer through Pedido.NovoComItens. Codigo and SalvarGrade post a product
 * and its grid quantities. Itens(browser) reads the item rows back from the HTML so they can be
 * compared.
 */
using System.Text.RegularExpressions;
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

public class ItemPedidoTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public ItemPedidoTests(WebPedidosApp app) => this.app = app;

    private Browser Itens(string cliente = "000101")
    {
        var browser = app.Entrar("joao", "joao123");
        Pedido.NovoComItens(browser, cliente);
        return browser;
    }

    private static void Codigo(Browser browser, string codigo) =>
        browser.Post(new() { [Campo("TextBox_CodProd")] = codigo }, Campo("TextBox_CodProd"));

    private static void SalvarGrade(Browser browser, params string[] quantidades)
    {
        var campos = new Dictionary<string, string> { [Campo("Btn_SalvarItem")] = "Salvar Item" };
        // Each quantity goes to the grid field at its index through Pedido.Grade. An empty string
        // leaves that size without a quantity.
        for (int k = 0; k < quantidades.Length; k++) campos[Campo(Pedido.Grade(k))] = quantidades[k];
        browser.Post(campos);
    }

    /// <summary>
    /// Each row is read after its Excluir and Alterar links. Its first, second, fifth and eighth
    /// cells give item, product, quantity and value, for example "01 AN1001 5 522,50".
    /// </summary>
    private static string[] Itens(Browser browser) =>
        Regex.Matches(browser.Html, "Excluir</a>&nbsp;<a[^>]*>Alterar</a></td><td>([^<]*)</td><td>([^<]*)</td><td>[^<]*</td><td>[^<]*</td><td>([^<]*)</td><td>[^<]*</td><td>[^<]*</td><td>([^<]*)</td>")
            .Select(m => $"{m.Groups[1].Value} {m.Groups[2].Value} {m.Groups[3].Value} {m.Groups[4].Value}").ToArray();

    [Fact]
    public void ProductByCodeShowsItsSizeGrid()
    {
        var browser = Itens();
        Codigo(browser, "AN1001");
        Assert.Equal("ANEL SOLITARIO", browser.Valor("TextBox_Descricao"));
        Assert.Contains("<td>AN1001OUPO14</td><td>AN1001</td><td>PRIMAVERA</td>", browser.Html);
        Assert.Contains("<td>AN1001OUPO16</td>", browser.Html);
        Assert.Contains("<td>AN1001PRFO14</td>", browser.Html);
        // A non-numeric quantity must not break the page: the status stays OK and the product
        // stays loaded.
        browser.Post(new() { [Campo("TextBox_Qtde")] = "dois" }, Campo("TextBox_Qtde"));
        Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
        Assert.Equal("ANEL SOLITARIO", browser.Valor("TextBox_Descricao"));
    }

    [Fact]
    public void ProductsByDescriptionAndPickingOne()
    {
        var browser = Itens();
        // ANEL A matches ANEL APARADOR and ANEL ALIANCA, and AN1001, the ANEL SOLITARIO, is left
        // out.
        browser.Post(new() { [Campo("TextBox_Descricao")] = "ANEL A" }, Campo("TextBox_Descricao"));
        Assert.Contains("<td>AN1002</td><td>ANEL APARADOR</td>", browser.Html);
        Assert.Contains("<td>AN1004</td><td>ANEL ALIANCA</td>", browser.Html);
        Assert.DoesNotContain("<td>AN1001</td>", browser.Html);
        Pedido.Abrir(browser, "GridView_Produtos", "AN1004");
        Assert.Equal("AN1004", browser.Valor("TextBox_CodProd"));
        Assert.Contains("<td>AN1004OUPO00</td>", browser.Html);
    }

    [Theory]
    [InlineData("000101", "95,00", "104,50")]   // model PA: list price 100, IPI 10 %, sale type V2: discount 5 %
    [InlineData("000103", "120,00", "132,00")]  // model PV: list price 120, IPI 10 %, sale type V1: no discount
    public void PricesComeFromTheModelsListWithIpiAndDiscount(string cliente, string preco, string precoComIpi)
    {
        var browser = Itens(cliente);
        Codigo(browser, "AN1001");
        // For 000101: 100 less 5 % is 95,00, and 95,00 plus 10 % IPI is 104,50.
        Assert.Equal(preco, browser.Valor("TextBox_PrUnitario_Liq"));
        Assert.Equal(precoComIpi, browser.Valor("TextBox_PrUnitario_Ipi"));
    }

    [Fact]
    public void GridQuantitiesAreSavedAsOneItem()
    {
        var browser = Itens();
        Codigo(browser, "AN1001");
        SalvarGrade(browser, "2", "3", "");
        // The 2 and 3 pieces become one item of 5, and 5 x 104,50 = 522,50.
        Assert.Equal(new[] { "01 AN1001 5 522,50" }, Itens(browser));
        // Select$0 reopens the first item, and its grid must show the saved quantities again.
        browser.Post(new(), Campo("GridView_Item"), "Select$0");
        Assert.Equal("2", browser.Valor(Pedido.Grade(0)));
        Assert.Equal("3", browser.Valor(Pedido.Grade(1)));
    }

    [Fact]
    public void QuickEntryOfSizeCodesAndQuantities()
    {
        var browser = Itens();
        Pedido.DigitacaoRapida(browser, "AN1002OUPO16", "2");
        Pedido.DigitacaoRapida(browser, "BR2001OUPO00", "3");
        // The second item's value, 3 x 49,88 = 149,64, shows that each code carries product and
        // size together.
        Assert.Equal(new[] { "01 AN1002 2 146,30", "02 BR2001 3 149,64" }, Itens(browser));
    }

    [Fact]
    public void ItemCodesFollowTheAlphaSequence()
    {
        var browser = Itens();
        string[] produtos = { "AN1001OUPO14", "AN1002OUPO16", "BR2001OUPO00", "BR2002OUFO00", "AN1003OUPO00",
                              "AN1004OUPO00", "AN1005OUPO00", "BR2003OUPO00", "BR2004OUPO00", "BR2005OUPO00" };
        foreach (string produto in produtos) Pedido.DigitacaoRapida(browser, produto, "1");
        // The tenth item is 0A, not 10: after 09 the codes continue with letters.
        Assert.Equal(new[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "0A" }, Itens(browser).Select(i => i[..2]));
    }

    [Fact]
    public void OrderTotalCountsTheItemsBeyondTheGridsFirstPage()
    {
        var browser = Itens();
        foreach (int k in Enumerable.Range(1, 20)) Pedido.DigitacaoRapida(browser, $"PI30{k:00}OU", "1");   // no price in the lists
        Pedido.DigitacaoRapida(browser, "AN1001OUPO14", "2");   // item 21, on the grid's second page
        // Only the item on the second page has a price, 2 x 104,50 = 209,00. The total must
        // therefore include rows the grid does not show.
        Assert.Contains("<td>R$ 209,00</td>", browser.Html);
        browser.Post(new() { [Campo("Btn_Voltar")] = "Voltar" });
        Assert.Equal("209,00", browser.Valor("TextBox_TotalLiq"));
    }

    [Fact]
    public void EditAnItemsQuantity()
    {
        var browser = Itens();
        Codigo(browser, "AN1001");
        SalvarGrade(browser, "2", "3", "");
        browser.Post(new(), Campo("GridView_Item"), "Select$0");
        // Saving the reopened item with 1 and blank other sizes replaces it, giving 1 x 104,50.
        SalvarGrade(browser, "1", "", "");
        Assert.Equal(new[] { "01 AN1001 1 104,50" }, Itens(browser));
    }

    [Fact]
    public void DeleteAnItemWithItsGridRows()
    {
        var browser = Itens();
        Codigo(browser, "AN1001");
        SalvarGrade(browser, "2", "", "");
        Codigo(browser, "AN1002");
        SalvarGrade(browser, "4");
        // Delete$1 removes the second row, AN1002. Reopening that product then shows an empty
        // grid, so its grid quantities were removed with it.
        browser.Post(new(), Campo("GridView_Item"), "Delete$1");
        Assert.Equal(new[] { "01 AN1001 2 209,00" }, Itens(browser));
        Codigo(browser, "AN1002");
        Assert.Equal("", browser.Valor(Pedido.Grade(0)));
    }

    [Fact]
    public void FooterAndOrderTotalsAreRecalculated()
    {
        var browser = Itens();
        Codigo(browser, "AN1001");
        SalvarGrade(browser, "2", "", "");
        Codigo(browser, "AN1002");
        SalvarGrade(browser, "4");
        // The footer shows 2 items and 6 pieces. The total is 2 x 104,50 + 4 x 73,15 = 209,00 +
        // 292,60 = 501,60, where 73,15 is half the 146,30 that quick entry gives for two AN1002.
        Assert.Contains("<td>&nbsp;</td><td>02</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>6</td><td>&nbsp;</td><td>&nbsp;</td><td>R$ 501,60</td>", browser.Html);
        browser.Post(new() { [Campo("Btn_Voltar")] = "Voltar" });
        Assert.EndsWith("/Security/Pedidos.aspx", browser.Url.AbsolutePath);
        // Voltar goes back to the order header, which carries the same total.
        Assert.Equal("501,60", browser.Valor("TextBox_TotalLiq"));
    }

    [Fact]
    public void ShowAndCloseAProductPicture()
    {
        var browser = Itens();
        browser.Post(new() { [Campo("TextBox_Descricao")] = "ANEL" }, Campo("TextBox_Descricao"));
        // foto takes the row index from the product's Escolher link. The grid's Delete command
        // with that index is what shows the picture.
        string foto(string produto) => Regex.Match(browser.Html, $"Select\\$(\\d+)&#39;\\)\">Escolher</a></td><td>{produto}</td>").Groups[1].Value;
        browser.Post(new(), Campo("GridView_Produtos"), "Delete$" + foto("AN1002"));
        Assert.Contains("src=\"../Imagens/AN1002.jpg\"", browser.Html);
        browser.Post(new(), Campo("Lbtn_FechaImg"));
        Assert.DoesNotContain("ImgProduto", browser.Html);
        browser.Post(new() { [Campo("TextBox_Descricao")] = "ANEL" }, Campo("TextBox_Descricao"));
        browser.Post(new(), Campo("GridView_Produtos"), "Delete$" + foto("AN1003"));
        // For AN1003 the page shows SemImagem.jpg instead.
        Assert.Contains("src=\"../Imagens/SemImagem.jpg\"", browser.Html);
    }
}
