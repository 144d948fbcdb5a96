using System;

namespace Elojegyzes.Models.Fesz
{
    /// <summary>
    /// One assignment of a worker (FE_BEOSZTAS): the job role and plant he is assigned to, the period
    /// and whether it is archived, as the BeosztasKarb view component shows it.
    /// </summary>
    public class FeszBeosztasRec
    {
        public decimal ID_BEOSZTAS { get; set; }
        public decimal? FI_MUNKAKOR { get; set; }
        public decimal? FI_UZEM { get; set; }
        public DateTime? idoszak_e { get; set; }
        public DateTime? idoszak_v { get; set; }
        public string ARCHIV { get; set; }
    }
}
