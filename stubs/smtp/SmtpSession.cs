// Stand-in for the SMTP server (see Program.cs): one client connection. The ESMTP submission dialogue the
// senders need (RFC 5321, STARTTLS RFC 3207, AUTH PLAIN/LOGIN RFC 4954): mail is taken only over TLS and
// after a successful AUTH; recipients must be addresses (local@domain); each accepted message becomes one file.
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace Elojegyzes.SmtpStandIn;

public sealed partial class SmtpSession
{
    const int MaxCommandLine = 2048;
    const int MaxDataLine = 1024 * 1024;
    const int MaxRecipients = 100;
    static int _counter;

    readonly TcpClient _client;
    readonly Options _o;
    readonly X509Certificate2 _cert;
    readonly byte[] _buf = new byte[16384];
    int _start, _end;
    Stream _stream;

    string _heloName;
    bool _tls, _authenticated;
    string _mailFrom;
    readonly List<string> _rcpts = new();

    public SmtpSession(TcpClient client, Options o, X509Certificate2 cert)
    {
        _client = client;
        _o = o;
        _cert = cert;
    }

    [GeneratedRegex(@"^[^\s@<>()\[\],;:""\\]+@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?(?:\.[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?)*|\[[^\]\s]+\])$")]
    private static partial Regex AddressRegex();

    public async Task RunAsync()
    {
        _stream = _client.GetStream();
        // The greeting and every later reply always name the host "localhost", whatever machine
        // the stub runs on, unlike a real server, which announces its own domain name here.
        await ReplyAsync("220 localhost ESMTP Elojegyzes SMTP stand-in ready");
        while (true)
        {
            (byte[] bytes, bool tooLong) = await ReadLineAsync(MaxCommandLine);
            if (bytes == null) return;
            if (tooLong) { await ReplyAsync("500 5.5.6 Line too long"); continue; }
            string line = Encoding.UTF8.GetString(bytes);
            int sp = line.IndexOf(' ');
            string verb = (sp < 0 ? line : line[..sp]).ToUpperInvariant();
            string arg = sp < 0 ? "" : line[(sp + 1)..].Trim();

            switch (verb)
            {
                case "EHLO":
                case "HELO":
                    if (arg.Length == 0) { await ReplyAsync($"501 5.5.4 {verb} needs a domain or address"); break; }
                    _heloName = arg;
                    ResetTransaction();
                    if (verb == "HELO") { await ReplyAsync("250 localhost"); break; }
                    await ReplyAsync(
                        $"250-localhost greets {arg}",
                        $"250-SIZE {_o.MaxMessageSize}",
                        "250-8BITMIME",
                        "250-ENHANCEDSTATUSCODES",
                        // AUTH is offered only inside TLS, STARTTLS only outside it.
                        _tls ? "250 AUTH PLAIN LOGIN" : "250 STARTTLS");
                    break;
                case "STARTTLS":
                    if (_tls) { await ReplyAsync("503 5.5.1 TLS already active"); break; }
                    if (arg.Length > 0) { await ReplyAsync("501 5.5.4 STARTTLS takes no argument"); break; }
                    await ReplyAsync("220 2.0.0 Ready to start TLS");
                    var ssl = new SslStream(_stream, false);
                    await ssl.AuthenticateAsServerAsync(_cert, false, false);
                    _stream = ssl;
                    _start = _end = 0; // anything the client sent before the handshake is dropped
                    _tls = true;
                    _heloName = null;
                    _authenticated = false;
                    ResetTransaction();
                    break;
                case "AUTH":
                    await AuthAsync(arg);
                    break;
                case "MAIL":
                    await MailAsync(arg);
                    break;
                case "RCPT":
                    await RcptAsync(arg);
                    break;
                case "DATA":
                    await DataAsync();
                    break;
                case "RSET":
                    ResetTransaction();
                    await ReplyAsync("250 2.0.0 OK");
                    break;
                case "NOOP":
                    await ReplyAsync("250 2.0.0 OK");
                    break;
                case "VRFY":
                    await ReplyAsync("252 2.5.0 Cannot VRFY user, but will accept message");
                    break;
                case "QUIT":
                    await ReplyAsync("221 2.0.0 localhost closing connection");
                    if (_stream is SslStream tls) { try { await tls.ShutdownAsync(); } catch (IOException) { } } // TLS close_notify
                    return;
                default:
                    await ReplyAsync("500 5.5.2 Command not recognized");
                    break;
            }
        }
    }

