/*
 * Tests the catalogue page as the representative joao: searching by family and reference, paging
 * through pictures, enlarging one and going back. Familia logs in and posts the search. Produtos
 * takes the sorted alt texts of the image buttons as the products shown. Clicar finds a link's
 * __doPostBack target in the HTML and posts it as the event target.
 */
using System.Text.RegularExpressions;
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

public class CatalogoTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public CatalogoTests(WebPedidosApp app) => this.app = app;

    private Browser Familia(string familia, string referencia = "")
    {
        var browser = app.Entrar("joao", "joao123");
        browser.Get("Security/Catalogo.aspx");
        browser.Post(new() { [Campo("DropDownList_Catalogo")] = familia, [Campo("TxtReferencia")] = referencia, [Campo("Button_Pesquisa")] = "Pesquisar" });
        return browser;
    }

    private static string[] Produtos(Browser browser) =>
        Regex.Matches(browser.Html, "<input type=\"image\"[^>]*alt=\"([^\"]*)\"").Select(m => m.Groups[1].Value).Order().ToArray();

    private static void Clicar(Browser browser, string link) =>
        browser.Post(new(), Regex.Match(browser.Html, $"__doPostBack\\(&#39;([^&]*{link})&#39;").Groups[1].Value);

    [Fact]
    public void FamilyPicturesPageForwardAndBackBy24()
    {
        var browser = Familia("PI");
        // Family PI fills a first page with PI3001 to PI3024, and the next page holds the other
        // two, so pages hold 24 pictures.
        var primeira = Enumerable.Range(1, 24).Select(i => $"PI3{i:000}").ToArray();
        Assert.Equal(primeira, Produtos(browser));
        Assert.Contains("src=\"../Imagens/Pingente.jpg\"", browser.Html);
        Clicar(browser, "lkbtnProximo");
        Assert.Equal(new[] { "PI3025", "PI3026" }, Produtos(browser));
        Clicar(browser, "lkbtnAnterior");
        Assert.Equal(primeira, Produtos(browser));
        Clicar(browser, "lkbtnProximo");
        browser.Post(new() { [Campo("DropDownList_Catalogo")] = "AN", [Campo("TxtReferencia")] = "", [Campo("Button_Pesquisa")] = "Pesquisar" });
        Assert.Equal(new[] { "AN1001", "AN1002" }, Produtos(browser));
    }

    [Fact]
    public void ReferenceFilter()
    {
        Assert.Equal(new[] { "PI3007" }, Produtos(Familia("PI", "PI3007")));
    }

    [Fact]
    public void EnlargeAPicture()
    {
        var browser = Familia("AN");
        Assert.Equal(new[] { "AN1001", "AN1002" }, Produtos(browser));
        string botao = Regex.Match(browser.Html, "name=\"([^\"]*)\"[^>]*alt=\"AN1002\"").Groups[1].Value;
        // An image button posts its click coordinates as name.x and name.y, and the values chosen
        // here only need to mark a click.
        browser.Post(new() { [botao + ".x"] = "5", [botao + ".y"] = "5" });
        Assert.Contains("<img id=\"ctl00_MainContent_Image_Modelo\" src=\"../Imagens/AN1002.jpg\"", browser.Html);
    }

    [Fact]
    public void BackGoesHome()
    {
        var browser = Familia("AN");
        browser.Post(new() { [Campo("Button_Voltar")] = "Voltar" });
        Assert.EndsWith("/Security/Principal.aspx", browser.Url.AbsolutePath);
    }
}
