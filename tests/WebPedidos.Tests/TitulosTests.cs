/*
 * Checks the receivables page Titulos.aspx: filtering by representative and by customer with
 * footer totals, what a representative may see, the Pare.jpg image leading here, and admin
 * releasing a blocked customer. Titulos and Rodape read the grid rows and the footer out of the
 * HTML; no other test here uses 000104, the customer released in the last test.
 */
using System.Text.RegularExpressions;
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

public class TitulosTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public TitulosTests(WebPedidosApp app) => this.app = app;

    private static void Pesquisar(Browser browser, string representante, string cliente) =>
        browser.Post(new() { [Campo("DDL_Representante")] = representante, [Campo("DDL_Cliente")] = cliente, [Campo("Btn_Pesquisar")] = "Pesquisar" });

    // Rows of the grid: customer, document, parcel, value, paid, total.
    private static string[] Titulos(Browser browser) =>
        Regex.Matches(browser.Html, "<td>[0-9/]{10}</td><td>(\\d+)</td><td>[^<]*</td><td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td>")
            .Select(m => string.Join(" ", m.Groups.Values.Skip(1).Select(g => g.Value))).ToArray();

    /// <summary>
    /// Matches the footer row: five empty cells, then value, paid and total. The whole match is
    /// returned, empty when there is no footer.
    /// </summary>
    private static string Rodape(Browser browser) =>
        Regex.Match(browser.Html, "<td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td>").Value;

    [Fact]
    public void OpenReceivablesOfARepresentativeAndOfACustomerWithTotals()
    {
        var maria = app.Entrar("maria", "maria123");
        maria.Get("Security/Titulos.aspx");
        Pesquisar(maria, "000002", "Todos");
        // NF001503 is the only open title for representative 000002, and the footer repeats its
        // three values.
        Assert.Equal(new[] { "000201 NF001503 1 250,00 100,00 250,00" }, Titulos(maria));
        Assert.Contains("<td>250,00</td><td>100,00</td><td>250,00</td>", Rodape(maria));
        var joao = app.Entrar("joao", "joao123");
        joao.Get("Security/Titulos.aspx");
        Pesquisar(joao, "000001", "000102");
        Assert.Equal(new[] { "000102 NF001502 1 300,00 0,00 300,00", "000102 NF001502 2 300,00 0,00 300,00" }, Titulos(joao));
        Assert.Contains("<td>600,00</td><td>0,00</td><td>600,00</td>", Rodape(joao));
    }

    [Fact]
    public void RepresentativeSeesOnlyHisOwn()
    {
        var joao = app.Entrar("joao", "joao123");
        joao.Get("Security/Titulos.aspx");
        // Nothing of maria's representative code or her customer appears anywhere on joao's page,
        // dropdowns included.
        Assert.DoesNotContain("000002", joao.Html);
        Assert.DoesNotContain("000201", joao.Html);
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/Titulos.aspx");
        Pesquisar(admin, "Todos", "Todos");
        Assert.Contains("000201 NF001503 1 250,00 100,00 250,00", Titulos(admin));
    }

    [Fact]
    public void StopImageOpensTheOverdueCustomersReceivables()
    {
        var joao = app.Entrar("joao", "joao123");
        Pedido.EscolherCliente(joao, "000102");
        joao.Post(new() { [Campo("ImgPare") + ".x"] = "1", [Campo("ImgPare") + ".y"] = "1" });
        Assert.EndsWith("/Security/Titulos.aspx", joao.Url.AbsolutePath);
        // The image carries the blocked customer over: the filter is set to 000102 and its two
        // parcels are listed.
        Assert.Equal("000102", joao.Selecionado("DDL_Cliente"));
        Assert.Equal(new[] { "000102 NF001502 1 300,00 0,00 300,00", "000102 NF001502 2 300,00 0,00 300,00" }, Titulos(joao));
    }

    [Fact]
    public void AdministratorReleasesACustomer()
    {
        var joao = app.Entrar("joao", "joao123");
        Pedido.EscolherCliente(joao, "000104");
        Assert.Contains("Pare.jpg", joao.Html);

        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/Titulos.aspx");
        admin.Post(new() { [Campo("DDL_Representante")] = "Todos", [Campo("DDL_Cliente")] = "000104", [Campo("Btn_Liberar")] = "Liberar Cliente" });
        // After the release the grid is empty, and a search of all no longer lists titles of
        // 000104.
        Assert.Empty(Titulos(admin));
        Pesquisar(admin, "Todos", "Todos");
        Assert.DoesNotContain(Titulos(admin), titulo => titulo.StartsWith("000104"));

        joao = app.Entrar("joao", "joao123");
        Pedido.EscolherCliente(joao, "000104");
        // A new login that picks 000104 now gets no Pare.jpg and an enabled Button_Edit.
        Assert.DoesNotContain("Pare.jpg", joao.Html);
        Assert.False(joao.Desabilitado("Button_Edit"));
    }
}
