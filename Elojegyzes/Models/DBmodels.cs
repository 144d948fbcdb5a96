/*
 * Declares plain data carriers with no behaviour of their own: one mutable class whose constructor
 * copies its 31 arguments into same-named properties, and four positional records whose value
 * equality compares every component.
 */
using System;
using LinqToDB.Mapping;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Positional record: the compiler makes init-only properties with exactly these parameter
    /// names, including the lowercase ones, and two instances are equal when all six values match.
    /// </summary>
    public record IdopontCsereInfo(DateTime datum, string Nev, string Taj, string tsz, string megj, string tel);

    /// <summary>
    /// There is no parameterless constructor, so every instance must be built through the
    /// 31-argument constructor; the properties can still be changed afterwards.
    /// </summary>
    public class BetegKartomozoClass
    {
        /// <summary>
        /// Each parameter has the same name as its property, so the this. prefix is what makes
        /// these assignments reach the properties rather than reassign the parameters. Many string
        /// parameters sit next to each other, so passing arguments out of order still compiles and
        /// silently fills the wrong properties.
        /// </summary>
        public BetegKartomozoClass(DateTime Id_kartonozva, string Tipus, decimal If_egyseg, decimal If_beteg, string Akut, string Megj, DateTime Datum, string Belsokod, string Egysegnev, string Rendszertipus, string Kezelonev, string Betegnev, string Taj, int? Id, string Vonalkod, string Vonalkod2, string Felvett, bool Jel, decimal Id_kart, decimal? EloSorsz, string Orvosnev, string TorlesMegj, decimal? Fi_history, string TorloKezelo, DateTime? DatumTorles, string Net_kod, string Forras, decimal? Fi_konzilium, decimal? Fi_gyujto, string B2B, string Gyujtonev)
        {
            this.Id_kartonozva = Id_kartonozva;
            this.Tipus = Tipus;
            this.If_egyseg = If_egyseg;
            this.If_beteg = If_beteg;
            this.Akut = Akut;
            this.Megj = Megj;
            this.Datum = Datum;
            this.Belsokod = Belsokod;
            this.Egysegnev = Egysegnev;
            this.Rendszertipus = Rendszertipus;
            this.Kezelonev = Kezelonev;
            this.Betegnev = Betegnev;
            this.Taj = Taj;
            this.Id = Id;
            this.Vonalkod = Vonalkod;
            this.Vonalkod2 = Vonalkod2;
            this.Felvett = Felvett;
            this.Jel = Jel;
            this.Id_kart = Id_kart;
            this.EloSorsz = EloSorsz;
            this.Orvosnev = Orvosnev;
            this.TorlesMegj = TorlesMegj;
            this.Fi_history = Fi_history;
            this.TorloKezelo = TorloKezelo;
            this.DatumTorles = DatumTorles;
            this.Net_kod = Net_kod;
            this.Forras = Forras;
            this.Fi_konzilium = Fi_konzilium;
            this.Fi_gyujto = Fi_gyujto;
            this.B2B = B2B;
            this.Gyujtonev = Gyujtonev;
        }

        public DateTime Id_kartonozva { get; set; }

        public string Tipus { get; set; }

        public decimal If_egyseg { get; set; }

        public decimal If_beteg { get; set; }

        public string Akut { get; set; }

        public string Megj { get; set; }

        public DateTime Datum { get; set; }

        public string Belsokod { get; set; }

        public string Egysegnev { get; set; }

        public string Rendszertipus { get; set; }

        public string Kezelonev { get; set; }

        public string Betegnev { get; set; }

        public string Taj { get; set; }
        /// <summary>
        /// Id is a nullable int, while Id_kart below is a non-nullable decimal.
        /// </summary>
        public int? Id { get; set; }

        public string Vonalkod { get; set; }

        public string Vonalkod2 { get; set; }

        public string Felvett { get; set; }

        public bool Jel { get; set; }

        public decimal Id_kart { get; set; }

        public decimal? EloSorsz { get; set; }

        public string Orvosnev { get; set; }

        public string TorlesMegj { get; set; }

        public decimal? Fi_history { get; set; }

        public string TorloKezelo { get; set; }

        /// <summary>
        /// May be null, unlike Datum, which is always set.
        /// </summary>
        public DateTime? DatumTorles { get; set; }

        public string Net_kod { get; set; }

        public string Forras { get; set; }

        public decimal? Fi_konzilium { get; set; }

        public decimal? Fi_gyujto { get; set; }

        public string B2B { get; set; }

        public string Gyujtonev { get; set; }
    }
    /// <summary>
    /// Only ifbeteg is non-nullable. The last component can be named dynamic because that is a
    /// contextual keyword rather than a reserved one.
    /// </summary>
    public record KartonozoDelRec(decimal? idrendido, decimal ifbeteg, decimal? idkart, string megj, decimal? dynamic);
    /// <summary>
    /// Same five names as the record above, but every component is a string, so moving values
    /// between the two records means formatting or parsing them.
    /// </summary>
    public record KartonozoDelRecH(string idrendido, string ifbeteg, string idkart, string megj, string dynamic);
    public record LogInsert(string Action,string Info, string Error, decimal? Kezelo);


}
