/*
 * Defines the data shapes for eloszla lists and their items, per-currency item amounts, eloszla
 * export rows, proforma headers and items, gyujto records and proforma printing. Every shape is a
 * nested type inside ProformaModels, which holds no state of its own. Read shapes are positional
 * records, which are immutable and compare by value. The request and bundle shapes are classes
 * with settable properties that group records together, such as an item with its currency rows or
 * a header with its items. No type here runs logic; the shapes only fix field names, types and
 * nullability.
 */
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.ProformaModels;
using System.Text.Json;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Acts only as a container: outside code reaches the nested types as ProformaModels.Name or
    /// through a using static import like the one at the top.
    /// </summary>
    public class ProformaModels
    {
        public ProformaModels() { }
        /// <summary>
        /// Erv_tol is a non-nullable DateTime while Erv_ig is nullable, so a row always has the
        /// first and may lack the second. PavilonNev sits beside the Fi_pavilon key.
        /// </summary>
        public record GetEloszlaRec(
        decimal Id_eloszla,
        string? Megnev,
        DateTime Erv_tol,
        DateTime? Erv_ig,
        string? Archiv,
        string? Megnev_nav,
        decimal? Id_eloszla_new,
        decimal? Fi_pavilon,
        decimal? Fi_eloszla_csoport,
        string? PavilonNev
        );
        /// <summary>
        /// Megnev and Archiv are non-nullable strings here, unlike the nullable name fields of
        /// GetEloszlaRec.
        /// </summary>
        public record GetEloszlaCsoport(
        decimal Id_eloszla_csoport,
        decimal? Fi_pavilon,
        string Megnev,
        string Archiv,
        decimal? Fi_egyseg);
        /// <summary>
        /// Links one eloszla to one csoport by their keys; both links are nullable, so a row may
        /// carry neither.
        /// </summary>
        public record GetEloszlaCsoportTetel(
        decimal Id,
        decimal? Fi_eloszla_csoport,
        decimal? Fi_eloszla);
        /// <summary>
        /// Joins the eloszla columns with the csoport columns, which carry a _csop suffix to keep
        /// the two Fi_pavilon, Megnev and Archiv fields apart. Unlike GetEloszlaRec, Id_eloszla_new
        /// and Id_eloszla_csoport are non-nullable here, so each row mapped into this record must
        /// supply both.
        /// </summary>
        public record GetEloszlaCsoportTetelek(
        decimal Id_eloszla,
        string? Megnev,
        DateTime Erv_tol,
        DateTime? Erv_ig,
        string? Archiv,
        string? Megnev_nav,
        decimal Id_eloszla_new,
        decimal? Fi_pavilon,
        decimal? Fi_eloszla_csoport,
        decimal Id_eloszla_csoport,
        decimal? Fi_pavilon_csop,
        string? Megnev_csop,
        string? Archiv_csop,
        decimal? Fi_egyseg_csop);

        /// <summary>
        /// Fi_deviza is a string, the same type as GetDeviza.Id_deviza, while the other Fi_ keys
        /// are decimals. AfaNev, Beavnev, TestidNev and Devizanev sit beside their keys. Id_bsrsz,
        /// If_eloszla, Afa and Beavnev are the only non-nullable fields.
        /// </summary>
        public record GetEloszlaTetel(
        decimal Id_bsrsz,
        decimal If_eloszla,
        string Afa,
        DateTime? Erv_tol,
        DateTime? Erv_ig,
        decimal? Osszeg,
        string? Megnev,
        string? Fszla,
        string? Kontir,
        decimal? Fi_jav_beavtip,
        decimal? Fi_beav,
        decimal? Fi_testid,
        string? Megnev_nav,
        string? Fi_deviza,
        decimal? DevizaOsszeg,
        string? AfaNev,
        string Beavnev,
        string? TestidNev,
        string? Devizanev,
        decimal? TeteId
        );
        /// <summary>
        /// Groups a list of items under one eloszla name and id; the list may be null, not just
        /// empty.
        /// </summary>
        public class GetEloszlaTetelClass
        {
            public List<GetEloszlaTetel>? getEloszlaTetel { get; set; }
            public string? Eloszlanev { get; set; }
            public decimal? EloszlaId { get; set; }

            /// <summary>
            /// jel is a plain bool, so it reads false until set.
            /// </summary>
            public bool jel { get; set; }
        }
        /// <summary>
        /// Pairs the read record of an item with the ELOSZLATETEL entity from Data.Entities and
        /// with the item's per-currency rows.
        /// </summary>
        public class GetEloszlaTetelC
        {
            public GetEloszlaTetel getEloszlaTetel { get; set; }
            public ELOSZLATETEL EloszlaTetel { get; set; }
            public List<GetEloszlaTetelDeviza>? getEloszlaTetelDeviza { get; set; }
        }
        #region Eloszla
        public record GetEloszlaSimple(
        decimal Id_eloszla,
        string? Megnev
        );

        #endregion
        #region EloszlaTetelCModRequest
        /// <summary>
        /// Unlike GetEloszlaTetel, Id_bsrsz and If_eloszla are nullable here, and amounts, display
        /// names and Fi_jav_beavtip are not carried. Megnev, Fszla and Kontir are non-nullable
        /// strings.
        /// </summary>
        public record GetEloszlaTetelSave(
        decimal? Id_bsrsz,
        decimal? If_eloszla,
        string Afa,
        DateTime? Erv_tol,
        DateTime? Erv_ig,
        string Megnev,
        string Fszla,
        string Kontir,
        decimal? Fi_beav,
        decimal? Fi_testid,
        string? Megnev_nav,
        decimal? TetelId
        );
        /// <summary>
        /// Fi_eloszla and Fi_bsrsz are non-nullable, so each currency row names both; Osszeg may be
        /// null.
        /// </summary>
        public record GetEloszlaTetelDeviza(
        decimal Id,
        decimal Fi_eloszla,
        string Fi_deviza,
        decimal? Osszeg,
        string? Devizanev,
        decimal Fi_bsrsz,
        decimal? TetelId
        );
        #endregion
        #region Devize
        public record GetDeviza(
        string Id_deviza,
        string Megnev,
        string Archiv,
        string Alap
        );
        #endregion
        #region Eloszla export 
        /// <summary>
        /// Flattens one eloszla and one of its items into a single row; the Eloszla_ and
        /// EloszlaTetel_ prefixes tell the two Megnev fields apart.
        /// </summary>
        public record EloszlaExportRec(
        string Eloszla_Megnev,
        DateTime? Erv_Tol,
        string EloszlaTetel_Megnev,
        string EloszlaTetel_Megnev_Nav,
        decimal? Osszeg,
        string Fi_Afa,
        string Kontir,
        string Fszla,
        decimal? If_Eloszla,
        decimal? Id_Bsrsz
        );
        #endregion
        #region EloszlaTetelCModRequest
        /// <summary>
        /// Carries one item to save together with its currency rows; devizak may be null.
        /// </summary>
        public class EloszlaTetelCModRequest
        {
            public GetEloszlaTetelSave tetel { get; set; }
            public List<GetEloszlaTetelDeviza>? devizak { get; set; }
        }
        /// <summary>
        /// Holds the same two parts as plain strings rather than typed objects.
        /// </summary>
        public record EloszlaTemp(string tetel, string devizak);
        #endregion
        #region Proforma
        /// <summary>
        /// Names that differ only in case, such as FI_GYUJTO and Fi_gyujto or FI_BIZTOSITOK and
        /// Fi_biztositok, are separate parameters because C# is case-sensitive, so each must be
        /// supplied on its own. ID_PROF is the only non-nullable decimal.
        /// </summary>
        public record ProformaListaBeteg(
        decimal ID_PROF,
        decimal? FI_EGYSEG,
        string FI_FIZMOD,
        string FI_MODUL,
        string FI_DEVIZA,
        string FI_SZLATIP,
        decimal? FI_PARTNER,
        string ERVENYES,
        string IKTATOTT,
        string PROFTIPUS,
        string BK,
        string EGYBEAZON,
        string PARTNERNEV,
        string IRSZ,
        string PARTNERHELY,
        string PARTNERCIM,
        string ADOSZAM,
        DateTime? TELJDATUM,
        DateTime? FIZHATAR,
        DateTime? SZLADATUM,
        string KULAFAS,
        decimal? KULAFALAP,
        decimal? DEVOSSZEG,
        string MEGJEGYZES,
        DateTime? MODOSITAS,
        decimal? FI_HISTORY,
        decimal? FI_BETEG,
        string SZLA,
        string SZLA_SZT,
        string SZT,
        decimal? FI_KEZELO,
        decimal? FI_GYUJTO,
        decimal? FI_BIZTOSITOK,
        string? profazon,
        string Masolat,
        string Egyebazon,
        string Jogcim,
        decimal? Fi_vizsker,
        decimal? Fi_orvos,
        decimal? Fi_ajanlo,
        decimal? Fi_gyujto,
        string Eukartya,
        string Eukartya_azon,
        string Gyujto,
        decimal? Fi_biztositok,
        string Kedvezmeny_nev,
        decimal? Fi_kedvezmeny,
        decimal? Kedvezmeny_szazalek,
        string email,
        string Net_kod,
        string Jelzo_adat);

        /// <summary>
        /// Holds a header subset of ProformaListaBeteg fields under different casing, such as
        /// fi_beteg for FI_BETEG; Taj has no counterpart there.
        /// </summary>
        public record ProformaSzamlaFejRec(
        string PartnerNev,
        string Irsz,
        string PartnerHely,
        string PartnerCim,
        string Adoszam,
        string Email,
        DateTime? TeljDatum,
        DateTime? FizHatar,
        decimal? Devosszeg,
        string Fi_Fizmod,
        decimal? Fi_Orvos,
        string Fi_Deviza,
        string Szla,
        string Megjegyzes,
        decimal? Fi_Gyujto,
        string Taj,
        string Net_Kod,
        decimal? Fi_Biztositok,
        string KedvezmenyNev,
        decimal? KedvezmenySzazalek,
        decimal? fi_beteg,
        decimal? fi_history,
        decimal? fi_egyseg,
        DateTime? Szladatum,
        string Szt,
        string Szla_szt,
        string Jogcim

        );

        /// <summary>
        /// ID_BSRSZ, FI_FORMATUM and FI_SZLATIPSOR are shorts, unlike the decimal keys elsewhere.
        /// FI_JAV_BEAVTIP and Fi_jav_beavtip are two separate parameters, and eredeti_ar is
        /// non-nullable.
        /// </summary>
        public record ProformaTetelRec(
        short ID_BSRSZ,
        decimal IF_PROF,
        string FI_AFA,
        short? FI_FORMATUM,
        string ERTEKSOR,
        string TETFORMTIP,
        string SZAMLAN,
        string TETELSZOVEG,
        decimal? MENNYISEG,
        string MEEGYSNEV,
        decimal? EGYSEGAR,
        decimal? TETELOSSZEG,
        decimal? AFAOSSZEG,
        decimal? FI_SZLASORTIP,
        string KONTIR,
        decimal? FI_JAV_BEAVTIP,
        string KEZ_JAV_MOD,
        decimal? KEZ_JAV_ERTEK,
        decimal? KEZ_JAV_OSSZEG,
        decimal? FI_SABLON,
        decimal? FI_ELOSZLATETEL_BSRSZ,
        string FSZLA,
        short? FI_SZLATIPSOR,
        decimal? FI_KEDVEZMENY,
        string KEDVEZMENY_NEV,
        decimal? KEDVEZMENY_SZAZALEK,
        string KEDVEZMENY_TETEL,
        decimal? FI_BETEG_KEDVEZMENY,
        decimal? FI_ELOSZLA_KEDVEZMENY,
        decimal? FI_E_B_KEDV_MOD,
        string megnev_nav,
        decimal eredeti_ar,
        decimal? FI_AMBBEAV,
        decimal? Fi_jav_beavtip);

        /// <summary>
        /// Wraps a list of items with two values, Ertek1 numeric and Ertek2 text.
        /// </summary>
        public record ProformaSablonRequestRec(decimal? Ertek1, string Ertek2, List<ProformaTetelRec> ProformaTetelek);

        /// <summary>
        /// Holds a whole proforma: its item list and its header.
        /// </summary>
        public record ProformaRec(List<ProformaTetelRec> ProformaTetelek, ProformaListaBeteg ProformaFej);

        public record ProformaGyujtoListRec(decimal ID_GYUJTO, string NEV, string IRSZ, string VAROS, string CIM);
        /// <summary>
        /// Repeats the five list fields in the same order, then adds seven more.
        /// </summary>
        public record ProformaGyujtoEditRec(decimal ID_GYUJTO, string NEV, string IRSZ, string VAROS, string CIM, string Jelleg, string HazSzam, string Adoszam, string Tel, string Mobil, string Email, string Archiv);
        #endregion
        #region Szamla
        // *************** SZAMLA NYOMTATÁSHOZ *****************
        public record SzamlaAdatRec(decimal ID, decimal? FI_KEZELO, string NEV, string VAROS, string UTCA, string ADOSZAM, string SZAMLASZAM, string BANK);
        /// <summary>
        /// Bundles what printing needs: the header, the item list, the SzamlaAdatRec record and
        /// fizmod as separate text.
        /// </summary>
        public class ProformaPrint
        {
            public ProformaSzamlaFejRec pfej { get; set; }
            public List<ProformaTetelRec> tetel { get; set; }
            public SzamlaAdatRec szlaadat { get; set; }
            public string fizmod { get; set; }
        }
        /// <summary>
        /// Carries a header together with the Egyseg, Egysparam_PT and Id_prof values; Id_prof is
        /// nullable.
        /// </summary>
        public class ProfromaEdit
        {
            public ProformaSzamlaFejRec Pfej { get; set; }
            public decimal? Egyseg { get; set; }
            public string Egysparam_PT { get; set; }
            public decimal? Id_prof { get; set; }
        }

        #endregion
    }
}
