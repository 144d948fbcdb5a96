/*
 * Runs the SimplePay card-payment exchange for the web client. StartPayment turns the client's
 * order into a start request, and its return URL points at PaymentReturn, where the gateway sends
 * the browser back afterwards. SimplePay's server separately posts notifications to ReceiveIpn.
 * Both PaymentReturn and ReceiveIpn verify a signature with the secret key that GetMerchantKey
 * picks by merchant ID. ReceiveIpn also signs its reply with that same key.
 */
using Elojegyzes.Models.Payment;
using Elojegyzes.Models.Payment.Dtos;
using Elojegyzes.SimplePay;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;

namespace Elojegyzes.Web.Controllers;

[ApiController]
[Route("api/[controller]")]
public class PaymentController : ControllerBase
{
    private readonly SimplePayService _simplePayService;
    private readonly SimplePaySignatureService _signatureService;
    /// <summary>
    /// Holds one merchant ID and secret key per currency (HUF, EUR, USD), which only GetMerchantKey
    /// reads.
    /// </summary>
    private readonly SimplePayConfig _config;
    private readonly ILogger<PaymentController> _logger;

    public PaymentController(
        SimplePayService simplePayService,
        SimplePaySignatureService signatureService,
        SimplePayConfig config,
        ILogger<PaymentController> logger)
    {
        _simplePayService = simplePayService;
        _signatureService = signatureService;
        _config = config;
        _logger = logger;
    }

    /// <summary>
    /// Fills gaps in the client's data with defaults: language EN, methods CARD, and a timeout 30
    /// minutes ahead. The client gets back the payment URL to navigate to, and any exception
    /// becomes a 400 carrying its message.
    /// </summary>
    [HttpPost("start")]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> StartPayment([FromBody] PaymentStartDto dto)
    {
        try
        {
            // When dto.Items is null, Items stays null instead of becoming an empty list.
            var request = new SimplePayStartRequest
            {
                OrderRef = GenerateOrderRef(),
                Currency = dto.Currency,
                Total = dto.Total,
                CustomerEmail = dto.CustomerEmail,
                Language = dto.Language ?? "EN",
                Url = $"{Request.Scheme}://{Request.Host}/api/payment/back",
                Customer = dto.CustomerName,
                Methods = dto.PaymentMethods ?? new[] { "CARD" },
                Timeout = DateTime.UtcNow.AddMinutes(30).ToString("yyyy-MM-ddTHH:mm:sszzz"),
                Invoice = new InvoiceData
                {
                    Name = dto.BillingName,
                    Country = dto.BillingCountry,
                    City = dto.BillingCity,
                    Zip = dto.BillingZip,
                    Address = dto.BillingAddress
                },
                Items = dto.Items?.Select(i => new ItemData
                {
                    Ref = i.ProductId,
                    Title = i.Name,
                    Description = i.Description,
                    Amount = i.Quantity,
                    Price = i.Price,
                    Tax = i.Tax
                }).ToList()
            };

            var response = await _simplePayService.StartTransactionAsync(request);

            return Ok(new
            {
                success = true,
                transactionId = response.transactionId,
                paymentUrl = response.paymentUrl,
                orderRef = response.orderRef
            });
        }
        catch (Exception ex)
        {
            return BadRequest(new
            {
                success = false,
                error = ex.Message
            });
        }
    }

