// SQL Server stand-in for IxreZa's tests and tries; not SQL Server.
// Usage: SqlServerStandIn ADDRESS PORT DATAFOLDER   (a loopback address, e.g. 127.0.0.1 5432 /tmp/sqldata)
// A new (empty) data folder gets the databases, logins and sample of setup.sql.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

static class Program
{
    public const string SaPassword = "IxreZa-sa-2024";

    static int Main(string[] args)
    {
        if (args.Length < 3 || !IPAddress.TryParse(args[0], out var address) || !int.TryParse(args[1], out int port))
        {
            Console.Error.WriteLine("usage: SqlServerStandIn ADDRESS PORT DATAFOLDER");
            return 2;
        }
        // Non-loopback addresses are refused, so only clients on the same machine can reach it,
        // unlike SQL Server, which can listen on any interface.
        if (!IPAddress.IsLoopback(address))
        {
            Console.Error.WriteLine("The stand-in listens on loopback addresses only.");
            return 2;
        }
        var server = new Server(args[2]);
        if (server.IsNew && !Setup(server)) return 1;
        var listener = new TcpListener(address, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on {address}:{port}, data in {server.Folder}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(server, client)) { IsBackground = true }.Start();
        }
    }

    /// <summary>Creates master and runs setup.sql (next to the program) as sa.</summary>
    static bool Setup(Server server)
    {
        using (var c = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=:memory:;Pooling=False"))
        {
            c.Open();
            Functions.Register(c);
            server.Create(c, "master");
        }
        var script = Path.Combine(AppContext.BaseDirectory, "setup.sql");
        using var session = new Session(server);
        session.AsSystem();
        var errors = session.Script(File.ReadAllText(script));
        foreach (var e in errors) Console.Error.WriteLine("setup.sql: " + e);
        Console.WriteLine($"Ran {script}: {errors.Count} error(s).");
        return errors.Count == 0;
    }

    static void Serve(Server server, TcpClient client)
    {
        using var _ = client;
        client.NoDelay = true;
        Session session = null;
        try
        {
            var ch = new TdsChannel(client.GetStream());
            for (TdsMessage m; (m = ch.Read()) != null;)
            {
                var w = new TokenWriter();
                if (m.Type == 0x12) { ch.Send(4, PreLogin()); continue; }
                if (m.Type == 0x10)
                {
                    var login = Login7.Parse(m.Data);
                    session?.Dispose();
                    session = new Session(server);
                    bool ok = session.LogIn(login, w);
                    ch.Send(4, w.ToArray());
                    if (!ok) return;
                    ch.PacketSize = Math.Clamp(login.PacketSize, 512, 32767);
                    continue;
                }
                if (session == null) return;
                if ((m.Status & 0x18) != 0) session.Reset(w);
                switch (m.Type)
                {
                    case 0x01:
                        int start = BitConverter.ToInt32(m.Data, 0);
                        session.Batch(Encoding.Unicode.GetString(m.Data, start, m.Data.Length - start), w);
                        break;
                    case 0x03: session.Rpc(m.Data, w); break;
                    case 0x0E: session.Transaction(m.Data, w); break;
                    case 0x06: w.Done(0xFD, 0x20, 0, 0); break;
                    default: return;
                }
                ch.Send(4, w.ToArray());
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("connection ended: " + e); }
        finally { session?.Dispose(); }
    }

    /// <summary>Pre-login answer: version 16.0, encryption not supported (ENCRYPT_NOT_SUP), no instance, no MARS.</summary>
    static byte[] PreLogin()
    {
        // Option 1 (encryption) is set to 2, so a client that requires encryption cannot connect,
        // while SQL Server can negotiate TLS at this step.
        byte[][] values = [[16, 0, 0x10, 0x00, 0, 0], [2], [0], [], [0]];
        var b = new List<byte>();
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            b.AddRange([(byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)values[i].Length]);
            offset += values[i].Length;
        }
        b.Add(0xFF);
        foreach (var v in values) b.AddRange(v);
        return [.. b];
    }
}
