/*
 * Maps EESZT_AGY_JELENTES_LOG rows to an int identity key, a required DATUM, a run of string
 * columns and an optional FI_HISTORY reference. Configure only turns the key into a SQL Server
 * identity column that starts at 1.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_AGY_JELENTES_LOG : IEntityTypeConfiguration<EESZT_AGY_JELENTES_LOG>
    {
        [Key]
        public int ID_EESZT_AGY_JELENTES_LOG { get; set; }
        public DateTime DATUM { get; set; }
        public string INTEZMENYAZON { get; set; }
        public string INTEZMENYNEV { get; set; }
        public string NNKAZON { get; set; }
        public string NEAKAZON { get; set; }
        public string SZERVEZETIEGYSEGNEV { get; set; }
        public string AGYAZON { get; set; }
        public string VONALKOD { get; set; }
        public string JELLEMZO { get; set; }
        public string NEM { get; set; }
        public string LELEGEZTETES { get; set; }
        public string STATUSZ { get; set; }
        /// <summary>
        /// Nullable, so a row may be saved without FI_HISTORY.
        /// </summary>
        public Nullable<int> FI_HISTORY { get; set; }
        public string JELENTESID { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_AGY_JELENTES_LOG> builder)
        {
            // Leave the key at 0 when adding; SQL Server assigns it.
            builder.Property(t => t.ID_EESZT_AGY_JELENTES_LOG).UseIdentityColumn(1, 1);
        }
    }
}
