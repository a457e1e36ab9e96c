/*
 * Tests login: the redirect of an anonymous user, a successful login for each profile, the refusal
 * alert, and that repeated logins leave no database connections open. The assembly attribute makes
 * every test class in this project run one at a time.
 */
using System.Net;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebPedidos.Tests;

public class LoginTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public LoginTests(WebPedidosApp app) => this.app = app;

    [Fact]
    public void AnonymousUserIsSentToLogin()
    {
        // With redirects turned off, the 302 status and its target can be checked.
        var browser = new Browser(app.BaseUri, followRedirects: false);
        browser.Get("Security/Principal.aspx");
        Assert.Equal(HttpStatusCode.Found, browser.Status);
        Assert.Contains("Login.aspx", browser.Url.AbsolutePath);
    }

    [Theory]
    [InlineData("admin", "admin", "Bem Vindo (Administrad) LogOff")]
    [InlineData("joao", "joao123", "Bem Vindo (Joao da Sil) LogOff")]
    public void UserOfEachProfileLogsIn(string usuario, string senha, string boasVindas)
    {
        var browser = new Browser(app.BaseUri, followRedirects: false);
        browser.LogIn(usuario, senha);
        Assert.Equal(HttpStatusCode.Found, browser.Status);
        Assert.Equal("/Security/Principal.aspx", browser.Url.AbsolutePath);
        // Erro.aspx is fetched here because that page carries the greeting being checked.
        browser.Get("Security/Erro.aspx");
        Assert.Contains(boasVindas, browser.Html);
    }

    [Theory]
    [InlineData("joao", "errada")]
    [InlineData("pedro", "pedro123")]
    public void WrongPasswordOrInactiveUserGetsTheAlert(string usuario, string senha)
    {
        var browser = app.Entrar(usuario, senha);
        Assert.Contains("alert('Usuário ou Senha Inválido!')", browser.Html);
    }

    [Fact]
    public void LogInsLeaveNoDatabaseConnectionOpen()
    {
        for (int vez = 0; vez < 20; vez++) app.Entrar("joao", "joao123");   // each one also loads the home page
        // /proc/net/tcp gives addresses in hex. After splitting, the third field is the remote
        // address and the fourth is the connection state.
        int abertas = File.ReadLines("/proc/net/tcp").Skip(1).Select(linha => linha.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            .Count(campos => campos[2].EndsWith(":0599") && campos[3] == "01");   // established, to port 1433
        Assert.True(abertas < 5, $"{abertas} connections to the database are still open");
    }
}
