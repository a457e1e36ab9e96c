/*
 * Exercises the customer register through posted forms and, for client-side validation, through a
 * real Chromium. Most tests log in as the representative joao and open a new-customer form with
 * NovoCliente. They save it with SalvarPessoa or SalvarEmpresa, which both fill the common field
 * set from Ficha. All tests in the class share one WebPedidosApp instance.
 */
using System.Text.RegularExpressions;
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

public class ClientesTests : IClassFixture<WebPedidosApp>
{
    private readonly WebPedidosApp app;

    public ClientesTests(WebPedidosApp app) => this.app = app;

    private Browser NovoCliente()
    {
        var browser = app.Entrar("joao", "joao123");
        browser.Get("Security/Clientes.aspx");
        // The empty form opens by posting the New Customer button of the list page.
        browser.Post(new() { [Campo("BtnNovoCli")] = "Novo Cliente" });
        return browser;
    }

    /// <summary>
    /// Holds every field a save needs, with Salvar included as the clicked button. pessoa is the
    /// person type, F or J, and razao may be empty, as the browser test uses it.
    /// </summary>
    private static Dictionary<string, string> Ficha(string pessoa, string razao) => new()
    {
        [Campo("RadioButtonList_Pessoa")] = pessoa, [Campo("TextBox_Razao")] = razao, [Campo("TextBox_Fantasia")] = "FANTASIA",
        [Campo("TextBox_Endereco")] = "RUA DOS ANDRADAS, ", [Campo("TextBox_Numero")] = "500", [Campo("TextBox_Bairro")] = "CENTRO",
        [Campo("DropDownList_Municipio")] = "4106902", [Campo("TextBox_Estado")] = "PR", [Campo("TextBox_Cep")] = "80000-000",
        [Campo("DropDownList_Segmento")] = "03", [Campo("TextBox_Fone1")] = "(41) 3333-0000", [Campo("TextBox_Contato")] = "ROSA",
        [Campo("TextBox_EmailNFe")] = "nfe@cliente.local", [Campo("DropDownList_CobMunicipio")] = "4106902",
        [Campo("DropDownList_EntMunicipio")] = "4106902", [Campo("Button_Salvar")] = "Salvar",
    };

    private static void SalvarPessoa(Browser browser, string razao, string cpf)
    {
        // The CPF goes up on its own before the full form, naming that field in the call.
        // CpfTypedAsDigitsComesBackFormatted shows that this step returns the digits formatted.
        browser.Post(new() { [Campo("TextBox_CPF")] = cpf }, Campo("TextBox_CPF"));
        var ficha = Ficha("F", razao);
        ficha[Campo("TextBox_RG")] = "1234567";
        browser.Post(ficha);
    }

    private static void SalvarEmpresa(Browser browser, string razao, string cnpj)
    {
        // The switch to type J is posted first in the same way; only then are the company fields
        // CNPJ and IE added to the form.
        browser.Post(new() { [Campo("RadioButtonList_Pessoa")] = "J" }, Campo("RadioButtonList_Pessoa"));
        var ficha = Ficha("J", razao);
        ficha[Campo("TextBox_Cnpj")] = cnpj;
        ficha[Campo("TextBox_IE")] = "9012345678";
        browser.Post(ficha);
    }

    [Fact]
    public void RepresentativeSeesHisCustomersAndTheAdministratorAll()
    {
        var browser = app.Entrar("joao", "joao123");
        browser.Get("Security/Clientes.aspx");
        // Customer 000101 is listed for joao and 000201 is not, while the admin sees both.
        Assert.Contains("<td>000101</td><td>JOALHERIA BRILHO LTDA</td><td>Importado</td><td>11222333000181</td><td>PORTO ALEGRE</td>", browser.Html);
        Assert.DoesNotContain("<td>000201</td>", browser.Html);

        var admin = app.Entrar("admin", "admin");
        admin.Get("Security/Clientes.aspx");
        Assert.Contains("<td>000201</td>", admin.Html);
        Assert.Contains("<td>000101</td>", admin.Html);
    }

    [Fact]
    public void CpfTypedAsDigitsComesBackFormatted()
    {
        var browser = NovoCliente();
        browser.Post(new() { [Campo("TextBox_CPF")] = "98765432100" }, Campo("TextBox_CPF"));
        Assert.Equal("987.654.321-00", browser.Valor("TextBox_CPF"));
    }

