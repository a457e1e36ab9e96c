/*
 * Drives the order page Pedidos.aspx the way a user would, by posting its form fields, and checks
 * what each action saves and shows: the required customer order number, edits, finalizing, the
 * copy pages, deleting, repeating the ERP order, the customer search, the overdue block and
 * navigation. Every test logs in afresh through the app shared by the class fixture, so orders
 * made by earlier tests stay behind, and each test finds its own order by the number it got back.
 */
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

public class PedidosTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public PedidosTests(WebPedidosApp app) => this.app = app;

    /// <summary>
    /// Reloads the home page and selects the order in GridViewPedidos. Without a search, the home
    /// page lists only today's orders, so this finds only orders created today.
    /// </summary>
    private static void AbrirPedidoDeHoje(Browser browser, string numero)
    {
        browser.Get("Security/Principal.aspx");
        Pedido.Abrir(browser, "GridViewPedidos", numero);
    }

    [Fact]
    public void NewOrderNeedsTheCustomersOrderNumber()
    {
        var browser = app.Entrar("joao", "joao123");
        Pedido.EscolherCliente(browser, "000101");
        // These three are set by the customer's post back, before anything is saved.
        Assert.Equal("PA", browser.Selecionado("DDL_Modelo"));
        Assert.Equal("V2", browser.Selecionado("DDL_TipoVenda"));
        Assert.Equal("0002", browser.Selecionado("DropDownList_Condicao"));
        // Saving without TextBox_SeuPedido must be refused: the message shows and no order number
        // is given.
        browser.Post(new() { [Campo("Button_Edit")] = "Salvar" });
        Assert.Contains("Informe o número do pedido do cliente.", browser.Html);
        Assert.Equal("", browser.Valor("TextBox_NumPed_Web"));

        browser.Post(new() { [Campo("TextBox_SeuPedido")] = "PC-100", [Campo("Button_Edit")] = "Salvar" });
        // The number has twelve digits, zero-padded; the next line proves it is new and not the
        // seeded ERP order's number.
        Assert.Matches("^0000000000[0-9]{2}$", browser.Valor("TextBox_NumPed_Web"));
        Assert.NotEqual(Pedido.PedidoDoErp, browser.Valor("TextBox_NumPed_Web"));
        Assert.Equal("NOVO PEDIDO", browser.Valor("TextBox_Status"));
        Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), browser.Valor("TextBox_DataCadastro"));
        Assert.Equal("000101", browser.Selecionado("DropDownList_Cli"));
    }

    [Fact]
    public void EditObservationAndCustomersOrderNumber()
    {
        var browser = app.Entrar("joao", "joao123");
        string numero = Pedido.Novo(browser, "000101", "PC-200");
        // A second save on the same page edits the order just made. Reopening it from the home
        // page shows the values were stored, not just left in the posted form.
        browser.Post(new() { [Campo("TextBox_Obs")] = "Entregar à tarde", [Campo("TextBox_SeuPedido")] = "PC-201", [Campo("Button_Edit")] = "Salvar" });
        AbrirPedidoDeHoje(browser, numero);
        Assert.Equal("Entregar à tarde", browser.Valor("TextBox_Obs"));
        Assert.Equal("PC-201", browser.Valor("TextBox_SeuPedido"));
        Assert.Equal("0002", browser.Selecionado("DropDownList_Condicao"));
        // The condition came from the customer's default; changing it and reopening the order
        // checks that the combo is saved too.
        browser.Post(new() { [Campo("DropDownList_Condicao")] = "0001", [Campo("Button_Edit")] = "Salvar" });
        AbrirPedidoDeHoje(browser, numero);
        Assert.Equal("0001", browser.Selecionado("DropDownList_Condicao"));
    }

    [Fact]
    public void FinalizeOnlyAnOrderWithItems()
    {
        var browser = app.Entrar("joao", "joao123");
        Pedido.Novo(browser, "000101", "PC-300");
        // The order has no items, so finalizing must not bring up the lbtngerar copy link.
        browser.Post(new() { [Campo("Button_Finalizar")] = "Finalizar" });
        Assert.DoesNotContain("lbtngerar", browser.Html);

        // The repeated ERP order carries one item, so here finalizing succeeds and the order is
        // stored as DIGITADO.
        string numero = Pedido.RepetirPedidoDoErp(browser);
        browser.Post(new() { [Campo("Button_Finalizar")] = "Finalizar" });
        Assert.Contains("lbtngerar", browser.Html);
        AbrirPedidoDeHoje(browser, numero);
        Assert.Equal("DIGITADO", browser.Valor("TextBox_Status"));
    }

    [Fact]
    public void CopyLinksLeadToTheCopyPages()
    {
        var browser = app.Entrar("joao", "joao123");
        Pedido.RepetirPedidoDoErp(browser);
        browser.Post(new() { [Campo("Button_Finalizar")] = "Finalizar" });
        // The Relat radio value picks the copy page that lbtngerar opens: rbrelat1 leads to
        // CopiaPedidoIpi.aspx and rbrelat2 to CopiaPedido.aspx.
        browser.Post(new() { [Campo("Relat")] = "rbrelat1" }, Campo("lbtngerar"));
        Assert.EndsWith("/Security/CopiaPedidoIpi.aspx", browser.Url.AbsolutePath);

        // A second repeated order is needed, since the first one is already finalized.
        Pedido.RepetirPedidoDoErp(browser);
        browser.Post(new() { [Campo("Button_Finalizar")] = "Finalizar" });
        browser.Post(new() { [Campo("Relat")] = "rbrelat2" }, Campo("lbtngerar"));
        Assert.EndsWith("/Security/CopiaPedido.aspx", browser.Url.AbsolutePath);
    }

    [Fact]
    public void DeleteANewOrder()
    {
        var browser = app.Entrar("joao", "joao123");
        string numero = Pedido.Novo(browser, "000101", "PC-400");
        browser.Post(new() { [Campo("Button_ExcluirPed")] = "Excluir" });
        Assert.EndsWith("/Security/Principal.aspx", browser.Url.AbsolutePath);
        // Back on the home page, no cell holds the deleted number.
        Assert.DoesNotContain($"<td>{numero}</td>", browser.Html);
    }

    [Fact]
    public void RepeatCopiesHeaderAndItems()
    {
        var browser = app.Entrar("joao", "joao123");
        string numero = Pedido.RepetirPedidoDoErp(browser);
        Assert.NotEqual(Pedido.PedidoDoErp, numero);
        Assert.Equal("NOVO PEDIDO", browser.Valor("TextBox_Status"));
        Assert.Equal("000101", browser.Selecionado("DropDownList_Cli"));
        // The copy keeps the ERP order's single item of 240,00 and its item row, under a new
        // number with NOVO PEDIDO status.
        Assert.Equal("240,00", browser.Valor("TextBox_TotalLiq"));
        Assert.Contains("<td>01</td><td>AN1001</td><td>ANEL SOLITARIO</td><td>2</td>", browser.Html);
    }

    /// <summary>
    /// Each case searches the customer popup by one option and text and expects exactly one
    /// Escolher link. It then picks that row with Pedido.Abrir, whose regex looks for the customer
    /// code in the cell after the link.
    /// </summary>
    [Theory]
    [InlineData("OpcRazao", "OTICA", "000102")]
    [InlineData("OpcCodigo", "103", "000103")]
    [InlineData("OpcCnpj", "11222333", "000101")]
    [InlineData("OpcCnpj", "12345678", "000103")]
    [InlineData("OpcRazao", "RELOJOARIA", "000105")]   // registered on the web as 000009
    public void SearchCustomersAndPickOne(string opcao, string conteudo, string cliente)
    {
        var browser = app.Entrar("joao", "joao123");
        browser.Get("Security/Principal.aspx");
        browser.Post(new() { [Campo("Button_Novo")] = "Novo Pedido" });
        browser.Post(new() { [Campo("BtnFiltro")] = "Pesquisar Cliente" });
        browser.Post(new() { [Campo("TxtConteudo")] = conteudo, [Campo("Filtro")] = opcao, [Campo("BtnPesqFiltro")] = "Pesquisar" });
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(browser.Html, "Escolher</a>"));
        Pedido.Abrir(browser, "GridView_Cli", cliente);
        Assert.Equal(cliente, browser.Selecionado("DropDownList_Cli"));
        // Picking a customer closes the search panel, so its text box is gone.
        Assert.DoesNotContain("TxtConteudo", browser.Html);
    }

    [Fact]
    public void OverdueCustomerBlocksTheOrder()
    {
        var browser = app.Entrar("joao", "joao123");
        Pedido.EscolherCliente(browser, "000101");
        // Customer 000101 shows no Pare.jpg. Changing to 000102 brings it up, and Button_Edit is
        // disabled.
        Assert.DoesNotContain("Pare.jpg", browser.Html);
        browser.Post(new() { [Campo("DropDownList_Cli")] = "000102" }, Campo("DropDownList_Cli"));
        Assert.Contains("Pare.jpg", browser.Html);
        Assert.True(browser.Desabilitado("Button_Edit"));
        // An image button posts its click coordinates as name.x and name.y; any values will do.
        browser.Post(new() { [Campo("ImgPare") + ".x"] = "1", [Campo("ImgPare") + ".y"] = "1" });
        Assert.EndsWith("/Security/Titulos.aspx", browser.Url.AbsolutePath);
    }

    [Fact]
    public void BackAndItemsButtonsLeadToTheirPages()
    {
        var browser = app.Entrar("joao", "joao123");
        Pedido.Novo(browser, "000101", "PC-500");
        browser.Post(new() { [Campo("Button_Itens")] = "Itens" });
        Assert.EndsWith("/Security/ItemPedido.aspx", browser.Url.AbsolutePath);
        // Returns to the order page by GET before clicking Voltar, which leads to the home page.
        browser.Get("Security/Pedidos.aspx");
        browser.Post(new() { [Campo("Btn_Voltar")] = "Voltar" });
        Assert.EndsWith("/Security/Principal.aspx", browser.Url.AbsolutePath);
    }
}
