/*
 * Nested models for saving one vizsgalat, where VizsgalatSave bundles a Vizsg with its numeric,
 * date and free-text fields and a Text holding section strings keyed by IF_VIZSGALAT. Only
 * ID_VIZSGALAT and IF_VIZSGALAT are non-nullable value types, so every other field can be left
 * null. The nested types carry no validation attributes or behaviour.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models.Fesz
{
    public class StatuszLap
    {
        /// <summary>
        /// Null until assigned, and the outer class holds nothing besides this property.
        /// </summary>
        public VizsgalatSave vizsgalatSave { get; set; }

        public class VizsgalatSave
        {
            /// <summary>
            /// Both parts are independent objects and either may be null.
            /// </summary>
            public Vizsg vizsg { get; set; }
            public Text text { get; set; }
        }

        public class Vizsg
        {
            /// <summary>
            /// Non-nullable, so an unset value is 0 rather than null.
            /// </summary>
            public decimal ID_VIZSGALAT { get; set; }
            public decimal? FI_UZEM { get; set; }
            public decimal? FI_MUNKAKOR { get; set; }
            public decimal? FI_MUNKAVALLALO { get; set; }
            public string JELLEG_KOD { get; set; }
            public decimal? FI_KEZELO { get; set; }
            public string PANASZ { get; set; }
            public string EREDMENY { get; set; }
            public string FELTETEL { get; set; }
            public string BNO { get; set; }
            public string DIAGNOZIS { get; set; }
            public string TERAPIA { get; set; }
            public string JAVASLAT { get; set; }
            public decimal? FI_HISTORY { get; set; }
            public decimal? JVER1 { get; set; }
            public decimal? JVER2 { get; set; }
            public decimal? BVER1 { get; set; }
            public decimal? BVER2 { get; set; }
            public decimal? PULZUS { get; set; }
            public decimal? TESTMAG { get; set; }
            public decimal? SULY { get; set; }
            public decimal? KOVETKEZO_HET { get; set; }
            public string MASOLT { get; set; }
            public string FIZET { get; set; }
            public DateTime? DATUM_E { get; set; }
            public DateTime? DATUM_V { get; set; }
            public DateTime? KOVETKEZO { get; set; }
            public string szoveg { get; set; }
            public string SZ_JOBB_NEKLUL { get; set; }
            public string SZ_BAL_NELKUL { get; set; }
            public string SZ_JOBB { get; set; }
            public string SZ_BAL { get; set; }
            public string VIZUS { get; set; }
            public string HALLAS { get; set; }
            public string VIZELET { get; set; }
            public string LENCSEVEL_JOBB { get; set; }
            public string LENCSEVEL_BAL { get; set; }
            public string LEGZESFUNKCIO { get; set; }
            public decimal? VERCUKOR { get; set; }
            public decimal? FI_BEOSZTAS { get; set; }
            public string SZ_JOBB_NEKLUL_TAVOL { get; set; }
            public string SZ_BAL_NELKUL_TAVOL { get; set; }
            public string SZ_JOBB_TAVOL { get; set; }
            public string SZ_BAL_TAVOL { get; set; }
            public string LENCSEVEL_JOBB_TAVOL { get; set; }
            public string LENCSEVEL_BAL_TAVOL { get; set; }
            public decimal? JOBB_DIOPTRIA { get; set; }
            public decimal? BAL_DIOPTRIA { get; set; }
            public string szoveg_lang { get; set; }
            /// <summary>
            /// FVC, FEV1, PEF and FEV1_SZ are strings, unlike the decimal measurements above, so
            /// the type itself applies no numeric check and accepts any text.
            /// </summary>
            public string FVC { get; set; }
            public string FEV1 { get; set; }
            public string PEF { get; set; }
            public string FEV1_SZ { get; set; }
            public string jogsi_temp { get; set; }
            public string PALYAZOSZAM { get; set; }
            public string TORZSSZAM { get; set; }
            public string KULSOS { get; set; }
        }

        public class Text
        {
            /// <summary>
            /// Nothing in these types ties this value to Vizsg.ID_VIZSGALAT, so keeping the two
            /// matched is up to whatever fills the objects.
            /// </summary>
            public decimal IF_VIZSGALAT { get; set; }
            public string Panasz { get; set; }
            public string Bor { get; set; }
            public string Mirigy { get; set; }
            public string Csont { get; set; }
            public string Szaj { get; set; }
            public string Fogazat { get; set; }
            public string Tudo { get; set; }
            public string Sziv { get; set; }
            public string Errendszer { get; set; }
            public string Has { get; set; }
            public string Ideg { get; set; }
            public string Kieg { get; set; }
        }
    }
}
