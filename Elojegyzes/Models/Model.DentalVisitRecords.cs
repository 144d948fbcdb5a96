/*
 * Defines positional records nested in the partial Model class that only carry data; each gets a
 * constructor, init-only properties and value-based equality, so instances with equal fields
 * compare equal.
 */
using System;

namespace Elojegyzes.Models
{
    public partial class Model
    {
        public partial record FogStatListRec(decimal Id_Fogterkep, DateTime Datum, decimal Fi_Hist, string Fogzin, string Erzekenyseg);
        public record FogMegjSaveRec(decimal Id_beavfog, string megj);
        /// <summary>
        /// Visszarendeles is the only nullable field here, so every other date and number must be
        /// supplied.
        /// </summary>
        public record FogOEPRec(int Id_Bekuldo, string Bekkod, string Beknev, int Id_Bekorv, string Orvkod, string Orvnev, string Naploszam, DateTime? Visszarendeles,
                    string Bizalmas, string Iskola, decimal Dij, decimal Id_Kezeloorvos, string OrvosNev, decimal Id_egyseg);
        public record NyomtatEgysegRec(decimal Id_Egyseg, string Nev, string Kod, string JelentoKod);
        /// <summary>
        /// Its key is decimal, like most identifiers here, while FogOEPRec uses int for Id_Bekuldo
        /// and Id_Bekorv.
        /// </summary>
        public record BekorvRec(decimal Id_bekorv, string Bekorvkod, string Bekorvnev);
        public partial record NyomtatBetegRec(
                decimal Id_Beteg, string Nev, string Taj, string Anyja, string SzulNev, string Irsz, string Varos, string Cim, DateTime ErkIdo,
                DateTime? TavIdo, DateTime? Visszrend, string Naplo, string Orvos, string OrvosKod, DateTime SzulDat);
    }
}
