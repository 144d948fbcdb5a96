/*
 * Declares three positional records inside the partial Model class. Being records, they compare by
 * value, and their properties are init-only, so a changed copy is made with a with-expression.
 */
using System;

namespace Elojegyzes.Models
{
    public partial class Model
    {



        /// <summary>
        /// Only Vege, Paros and Fi_kezeloszoba are nullable value types; the other value-type
        /// members always hold a value.
        /// </summary>
        public record RendidoOrvosRecord(
            int Id_rend,
            int Nap,
            string Napnev,
            DateTime Mettol,
            DateTime Meddig,
            decimal Fi_kezelo,
            string Kezelo,
            string Archiv,
            int Het,
            DateTime Kezd,
            DateTime Moddatum,
            string Aktiv,
            DateTime? Vege,
            int? Paros,
            int? Fi_kezeloszoba,
            int Id_temp,
            string plusz
            );

        /// <summary>
        /// Every member is nullable or a reference type, so any of them may be null.
        /// </summary>
        public record RendidoOrvosOldRecord(
            decimal? Fi_kezelo,
            DateTime? StartDateOld,
            DateTime? EndDateOld,
            string plusz);


        /// <summary>
        /// Matches RendidoOrvosRecord member for member, except it has Id and Fi_egyseg in place of
        /// Id_rend and Fi_kezelo, and has no Id_temp or plusz.
        /// </summary>
        public record RendidoEgysegRecord(
            int Id,
            int Nap,
            string Napnev,
            DateTime Mettol,
            DateTime Meddig,
            decimal Fi_egyseg,
            string Kezelo,
            string Archiv,
            int Het,
            DateTime Kezd,
            DateTime Moddatum,
            string Aktiv,
            DateTime? Vege,
            int? Paros,
            int? Fi_kezeloszoba
            );

    }
}
