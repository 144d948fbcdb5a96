/*
 * Maps an examination-type lookup row with a name, an archive flag, blocked days, an optional
 * duration and unit, and comment and link text in three language variants. The class also serves
 * as its own EF Core configuration and sets only the key's identity generation.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class ELVEGEZHETO_VIZSGALAT_TIPUSOK : IEntityTypeConfiguration<ELVEGEZHETO_VIZSGALAT_TIPUSOK>
    {
        [Key]
        public decimal ID_V_TIPUS { get; set; }

        public string MEGNEV { get; set; }

        public string ARCHIV { get; set; }

        /// <summary>
        /// Unlike PERC and FI_EGYSEG this is non-nullable, so a new row stores 0 unless a value is
        /// set.
        /// </summary>
        public decimal TILTOTT_NAPOK { get; set; }

        public string MEGNEV_DE { get; set; }

        public string MEGNEV_EN { get; set; }

        public string MEGBIZOTT_FOGLALHAT { get; set; }

        public decimal? PERC { get; set; }

        public decimal? FI_EGYSEG { get; set; }

        public string COMMENT { get; set; }

        public string COMMENT_DE { get; set; }

        public string COMMENT_EN { get; set; }

        public string LINK { get; set; }

        public string LINK_DE { get; set; }

        public string LINK_EN { get; set; }

        public void Configure(EntityTypeBuilder<ELVEGEZHETO_VIZSGALAT_TIPUSOK> builder)
        {
            // The decimal key is a SQL Server identity column, so the database assigns it on
            // insert.
            builder.Property(t => t.ID_V_TIPUS).UseIdentityColumn();
        }
    }
}
