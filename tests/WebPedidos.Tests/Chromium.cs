/*
 * Starts a headless Chromium on a throwaway profile and talks to its first page over one DevTools
 * WebSocket. Every call goes through Send, which numbers the request and blocks until the reply
 * with that number comes back. Open and Enviar then poll the page until it has loaded. Dispose
 * ends the browser with its child processes and deletes the profile.
 */
using System.Diagnostics;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;

namespace WebPedidos.Tests;

// A headless Chromium driven through its DevTools protocol, for what only a browser does (client-side validation).
public sealed class Chromium : IDisposable
{
    private readonly Process process;
    private readonly ClientWebSocket socket = new();
    private readonly string profile = Directory.CreateTempSubdirectory("chromium").FullName;
    private int id;

    public Chromium()
    {
        // Port 0 lets Chromium pick a free port. It prints the endpoint it chose as a "DevTools
        // listening on" line on standard error, which is why that stream is redirected and read.
        process = Process.Start(new ProcessStartInfo("chromium",
            "--headless --no-sandbox --disable-gpu --disable-quic --no-first-run --disable-background-networking " +
            $"--disable-component-update --disable-sync --user-data-dir={profile} --remote-debugging-port=0 about:blank")
            { RedirectStandardError = true });
        string line;
        while ((line = process.StandardError.ReadLine()) != null && !line.StartsWith("DevTools listening on ")) { }
        var browser = new Uri(line["DevTools listening on ".Length..]);
        using var http = new HttpClient();
        var pages = JsonDocument.Parse(http.GetStringAsync($"http://{browser.Authority}/json/list").Result).RootElement;
        // The first target of type page gives the WebSocket URL that all later commands go to.
        string page = pages.EnumerateArray().First(p => p.GetProperty("type").GetString() == "page").GetProperty("webSocketDebuggerUrl").GetString();
        socket.ConnectAsync(new Uri(page), CancellationToken.None).Wait();
    }

    private JsonElement Send(string method, object parameters)
    {
        int call = ++id;
        // The @ lets the C# keyword serve as a property name, so the JSON carries "params" as the
        // protocol expects.
        var message = JsonSerializer.SerializeToUtf8Bytes(new { id = call, method, @params = parameters });
        socket.SendAsync(message, WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        var buffer = new byte[1 << 16];
        while (true)
        {
            var text = new MemoryStream();
            WebSocketReceiveResult received;
            do
            {
                // A message larger than the 64 KiB buffer comes in several reads, which are joined
                // until EndOfMessage.
                received = socket.ReceiveAsync(buffer, CancellationToken.None).Result;
                text.Write(buffer, 0, received.Count);
            } while (!received.EndOfMessage);
            var reply = JsonDocument.Parse(text.ToArray()).RootElement;
            // Events carry no id and replies to other calls carry another one, so both are
            // skipped. A reply with no result, such as an error, makes GetProperty throw.
            if (reply.TryGetProperty("id", out var replyId) && replyId.GetInt32() == call) return reply.GetProperty("result");
        }
    }

    public string Evaluate(string expression)
    {
        var result = Send("Runtime.evaluate", new { expression, returnByValue = true }).GetProperty("result");
        // JsonElement.ToString gives "True" or "False" for booleans, which Enviar compares
        // against. A result with no value, such as undefined, gives null.
        return result.TryGetProperty("value", out var value) ? value.ToString() : null;
    }

    public void Open(string url)
    {
        Send("Page.navigate", new { url });
        Esperar();
    }

    // Runs a script that may submit the page; waits for the next page if one comes. True when a new page came.
    public bool Enviar(string script)
    {
        // The flag lives on the current document's window. Once a submit loads a new page, the
        // check below no longer finds true.
        Evaluate("window.mesmaPagina = true");
        Evaluate(script);
        for (int k = 0; k < 20; k++)
        {
            Thread.Sleep(250);
            if (Evaluate("window.mesmaPagina === true") != "True") { Esperar(); return true; }
        }
        return false;
    }

    private void Esperar()
    {
        // At most 100 polls 100 ms apart, about 10 seconds. On timeout it returns anyway.
        for (int k = 0; k < 100 && Evaluate("document.readyState") != "complete"; k++) Thread.Sleep(100);
    }

    public void Dispose()
    {
        socket.Dispose();
        // Kill(true) ends the whole process tree, and waiting for the exit frees the profile
        // folder before it is deleted.
        process.Kill(true);
        process.WaitForExit();
        Directory.Delete(profile, true);
    }
}
