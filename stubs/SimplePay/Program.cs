// Stand-in for SimplePay (OTP Mobil online card payment, API v2), the billing service that
// Elojegyzes/SimplePay and Elojegyzes.Web's PaymentController talk to. It does what the program calls
// (POST /v2/start), shows the payment page the start reply links to, sends the browser back to the
// merchant (?r=&s=) and produces the IPN. Every body is signed as SimplePay signs it: the "Signature"
// header holds Base64(HMAC-SHA384(merchant's secret key, the exact JSON body)).
// A payment stays unpaid: it takes no card data. Only a test's own call, POST /standin/pay/{id},
// marks a payment paid (FINISHED) and produces its signed IPN (and posts it when ?ipnUrl= is given).
// Merchant accounts (one per currency) come from the "SimplePay" section (HUF_MERCHANT,
// HUF_SECRET_KEY, EUR_..., USD_...) of the JSON file named by --settings: the program's own settings.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
if (builder.Configuration["settings"] is string settingsFile)
    builder.Configuration.AddJsonFile(Path.GetFullPath(settingsFile), optional: false);
var app = builder.Build();

var merchants = new Dictionary<string, (string Key, string Currency)>();
foreach (string currency in new[] { "HUF", "EUR", "USD" })
{
    string id = app.Configuration[$"SimplePay:{currency}_MERCHANT"];
    string key = app.Configuration[$"SimplePay:{currency}_SECRET_KEY"];
    if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(key))
        merchants[id] = (key, currency);
}
if (merchants.Count == 0)
    throw new InvalidOperationException("No merchant account: give --settings <json with a SimplePay section>.");

var payments = new ConcurrentDictionary<long, Payment>();
long lastTransactionId = DateTimeOffset.UtcNow.ToUnixTimeSeconds() % 100_000_000 * 10;
var ipnClient = new HttpClient();

static string Sign(string key, string body) =>
    Convert.ToBase64String(HMACSHA384.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(body)));
static string Salt() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(24));
static string Now() => DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

// A JSON reply and its signature.
static IResult Signed(HttpContext context, string key, object reply)
{
    string json = JsonSerializer.Serialize(reply);
    context.Response.Headers["Signature"] = Sign(key, json);
    return Results.Text(json, "application/json", Encoding.UTF8);
}

// Start of a payment: the signed request of a known merchant account in its own currency, with an
// order reference new to that account, a positive total and a return URL. Errors come back signed,
// as errorCodes.
app.MapPost("/v2/start", async (HttpContext context) =>
{
    string body = await new StreamReader(context.Request.Body, Encoding.UTF8).ReadToEndAsync();
    JsonNode request;
    try { request = JsonNode.Parse(body); }
    catch (JsonException) { return Results.BadRequest(new { errorCodes = new[] { "INVALID_JSON" } }); }

    string merchant = request?["merchant"]?.GetValue<string>();
    if (merchant == null || !merchants.TryGetValue(merchant, out var account))
        return Results.BadRequest(new { errorCodes = new[] { "UNKNOWN_MERCHANT" } });

    string orderRef = request["orderRef"]?.GetValue<string>();
    string currency = request["currency"]?.GetValue<string>();
    decimal total = request["total"]?.GetValue<decimal>() ?? 0;
    string url = request["url"]?.GetValue<string>();
    string timeout = request["timeout"]?.GetValue<string>();

    var errors = new List<string>();
    if (context.Request.Headers["Signature"].ToString() != Sign(account.Key, body)) errors.Add("INVALID_SIGNATURE");
    if (currency != account.Currency) errors.Add("CURRENCY_NOT_OF_MERCHANT");
    if (string.IsNullOrEmpty(orderRef)) errors.Add("MISSING_ORDERREF");
    else if (payments.Values.Any(p => p.Merchant == merchant && p.OrderRef == orderRef)) errors.Add("DUPLICATE_ORDERREF");
    if (total <= 0) errors.Add("INVALID_TOTAL");
    if (!Uri.TryCreate(url, UriKind.Absolute, out _)) errors.Add("MISSING_URL");
    if (errors.Count > 0)
        return Signed(context, account.Key, new { salt = Salt(), merchant, orderRef, errorCodes = errors });

    var payment = new Payment(Interlocked.Increment(ref lastTransactionId), merchant, orderRef, currency, total, url);
    payments[payment.TransactionId] = payment;
    app.Logger.LogInformation("Started {TransactionId}: {OrderRef}, {Total} {Currency}", payment.TransactionId, orderRef, total, currency);
    return Signed(context, account.Key, new
    {
        salt = Salt(),
        merchant,
        orderRef,
        currency,
        transactionId = payment.TransactionId,
        timeout,
        total,
        paymentUrl = $"{context.Request.Scheme}://{context.Request.Host}/pay/{payment.TransactionId}"
    });
});

