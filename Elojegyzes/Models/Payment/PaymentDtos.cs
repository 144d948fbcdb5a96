using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Elojegyzes.Models.Payment.Dtos
{
    /// <summary>
    /// Body of POST api/Payment/start (JSON, bound with the web defaults: names match ignoring
    /// case). PaymentController turns it into a SimplePayStartRequest.
    /// </summary>
    public class PaymentStartDto
    {
        public string Currency { get; set; }
        public decimal Total { get; set; }
        public string CustomerEmail { get; set; }
        /// <summary>Null: "EN".</summary>
        public string Language { get; set; }
        public string CustomerName { get; set; }
        /// <summary>Null: CARD only.</summary>
        public string[] PaymentMethods { get; set; }
        public string BillingName { get; set; }
        public string BillingCountry { get; set; }
        public string BillingCity { get; set; }
        public string BillingZip { get; set; }
        public string BillingAddress { get; set; }
        public List<PaymentItemDto> Items { get; set; }
    }

    /// <summary>One line item of PaymentStartDto; becomes an ItemData of the start request.</summary>
    public class PaymentItemDto
    {
        public string ProductId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal Tax { get; set; }
    }

    /// <summary>
    /// The Base64-decoded "r" parameter of the browser's return from SimplePay, read with default
    /// System.Text.Json options (the one-letter names match case-sensitively): e event (SUCCESS,
    /// FAIL, CANCEL, TIMEOUT), t transaction id, o order reference, m merchant.
    /// </summary>
    public class PaymentRespData
    {
        public string e { get; set; }
        public long t { get; set; }
        public string o { get; set; }
        public string m { get; set; }
    }

    /// <summary>The browser's return (PaymentRespData) under readable names.</summary>
    public class PaymentReturnData
    {
        public string Event { get; set; }
        public string TransactionId { get; set; }
        public string OrderRef { get; set; }
        public string Merchant { get; set; }
    }

    /// <summary>
    /// SimplePay's instant payment notification (IPN) posted to api/Payment/ipn, read with default
    /// System.Text.Json options from the camelCase body, hence the names given here.
    /// </summary>
    public class IpnData
    {
        [JsonPropertyName("merchant")]
        public string Merchant { get; set; }

        [JsonPropertyName("transactionId")]
        public long TransactionId { get; set; }

        [JsonPropertyName("orderRef")]
        public string OrderRef { get; set; }

        /// <summary>Final state of the payment, e.g. FINISHED (paid), NOTAUTHORIZED, CANCELLED, TIMEOUT.</summary>
        [JsonPropertyName("status")]
        public string Status { get; set; }
    }
}
