/*
 * Exercises the administration pages with a Browser logged in through the WebPedidosApp fixture.
 * The tests cover the administrator's tab links, the refusal shown to a representative, creating
 * users, the informative message and the SMTP settings. Each test logs in afresh with app.Entrar
 * and posts fields named through Campo, which are the page's controls under the master page.
 */
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

public class AdministracaoTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public AdministracaoTests(WebPedidosApp app) => this.app = app;

    [Theory]
    [InlineData("tab1", "UsuarioEmail.aspx")]
    [InlineData("tab2", "SenhaUsuario.aspx")]
    [InlineData("tab3", "Informativo.aspx")]
    [InlineData("tab4", "Email.aspx")]
    public void AdministratorTabsLeadToTheirPages(string aba, string pagina)
    {
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/Administrador.aspx");
        // With no fields and the tab's control as event target, this post acts as a __doPostBack
        // from the tab link.
        admin.Post(new(), Campo(aba));
        Assert.Equal("/Security/" + pagina, admin.Url.AbsolutePath);
    }

    [Theory]
    [InlineData("tab1")]
    [InlineData("tab3")]
    [InlineData("tab4")]
    public void RepresentativeIsToldHeIsNotAdministrator(string aba)
    {
        var joao = app.Entrar("joao", "joao123");
        joao.Get("Security/Administrador.aspx");
        joao.Post(new(), Campo(aba));
        // A representative stays on the page, and the refusal arrives as a script alert in the
        // returned HTML.
        Assert.EndsWith("/Security/Administrador.aspx", joao.Url.AbsolutePath);
        Assert.Contains("alert('Você não é Administrador!')", joao.Html);
    }

    /// <summary>
    /// Builds the new-user form with profile "R" and representative "000002", posted as a click on
    /// btnSalvar.
    /// </summary>
    private static Dictionary<string, string> NovoUsuario(string usuario, string nome, string senha) => new()
    {
        [Campo("TxtUsuario")] = usuario, [Campo("TxtNome")] = nome, [Campo("TxtSenha")] = senha,
        [Campo("DDL_Perfil")] = "R", [Campo("DDL_Repres")] = "000002", [Campo("btnSalvar")] = "Salvar",
    };

    [Fact]
    public void NewUserLogsInWithHisProfileAndRepresentative()
    {
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/UsuarioEmail.aspx");
        admin.Post(NovoUsuario("carla", "Carla Mendes", "carla123"));
        // A saved user clears the form. A second save of the same login is refused, and that form
        // keeps its values.
        Assert.Equal("", admin.Valor("TxtUsuario"));
        Assert.Equal("", admin.Valor("TxtNome"));
        admin.Post(NovoUsuario("carla", "Carla Souza", "outra123"));
        Assert.Contains("alert('Usuário não incluído!')", admin.Html);
        Assert.Equal("carla", admin.Valor("TxtUsuario"));

        var carla = app.Entrar("carla", "carla123");
        // The welcome line is expected to show the name cut to 11 characters: "Carla Mende" from
        // "Carla Mendes".
        Assert.Contains("Bem Vindo (Carla Mende) LogOff", carla.Html);
        carla.Get("Security/Titulos.aspx");
        // The new user sees only customers of representative 000002: 000201 is listed and 000101
        // is absent.
        Assert.Contains("<option value=\"000201\">PRESENTES CURITIBA ME</option>", carla.Html);
        Assert.DoesNotContain("000101", carla.Html);
    }

    [Theory]
    [InlineData("", "Sem Login", "semlogin1")]
    [InlineData("semnome", "", "semnome1")]
    [InlineData("semsenha", "Sem Senha", "")]
    public void MissingNameLoginOrPasswordSavesNothing(string usuario, string nome, string senha)
    {
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/UsuarioEmail.aspx");
        admin.Post(NovoUsuario(usuario, nome, senha));
        Assert.Equal(usuario, admin.Valor("TxtUsuario"));
        // The failed login shows that nothing was saved when one of the fields was empty.
        var novo = app.Entrar(usuario, senha);
        Assert.Contains("alert('Usuário ou Senha Inválido!')", novo.Html);
    }

    [Fact]
    public void InformativeMessageIsShownEditedAndSaved()
    {
        var admin = app.Entrar("admin", "admin");
        Assert.Contains("Bem-vindo ao WebPedidos.", admin.Html);
        admin.Get("Security/Informativo.aspx");
        Assert.Equal("Bem-vindo ao WebPedidos.", admin.Valor("TxtMensagem"));
        admin.Post(new() { [Campo("TxtMensagem")] = "Campanha de Natal até o dia 20.", [Campo("btnSalvar")] = "Salvar" });
        Assert.EndsWith("/Security/Principal.aspx", admin.Url.AbsolutePath);
        // The HTML is decoded first because the page may encode accented characters. Logging in as
        // joao shows that other users see the saved message too.
        Assert.Contains("Campanha de Natal até o dia 20.", System.Net.WebUtility.HtmlDecode(admin.Html));
        Assert.Contains("Campanha de Natal até o dia 20.", System.Net.WebUtility.HtmlDecode(app.Entrar("joao", "joao123").Html));
    }

    [Fact]
    public void SmtpSettingsShowTheRowAndTheSavedOnesAreUsed()
    {
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/Email.aspx");
        Assert.Equal("127.0.0.1", admin.Valor("TxtServidor"));
        Assert.Equal("2525", admin.Valor("TxtPorta"));
        Assert.Equal("pedidos@webpedidos.local", admin.Valor("TxtConta"));
        admin.Post(new() { [Campo("TxtConta")] = "vendas@webpedidos.local", [Campo("BtnSalvar")] = "Salvar" });
        admin.Get("Security/Email.aspx");
        Assert.Equal("vendas@webpedidos.local", admin.Valor("TxtConta"));

        // Copies an order as joao. The one mail whose subject ends in that order's number must
        // come from the account saved above.
        string numero = CopiaPedidoTests.Copia(app.Entrar("joao", "joao123"), "rbrelat2");
        var mensagem = Assert.Single(Mensagem.Ler(app.Correio), m => m.Assunto.EndsWith(numero));
        Assert.Equal("<vendas@webpedidos.local>", mensagem.De);
    }
}
