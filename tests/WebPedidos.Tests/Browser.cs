using System.Net;
using System.Text.RegularExpressions;

namespace WebPedidos.Tests;

// A user's browser for WebForms pages: cookie jar, and postbacks that send the page's hidden fields back.
public sealed class Browser
{
    private readonly HttpClient client;
    private readonly Uri baseUri;
    public Uri Url { get; private set; }
    public string Html { get; private set; } = "";
    public HttpStatusCode Status { get; private set; }
    public byte[] Conteudo { get; private set; }
    public string Tipo { get; private set; }

    public Browser(Uri baseUri, bool followRedirects = true)
    {
        client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = followRedirects });
        Url = this.baseUri = baseUri;
    }

    // path: from the site's root, as "Security/Principal.aspx".
    public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(baseUri, path)));

    // Posts the current page back, as a click on a button (its name in fields) or a __doPostBack(eventTarget, eventArgument).
    // files: the page's file inputs, each with a file name and its bytes (an empty name for no file), sent as a browser does.
    public string Post(Dictionary<string, string> fields, string eventTarget = "", string eventArgument = "",
        Dictionary<string, (string nome, byte[] conteudo)> files = null)
    {
        var form = new Dictionary<string, string>();
        // This matches only hidden inputs whose attributes come in the order type, name, id,
        // value. Hidden fields written otherwise are not posted back.
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        // Both are set on every post, so an event target from an earlier post never carries over.
        form["__EVENTTARGET"] = eventTarget;
        form["__EVENTARGUMENT"] = eventArgument;
        // Fields given by the caller override the hidden fields of the same name.
        foreach (var field in fields) form[field.Key] = field.Value;
        if (files == null) return Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(form) });
        var multipart = new MultipartFormDataContent();
        foreach (var field in form) multipart.Add(new StringContent(field.Value), field.Key);
        foreach (var file in files)
        {
            var part = new ByteArrayContent(file.Value.conteudo);
            // The quotes are added by hand. An empty name gives filename="", as a browser sends
            // for a file input left empty.
            part.Headers.ContentDisposition = new("form-data") { Name = $"\"{file.Key}\"", FileName = $"\"{file.Value.nome}\"" };
            multipart.Add(part);
        }
        return Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = multipart });
    }

    public string PostJson(string path, string json) =>
        Send(new HttpRequestMessage(HttpMethod.Post, new Uri(baseUri, path)) { Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json") });

    public void LogIn(string usuario, string senha)
    {
        Get("Login.aspx");
        Post(new() { ["txtUsuario"] = usuario, ["txtSenha"] = senha, ["btnAutenticar"] = "Entrar" });
    }

    // The posted name of a control of a page on the master page.
    public static string Campo(string id) => "ctl00$MainContent$" + id;

    public string Valor(string id)
    {
        string name = Regex.Escape(Campo(id));
        var area = Regex.Match(Html, $"<textarea[^>]*name=\"{name}\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline);
        var input = Regex.Match(Html, $"<input[^>]*name=\"{name}\"[^>]*>");
        // A textarea wins over an input. With neither present, the failed match yields "".
        string value = area.Success ? area.Groups[1].Value.Trim() : Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value;
        return WebUtility.HtmlDecode(value);
    }

    public string Selecionado(string id)
    {
        var select = Regex.Match(Html, $"name=\"{Regex.Escape(Campo(id))}\".*?</select>", RegexOptions.Singleline);
        // The "selected" attribute must come before "value"; with no selected option this gives
        // "".
        return Regex.Match(select.Value, "selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value;
    }

    public bool Desabilitado(string id) => Regex.IsMatch(Html, $"disabled=\"disabled\" id=\"ctl00_MainContent_{id}\"");

    private string Send(HttpRequestMessage request)
    {
        using var response = client.Send(request);
        Url = response.RequestMessage.RequestUri;
        Status = response.StatusCode;
        // With redirects off, Url becomes the redirect target, while Html still holds the redirect
        // response itself.
        if (response.Headers.Location != null) Url = new Uri(Url, response.Headers.Location);
        Conteudo = response.Content.ReadAsByteArrayAsync().Result;
        Tipo = response.Content.Headers.ContentType?.MediaType;
        // Bodies are always decoded as UTF-8, even non-HTML ones. Conteudo keeps the raw bytes.
        Html = System.Text.Encoding.UTF8.GetString(Conteudo);
        return Html;
    }
}
