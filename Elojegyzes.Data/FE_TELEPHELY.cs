/*
 * An EF Core entity with a required decimal key and a required FI_MUNKAADO column, followed by
 * optional address-style text, date pairs and four KAT_ and four DIJ_ decimals lettered A to D.
 * Configure is empty, so all mapping comes from the [Key] attribute and conventions, and no
 * relationships are declared.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_TELEPHELY : IEntityTypeConfiguration<FE_TELEPHELY>
    {
        [Key]
        public decimal ID_TELEPHELY { get; set; }
        /// <summary>
        /// A non-nullable decimal, so an unset value is stored as 0, not null.
        /// </summary>
        public decimal FI_MUNKAADO { get; set; }
        public decimal? FI_IRSZ { get; set; }
        public string VAROS { get; set; }
        public string UTCA { get; set; }
        public string JELLEG { get; set; }
        public string NEV { get; set; }
        /// <summary>
        /// These lower-case names become column names as written under default naming. Each of the
        /// two date pairs is stored as two independent columns, and this class enforces no order
        /// between them.
        /// </summary>
        public DateTime? szerzodes_e { get; set; }
        public DateTime? szerzodes_v { get; set; }
        public DateTime? ervenyes_e { get; set; }
        public DateTime? ervenyes_v { get; set; }
        public string sap_kostl { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public DateTime? MODDATUM { get; set; }
        public decimal? KAT_A { get; set; }
        public decimal? KAT_B { get; set; }
        public decimal? KAT_C { get; set; }
        public decimal? KAT_D { get; set; }
        public decimal? DIJ_A { get; set; }
        public decimal? DIJ_B { get; set; }
        public decimal? DIJ_C { get; set; }
        public decimal? DIJ_D { get; set; }
        public decimal? LEZAR { get; set; }
        public string IDEGEN_KOD { get; set; }
        public void Configure(EntityTypeBuilder<FE_TELEPHELY> builder)
        {
        }
    }
}