// The payment page (paymentUrl). It takes no card: the only way on is back to the merchant.
app.MapGet("/pay/{id:long}", (long id) =>
{
    if (!payments.TryGetValue(id, out var p)) return Results.NotFound();
    string html = $"""
        <!DOCTYPE html>
        <html><head><meta charset="utf-8"><title>SimplePay stand-in</title></head><body>
        <h1>SimplePay stand-in</h1>
        <p>Order {WebUtility.HtmlEncode(p.OrderRef)}, transaction {p.TransactionId}: {p.Total} {p.Currency}</p>
        <p>Status: {p.Status}. This stand-in takes no card; a payment stays unpaid.</p>
        <p><a href="/pay/{id}/back">Back to the merchant</a></p>
        </body></html>
        """;
    return Results.Content(html, "text/html", Encoding.UTF8);
});

// Back to the merchant's return URL with r = Base64 of {r, t, e, m, o} and s = its signature:
// e is SUCCESS for a paid payment, otherwise the payment is cancelled (CANCEL).
app.MapGet("/pay/{id:long}/back", (long id) =>
{
    if (!payments.TryGetValue(id, out var p)) return Results.NotFound();
    lock (p)
    {
        if (p.Status == "INIT") p.Status = "CANCELLED";
    }
    string json = JsonSerializer.Serialize(new { r = 0, t = p.TransactionId, e = p.Status == "FINISHED" ? "SUCCESS" : "CANCEL", m = p.Merchant, o = p.OrderRef });
    string r = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
    string s = Sign(merchants[p.Merchant].Key, json);
    return Results.Redirect($"{p.Url}{(p.Url.Contains('?') ? '&' : '?')}r={Uri.EscapeDataString(r)}&s={Uri.EscapeDataString(s)}");
});

// The test's own call: the payment becomes paid (FINISHED) and its IPN is produced, signed. With
// ?ipnUrl= the IPN is also posted there and the merchant's answer is checked against its signature.
app.MapPost("/standin/pay/{id:long}", async (long id, string ipnUrl = null) =>
{
    if (!payments.TryGetValue(id, out var p)) return Results.NotFound();
    lock (p)
    {
        if (p.Status != "INIT" && p.Status != "FINISHED")
            return Results.Conflict(new { error = $"payment is {p.Status}" });
        p.Status = "FINISHED";
    }
    string key = merchants[p.Merchant].Key;
    string now = Now();
    string ipn = JsonSerializer.Serialize(new
    {
        salt = Salt(),
        orderRef = p.OrderRef,
        method = "CARD",
        merchant = p.Merchant,
        finishDate = now,
        paymentDate = now,
        transactionId = p.TransactionId,
        status = p.Status
    });
    string signature = Sign(key, ipn);
    if (string.IsNullOrEmpty(ipnUrl))
        return Results.Json(new { ipn, signature });

    var post = new HttpRequestMessage(HttpMethod.Post, ipnUrl) { Content = new StringContent(ipn, Encoding.UTF8, "application/json") };
    post.Headers.Add("Signature", signature);
    using var answer = await ipnClient.SendAsync(post);
    string reply = await answer.Content.ReadAsStringAsync();
    string replySignature = answer.Headers.TryGetValues("Signature", out var values) ? values.First() : null;
    return Results.Json(new { ipn, signature, ipnStatus = (int)answer.StatusCode, ipnReply = reply, ipnReplyVerified = replySignature == Sign(key, reply) });
});

app.Run();

class Payment(long transactionId, string merchant, string orderRef, string currency, decimal total, string url)
{
    public long TransactionId { get; } = transactionId;
    public string Merchant { get; } = merchant;
    public string OrderRef { get; } = orderRef;
    public string Currency { get; } = currency;
    public decimal Total { get; } = total;
    public string Url { get; } = url;
    /// <summary>INIT (started, unpaid), CANCELLED, FINISHED (paid).</summary>
    public string Status { get; set; } = "INIT";
}
