/*
 * Maps a row of nullable text and date columns to an EF Core entity with a database-generated key.
 * The columns include code and name pairs for ELLATASI_FORMA, SZERVEZETI_EGYSEG and SZAKMA, along
 * with the TELEPHELY address parts.
 */
using Elojegyzes.Data;
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    // Publikus elérhetőség vezető szolgálat jogosultságnak
    public class EESZT_EUSZOLG_ENGEDELY_PUBLIKUS : IEntityTypeConfiguration<EESZT_EUSZOLG_ENGEDELY_PUBLIKUS>
    {
        [Key]
        public decimal ID_EESZT_EUSZOLG_ENGEDELY_PUBLIKUS { get; set; }

        public string? MUVELETIKOD { get; set; }

        /// <summary>
        /// MEGISMERHETOSEG, BEJEGYZES and TORLES are nullable DateTime values, so a missing date
        /// stays null instead of becoming DateTime.MinValue.
        /// </summary>
        public DateTime? MEGISMERHETOSEG { get; set; }

        public DateTime? BEJEGYZES { get; set; }

        public DateTime? TORLES { get; set; }

        /// <summary>
        /// Each code column has a matching _NEV column, and the two are stored independently, so
        /// updating one does not change the other.
        /// </summary>
        public string? ELLATASI_FORMA { get; set; }

        public string? ELLATASI_FORMA_NEV { get; set; }

        public string? ENGEDELY_AZONOSITO { get; set; }

        public string? EUSZOLG_AZONOSITO { get; set; }

        public string? SZERVEZETI_EGYSEG_KOD { get; set; }

        public string? SZERVEZETI_EGYSEG_NEV { get; set; }

        public string? PSZINT { get; set; }

        public string? SZAKMA_KOD { get; set; }

        public string? SZAKMA_NEV { get; set; }

        /// <summary>
        /// The TELEPHELY address is split into separate columns; TELEPHELY_IRSZAM is text, so any
        /// leading zeros or non-digit characters are kept as written.
        /// </summary>
        public string? TELEPHELY_MEGYE { get; set; }

        public string? TELEPHELY_IRSZAM { get; set; }

        public string? TELEPHELY_TELEPULES { get; set; }

        public string? TELEPHELY_CIM { get; set; }
        
        public string? TELEPHELY_NEV { get; set; }

        public string? UGYELET_KESZENKET { get; set; }

        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_EUSZOLG_ENGEDELY_PUBLIKUS> builder)
        {
            // Identity column starting at 1 and adding 1 per row.
            builder.Property(t => t.ID_EESZT_EUSZOLG_ENGEDELY_PUBLIKUS).UseIdentityColumn(1, 1);
        }
    }
}