    /// <summary>
    /// r is Base64-encoded JSON and s is the signature over that decoded JSON text, so the check
    /// runs against the decoded string rather than the re-parsed object.
    /// </summary>
    [HttpGet("back")]
    [HttpPost("back")]
    public IActionResult PaymentReturn([FromQuery] string r, [FromQuery] string s)
    {
        try
        {
            var decodedData = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(r));
            var responseData = JsonSerializer.Deserialize<PaymentRespData>(decodedData);

            var returnData = new PaymentReturnData
            {
                Event = responseData.e,
                TransactionId = responseData.t.ToString(),
                OrderRef = responseData.o,
                Merchant = responseData.m
            };

            // The merchant ID used to choose the key comes from the not-yet-verified payload; an
            // unknown ID throws and ends in the catch as a 400.
            var merchantKey = GetMerchantKey(returnData.Merchant);
            if (!_signatureService.VerifySignature(merchantKey, decodedData, s))
            {
                return BadRequest("Invalid signature");
            }

            // Only a SUCCESS event closes the window; every other event redirects to the Payment
            // page with status=failure and the order reference.
            if (returnData.Event == "SUCCESS")
            {
                return Content("<script>window.close();</script>", "text/html");
            }
            else
            {
                return Redirect($"~/Payment?status=failure&orderRef={returnData.OrderRef}");
            }
        }
        catch (Exception ex)
        {
            return BadRequest("Error processing return: " + ex.Message);
        }
    }

    [HttpPost("ipn")]
    public async Task<IActionResult> ReceiveIpn()
    {
        try
        {
            // The body is kept as the exact received text because the signature is checked against
            // those characters, not against a re-serialized object.
            var rawBody = await new StreamReader(Request.Body).ReadToEndAsync();
            var signature = Request.Headers["Signature"].FirstOrDefault();

            if (string.IsNullOrEmpty(signature))
            {
                return BadRequest("Missing signature");
            }

            var ipnData = JsonSerializer.Deserialize<IpnData>(rawBody);
            var merchantKey = GetMerchantKey(ipnData.Merchant);

            // ProcessIpn runs only after this check passes, so unsigned or mismatched
            // notifications are never logged as payment states.
            if (!_signatureService.VerifySignature(merchantKey, rawBody, signature))
            {
                return BadRequest("Invalid signature");
            }

            await ProcessIpn(ipnData);

            // Echoes the notification's identifiers with the receive time, giving the reply
            // SimplePay expects as acknowledgement.
            var response = new
            {
                transactionId = ipnData.TransactionId,
                orderRef = ipnData.OrderRef,
                merchant = ipnData.Merchant,
                receiveDate = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:sszzz"),
            };

            var jsonResponse = JsonSerializer.Serialize(response);
            var responseSignature = _signatureService.GenerateSignature(merchantKey, jsonResponse);
            Response.Headers.Add("Signature", responseSignature);

            // The signature covers jsonResponse, so exactly that text is sent.
            return Content(jsonResponse, "application/json");
        }
        catch (Exception ex)
        {
            // Any failure here, including an unknown merchant ID or malformed JSON, answers 500
            // with the exception message.
            return StatusCode(500, ex.Message);
        }
    }

    private string GenerateOrderRef()
    {
        // Combines the UTC time to the second with Random.Next(1000, 9999), which yields 1000 to
        // 9998. Two references made in the same second therefore match only if the random parts
        // match.
        return $"ORDER_{DateTime.UtcNow:yyyyMMddHHmmss}_{Random.Shared.Next(1000, 9999)}";
    }

    /// <summary>
    /// Compares the ID with the HUF, EUR and USD merchants in that order and returns the first
    /// match's secret. Callers' catch blocks turn the ArgumentException for an unknown ID into a
    /// 400 or 500.
    /// </summary>
    private string GetMerchantKey(string merchantId)
    {
        if (merchantId == _config.HUF_MERCHANT)
            return _config.HUF_SECRET_KEY;

        if (merchantId == _config.EUR_MERCHANT)
            return _config.EUR_SECRET_KEY;

        if (merchantId == _config.USD_MERCHANT)
            return _config.USD_SECRET_KEY;

        throw new ArgumentException($"Unknown merchant ID: {merchantId}");
    }

    /// <summary>
    /// A verified notification: the final state of the order's payment is recorded in the log
    /// (nothing here keeps orders; FINISHED means paid).
    /// </summary>
    private async Task ProcessIpn(IpnData ipnData)
    {
        _logger.LogInformation("SimplePay IPN: order {OrderRef}, transaction {TransactionId}, merchant {Merchant}, status {Status}",
            ipnData.OrderRef, ipnData.TransactionId, ipnData.Merchant, ipnData.Status);
    }
}
