/*
 * Checks the report pages and the VerificaHora page method. Report tests get their browser from
 * Maria(), which makes her orders of today only on the first call in the class. Relatorio then
 * opens Relatorios.aspx and the report page, posts back the viewer, and turns every HTML table row
 * into an array of its cell texts, header row included.
 */
using System.Text.RegularExpressions;
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

// Only maria makes orders here: joao keeps just the ERP's old order, so he is the representative without sales.
public class RelatoriosTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;
    /// <summary>
    /// Guards the one-time order creation in Maria().
    /// </summary>
    private static readonly object Trava = new();
    /// <summary>
    /// Stays null until Maria() has made her orders. It is static, so the orders are made once even
    /// though each test gets a new instance of the class.
    /// </summary>
    private static string pedidoDaMaria;

    public RelatoriosTests(WebPedidosApp app) => this.app = app;

    private Browser Maria()
    {
        var maria = app.Entrar("maria", "maria123");
        lock (Trava)
        {
            if (pedidoDaMaria == null)
            {
                for (int k = 0; k < 2; k++)   // two orders of hers today: her quota still counts once
                {
                    pedidoDaMaria = Pedido.NovoComItens(maria, "000201");
                    Pedido.DigitacaoRapida(maria, "AN1001OUPO14", "2");   // list LP01: 120,00 + IPI 10 %, no discount: 2 x 132,00
                }
            }
        }
        return maria;
    }

    // Opens Relatorios (it sets the period: today), then the report; the viewer's post back loads it.
    private static string[][] Relatorio(Browser browser, string pagina)
    {
        browser.Get("Security/Relatorios.aspx");
        browser.Get($"Security/{pagina}.aspx");
        Assert.Contains("Carregando relatório...", browser.Html);
        browser.Post(new(), Campo("ReportViewer1"));
        // Each tr becomes the trimmed texts of its th and td cells. Rows without such cells are
        // dropped, so linhas[0] is the header.
        return Regex.Matches(browser.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline)
            .Select(m => Regex.Matches(m.Groups[1].Value, "<t[hd]>\\s*(.*?)\\s*</t[hd]>", RegexOptions.Singleline).Select(c => c.Groups[1].Value).ToArray())
            .Where(linha => linha.Length > 0).ToArray();
    }

    [Fact]
    public void OrdersPerRepresentativeAndDay()
    {
        var linhas = Relatorio(Maria(), "Relatorio");
        Assert.Equal(new[] { "Data_Cadastro", "Codigo_Representante", "Razao", "ValorTotal" }, linhas[0]);
        // 528,00 is both orders of Maria() together: 2 x (2 x 132,00).
        Assert.Contains(new[] { DateTime.Today.ToString("yyyy/MM/dd"), "000002", "MARIA OLIVEIRA REPRESENTACOES", "528,00" }, linhas);
    }

    [Fact]
    public void CommissionsOfThePeriod()
    {
        var linhas = Relatorio(Maria(), "RelatComissao");
        // The row is found by its first three cells and the value checked is in the eighth;
        // document 001503 must have no commission row at all.
        Assert.Contains(linhas, l => l.Take(3).SequenceEqual(new[] { "000001", "JOAO DA SILVA REPRESENTACOES", "001501" }) && l[7] == "45,00");
        Assert.DoesNotContain(linhas, l => l.Contains("001503"));
    }

    [Fact]
    public void RepresentativesWithoutOrdersInThePeriod()
    {
        var linhas = Relatorio(Maria(), "RelatSemVendas");
        // joao made no orders today, so he is listed; maria's code 000002 is not.
        Assert.Contains(linhas, l => l[0] == "000001" && l[1] == "JOAO DA SILVA REPRESENTACOES");
        Assert.DoesNotContain(linhas, l => l[0] == "000002");
    }

    [Fact]
    public void ThisMonthsQuotasAgainstSales()
    {
        var linhas = Relatorio(Maria(), "RelatMetasRepres");
        // Her quota of 8000,00 appears once against the 528,00 of both orders; joao's quota row is
        // listed too.
        Assert.Contains(linhas, l => l[0] == "000002" && l[4] == "8000,00" && l[5] == "528,00");
        Assert.Contains(linhas, l => l[0] == "000001" && l[4] == "10000,00");
    }

    [Fact]
    public void OpenTitulosByDueDateWithoutAReleasedCustomer()
    {
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/Titulos.aspx");
        // Releasing 000104 first keeps its titles out of the report, so the expected list below
        // has none of them.
        admin.Post(new() { [Campo("DDL_Representante")] = "Todos", [Campo("DDL_Cliente")] = "000104", [Campo("Btn_Liberar")] = "Liberar Cliente" });
        var linhas = Relatorio(admin, "RelatTitulos");
        Assert.Equal(new[] { "DtVenc", "Cliente", "Razao_Social", "NumDoc", "Parc_N", "Parc_Vlr", "Vlr_Pago", "TotalGeral" }, linhas[0]);
        var titulos = linhas.Skip(1).ToArray();
        // Rows are compared after sorting, with the due date cell left out, since the report
        // orders rows by due date; the next lines check that order.
        Assert.Equal(new[]
        {
            "000101 JOALHERIA BRILHO LTDA NF001501 1 500,00 0,00 500,00",
            "000102 OTICA VISAO CLARA LTDA NF001502 1 300,00 0,00 300,00",
            "000102 OTICA VISAO CLARA LTDA NF001502 2 300,00 0,00 300,00",
            "000201 PRESENTES CURITIBA ME NF001503 1 250,00 100,00 250,00",
        }, titulos.Select(l => string.Join(" ", l.Skip(1))).Order());
        var vencimentos = titulos.Select(l => DateTime.ParseExact(l[0], "dd/MM/yyyy HH:mm:ss", null)).ToArray();
        Assert.Equal(vencimentos.Order(), vencimentos);
    }

    [Fact]
    public void VerificaHoraAnswersTheServerTime()
    {
        // ASP.NET page methods answer with JSON that wraps the result in d.
        string resposta = Maria().PostJson("Security/Relatorios.aspx/VerificaHora", "{}");
        string hora = Regex.Match(resposta, "^\\{\"d\":\"([^\"]+)\"\\}$").Groups[1].Value;
        var servidor = DateTime.ParseExact(hora, "dd/MM/yyyy HH:mm:ss", null);
        // Two minutes either way allow for the request's delay; the server runs on this machine,
        // so both read the same clock.
        Assert.InRange(servidor, DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(2));
    }
}
