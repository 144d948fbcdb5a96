/*
 * Entity for _HAZIORV rows: a decimal key generated by a SQL Server identity, the nullable decimal
 * columns FI_IRSZ, FI_TERULET and OLD_ID, an optional BEJELDAT date and several string columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _HAZIORV : IEntityTypeConfiguration<_HAZIORV>
    {
        [Key]
        public decimal ID_HAZIORV { get; set; }
        public Nullable<decimal> FI_IRSZ { get; set; }
        public Nullable<decimal> FI_TERULET { get; set; }
        public string BELEPOKOD { get; set; }
        public string KEZELONEV { get; set; }
        public string VAROS { get; set; }
        public string CIM { get; set; }
        public Nullable<DateTime> BEJELDAT { get; set; }
        public string KORZET { get; set; }
        /// <summary>
        /// OLD_ID is an ordinary nullable column, kept apart from the generated ID_HAZIORV.
        /// </summary>
        public Nullable<decimal> OLD_ID { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public void Configure(EntityTypeBuilder<_HAZIORV> builder)
        {
            // Seed 1 and step 1, so leave ID_HAZIORV at 0 on insert.
            builder.Property(t => t.ID_HAZIORV).UseIdentityColumn(1, 1);
        }
    }
}
