using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    /// <summary>
    /// No unique index is configured here, so a user can hold the same FI_JOGCSOPORT for the same
    /// FI_EGYSEG in several rows.
    /// </summary>
    public class KEZELOSZEREPKOROK : IEntityTypeConfiguration<KEZELOSZEREPKOROK>
    {
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Kezelo száma
        /// </summary>
        public decimal FI_KEZELO { get; set; }

        /// <summary>
        /// Jogosultsagcsoport száma
        /// </summary>
        public decimal FI_JOGCSOPORT { get; set; }

        /// <summary>
        /// Egység száma
        /// </summary>
        public decimal FI_EGYSEG { get; set; }

        /// <summary>
        /// Módosító azonosító
        /// </summary>
        public decimal FI_MODOSITO { get; set; }

        /// <summary>
        /// Modositás dátuma
        /// </summary>
        public DateTime DATUM { get; set; }
        public void Configure(EntityTypeBuilder<KEZELOSZEREPKOROK> builder)
        {
            // Leave ID at 0 on insert; the database fills it from 1 upward and EF Core reads it
            // back.
            builder.Property(t => t.ID).UseIdentityColumn(1, 1);
        }
    }
}
