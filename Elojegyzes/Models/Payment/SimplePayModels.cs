using System.Text.Json.Serialization;

namespace Elojegyzes.Models.Payment
{
    /// <summary>
    /// SimplePay settings (bound from configuration): merchant account and secret key per
    /// currency, and the API base address. The keys are secrets of the deployment and come from
    /// configuration only.
    /// </summary>
    public class SimplePayConfig
    {
        public string HUF_MERCHANT { get; set; }
        public string HUF_SECRET_KEY { get; set; }
        public string EUR_MERCHANT { get; set; }
        public string EUR_SECRET_KEY { get; set; }
        public string USD_MERCHANT { get; set; }
        public string USD_SECRET_KEY { get; set; }

        /// <summary>True: the sandbox address is used instead of the live one.</summary>
        public bool SANDBOX { get; set; } = true;
        public string SANDBOX_URL { get; set; } = "https://sandbox.simplepay.hu/payment";
        public string LIVE_URL { get; set; } = "https://secure.simplepay.hu/payment";

        /// <summary>API base address without a trailing slash; callers append e.g. "/v2/start".</summary>
        public string GetApiUrl()
        {
            return ((SANDBOX ? SANDBOX_URL : LIVE_URL) ?? "").TrimEnd('/');
        }
    }

    /// <summary>
    /// Body of the SimplePay v2 "start" call. Serialized with camelCase names; Merchant, Salt and
    /// SdkVersion are set by SimplePayService before signing.
    /// </summary>
    public class SimplePayStartRequest
    {
        public string Salt { get; set; }
        public string Merchant { get; set; }
        public string OrderRef { get; set; }
        public string Currency { get; set; }
        public string CustomerEmail { get; set; }
        public string Language { get; set; }
        public string SdkVersion { get; set; }
        public string[] Methods { get; set; }
        public decimal Total { get; set; }
        public string Timeout { get; set; }
        public string Url { get; set; }
        public string Customer { get; set; }
        public InvoiceData Invoice { get; set; }
        public List<ItemData> Items { get; set; }
    }

    /// <summary>Billing address of a start request.</summary>
    public class InvoiceData
    {
        public string Name { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Address { get; set; }
    }

    /// <summary>One line item of a start request.</summary>
    public class ItemData
    {
        public string Ref { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int Amount { get; set; }
        public decimal Price { get; set; }
        public decimal Tax { get; set; }
    }

    /// <summary>
    /// Reply of the "start" call, read with default System.Text.Json options (names match
    /// case-sensitively, hence the lower-case property names).
    /// </summary>
    public class SimplePayStartResponse
    {
        public long transactionId { get; set; }
        public string paymentUrl { get; set; }
        public string orderRef { get; set; }
    }
}
