/*
 * An EF Core entity keyed by a decimal ID, with a required FI_FE_SZERZODES column and optional
 * FI_FE_ALSZOLGALAT_TELEP, FI_KEZELO and MODDATUM columns. Configure is empty and no navigation is
 * declared, so the model does not tie FI_FE_SZERZODES to FE_SZERZODES rows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_SZERZODES_SZOLGALAT : IEntityTypeConfiguration<FE_SZERZODES_SZOLGALAT>
    {
        [Key]
        public decimal ID_FE_SZERZODES_SZOLGALAT { get; set; }
        public decimal FI_FE_SZERZODES { get; set; }
        public decimal? FI_FE_ALSZOLGALAT_TELEP { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public DateTime? MODDATUM { get; set; }
        public void Configure(EntityTypeBuilder<FE_SZERZODES_SZOLGALAT> builder)
        {
        }
    }
}
