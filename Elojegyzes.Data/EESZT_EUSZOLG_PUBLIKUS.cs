/*
 * Maps a row of nullable text and date columns to an EF Core entity with a database-generated key.
 * It shares the MUVELETIKOD and date trio with EESZT_EUSZOLG_ENGEDELY_PUBLIKUS and adds the
 * SZEKHELY address parts.
 */
using Elojegyzes.Data;
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    // Az intézmény publikus elérhetőségei
    public class EESZT_EUSZOLG_PUBLIKUS : IEntityTypeConfiguration<EESZT_EUSZOLG_PUBLIKUS>
    {
        [Key]
        public decimal ID_EESZT_EUSZOLG_PUBLIKUS { get; set; }

        public string? MUVELETIKOD { get; set; }

        public DateTime? MEGISMERHETOSEG { get; set; }

        public DateTime? BEJEGYZES { get; set; }

        public DateTime? TORLES { get; set; }

        /// <summary>
        /// EUSZOLG_AZONOSITO also appears in EESZT_EUSZOLG_ENGEDELY_PUBLIKUS, but no relationship
        /// is declared, so rows of the two entities can only be matched by value in queries.
        /// </summary>
        public string? EUSZOLG_AZONOSITO { get; set; }

        public string? KOZPONTITORZS_NEV { get; set; }

        public string? SZEKHELY_MEGYE { get; set; }

        public string? SZEKHELY_IRSZ { get; set; }

        public string? SZEKHELY_TELEPULES { get; set; }

        public string? SZEKHELY_CIM { get; set; }
        
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_EUSZOLG_PUBLIKUS> builder)
        {
            // Identity column seeded at 1 with step 1.
            builder.Property(t => t.ID_EESZT_EUSZOLG_PUBLIKUS).UseIdentityColumn(1, 1);
        }
    }
}
