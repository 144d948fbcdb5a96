/*
 * Nested shape where the outer object holds a result array of Result items, each with id, code,
 * date and employee id.
 */
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg {
    public class KotVizsgJson {
        public Result[] result { get; set; }
        public class Result {
            public int ID_KOT_VIZSG { get; set; }
            public string FI_KOD { get; set; }

            /// <summary>
            /// KOV_DATUM is a non-nullable DateTime, so an absent value leaves DateTime.MinValue.
            /// </summary>
            public DateTime KOV_DATUM { get; set; }

            public decimal Id_dolgozo { get; set; }
        }
    }
}
