/*
 * An EF Core entity for a wide table keyed by ID_VIZSGALAT, where every other column is optional:
 * nullable decimals, nullable dates and text. Configure is empty and there are no navigations, so
 * FI_UZEM, FI_MUNKAKOR, FI_MUNKAVALLALO and FI_HISTORY are plain numbers with no relationship in
 * the model.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_VIZSGALAT : IEntityTypeConfiguration<FE_VIZSGALAT>
    {
        [Key]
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
        /// JVER1, JVER2, BVER1, BVER2, PULZUS, TESTMAG, SULY, VERCUKOR and the two DIOPTRIA columns
        /// are decimals. FVC, FEV1, PEF, FEV1_SZ and the SZ_ and LENCSEVEL_ readings are text, so
        /// sorting or comparing them in a query works character by character, not by number. For
        /// example, "10" sorts before "9".
        /// </summary>
        public decimal? JVER1 { get; set; }
        public decimal? JVER2 { get; set; }
        public decimal? BVER1 { get; set; }
        public decimal? BVER2 { get; set; }
        public decimal? PULZUS { get; set; }
        public decimal? TESTMAG { get; set; }
        public decimal? SULY { get; set; }
        /// <summary>
        /// KOVETKEZO_HET is a decimal and KOVETKEZO is a date. They are separate columns, and
        /// nothing here derives one from the other.
        /// </summary>
        public decimal? KOVETKEZO_HET { get; set; }
        public string MASOLT { get; set; }
        public string FIZET { get; set; }
        public DateTime? DATUM_E { get; set; }
        public DateTime? DATUM_V { get; set; }
        public DateTime? KOVETKEZO { get; set; }
        /// <summary>
        /// Under default naming, szoveg, szoveg_lang and jogsi_temp become lower-case column names
        /// as written.
        /// </summary>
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
        public string FVC { get; set; }
        public string FEV1 { get; set; }
        public string PEF { get; set; }
        public string FEV1_SZ { get; set; }
        public string jogsi_temp { get; set; }
        public string PALYAZOSZAM { get; set; }
        public string TORZSSZAM { get; set; }
        public string KULSOS { get; set; }
        public void Configure(EntityTypeBuilder<FE_VIZSGALAT> builder)
        {
        }
    }
}
