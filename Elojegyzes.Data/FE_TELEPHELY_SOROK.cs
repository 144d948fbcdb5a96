/*
 * Maps rows that repeat the KAT_A to KAT_D and DIJ_A to DIJ_D decimals and the date pairs also
 * found on FE_TELEPHELY, plus KEZD, VEGE, ARCHIV and MEGJ. Each row has its own ID key and a
 * required FI_TELEPHELY value, and only ID is unique, so many rows may share one FI_TELEPHELY.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_TELEPHELY_SOROK : IEntityTypeConfiguration<FE_TELEPHELY_SOROK>
    {
        [Key]
        public decimal ID { get; set; }
        /// <summary>
        /// A plain required column. No foreign key is configured, so this mapping does not check
        /// its values against FE_TELEPHELY.
        /// </summary>
        public decimal FI_TELEPHELY { get; set; }
        public DateTime? SZERZODES_E { get; set; }
        public DateTime? SZERZODES_V { get; set; }
        public DateTime? ERVENYES_E { get; set; }
        public DateTime? ERVENYES_V { get; set; }
        public decimal? KAT_A { get; set; }
        public decimal? KAT_B { get; set; }
        public decimal? KAT_C { get; set; }
        public decimal? KAT_D { get; set; }
        public decimal? DIJ_A { get; set; }
        public decimal? DIJ_B { get; set; }
        public decimal? DIJ_C { get; set; }
        public decimal? DIJ_D { get; set; }
        public decimal? LEZAR { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public DateTime? MODDATUM { get; set; }
        public DateTime? KEZD { get; set; }
        public DateTime? VEGE { get; set; }
        public string ARCHIV { get; set; }
        public string MEGJ { get; set; }
        public void Configure(EntityTypeBuilder<FE_TELEPHELY_SOROK> builder)
        {
        }
    }
}
