/*
 * Checks the home page Principal.aspx: the lists of today's and pending orders with their totals,
 * the quota chart for each user, searching another period, hiding the chart, and opening and
 * deleting orders. It also checks that a representative sees only his own orders while admin sees
 * all of them. Checks match substrings of the returned HTML, so cell markup and number formats
 * such as 240,00 must match exactly.
 */
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

public class PrincipalTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public PrincipalTests(WebPedidosApp app) => this.app = app;

    [Fact]
    public void TodaysOrdersAndPendingOrdersWithTheirTotals()
    {
        var browser = app.Entrar("joao", "joao123");
        // The repeated ERP order is worth 240,00, which each total below shows.
        string numero = Pedido.RepetirPedidoDoErp(browser);
        browser.Get("Security/Principal.aspx");
        Assert.Contains($"<td>{numero}</td>", browser.Html);
        Assert.Contains("Total do período: <span id=\"ctl00_MainContent_Label_TotalVendaDia\">R$ 240,00</span>", browser.Html);
        Assert.Contains("Total do mês: <span id=\"ctl00_MainContent_Label_TotalVendaLiquida\">R$ 240,00</span>", browser.Html);
        Assert.Contains("<td>Total </td><td>240,00</td>", browser.Html);
        Assert.Contains("<td>Total : R$ 240,00</td>", browser.Html);
        // N&#195;O is the HTML-encoded form of NÃO.
        Assert.Contains("<td>NOVO PEDIDO</td><td>N&#195;O LIBERADO</td>", browser.Html);
    }

    [Fact]
    public void ChartShowsThisMonthsQuotasOfTheUserOnly()
    {
        // Gives the last second of the current month: the first day of the month, plus one month,
        // minus one second, formatted like the chart's date cells.
        string fimDoMes = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddSeconds(-1).ToString("dd/MM/yyyy HH:mm:ss");
        // Cuts out the chart table whose caption ends in Total, up to the first closing table tag;
        // Singleline lets the match cross lines.
        string vendas(Browser b) => System.Text.RegularExpressions.Regex.Match(b.Html, "Total\\s*</caption>(.*?)</table>", System.Text.RegularExpressions.RegexOptions.Singleline).Value;
        var maria = app.Entrar("maria", "maria123");
        Pedido.NovoComItens(maria, "000201");
        Pedido.DigitacaoRapida(maria, "AN1001OUPO14", "1");   // 132,00 today, inside the month's quota period
        maria.Get("Security/Principal.aspx");
        // Maria's month-end row exists and is no longer 0, since her sale of today counts.
        Assert.Contains($"<td>{fimDoMes}</td>", vendas(maria));
        Assert.DoesNotContain($"<td>{fimDoMes}</td><td>0</td>", vendas(maria));

        var browser = app.Entrar("joao", "joao123");
        browser.Get("Security/Principal.aspx");
        // joao sees only his own quota of 10000; 8000 is the other quota, which only admin sees
        // here.
        Assert.Contains($"<td>{fimDoMes}</td><td>10000</td>", browser.Html);
        Assert.DoesNotContain("<td>8000</td>", browser.Html);

        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/Principal.aspx");
        Assert.Contains($"<td>{fimDoMes}</td><td>10000</td>", admin.Html);
        Assert.Contains($"<td>{fimDoMes}</td><td>8000</td>", admin.Html);
        // Collects the value cell of every month-end row in admin's sales table; exactly two are
        // expected, one per quota.
        var totais = System.Text.RegularExpressions.Regex.Matches(vendas(admin), $"<td>{fimDoMes}</td><td>([^<]*)</td>").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(2, totais.Length);
        Assert.NotEqual(totais[0], totais[1]);   // each quota against its own representative's sales only
    }

    [Fact]
    public void AnotherPeriodShowsItsOrders()
    {
        var browser = app.Entrar("joao", "joao123");
        browser.Get("Security/Principal.aspx");
        // Without a search the list holds today's orders, not the ERP order invoiced 40 days ago.
        Assert.DoesNotContain($"<td>{Pedido.PedidoDoErp}</td>", browser.Html);
        // A range from 45 to 30 days back contains that invoice date. The row shows the order
        // number, the customer and the customer's order number.
        Pedido.Pesquisar(browser, DateTime.Today.AddDays(-45), DateTime.Today.AddDays(-30));
        Assert.Contains($"<td>{Pedido.PedidoDoErp}</td><td>500001</td><td>PC-77</td>", browser.Html);
        Assert.Contains("<td>FATURADO</td>", browser.Html);
    }

    [Fact]
    public void HideTheChart()
    {
        var browser = app.Entrar("joao", "joao123");
        browser.Get("Security/Principal.aspx");
        Assert.Contains("Chart_Vendas", browser.Html);
        browser.Post(new() { [Campo("BtnDesabilita")] = "Ocultar Gráfico" });
        // Hiding removes the chart markup entirely, not just its display.
        Assert.DoesNotContain("Chart_Vendas", browser.Html);
    }

    [Fact]
    public void SelectedOrderOpensInPedidos()
    {
        var browser = app.Entrar("joao", "joao123");
        Pedido.Pesquisar(browser, DateTime.Today.AddDays(-45), DateTime.Today);
        Pedido.Abrir(browser, "GridViewPedidos", Pedido.PedidoDoErp);
        Assert.EndsWith("/Security/Pedidos.aspx", browser.Url.AbsolutePath);
        Assert.Equal(Pedido.PedidoDoErp, browser.Valor("TextBox_NumPed_Web"));
        Assert.Equal("FATURADO", browser.Valor("TextBox_Status"));
    }

    [Fact]
    public void NewOrderButtonOpensAnEmptyOrder()
    {
        var browser = app.Entrar("joao", "joao123");
        browser.Get("Security/Principal.aspx");
        browser.Post(new() { [Campo("Button_Novo")] = "Novo Pedido" });
        Assert.EndsWith("/Security/Pedidos.aspx", browser.Url.AbsolutePath);
        // Before the first save there is no number and the status is PENDENTE; NOVO PEDIDO only
        // comes after saving.
        Assert.Equal("", browser.Valor("TextBox_NumPed_Web"));
        Assert.Equal("PENDENTE", browser.Valor("TextBox_Status"));
    }

    [Fact]
    public void DeletedPendingOrdersLeaveTheLists()
    {
        var browser = app.Entrar("joao", "joao123");
        string primeiro = Pedido.RepetirPedidoDoErp(browser);
        string segundo = Pedido.Novo(browser, "000101", "PC-EXCLUIR");
        // The home page is reloaded for each delete and the row index read again, since the first
        // delete can change the rows.
        foreach (string numero in new[] { primeiro, segundo })
        {
            browser.Get("Security/Principal.aspx");
            // Finds the pending grid's row whose Excluir and Abrir links come just before the
            // number cell, and captures the row index from the Delete$ post back argument.
            var linha = System.Text.RegularExpressions.Regex.Match(browser.Html, $"Delete\\$(\\d+)&#39;\\)\">Excluir</a>&nbsp;<a[^>]*>Abrir</a></td><td>{numero}</td>");
            Assert.True(linha.Success);
            browser.Post(new(), Campo("GridViewPendentes"), "Delete$" + linha.Groups[1].Value);
            Assert.DoesNotContain($"<td>{numero}</td>", browser.Html);
        }
        // Only the repeated order had a value, so with both orders gone the period total is 0,00.
        Assert.Contains("Total do período: <span id=\"ctl00_MainContent_Label_TotalVendaDia\">R$ 0,00</span>", browser.Html);
    }

    [Fact]
    public void RepresentativeSeesOnlyHisOwnOrders()
    {
        var joao = app.Entrar("joao", "joao123");
        string numero = Pedido.Novo(joao, "000101", "PC-JOAO");
        var maria = app.Entrar("maria", "maria123");
        maria.Get("Security/Principal.aspx");
        // joao's new order is missing from maria's home page but present on admin's.
        Assert.DoesNotContain($"<td>{numero}</td>", maria.Html);
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/Principal.aspx");
        Assert.Contains($"<td>{numero}</td>", admin.Html);
    }
}
