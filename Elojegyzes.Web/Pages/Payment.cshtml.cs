using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages
{
    /// <summary>
    /// Where PaymentController sends the browser back from SimplePay when the payment was not
    /// successful (status=failure and the order reference in the query).
    /// </summary>
    public class PaymentModel : PageModel
    {
        [BindProperty(SupportsGet = true)]
        public string Status { get; set; }

        [BindProperty(SupportsGet = true)]
        public string OrderRef { get; set; }

        public void OnGet()
        {
        }
    }
}
