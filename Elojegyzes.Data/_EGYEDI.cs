/*
 * Maps a very wide row with a decimal key and dozens of scalar columns. Every string property is
 * marked with ?, so when nullable reference types are enabled EF Core maps them as optional
 * columns; the value-type properties without ? are required columns. Configure only makes
 * ID_EGYEDI an identity column with seed 1 and step 1, and it declares no relationships, so EF
 * Core treats fields prefixed FI_ or ID_ as ordinary columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Data.Entities
{
    public class _EGYEDI : IEntityTypeConfiguration<_EGYEDI>
    {
        [Key]
        public decimal ID_EGYEDI { get; set; }
        public decimal? ID_BEAV { get; set; }
        /// <summary>
        /// Non-nullable decimal, so the column is required, and an entity saved without setting it
        /// stores 0.
        /// </summary>
        public decimal ID_EGYSEG { get; set; }
        public decimal? ID_MINTAEDENY { get; set; }

        public decimal? FI_TERMEK { get; set; }
        public string? EGYEDI { get; set; }
        public string? EGYEDI_NEV { get; set; }
        public string? RKOD { get; set; }
        public string? MERTEKEGYS { get; set; }
        public string? TIPUS { get; set; }
        public string? AKTIV { get; set; }
        public decimal? ALSOHAT { get; set; }
        public decimal? FELSOHAT { get; set; }
        public decimal? L_ALSOHAT { get; set; }
        public decimal? L_FELSOHAT { get; set; }
        public string? LEHET_EGYEDI { get; set; }
        public string? MASZK { get; set; }
        public string? SZAMIT { get; set; }
        public decimal? KAPACITAS { get; set; }
        /// <summary>
        /// ALAP_MENNY, like KIEG_REC, KERHETO_KOR_KEZD, KERHETO_KOR_VEGE and PERC, is a
        /// non-nullable decimal: required in the database and 0 on a new object until assigned.
        /// </summary>
        public decimal ALAP_MENNY { get; set; }
        public string? STANDARD { get; set; }
        public string? MERHETO { get; set; }
        public decimal? KTG { get; set; }
        public string? ELOJEGYZ { get; set; }
        public decimal? TERMEK_DB { get; set; }
        public string? JELZES { get; set; }
        public decimal? FI_NATIV_EGYEDI { get; set; }
        public decimal? SORREND { get; set; }
        public string? KONTRASZT { get; set; }
        public decimal? FI_LELET_CSOPORT { get; set; }
        public string? ADATTIP { get; set; }
        public decimal KIEG_REC { get; set; }
        public string? ALGORITMUS { get; set; }
        public string? SPEC { get; set; }
        /// <summary>
        /// Nullable date, so an unset value is stored as null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? ERV_DATUM { get; set; }
        public decimal? FI_REGIO { get; set; }
        public string? KONE_INSERT { get; set; }
        public string? KACSACSOR { get; set; }
        public decimal? FI_EGYEDI_IDEGEN { get; set; }
        public string? HAZI_KERHETI { get; set; }
        public string? MOBIL { get; set; }
        /// <summary>
        /// Lowercase name; by convention the column name is taken from the property name as
        /// written.
        /// </summary>
        public decimal? fi_labor_cso { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }
        public string? REF_MUTAT { get; set; }
        public string? OBR { get; set; }
        public string? OBX { get; set; }
        public string? ALGORITMUS_SPEC { get; set; }
        public string? LELET_MEGJ { get; set; }
        public string? KERO_AZON { get; set; }
        public string? LELET_MEGJ_NORMAL { get; set; }
        public string? LELET_MEGJ_KOROS { get; set; }
        /// <summary>
        /// KERHETO_KOR_KEZD and KERHETO_KOR_VEGE are both required decimals, and nothing here
        /// enforces any order between their values.
        /// </summary>
        public decimal KERHETO_KOR_KEZD { get; set; }
        public decimal KERHETO_KOR_VEGE { get; set; }
        public string? ERTEKKESZLETBOL { get; set; }
        public string? EESZT_COVID_RAPID { get; set; }
        public string? VIZELET_ULEDEK { get; set; }
        public string? VIZELET_ULEDEK_NEG { get; set; }
        public string? VIZELET_ULEDEK_NEG_SZOV { get; set; }
        public decimal PERC { get; set; }
        public string? ROVNEV { get; set; }
        public string? TESTID { get; set; }
        public string? SURGOS { get; set; }
        public string? HOSSZUNEV { get; set; }
        /// <summary>
        /// The only int? column in this class; every other numeric property is decimal or decimal?.
        /// </summary>
        public int? FSORREND { get; set; }
        public string? OSZIR { get; set; }
        public decimal? FI_OSZIR_KOROKOZO { get; set; }
        public decimal? FI_OSZIR_VIZSGALAT_TIPUS { get; set; }
        public decimal? FI_OSZIR_MINTA_TIPUS_KATEG { get; set; }
        public decimal? FI_OSZIR_SZERO_VIZSG_KATEG { get; set; }
        public decimal? FI_OSZIR_SZERO_VIZSG_MODSZER { get; set; }
        public string? KOMMKOD { get; set; }
        public string? BAKTER_TIPUS { get; set; }
        public decimal? FI_OSZIR_VIZSGALAT_MINOSITES { get; set; }
        public string? OSZIR_JARVANY { get; set; }
        public string? EESZT_OENO { get; set; }
        public string? EESZT_REQ_CODE { get; set; }
        public string? EESZT_RESP_CODE { get; set; }
        public string? EESZT_LOINC { get; set; }
        public string? EESZT_REQ_CODE_CSOPORT { get; set; }
        /// <summary>
        /// Sits beside the key ID_EGYEDI, but no relationship is configured, so EF Core treats it
        /// as an ordinary nullable decimal column.
        /// </summary>
        public decimal? FI_EGYEDI { get; set; }
        public decimal? FI_UCUM { get; set; }

        public void Configure(EntityTypeBuilder<_EGYEDI> builder)
        {
            builder.Property(t => t.ID_EGYEDI)
                                .UseIdentityColumn(1, 1);
        }
    }
}
