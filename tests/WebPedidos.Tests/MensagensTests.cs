/*
 * Tests internal messages: sending to a user or a group, with or without an attachment, the inbox
 * with its read flag and filters, and the attachment download. Enviar posts the compose page, the
 * inbox is read from CondPagamento.aspx through Caixa, and Abrir opens a row by its subject.
 * CriarGrupo builds a group as admin before the group sends.
 */
using System.Text.RegularExpressions;
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

public class MensagensTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;
    /// <summary>
    /// Holds 3000 bytes of i*7 cut to a byte, a repeating non-text pattern. Any lost, added or
    /// re-encoded byte makes the downloaded copy differ.
    /// </summary>
    private static readonly byte[] Planilha = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();

    public MensagensTests(WebPedidosApp app) => this.app = app;

    /// <summary>
    /// Each call loads the compose page fresh and posts every field together with the Enviar
    /// button. The defaults are grupo Selecione and an empty user; without anexo, the file field
    /// goes with an empty name and no bytes.
    /// </summary>
    private static void Enviar(Browser browser, string assunto, string texto, string usuario = "", string grupo = "Selecione",
        string anexo = "", byte[] conteudo = null)
    {
        browser.Get("Security/GeraMensagem.aspx");
        browser.Post(new()
        {
            [Campo("DropDownList_Grupo")] = grupo, [Campo("TextBox_usuario")] = usuario,
            [Campo("TextBox_Assunto")] = assunto, [Campo("TextBox_Mensagem")] = texto, [Campo("Btn_Salvar")] = "Enviar",
        }, files: new() { [Campo("FileUpload1")] = (anexo, conteudo ?? Array.Empty<byte>()) });
    }

    // Rows of the message box: subject, sender, receiver, read, attachment icon.
    private static string[] Caixa(Browser browser) =>
        Regex.Matches(browser.Html, "Abrir</a></td><td>([^<]*)</td><td>([^<]*)</td><td>[^<]*</td><td>([^<]*)</td><td>([^<]*)</td><td>\\s*<img[^>]*src=\"../Img/([^\"]*)\"")
            .Select(m => $"{m.Groups[1].Value} {m.Groups[2].Value}>{m.Groups[3].Value} {m.Groups[4].Value} {m.Groups[5].Value}").ToArray();

    private static void Abrir(Browser browser, string assunto)
    {
        // The row index comes from the Select$n link of the row whose second cell is the subject.
        // The subject is used as a regex pattern exactly as given.
        var linha = Regex.Match(browser.Html, $"Select\\$(\\d+)&#39;\\)\">Abrir</a></td><td>[^<]*</td><td>{assunto}</td>");
        browser.Post(new(), Campo("GridView_Mensagens"), "Select$" + linha.Groups[1].Value);
    }

    private void CriarGrupo(string codigo, string descricao, params string[] usuarios)
    {
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/GeraMensagem.aspx");
        // Lbtn_Grupo leads from the compose page to Grupo.aspx.
        admin.Post(new(), Campo("Lbtn_Grupo"));
        Assert.EndsWith("/Security/Grupo.aspx", admin.Url.AbsolutePath);
        admin.Post(new() { [Campo("TextBox_Codigo")] = codigo, [Campo("TextBox_Descricao")] = descricao, [Campo("Btn_SalvarGrupo")] = "Incluir Grupo" });
        Assert.Contains($"Grupo {descricao} incluído.", admin.Html);
        foreach (string usuario in usuarios)
        {
            // Each user is added with a separate post, and the confirmation names both the user
            // and the group.
            admin.Post(new() { [Campo("DropDownList_Grupo")] = codigo, [Campo("DropDownList_Usuario")] = usuario, [Campo("Btn_IncluirUsuario")] = "Incluir no Grupo" });
            Assert.Contains($"Usuário {usuario} incluído no grupo {descricao}.", admin.Html);
        }
    }

    [Fact]
    public void SendToAUserWithAndWithoutAttachment()
    {
        var admin = app.Entrar("admin", "admin");
        Enviar(admin, "Tabela nova", "Segue a tabela.", usuario: "joao", anexo: "tabela.xls", conteudo: Planilha);
        Enviar(admin, "Reuniao", "Reunião na sexta.", usuario: "joao");
        var joao = app.Entrar("joao", "joao123");
        joao.Get("Security/CondPagamento.aspx");
        // Caixa gives rows as sender subject>receiver read icon, so this is joao's unread message
        // with the attachment icon.
        Assert.Contains("admin Tabela nova>joao NAO Anexo.ico", Caixa(joao));
        Assert.Contains("admin Reuniao>joao NAO SemAnexo.ico", Caixa(joao));
    }

    [Fact]
    public void EmptySubjectOrTextSendsNothing()
    {
        var admin = app.Entrar("admin", "admin");
        // One send has no subject and the other has no text. With all periods shown, maria's box
        // must hold only her two earlier read messages, in this order.
        Enviar(admin, "", "Texto sem assunto.", usuario: "maria");
        Enviar(admin, "Assunto sem texto", "", usuario: "maria");
        var maria = app.Entrar("maria", "maria123");
        maria.Get("Security/CondPagamento.aspx");
        maria.Post(new() { [Campo("DDL_Periodo")] = "Todas" }, Campo("DDL_Periodo"));
        Assert.Equal(new[] { "admin Campanha de novembro>maria SIM SemAnexo.ico", "admin Boas-vindas>maria SIM SemAnexo.ico" }, Caixa(maria));
    }

    [Fact]
    public void FindAUserByTheStartOfHisLoginAndPickHim()
    {
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/GeraMensagem.aspx");
        admin.Post(new() { [Campo("TextBox_usuario")] = "ma", [Campo("Btn_Pesquisar")] = "Pesquisar" });
        Assert.Contains("<td>maria</td><td>Maria Oliveira</td>", admin.Html);
        // Searching ma finds maria and leaves joao out.
        Assert.DoesNotContain("<td>joao</td>", admin.Html);
        // Picking maria's row of the user grid fills both the login and the name.
        Pedido.Abrir(admin, "GridView_UsuarioSel", "maria");
        Assert.Equal("maria", admin.Valor("TextBox_usuario"));
        Assert.Equal("Maria Oliveira", admin.Valor("TextBox_Nome"));
    }

    [Fact]
    public void CreateAGroupAndPutUsersInIt()
    {
        CriarGrupo("VEND", "VENDEDORES", "joao", "maria");
        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/GeraMensagem.aspx");
        // The new group appears as an option in the compose page's group list.
        Assert.Contains("<option value=\"VEND\">VENDEDORES</option>", admin.Html);
    }

    [Fact]
    public void SendToAGroupReachesEachMemberOnce()
    {
        CriarGrupo("SUL", "EQUIPE SUL", "joao", "maria");
        Enviar(app.Entrar("admin", "admin"), "Aviso da equipe", "Nova campanha.", grupo: "SUL");
        foreach (var (usuario, senha) in new[] { ("joao", "joao123"), ("maria", "maria123") })
        {
            var membro = app.Entrar(usuario, senha);
            membro.Get("Security/CondPagamento.aspx");
            // Assert.Single fails if a member got the message twice.
            Assert.Single(Caixa(membro), linha => linha.StartsWith("admin Aviso da equipe>" + usuario));
        }
    }

    [Fact]
    public void ReceiverSeesItUnreadThenReadAndSenderSeesItSent()
    {
        Enviar(app.Entrar("admin", "admin"), "Pedido urgente", "Ligar para o cliente.", usuario: "maria");
        var maria = app.Entrar("maria", "maria123");
        maria.Get("Security/CondPagamento.aspx");
        Assert.Contains("admin Pedido urgente>maria NAO SemAnexo.ico", Caixa(maria));
        Abrir(maria, "Pedido urgente");
        Assert.Equal("admin", maria.Valor("TextBox_De"));
        Assert.Equal("maria", maria.Valor("TextBox_Para"));
        Assert.Equal("Pedido urgente", maria.Valor("TextBox_Assunto"));
        Assert.Equal("Ligar para o cliente", maria.Valor("TextBox_Mensagem"));
        // The date shows in the long pt-BR format of today.
        Assert.Equal(DateTime.Today.ToString("D", new System.Globalization.CultureInfo("pt-BR")), maria.Valor("TextBox_DT"));
        // Reloading the box after opening the message shows its read flag as SIM.
        maria.Get("Security/CondPagamento.aspx");
        Assert.Contains("admin Pedido urgente>maria SIM SemAnexo.ico", Caixa(maria));

        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/CondPagamento.aspx");
        // The admin's received list does not hold the message. tab2 switches to the sent list,
        // where it shows as read.
        Assert.DoesNotContain(Caixa(admin), linha => linha.Contains("Pedido urgente"));
        admin.Post(new(), Campo("tab2"));
        Assert.Contains("Mensagens Enviadas", admin.Html);
        Assert.Contains("admin Pedido urgente>maria SIM SemAnexo.ico", Caixa(admin));
    }

    [Fact]
    public void UnreadOnly()
    {
        var admin = app.Entrar("admin", "admin");
        Enviar(admin, "Primeira", "Um.", usuario: "joao");
        Enviar(admin, "Segunda", "Dois.", usuario: "joao");
        var joao = app.Entrar("joao", "joao123");
        joao.Get("Security/CondPagamento.aspx");
        Abrir(joao, "Primeira");
        // Once the checkbox is on, the opened message and every other read one drop out of the
        // box.
        joao.Post(new() { [Campo("CheckBox_NaoLidas")] = "on" }, Campo("CheckBox_NaoLidas"));
        Assert.Contains("admin Segunda>joao NAO SemAnexo.ico", Caixa(joao));
        Assert.DoesNotContain(Caixa(joao), linha => linha.Contains("Primeira") || linha.Contains(" SIM "));
    }

    [Theory]
    [InlineData("Hoje", new string[0])]
    [InlineData("Semana", new string[0])]
    [InlineData("Mês", new[] { "Campanha de novembro" })]
    [InlineData("Todas", new[] { "Campanha de novembro", "Boas-vindas" })]
    public void PeriodFilter(string periodo, string[] assuntos)
    {
        var maria = app.Entrar("maria", "maria123");
        maria.Get("Security/CondPagamento.aspx");
        maria.Post(new() { [Campo("DDL_Periodo")] = periodo }, Campo("DDL_Periodo"));
        // Only the two older subjects are kept, so messages sent by other tests do not matter. The
        // assertion also checks their order in the box.
        var antigas = Caixa(maria).Select(l => Regex.Match(l, "^admin (.*)>").Groups[1].Value).Where(a => a is "Campanha de novembro" or "Boas-vindas");
        Assert.Equal(assuntos, antigas);
    }

    [Fact]
    public void DownloadTheAttachmentByteForByte()
    {
        Enviar(app.Entrar("admin", "admin"), "Planilha de precos", "Em anexo.", usuario: "maria", anexo: "precos.xls", conteudo: Planilha);
        var maria = app.Entrar("maria", "maria123");
        maria.Get("Security/CondPagamento.aspx");
        Abrir(maria, "Planilha de precos");
        // An image button submits its click point as .x and .y fields, as a browser does.
        maria.Post(new() { [Campo("ImbBtn_Anexo") + ".x"] = "1", [Campo("ImbBtn_Anexo") + ".y"] = "1" });
        Assert.Equal("application/vnd.ms-excel", maria.Tipo);
        // The download must carry the Excel content type and exactly the bytes that were uploaded.
        Assert.Equal(Planilha, maria.Conteudo);
    }
}
