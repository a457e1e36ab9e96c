/*
 * Parses each file in a Maildir's new folder into a Mensagem, with the headers and the attached
 * PDF that the tests check.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace WebPedidos.Tests;

// A mail the SMTP server kept in its Maildir: the headers the tests read and the PDF attached.
public sealed class Mensagem
{
    public string De, Para, Copia, Assunto;
    public byte[] Pdf;

    public static List<Mensagem> Ler(string maildir) =>
        Directory.GetFiles(Path.Combine(maildir, "new")).Select(arquivo => Interpretar(File.ReadAllText(arquivo, Encoding.Latin1))).ToList();

    private static Mensagem Interpretar(string texto)
    {
        // Multiline makes ^ and $ match per line. Because $ stops before \n, Trim removes the
        // trailing \r. A missing header gives an empty string.
        string Cabecalho(string nome) => Regex.Match(texto, $"^{nome}: (.*)$", RegexOptions.Multiline).Groups[1].Value.Trim();
        string assunto = Cabecalho("Subject");
        var codificado = Regex.Match(assunto, @"^=\?utf-8\?B\?(.*)\?=$", RegexOptions.IgnoreCase);
        if (codificado.Success) assunto = Encoding.UTF8.GetString(Convert.FromBase64String(codificado.Groups[1].Value));
        // Singleline lets the match span lines. It takes the first PDF part's base64 body, up to
        // the next blank line.
        var pdf = Regex.Match(texto, "Content-Type: application/pdf.*?\r?\n\r?\n(.*?)\r?\n\r?\n", RegexOptions.Singleline);
        return new Mensagem
        {
            De = Cabecalho("From"), Para = Cabecalho("To"), Copia = Cabecalho("Bcc"), Assunto = assunto,
            Pdf = pdf.Success ? Convert.FromBase64String(Regex.Replace(pdf.Groups[1].Value, "\\s", "")) : null,
        };
    }
}
