/*
 * Entity for _SZOVEG rows: a decimal key generated by a SQL Server identity, a required FI_EGYSEG,
 * the byte-array columns SZOVEG and SZOVEG_NEW, and string columns including TIPUS and CRYPT.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _SZOVEG : IEntityTypeConfiguration<_SZOVEG>
    {
        [Key]
        public decimal ID_SZOVEG { get; set; }
        public decimal FI_EGYSEG { get; set; }
        public byte[] SZOVEG { get; set; }
        public string MEGNEV { get; set; }
        public string S_TIPUS { get; set; }
        /// <summary>
        /// FI_LEIRAS is a nullable decimal, while FI_KAT is a string.
        /// </summary>
        public Nullable<decimal> FI_LEIRAS { get; set; }
        public string FI_KAT { get; set; }
        public byte[] SZOVEG_NEW { get; set; }
        public string TIPUS { get; set; }
        public string CRYPT { get; set; }
        public void Configure(EntityTypeBuilder<_SZOVEG> builder)
        {
            builder.Property(t => t.ID_SZOVEG).UseIdentityColumn(1, 1);
        }
    }
}