    [Fact]
    public void NewPersonIsSavedAsPending()
    {
        var browser = NovoCliente();
        var outro = NovoCliente();   // a second form opened before the first is saved
        string codigo = browser.Valor("TextBox_Codigo");
        Assert.Matches("^0002[0-9]{2}$", codigo);
        SalvarPessoa(browser, "ROSA MARIA PEREIRA", "11144477735");
        // Right after the save, the page shows the new row with status PENDENTE. The list page
        // fetched next shows it as Pendente, with the CPF formatted.
        Assert.Contains($"<td>{codigo}</td><td>ROSA MARIA PEREIRA</td><td>PENDENTE</td><td>000001</td>", browser.Html);
        browser.Get("Security/Clientes.aspx");
        Assert.Contains($"<td>{codigo}</td><td>ROSA MARIA PEREIRA</td><td>Pendente</td><td>111.444.777-35</td><td>CURITIBA</td><td>PR</td>", browser.Html);
        SalvarPessoa(outro, "JOSE DO OUTRO FORMULARIO", "11122233396");
        // The second form is saved after the first, so it gets the next number. For codigo 000203,
        // int.Parse gives 203 and the :000000 format prints 000204.
        Assert.Contains($"<td>{int.Parse(codigo) + 1:000000}</td><td>JOSE DO OUTRO FORMULARIO</td>", outro.Html);
    }

    [Fact]
    public void NewCompanyIsSavedAsPending()
    {
        var browser = NovoCliente();
        string codigo = browser.Valor("TextBox_Codigo");
        SalvarEmpresa(browser, "ROSA JOIAS LTDA", "44555666000177");
        Assert.Contains($"<td>{codigo}</td><td>ROSA JOIAS LTDA</td><td>PENDENTE</td>", browser.Html);
        browser.Get("Security/Clientes.aspx");
        Assert.Contains($"<td>{codigo}</td><td>ROSA JOIAS LTDA</td><td>Pendente</td><td>44555666000177</td>", browser.Html);
    }

    [Fact]
    public void DocumentAlreadyRegisteredIsRefused()
    {
        var browser = NovoCliente();
        // This is the CNPJ that seeded customer 000101 shows in the first test. The save is
        // refused with an alert and no row is listed.
        SalvarEmpresa(browser, "OUTRA BRILHO LTDA", "11222333000181");
        Assert.Contains("window.alert(\"Cliente já cadastrado !\")", browser.Html);
        Assert.DoesNotContain("OUTRA BRILHO LTDA</td>", browser.Html);

        browser = NovoCliente();
        SalvarPessoa(browser, "CARLA PRIMEIRA", "52998224725");
        // A second form in the same session reuses the CPF just saved, and that save is refused
        // too.
        browser.Post(new() { [Campo("BtnNovoCli")] = "Novo Cliente" });
        SalvarPessoa(browser, "CARLA SEGUNDA", "52998224725");
        Assert.Contains("window.alert(\"Cliente já cadastrado !\")", browser.Html);
        browser.Get("Security/Clientes.aspx");
        Assert.DoesNotContain("CARLA SEGUNDA", browser.Html);
    }

    [Fact]
    public void CancelReturnsToTheLists()
    {
        var browser = NovoCliente();
        Assert.Contains("TextBox_Razao", browser.Html);
        // Cancel removes the form fields and returns to the representative's list.
        browser.Post(new() { [Campo("Button_Cancela")] = "Cancelar" });
        Assert.DoesNotContain("TextBox_Razao", browser.Html);
        Assert.Contains("Clientes do representante", browser.Html);
    }

    [Fact]
    public void RequiredFieldLeftEmptyStopsTheSaveInTheBrowser()
    {
        // Only a browser runs the page's validators, so this test drives Chromium. Enviar returns
        // once the login page or the new form has loaded.
        using var chromium = new Chromium();
        chromium.Open(new Uri(app.BaseUri, "Login.aspx").ToString());
        chromium.Enviar("txtUsuario.value = 'joao'; txtSenha.value = 'joao123'; btnAutenticar.click()");
        chromium.Open(new Uri(app.BaseUri, "Security/Clientes.aspx").ToString());
        chromium.Enviar("document.getElementById('ctl00_MainContent_BtnNovoCli').click()");
        // Only text boxes are set by script, taking their values from Ficha with an empty razao.
        // Drop-downs and radio buttons keep what the page already shows.
        string preencher = string.Join("; ", Ficha("F", "").Where(c => c.Key.Contains("TextBox"))
            .Select(c => $"document.getElementsByName('{c.Key}')[0].value = '{c.Value}'"));
        chromium.Evaluate(preencher + "; document.getElementsByName('" + Campo("TextBox_RG") + "')[0].value = '1234567'");
        chromium.Evaluate("document.getElementsByName('" + Campo("TextBox_CPF") + "')[0].value = '39053344705'");

        // False means no new page came within about 5 seconds, so the browser kept the form from
        // being submitted.
        Assert.False(chromium.Enviar("document.getElementById('ctl00_MainContent_Button_Salvar').click()"));
        Assert.Equal("visible", chromium.Evaluate("document.getElementById('ctl00_MainContent_RV_Razao').style.visibility"));
        Assert.Contains("Informe razão social.", chromium.Evaluate("document.getElementById('ctl00_MainContent_ClienteValidationSummary').innerText"));
        // A separate plain session then checks that the server stored no customer with this CPF.
        var browser = app.Entrar("joao", "joao123");
        browser.Get("Security/Clientes.aspx");
        Assert.DoesNotContain("39053344705", browser.Html);
    }
}
