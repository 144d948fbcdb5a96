using Elojegyzes.Models;
using Elojegyzes.Models.Briterio;
using System.Collections.Generic;

namespace Elojegyzes
{
    /// <summary>
    /// What the BRITERIO pages (medical-aid prescriptions of workers) read besides ReceptService: the
    /// rights and session helpers (As), the worker and the diagnoses a specialist opinion starts
    /// from, on the FESZ worker and diagnosis data.
    /// </summary>
    public class BRITERIOService(FESZService fe, AdminService As)
    {
        public AdminService As { get; } = As;

        /// <summary>The worker (FESZService.Munkas: tipus "D" worker id, "H" visit id, "B"/"C" patient id).</summary>
        public BriterioMunkavallaloRec Munkas(int id, string tipus) => new BriterioMunkavallaloRec(fe.Munkas(id, tipus));

        /// <summary>The visit's diagnoses and the BNO codes of the patient's active opinions (FESZService.GetDiagnozisSzakv).</summary>
        public List<DiagnozisKorabbiRec> GetDiagnozisSzakv(decimal esemeny, decimal beteg, decimal kezelo) => fe.GetDiagnozisSzakv(esemeny, beteg, kezelo);
    }
}
