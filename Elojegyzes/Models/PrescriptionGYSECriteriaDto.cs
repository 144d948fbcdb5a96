/*
 * Carries paging, sorting and filter values as plain settable properties with no logic. Nullable
 * members can be left unset, while non-nullable ones read as 0 or false when never assigned.
 */
namespace Elojegyzes.Models
{
    public class PrescriptionGYSECriteriaDto
    {
        public int TotalItemCount { get; set; }

        public int PageNumber { get; set; }

        public int PageSize { get; set; }

        public string SortingBy { get; set; }

        public bool IsSortingDescending { get; set; }

        public string DrugFraction { get; set; }

        public string ATCFraction { get; set; }

        /// <summary>
        /// This value is nullable, so null stays distinct from a real 0, and the nullable bools
        /// below keep null apart from false in the same way.
        /// </summary>
        public int? EgyendId { get; set; }

        public int? FixId { get; set; }

        public int? Kategoria { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them or iterate them
        /// without a null check unless null is assigned.
        /// </summary>
        public List<string> Orderable { get; set; } = new List<string>();

        public List<string> TypeOfDrug { get; set; } = new List<string>();

        public string Agent { get; set; }

        public string DrugForm { get; set; }

        public string Distributor { get; set; }

        public string Pretence { get; set; }
        
        public bool? PublicMedicine { get; set; }

        public bool? IsAvailable { get; set; }

        public bool? Accident { get; set; }

        public int Status { get; set; }

    }
}
