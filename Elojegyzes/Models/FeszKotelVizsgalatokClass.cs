/*
 * Holds one row of thirteen values in two shapes: an immutable positional record, and a mutable
 * class whose constructor takes the same thirteen arguments in the same order and copies each into
 * a settable property. The class differs from the record in its nullability: FI_MUNKAVALLALO
 * becomes a non-nullable decimal, while FI_KOD and NEV are declared as nullable strings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models
{
    public record FeszKotVizsgalatokRec(decimal ID_KOT_VIZSG, string FI_KOD, decimal? FI_MUNKAVALLALO, decimal? FI_VIZSGALAT, decimal FI_KEZELO,
        DateTime? ELVEGZ_DATUM, DateTime? KOV_DATUM, DateTime? MODDATUM, bool JELZES, string NEV, decimal? GYAKORISAG, decimal? NAP, DateTime? KOV);

    public class FeszKotVizsgalatokClass
    {
        /// <summary>
        /// The parameter order matches the record's positional order, so a record's values can be
        /// passed through one to one.
        /// </summary>
        public FeszKotVizsgalatokClass(decimal ID_KOT_VIZSG, string FI_KOD, decimal? FI_MUNKAVALLALO, decimal? FI_VIZSGALAT,
            decimal FI_KEZELO, DateTime? ELVEGZ_DATUM, DateTime? KOV_DATUM, DateTime? MODDATUM, bool JELZES, string NEV, decimal? GYAKORISAG, decimal? NAP, DateTime? KOV)
        {
            this.ID_KOT_VIZSG = ID_KOT_VIZSG;
            this.FI_KOD = FI_KOD;
            // Casting the nullable argument unwraps it, so passing null here throws
            // InvalidOperationException; the ! only silences the compiler's nullable warning and
            // adds no check.
            this.FI_MUNKAVALLALO = (decimal)FI_MUNKAVALLALO!;
            this.FI_VIZSGALAT = FI_VIZSGALAT;
            this.FI_KEZELO = FI_KEZELO;
            this.ELVEGZ_DATUM = ELVEGZ_DATUM;
            this.KOV_DATUM = KOV_DATUM;
            this.MODDATUM = MODDATUM;
            this.JELZES = JELZES;
            this.NEV = NEV;
            this.GYAKORISAG = GYAKORISAG;
            this.NAP = NAP;
            this.KOV = KOV;
        }

        public decimal ID_KOT_VIZSG { get; set; }
        public string? FI_KOD { get; set; }
        /// <summary>
        /// Unlike the record's field, this cannot hold null, so once constructed it always carries
        /// a value.
        /// </summary>
        public decimal FI_MUNKAVALLALO { get; set; }
        public decimal? FI_VIZSGALAT { get; set; }
        public decimal FI_KEZELO { get; set; }
        public DateTime? ELVEGZ_DATUM { get; set; }
        public DateTime? KOV_DATUM { get; set; }
        public DateTime? MODDATUM { get; set; }
        public bool JELZES { get; set; }
        public string? NEV { get; set; }
        public decimal? GYAKORISAG { get; set; }
        public decimal? NAP { get; set; }
        public DateTime? KOV { get; set; }
    }
}
