using Microsoft.AspNetCore.Mvc.Rendering;

namespace Elojegyzes.Web.Pages.Esemeny
{
    public partial class OEPModel
    {
        /// <summary>
        /// The treating-doctor choices of the visit's unit: its active doctors (KEZELOTIP "O",
        /// EGYSKEZEL), value = staff id, the list DropDownService.KonzKeroOrvSelectDD makes.
        /// </summary>
        public List<SelectListItem> KezDD(int egyseg)
            => HttpContext.RequestServices.GetRequiredService<DropDownService>().KonzKeroOrvSelectDD(egyseg) ?? new List<SelectListItem>();
    }
}
