/*
 * Maps rows to an EF Core entity of string columns and one nullable date, with a decimal key
 * generated by the database; Configure adds only that identity setting.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_TORZSEK : IEntityTypeConfiguration<EESZT_TORZSEK>
    {
        [Key]
        public decimal ID_EESZT_TORZSEK { get; set; }
        public string TIPUS { get; set; }
        public string CSOPORT { get; set; }
        public string NEV { get; set; }
        public string TABLA_NEV { get; set; }
        public string MEGJEGYZES { get; set; }
        /// <summary>
        /// Nullable, so rows without a date are accepted.
        /// </summary>
        public DateTime? DATUM { get; set; }
        public string AKTIV { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_TORZSEK> builder)
        {
            builder.Property(t => t.ID_EESZT_TORZSEK).UseIdentityColumn();

        }
    }
}
