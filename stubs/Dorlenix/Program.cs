// Stand-in for the Dorlenix invoicing service: the SOAP 1.1 ASMX endpoint (ws_imx.v1, namespace
// http://tempurl.org) that Elojegyzes' DorlenixService reaches through ws_imxv1SoapClient. It answers
// the operations that client calls (Soap.cs parses the envelope, Service.cs dispatches, Store.cs
// keeps the partners, pro-formas and invoices it is sent, Pdf.cs draws their PDFs).
// Start: dotnet Dorlenix.StandIn.dll --urls http://localhost:5081 (see start.sh). Any path takes the
// POSTs. When DORLENIX_USER / DORLENIX_PASSWORD (and DORLENIX_APPKEY) are set, requests must carry
// the same Basic credentials (and APPKEY header), as the real service asks; otherwise none are checked.
using System.Text;
using Dorlenix.StandIn;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

var service = new Service(new Store(Torzs.Load(Path.Combine(AppContext.BaseDirectory, "torzs.json"))));
string user = Environment.GetEnvironmentVariable("DORLENIX_USER");
string password = Environment.GetEnvironmentVariable("DORLENIX_PASSWORD");
string appKey = Environment.GetEnvironmentVariable("DORLENIX_APPKEY");

app.MapGet("/{**path}", () => Results.Text("Dorlenix stand-in: POST SOAP 1.1 requests (Action http://tempurl.org/<operation>) here.\n"));

app.MapPost("/{**path}", async (HttpContext ctx) =>
{
    if (!string.IsNullOrEmpty(user))
    {
        string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
        if (ctx.Request.Headers.Authorization.ToString() != expected
            || (!string.IsNullOrEmpty(appKey) && ctx.Request.Headers["APPKEY"].ToString() != appKey))
        {
            ctx.Response.StatusCode = StatusCodes.Status401Unauthorized;
            ctx.Response.Headers.WWWAuthenticate = "Basic realm=\"Dorlenix\"";
            return;
        }
    }

    string body;
    using (var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8))
        body = await reader.ReadToEndAsync();

    string reply;
    try
    {
        var request = Soap.ParseRequest(body);
        reply = Soap.Reply(request.Operation, service.Handle(request));
        app.Logger.LogInformation("{Operation}", request.Operation);
    }
    catch (SoapClientException ex)
    {
        app.Logger.LogWarning("SOAP fault: {Message}", ex.Message);
        ctx.Response.StatusCode = StatusCodes.Status500InternalServerError;
        reply = Soap.Fault(ex.Message);
    }
    ctx.Response.ContentType = "text/xml; charset=utf-8";
    await ctx.Response.WriteAsync(reply, new UTF8Encoding(false));
});

app.Run();
