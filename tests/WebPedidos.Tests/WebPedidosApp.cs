/*
 * Runs the application once per test class through start.sh and hands out logged-in browsers. The
 * constructor finds the repository root, prepares a Maildir, starts the script with free ports in
 * its environment, and polls Login.aspx until it answers 200. Dispose stops the process and
 * removes the Maildir.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace WebPedidos.Tests;

// Starts the program through the README's start script, on free ports, and stops it at the end.
public sealed class WebPedidosApp : IDisposable
{
    public Uri BaseUri { get; }
    public string Raiz { get; }
    public string Correio { get; } = Directory.CreateTempSubdirectory("correio").FullName;   // Maildir of the SMTP server
    private readonly Process process;

    public WebPedidosApp()
    {
        // Climbs from the test binaries until a folder holds start.sh. If none does,
        // GetDirectoryName reaches null and Path.Combine throws.
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "start.sh"))) root = Path.GetDirectoryName(root);
        Raiz = root;
        // A Maildir needs these three subfolders.
        foreach (string pasta in new[] { "new", "cur", "tmp" }) Directory.CreateDirectory(Path.Combine(Correio, pasta));
        int webPort = FreePort();
        var info = new ProcessStartInfo("bash", Path.Combine(root, "start.sh")) { WorkingDirectory = root };
        info.Environment["WEB_PORT"] = webPort.ToString();
        info.Environment["FASTCGI_PORT"] = FreePort().ToString();
        info.Environment["SMTP_MAILDIR"] = Correio;
        process = Process.Start(info);
        BaseUri = new Uri($"http://127.0.0.1:{webPort}/");
        using var client = new HttpClient();
        // Polls every half second for up to three minutes. Refused connections during startup
        // surface as AggregateException from .Result and are ignored.
        for (var limit = DateTime.Now.AddMinutes(3); DateTime.Now < limit; Thread.Sleep(500))
        {
            if (process.HasExited) throw new InvalidOperationException("start.sh ended early");
            try { if (client.GetAsync(new Uri(BaseUri, "Login.aspx")).Result.StatusCode == HttpStatusCode.OK) return; }
            catch (AggregateException) { }
        }
        throw new TimeoutException("WebPedidos did not answer");
    }

    // A new browser that has logged in (or tried to) as the user.
    public Browser Entrar(string usuario, string senha)
    {
        var browser = new Browser(BaseUri);
        browser.LogIn(usuario, senha);
        return browser;
    }

    private static int FreePort()
    {
        // Port 0 lets the system pick a free port, which is read back and released for the script
        // to use.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        // Sends SIGTERM to bash first; if it has not exited after 15 seconds, the whole process
        // tree is killed.
        Process.Start("kill", $"-TERM {process.Id}").WaitForExit();
        if (!process.WaitForExit(15000)) process.Kill(true);
        Directory.Delete(Correio, true);
    }
}
