/*
 * Checks the order copy that comes after an order is finalized. Each report option on the orders
 * page leads to its own copy page, which lists the items and mails the copy as a PDF. The PDF is
 * read back from the test mail folder. A mail failure is produced by setting the SMTP port to 1
 * and restoring it afterwards.
 */
using System.Text;
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

public class CopiaPedidoTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public CopiaPedidoTests(WebPedidosApp app) => this.app = app;

    // A finalized repetition of the ERP's order (item 01: 2 x AN1001 at 120,00), then the copy chosen on Pedidos.
    public static string Copia(Browser browser, string opcao)
    {
        string numero = Pedido.RepetirPedidoDoErp(browser);
        browser.Post(new() { [Campo("Button_Finalizar")] = "Finalizar" });
        browser.Post(new() { [Campo("Relat")] = opcao }, Campo("lbtngerar"));
        // The report first answers with a loading page. The empty post naming ReportViewer1 then
        // fetches the page that carries the copy.
        Assert.Contains("Carregando relatório...", browser.Html);
        browser.Post(new(), Campo("ReportViewer1"));
        return numero;
    }

    /// <summary>
    /// rbrelat2 maps to CopiaPedido with the unit price column, and rbrelat1 maps to CopiaPedidoIpi
    /// with the net unit price column.
    /// </summary>
    [Theory]
    [InlineData("rbrelat2", "CopiaPedido", "PrVenda_Unitario")]
    [InlineData("rbrelat1", "CopiaPedidoIpi", "PrVenda_Unitario_Liq")]
    public void CopyIsShownAndMailedAsPdf(string opcao, string pagina, string preco)
    {
        var browser = app.Entrar("joao", "joao123");
        string numero = Copia(browser, opcao);
        Assert.EndsWith($"/Security/{pagina}.aspx", browser.Url.AbsolutePath);
        Assert.Contains($"<td>{numero}</td>", browser.Html);
        Assert.Contains("<td>01</td><td>AN1001</td><td>ANEL SOLITARIO</td><td>2</td><td>120,00</td><td>240,00</td>", browser.Html);

        var mensagem = Assert.Single(Mensagem.Ler(app.Correio), m => m.Assunto == $"Pedido Web Número {numero}");
        Assert.Equal("<compras@brilho.local>", mensagem.Para);
        Assert.Equal("<joao@representante.local>", mensagem.Copia);
        // Latin-1 maps each byte to one char, so the PDF can be searched as a string without
        // losing bytes.
        string pdf = Encoding.Latin1.GetString(mensagem.Pdf);
        Assert.StartsWith("%PDF-1.4", pdf);
        Assert.Contains($"({pagina}) '", pdf);
        Assert.Contains($"({numero} | ", pdf);
        Assert.Contains($"Qtde | {preco} | Valor_Item_Liq) '", pdf);
        Assert.Contains("(01 | AN1001 | ANEL SOLITARIO | 2 | 120,00 | 240,00) '", pdf);
        // The mailed PDF must not be left behind as a file in the Anexos folder of the source
        // tree.
        Assert.False(File.Exists(Path.Combine(app.Raiz, "src", "WebPedidos", "Anexos", $"Pedido{numero}.pdf")));
    }

    // Both copy pages; the error page shows the message once, also when it is posted back (its button without script).
    [Theory]
    [InlineData("rbrelat2")]
    [InlineData("rbrelat1")]
    public void MailFailureLandsOnErro(string opcao)
    {
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/Email.aspx");
        Assert.Equal("2525", admin.Valor("TxtPorta"));
        // Port 1 makes the mail send fail, which is what the assertions below expect.
        admin.Post(new() { [Campo("TxtPorta")] = "1", [Campo("BtnSalvar")] = "Salvar" });
        try
        {
            string numero = Copia(admin, opcao);
            Assert.EndsWith("/Security/Erro.aspx", admin.Url.AbsolutePath);
            string erro = admin.Valor("Mensagem");
            // The pattern accepts either English or Portuguese wording of the connection error.
            Assert.Matches("(?i)connect|refused|conex", erro);
            Assert.DoesNotContain(Mensagem.Ler(app.Correio), m => m.Assunto.EndsWith(numero));
            admin.Post(new() { [Campo("Btn_Voltar")] = "Voltar" });
            Assert.Equal(erro, admin.Valor("Mensagem"));
        }
        finally
        {
            // The port goes back to 2525 even when an assertion fails, so later tests that expect
            // mail get it again.
            admin.Get("Security/Email.aspx");
            admin.Post(new() { [Campo("TxtPorta")] = "2525", [Campo("BtnSalvar")] = "Salvar" });
        }
    }
}
