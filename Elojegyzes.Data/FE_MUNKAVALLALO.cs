/*
 * Maps a very wide row keyed by ID_MUNKAVALLALO, almost all nullable text, dates and decimals;
 * Configure adds nothing, so column names, types and nullability all come from the properties.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_MUNKAVALLALO : IEntityTypeConfiguration<FE_MUNKAVALLALO>
    {
        /// <summary>
        /// These columns are declared before the key; EF Core finds the key through [Key], not
        /// through property order.
        /// </summary>
        public string MUNKAHELY { get; set; }
        public string MUNKAHELY_TIPUS { get; set; }
        public string HRSZ { get; set; }
        public string IRSZ { get; set; }
        public string VAROS { get; set; }
        public string TERUL_KARTONOZ { get; set; }
        [Key]
        public decimal ID_MUNKAVALLALO { get; set; }
        public string TAJ { get; set; }
        public string NEV { get; set; }
        public string SZULHELY { get; set; }
        public string ANYJANEVE { get; set; }
        public string SZULNEV { get; set; }
        public string NEME { get; set; }
        public string TELEFON1 { get; set; }
        public string TELEFON2 { get; set; }
        public string EMAIL1 { get; set; }
        public string EMAIL2 { get; set; }
        public string ALVAROS { get; set; }
        public string ALCIM { get; set; }
        public string IDVAROS { get; set; }
        public string IDCIM { get; set; }
        public string ANAMNEZIS_APA { get; set; }
        public string ANAMNEZIS_ANYA { get; set; }
        public string ANAMNEZIS_TESTVER { get; set; }
        public string JOGOSITVANY { get; set; }
        public string KATOMAI_SZOLG { get; set; }
        /// <summary>
        /// The FI_ columns are plain nullable values; no navigation or foreign key is declared, so
        /// EF does not check them against other tables.
        /// </summary>
        public decimal? FI_IRSZ_ALL { get; set; }
        public decimal? FI_IRSZ_ID { get; set; }
        public decimal? FI_BETEG { get; set; }
        public decimal? OORSZI_SZAZ { get; set; }
        public string REHAB { get; set; }
        /// <summary>
        /// KILEPES and BELEPES are both nullable, and the model does not relate their values to
        /// each other.
        /// </summary>
        public DateTime? KILEPES { get; set; }
        public DateTime? BELEPES { get; set; }
        public DateTime? SZULDAT { get; set; }
        public DateTime? OORSZI_DATUM { get; set; }
        public string ANTI_HB { get; set; }
        public string ANAMNEZIS_APA_HALOTT { get; set; }
        public string ANAMNEZIS_ANYA_HALOTT { get; set; }
        public string ANAMNEZIS_TESTVER_HALOTT { get; set; }
        /// <summary>
        /// Lower-case names map to same-named columns by convention, so renaming these properties
        /// changes the column they bind to.
        /// </summary>
        public string torzsszam { get; set; }
        public string anamn_megj { get; set; }
        public decimal? FI_CSALALL { get; set; }
        public string PALYAZOSZAM { get; set; }
        public string ANAMNEZIS_CSALAD { get; set; }
        public string ANAMNEZIS_CSALAD_HALOTT { get; set; }
        public string AZ_KOD { get; set; }
        public string IGAZOLVANY { get; set; }
        /// <summary>
        /// Typed int?, not decimal like the other numeric FI_ columns.
        /// </summary>
        public int? FI_IGAZOLVANY_TIPUS { get; set; }
        public string FI_ORSZAG { get; set; }
        public string FI_TAJTIP {  get; set; }
        public string AZONOSITO { get; set; }
        public string HTKOD { get; set; }
        public decimal? FI_KARTOTEK { get; set; }
        /// <summary>
        /// Despite its ID_ prefix this is an ordinary nullable column, not the key.
        /// </summary>
        public decimal? ID_MINFORM { get; set; }
        public string MUNKAVALLALO_NEV { get; set; }
        public string POZICIO { get; set; }
        public DateTime? VALIDTOL { get; set; }

        public void Configure(EntityTypeBuilder<FE_MUNKAVALLALO> builder)
        {
        }
    }
}
