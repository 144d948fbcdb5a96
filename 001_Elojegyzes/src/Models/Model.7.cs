using System;
using LinqToDB;
using Elojegyzes.Models;
using LinqToDB.Mapping;
using Elojegyzes.Models.Entity;
using System.Security.Cryptography;

namespace Elojegyzes.Models
{
    public partial class Model
    {
        public partial record NyomtatBetegRec(
            decimal Id_Beteg, string Nev, string Taj, string Anyja, string SzulNev,
            string Irsz, string Varos, string Cim, DateTime ErkIdo, DateTime? TavIdo,
            DateTime? Visszrend, string Naplo, string Orvos, string OrvosKod, DateTime SzulDat);

        /// <summary>
        /// A positional record compares by value, so two rows with the same code and name are
        /// equal, and Distinct or a set will merge them.
        /// </summary>
        public record NyomtatBNOFogRec(
            string BnoKod, string BnoNev);

        /// <summary>
        /// Equality covers every field, Menny included, so repeated procedure rows stay separate
        /// only when some value differs.
        /// </summary>
        public record NyomtatBeavFogRec(
            string WHOkod, string WHONev, int Menny, string Felszin, string Fogszam, string Megnev);

        public partial record RendidoOrvosRecord(
            int Id_rend, int Nap, string Napnev, DateTime Mettol, DateTime Meddig, decimal Fi_kezelo, string Kezelo, string Archiv, int Het, DateTime Kezd,
            DateTime Moddatum, string Aktiv, DateTime? Vege, int? Paros, int? Fi_kezeloszoba, int Id_temp, string plusz);
    }
}
