using System.Text.RegularExpressions;
using static WebPedidos.Tests.Browser;

namespace WebPedidos.Tests;

// Order steps the tests share, done as a user does them on Principal.aspx and Pedidos.aspx.
public static class Pedido
{
    public const string PedidoDoErp = "000000000001";   // invoiced 40 days ago (ErpDados.sql), with one item of 240,00

    // Button_Novo on the home page, then the customer picked in DropDownList_Cli (its post back positions the combos).
    public static void EscolherCliente(Browser browser, string cliente)
    {
        // Each step starts from the home page, so the helper does not depend on where the browser
        // was left.
        browser.Get("Security/Principal.aspx");
        browser.Post(new() { [Campo("Button_Novo")] = "Novo Pedido" });
        // The third argument raises DropDownList_Cli's own post back, so the page reacts to the
        // new customer as it does on screen.
        browser.Post(new() { [Campo("DropDownList_Cli")] = cliente }, Campo("DropDownList_Cli"));
    }

    public static string Novo(Browser browser, string cliente, string seuPedido)
    {
        EscolherCliente(browser, cliente);
        browser.Post(new() { [Campo("TextBox_SeuPedido")] = seuPedido, [Campo("Button_Edit")] = "Salvar" });
        // The field stays empty until a save succeeds.
        return browser.Valor("TextBox_NumPed_Web");
    }

    public static void Pesquisar(Browser browser, DateTime inicio, DateTime fim)
    {
        browser.Get("Security/Principal.aspx");
        browser.Post(new()
        {
            [Campo("TxtDataIni")] = inicio.ToString("dd/MM/yyyy"),
            [Campo("TxtDataFim")] = fim.ToString("dd/MM/yyyy"),
            [Campo("Button_Pesquisar")] = "Pesquisar",
        });
    }

    // Clicks the select link of the row that shows the order in a grid of the page.
    public static void Abrir(Browser browser, string grid, string numero)
    {
        // The captured number is the row index in the grid's Select$ post back, and &#39; is the
        // page's encoded quote. The order number must sit in the cell right after the link, and it
        // goes into the pattern as is.
        var linha = Regex.Match(browser.Html, $"Select\\$(\\d+)&#39;\\)\">[^<]*</a></td><td>{numero}</td>");
        Assert.True(linha.Success, $"order {numero} is not in {grid}");
        browser.Post(new(), Campo(grid), "Select$" + linha.Groups[1].Value);
    }

    // Repeats the ERP's invoiced order: a new order of today with its item.
    public static string RepetirPedidoDoErp(Browser browser)
    {
        // Starting 45 days back reaches the ERP order invoiced 40 days ago.
        Pesquisar(browser, DateTime.Today.AddDays(-45), DateTime.Today);
        Abrir(browser, "GridViewPedidos", PedidoDoErp);
        browser.Post(new(), Campo("LbtnRepetirPed"));
        return browser.Valor("TextBox_NumPed_Web");
    }

    // A new order of the customer, then its items page.
    public static string NovoComItens(Browser browser, string cliente)
    {
        string numero = Novo(browser, cliente, "PC-ITENS");
        browser.Post(new() { [Campo("Button_Itens")] = "Itens" });
        return numero;
    }

    /// <summary>
    /// Data rows start at ctl02, so Grade(0) gives "GridView_Grade$ctl02$TextBox_Grade" and
    /// Grade(10) gives ctl12.
    /// </summary>
    public static string Grade(int linha) => $"GridView_Grade$ctl{linha + 2:00}$TextBox_Grade";

    // Quick entry: a size code and its quantity saved as an item.
    public static void DigitacaoRapida(Browser browser, string codigo, string quantidade)
    {
        // The check box goes with every post because an unchecked box is not sent and would read
        // as cleared.
        browser.Post(new() { [Campo("CheckBox_DigRapida")] = "on" }, Campo("CheckBox_DigRapida"));
        // The code gets its own post back before the quantity is sent.
        browser.Post(new() { [Campo("CheckBox_DigRapida")] = "on", [Campo("TextBox_CodProd")] = codigo }, Campo("TextBox_CodProd"));
        browser.Post(new() { [Campo("CheckBox_DigRapida")] = "on", [Campo("TextBox_Qtde")] = quantidade, [Campo("Btn_SalvarItem")] = "Salvar Item" });
    }
}
