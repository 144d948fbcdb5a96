/*
 * Carries one set of values as settable properties with no logic of its own. Numeric readings and
 * references are nullable decimals, dates are nullable DateTime values, and text fields are plain
 * strings. The class has only the implicit parameterless constructor, so every nullable property
 * and every string starts as null, and ID_VIZSGALAT starts as zero, until assigned.
 */
using System;

namespace Elojegyzes.Models
{
    public class FeszVizsgalatSaveClass
    {

        /// <summary>
        /// This is the only decimal property that cannot be null, so an instance whose ID has not
        /// been set reports 0 here.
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
        /// <summary>
        /// Null in any of these three dates means that no date has been set.
        /// </summary>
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
        /// <summary>
        /// This is the one reading in this group held as a nullable decimal; the readings around it
        /// are strings kept as given.
        /// </summary>
        public decimal? VERCUKOR { get; set; }

        public decimal? FI_BEOSZTAS { get; set; }
        public string SZ_JOBB_NEKLUL_TAVOL { get; set; }
        public string SZ_BAL_NELKUL_TAVOL { get; set; }
        public string SZ_JOBB_TAVOL { get; set; }
        public string SZ_BAL_TAVOL { get; set; }
        public string LENCSEVEL_JOBB_TAVOL { get; set; }
        public string LENCSEVEL_BAL_TAVOL { get; set; }
        /// <summary>
        /// These are nullable decimals, unlike the neighbouring string readings, so an absent value
        /// is null rather than a missing string.
        /// </summary>
        public decimal? JOBB_DIOPTRIA { get; set; }
        public decimal? BAL_DIOPTRIA { get; set; }
        public string szoveg_lang { get; set; }
        /// <summary>
        /// These four are strings, so no numeric parsing or range check happens in this class.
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
}