    void ResetTransaction()
    {
        _mailFrom = null;
        _rcpts.Clear();
    }

    async Task AuthAsync(string arg)
    {
        if (_heloName == null) { await ReplyAsync("503 5.5.1 EHLO first"); return; }
        if (!_tls) { await ReplyAsync("530 5.7.0 Must issue a STARTTLS command first"); return; }
        if (_authenticated) { await ReplyAsync("503 5.5.1 Already authenticated"); return; }
        string[] parts = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) { await ReplyAsync("501 5.5.4 AUTH needs a mechanism"); return; }
        string mechanism = parts[0].ToUpperInvariant();
        string initial = parts.Length > 1 ? parts[1] : null;

        string user, password;
        if (mechanism == "PLAIN")
        {
            string response = initial ?? await ChallengeAsync("");
            string plain = Decode(response);
            string[] fields = plain?.Split('\0');
            if (fields == null || fields.Length != 3) { await ReplyAsync("501 5.5.2 Malformed PLAIN response"); return; }
            user = fields[1];
            password = fields[2];
        }
        else if (mechanism == "LOGIN")
        {
            user = Decode(initial ?? await ChallengeAsync(Convert.ToBase64String(Encoding.ASCII.GetBytes("Username:"))));
            if (user == null) { await ReplyAsync("501 5.5.2 Malformed LOGIN response"); return; }
            password = Decode(await ChallengeAsync(Convert.ToBase64String(Encoding.ASCII.GetBytes("Password:"))));
            if (password == null) { await ReplyAsync("501 5.5.2 Malformed LOGIN response"); return; }
        }
        else
        {
            await ReplyAsync("504 5.5.4 Unrecognized authentication type");
            return;
        }

