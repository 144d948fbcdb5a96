using Microsoft.AspNetCore.Http;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Whether the unit chosen at sign-in (session "egyseg") is an occupational-health (FESZ)
        /// unit, i.e. its system type (EGYSEG.RENDSZERTIPUS) is "E": "I" or "N". The patient search
        /// panel (SearchPanel view component) shows the FESZ searches only for such a unit.
        /// </summary>
        public string GetFesz()
        {
            int? egyseg = httpContextAccessor.HttpContext?.Session.GetInt32("egyseg");
            return egyseg != null && db.EGYSEG.Any(e => e.ID_EGYSEG == egyseg.Value && e.RENDSZERTIPUS == "E") ? "I" : "N";
        }
    }
}
