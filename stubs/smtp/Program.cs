// Stand-in for the SMTP server that EmailService (the outbox: Email, EmailCc, EmailAttach) and EmailSender
// (Identity's IEmailSender) send through with System.Net.Mail.SmtpClient: EnableSsl = true on port 587, that
// is STARTTLS, then AUTH with MailSettings.Mail / MailSettings.Password. It listens on localhost only and
// keeps every message it accepts as a plain file <mail dir>/<time>-<n>.eml: the envelope (X-Envelope-From,
// X-Envelope-To) followed by the message as received. Nothing is relayed anywhere.
//
//   dotnet Elojegyzes.SmtpStandIn.dll --port 587 --mail-dir DIR --cert server.crt --key server.key
//                                     --user noreply@localhost --password elojegyzes
//
// start.sh (same folder) makes the certificate, has the machine trust it, builds and starts this program.
using System.Net;
using System.Security.Authentication;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace Elojegyzes.SmtpStandIn;

public sealed class Options
{
    public int Port = 587;
    public string MailDir = "mail";
    public string CertFile = "server.crt";
    public string KeyFile = "server.key";
    public string User = "noreply@localhost";
    public string Password = "elojegyzes";
    public long MaxMessageSize = 50L * 1024 * 1024;

    public static Options Parse(string[] args)
    {
        var o = new Options();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string v = args[i + 1];
            switch (args[i])
            {
                case "--port": o.Port = int.Parse(v); break;
                case "--mail-dir": o.MailDir = v; break;
                case "--cert": o.CertFile = v; break;
                case "--key": o.KeyFile = v; break;
                case "--user": o.User = v; break;
                case "--password": o.Password = v; break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        return o;
    }
}

public static class Program
{
    public static async Task<int> Main(string[] args)
    {
        Options o = Options.Parse(args);
        Directory.CreateDirectory(o.MailDir);
        X509Certificate2 pem = X509Certificate2.CreateFromPemFile(o.CertFile, o.KeyFile);
        // A certificate with a persisted (not ephemeral) key, as SslStream wants for a server.
        X509Certificate2 cert = X509CertificateLoader.LoadPkcs12(pem.Export(X509ContentType.Pkcs12), null);

        var listeners = new List<TcpListener> { new(IPAddress.Loopback, o.Port) };
        if (Socket.OSSupportsIPv6) listeners.Add(new(IPAddress.IPv6Loopback, o.Port));
        var running = new List<TcpListener>();
        foreach (TcpListener l in listeners)
        {
            try { l.Start(); running.Add(l); }
            catch (SocketException e) when (l.LocalEndpoint is IPEndPoint { AddressFamily: AddressFamily.InterNetworkV6 })
            {
                Console.WriteLine($"[::1]:{o.Port} not available ({e.SocketErrorCode}); IPv4 only.");
            }
        }
        Console.WriteLine($"SMTP stand-in listening on localhost:{o.Port}; mail kept in {Path.GetFullPath(o.MailDir)}");
        await Task.WhenAll(running.Select(l => AcceptLoopAsync(l, o, cert)));
        return 0;
    }

    static async Task AcceptLoopAsync(TcpListener listener, Options o, X509Certificate2 cert)
    {
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(async () =>
            {
                using (client)
                {
                    try { await new SmtpSession(client, o, cert).RunAsync(); }
                    catch (Exception e) when (e is IOException or SocketException or AuthenticationException)
                    {
                        Console.WriteLine($"{client.Client.RemoteEndPoint}: connection ended: {e.Message}");
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine($"session failed: {e}");
                    }
                }
            });
        }
    }
}
