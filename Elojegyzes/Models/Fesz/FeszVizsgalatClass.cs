/*
 * Carries one row of many values between code that produces it and code that consumes it, with no
 * behaviour of its own. The single constructor takes all 57 values positionally and copies each
 * into the property of the same name, unchanged and unchecked, so every instance starts fully
 * populated. There is no parameterless constructor, yet every property keeps a public setter, so
 * any caller can overwrite a value after construction.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public class FeszVizsgalatClass
    {
        /// <summary>
        /// Parameter order must match the call sites exactly: many neighbours share a type, such as
        /// the runs of string parameters, so swapping two still compiles and silently puts each
        /// value in the other's property. Nullable decimal and DateTime parameters accept null to
        /// mean no value; ID_VIZSGALAT cannot.
        /// </summary>
        public FeszVizsgalatClass(decimal ID_VIZSGALAT, decimal? FI_UZEM, decimal? FI_MUNKAKOR, decimal? FI_MUNKAVALLALO, string JELLEG_KOD, decimal? FI_KEZELO, string PANASZ, string EREDMENY, string FELTETEL, string BNO, string DIAGNOZIS, string TERAPIA, string JAVASLAT, decimal? FI_HISTORY, decimal? JVER1, decimal? JVER2, decimal? BVER1, decimal? BVER2, decimal? PULZUS, decimal? TESTMAG, decimal? SULY, decimal? KOVETKEZO_HET, string MASOLT, string FIZET, DateTime? DATUM_E, DateTime? DATUM_V, DateTime? KOVETKEZO, string szoveg, string SZ_JOBB_NEKLUL, string SZ_BAL_NELKUL, string SZ_JOBB, string SZ_BAL, string VIZUS, string HALLAS, string VIZELET, string LENCSEVEL_JOBB, string LENCSEVEL_BAL, string LEGZESFUNKCIO, decimal? VERCUKOR, decimal? FI_BEOSZTAS, string SZ_JOBB_NEKLUL_TAVOL, string SZ_BAL_NELKUL_TAVOL, string SZ_JOBB_TAVOL, string SZ_BAL_TAVOL, string LENCSEVEL_JOBB_TAVOL, string LENCSEVEL_BAL_TAVOL, decimal? JOBB_DIOPTRIA, decimal? BAL_DIOPTRIA, string szoveg_lang, string FVC, string FEV1, string PEF, string FEV1_SZ,string jogsi_temp, string PALYAZOSZAM, string TORZSSZAM,string KULSOS)
        {
            // Each parameter shares its property's name, so this. is what selects the property;
            // written as ID_VIZSGALAT = ID_VIZSGALAT, the parameter would assign to itself and the
            // property would keep its default.
            this.ID_VIZSGALAT = ID_VIZSGALAT;
            this.FI_UZEM = FI_UZEM;
            this.FI_MUNKAKOR = FI_MUNKAKOR;
            this.FI_MUNKAVALLALO = FI_MUNKAVALLALO;
            this.JELLEG_KOD = JELLEG_KOD;
            this.FI_KEZELO = FI_KEZELO;
            this.PANASZ = PANASZ;
            this.EREDMENY = EREDMENY;
            this.FELTETEL = FELTETEL;
            this.BNO = BNO;
            this.DIAGNOZIS = DIAGNOZIS;
            this.TERAPIA = TERAPIA;
            this.JAVASLAT = JAVASLAT;
            this.FI_HISTORY = FI_HISTORY;
            this.JVER1 = JVER1;
            this.JVER2 = JVER2;
            this.BVER1 = BVER1;
            this.BVER2 = BVER2;
            this.PULZUS = PULZUS;
            this.TESTMAG = TESTMAG;
            this.SULY = SULY;
            // KOVETKEZO_HET and KOVETKEZO are stored independently; nothing here derives one from
            // the other or keeps them consistent.
            this.KOVETKEZO_HET = KOVETKEZO_HET;
            this.MASOLT = MASOLT;
            this.FIZET = FIZET;
            // DATUM_E and DATUM_V are taken as given; no ordering between them is checked, and
            // either may be null.
            this.DATUM_E = DATUM_E;
            this.DATUM_V = DATUM_V;
            this.KOVETKEZO = KOVETKEZO;
            this.szoveg = szoveg;
            this.SZ_JOBB_NEKLUL = SZ_JOBB_NEKLUL;
            this.SZ_BAL_NELKUL = SZ_BAL_NELKUL;
            this.SZ_JOBB = SZ_JOBB;
            this.SZ_BAL = SZ_BAL;
            this.VIZUS = VIZUS;
            this.HALLAS = HALLAS;
            this.VIZELET = VIZELET;
            this.LENCSEVEL_JOBB = LENCSEVEL_JOBB;
            this.LENCSEVEL_BAL = LENCSEVEL_BAL;
            this.LEGZESFUNKCIO = LEGZESFUNKCIO;
            this.VERCUKOR = VERCUKOR;
            this.FI_BEOSZTAS = FI_BEOSZTAS;
            // The six _TAVOL values repeat the names of six earlier string parameters with that
            // suffix and are assigned the same way, each from its own argument.
            this.SZ_JOBB_NEKLUL_TAVOL = SZ_JOBB_NEKLUL_TAVOL;
            this.SZ_BAL_NELKUL_TAVOL = SZ_BAL_NELKUL_TAVOL;
            this.SZ_JOBB_TAVOL = SZ_JOBB_TAVOL;
            this.SZ_BAL_TAVOL = SZ_BAL_TAVOL;
            this.LENCSEVEL_JOBB_TAVOL = LENCSEVEL_JOBB_TAVOL;
            this.LENCSEVEL_BAL_TAVOL = LENCSEVEL_BAL_TAVOL;
            this.JOBB_DIOPTRIA = JOBB_DIOPTRIA;
            this.BAL_DIOPTRIA = BAL_DIOPTRIA;
            this.szoveg_lang = szoveg_lang;
            this.FVC = FVC;
            this.FEV1 = FEV1;
            this.PEF = PEF;
            this.FEV1_SZ = FEV1_SZ;
            this.jogsi_temp = jogsi_temp;
            this.PALYAZOSZAM = PALYAZOSZAM;
            this.TORZSSZAM = TORZSSZAM;
            this.KULSOS = KULSOS;
        }

        /// <summary>
        /// ID_VIZSGALAT is the only numeric property that is not nullable, so unlike the FI_ values
        /// it cannot record an absent value.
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
        /// <summary>
        /// JVER1, JVER2, BVER1 and BVER2 are four separate nullable decimals; the class neither
        /// pairs nor range-checks them.
        /// </summary>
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
        /// FVC, FEV1, PEF and FEV1_SZ are stored as strings rather than numbers, so any text is
        /// kept as is and consumers must parse it, unlike VERCUKOR and the dioptria values, which
        /// are decimal?.
        /// </summary>
        public string FVC { get; set; }
        public string FEV1 { get; set; }
        public string PEF { get; set; }
        public string FEV1_SZ { get; set; }
        public string jogsi_temp { get; set; }
        public string PALYAZOSZAM { get; set; }
        public string TORZSSZAM { get; set; }
        /// <summary>
        /// KULSOS, like the other string properties, holds whatever text or null the constructor or
        /// a setter was given.
        /// </summary>
        public string KULSOS { get; set; }
    }
}
