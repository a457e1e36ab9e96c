// Stand-in for Microsoft SQL Server, which cannot be had here: a small TDS server on 127.0.0.1 that answers
// Mono's SqlClient and runs each statement on an in-memory SQLite database (Microsoft.Data.Sqlite).
// Usage: SqlServer --port 1433 --user U --password P script.sql [more.sql ...]  (the scripts run in order at start)
using System.Net;
using System.Net.Sockets;
using SqlServerStandIn;

int port = 1433;
string user = "sa", password = "";
var scripts = new List<string>();
for (int k = 0; k < args.Length; k++)
{
    switch (args[k])
    {
        case "--port": port = int.Parse(args[++k]); break;
        case "--user": user = args[++k]; break;
        case "--password": password = args[++k]; break;
        default: scripts.Add(args[k]); break;
    }
}

var database = new Database();
foreach (var script in scripts) database.RunScript(script);

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() =>
    {
        using (client) new TdsSession(client, database, user, password).Run();
    }) { IsBackground = true }.Start();
}