        if (string.Equals(user, _o.User, StringComparison.OrdinalIgnoreCase) && password == _o.Password)
        {
            _authenticated = true;
            await ReplyAsync("235 2.7.0 Authentication successful");
        }
        else
        {
            Console.WriteLine($"{_client.Client.RemoteEndPoint}: AUTH {mechanism} refused for '{user}'");
            await ReplyAsync("535 5.7.8 Authentication credentials invalid");
        }
    }

    async Task<string> ChallengeAsync(string text)
    {
        await ReplyAsync("334 " + text);
        (byte[] bytes, bool tooLong) = await ReadLineAsync(MaxCommandLine);
        if (bytes == null) throw new IOException("connection closed during AUTH");
        return tooLong ? "" : Encoding.ASCII.GetString(bytes).Trim();
    }

    /// <summary>Base64 to UTF-8 text; null when it is not base64 or the client cancelled ("*").</summary>
    static string Decode(string base64)
    {
        if (base64 == null || base64 == "*") return null;
        try { return Encoding.UTF8.GetString(Convert.FromBase64String(base64)); }
        catch (FormatException) { return null; }
    }

    async Task MailAsync(string arg)
    {
        if (_heloName == null) { await ReplyAsync("503 5.5.1 EHLO first"); return; }
        if (!_tls) { await ReplyAsync("530 5.7.0 Must issue a STARTTLS command first"); return; }
        if (!_authenticated) { await ReplyAsync("530 5.7.0 Authentication required"); return; }
        if (_mailFrom != null) { await ReplyAsync("503 5.5.1 Sender already given"); return; }
        if (!TryPath(arg, "FROM:", out string path, out string parameters)
            || (path.Length > 0 && !AddressRegex().IsMatch(path)))
        {
            await ReplyAsync("501 5.1.7 Bad sender address syntax");
            return;
        }
        foreach (string p in parameters.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (p.StartsWith("SIZE=", StringComparison.OrdinalIgnoreCase)
                && long.TryParse(p[5..], out long size) && size > _o.MaxMessageSize)
            {
                await ReplyAsync("552 5.3.4 Message size exceeds fixed limit");
                return;
            }
        }
        _mailFrom = path;
        await ReplyAsync("250 2.1.0 Sender OK");
    }

    async Task RcptAsync(string arg)
    {
        if (_mailFrom == null) { await ReplyAsync("503 5.5.1 MAIL first"); return; }
        if (!TryPath(arg, "TO:", out string path, out _) || !AddressRegex().IsMatch(path))
        {
            await ReplyAsync("501 5.1.3 Bad recipient address syntax");
            return;
        }
        if (_rcpts.Count >= MaxRecipients) { await ReplyAsync("452 4.5.3 Too many recipients"); return; }
        _rcpts.Add(path);
        await ReplyAsync("250 2.1.5 Recipient OK");
    }

    /// <summary>"FROM:&lt;a@b&gt; SIZE=1" → path "a@b", parameters "SIZE=1".</summary>
    static bool TryPath(string arg, string keyword, out string path, out string parameters)
    {
        path = parameters = null;
        if (!arg.StartsWith(keyword, StringComparison.OrdinalIgnoreCase)) return false;
        string rest = arg[keyword.Length..].TrimStart();
        if (!rest.StartsWith('<')) return false;
        int close = rest.IndexOf('>');
        if (close < 0) return false;
        path = rest[1..close];
        parameters = rest[(close + 1)..].Trim();
        return true;
    }

    async Task DataAsync()
    {
        if (_mailFrom == null) { await ReplyAsync("503 5.5.1 MAIL first"); return; }
        if (_rcpts.Count == 0) { await ReplyAsync("554 5.5.1 No valid recipients"); return; }
        await ReplyAsync("354 End data with <CR><LF>.<CR><LF>");

        using var message = new MemoryStream();
        bool tooBig = false;
        while (true)
        {
            (byte[] bytes, bool tooLong) = await ReadLineAsync(MaxDataLine);
            if (bytes == null) throw new IOException("connection closed during DATA");
            if (!tooLong && bytes.Length == 1 && bytes[0] == (byte)'.') break;
            int skip = bytes.Length > 0 && bytes[0] == (byte)'.' ? 1 : 0; // dot-stuffing
            if (tooLong || message.Length + bytes.Length > _o.MaxMessageSize) tooBig = true;
            if (tooBig) continue;
            message.Write(bytes, skip, bytes.Length - skip);
            message.Write("\r\n"u8);
        }
        if (tooBig)
        {
            ResetTransaction();
            await ReplyAsync("552 5.3.4 Message too big");
            return;
        }

        string id = $"{DateTime.UtcNow:yyyyMMdd'T'HHmmssfff}-{Interlocked.Increment(ref _counter):D5}";
        string file = Path.Combine(_o.MailDir, id + ".eml");
        string tmp = file + ".tmp";
        await using (var f = File.Create(tmp))
        {
            string envelope = $"X-Envelope-From: <{_mailFrom}>\r\nX-Envelope-To: {string.Join(", ", _rcpts.Select(r => "<" + r + ">"))}\r\n";
            await f.WriteAsync(Encoding.UTF8.GetBytes(envelope));
            message.Position = 0;
            await message.CopyToAsync(f);
        }
        // An accepted message is only written to a file under MailDir and is never relayed or
        // delivered to its recipients, unlike a real submission server, which passes it on for
        // delivery before or after replying 250.
        File.Move(tmp, file); // readers never see half a message
        Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} kept {file}: from <{_mailFrom}> to {string.Join(", ", _rcpts)}");
        ResetTransaction();
        await ReplyAsync($"250 2.0.0 OK: queued as {id}");
    }

    async Task ReplyAsync(params string[] lines)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(string.Concat(lines.Select(l => l + "\r\n")));
        await _stream.WriteAsync(bytes);
        await _stream.FlushAsync();
    }

    /// <summary>
    /// One line without its CRLF (a bare LF ends a line too); null at end of stream. A line longer than
    /// max is read to its end and given back empty with tooLong set.
    /// </summary>
    async Task<(byte[] bytes, bool tooLong)> ReadLineAsync(int max)
    {
        var line = new MemoryStream();
        bool tooLong = false;
        while (true)
        {
            int nl = Array.IndexOf(_buf, (byte)'\n', _start, _end - _start);
            int take = (nl < 0 ? _end : nl) - _start;
            if (!tooLong)
            {
                if (line.Length + take > max) { tooLong = true; line.SetLength(0); }
                else line.Write(_buf, _start, take);
            }
            if (nl >= 0)
            {
                _start = nl + 1;
                byte[] bytes = line.ToArray();
                if (bytes.Length > 0 && bytes[^1] == (byte)'\r') bytes = bytes[..^1];
                return (tooLong ? Array.Empty<byte>() : bytes, tooLong);
            }
            _start = 0;
            _end = await _stream.ReadAsync(_buf);
            if (_end == 0) return (null, false);
        }
    }
}
