using System.Net;

namespace WebPedidos.Tests;

public class LoginTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public LoginTests(WebPedidosApp app) => this.app = app;

    [Fact]
    public void AnonymousUserIsSentToLogin()
    {
        var browser = new Browser(app.BaseUri, followRedirects: false);
        browser.Get("Security/Principal.aspx");
        Assert.Equal(HttpStatusCode.Found, browser.Status);
        Assert.Contains("Login.aspx", browser.Url.AbsolutePath);
    }

    [Fact]
    public void UnknownUserGetsTheAlert()
    {
        var browser = app.NewBrowser();
        browser.Get("Login.aspx");
        browser.Post(new() { ["txtUsuario"] = "ninguem", ["txtSenha"] = "errada", ["btnAutenticar"] = "Entrar" });
        Assert.Contains("alert('Usuário ou Senha Inválido!')", browser.Html);
    }
}
