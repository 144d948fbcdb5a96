/*
 * Maps SZEMELY_ADAT with ID_SZEMELY_ADAT as an identity key (seed 1, step 1). A row holds CTIPUS
 * with either a numeric value in CERTEK_NUM or a code in CERTEK_KOD, and both of those may be
 * null.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class SZEMELY_ADAT : IEntityTypeConfiguration<SZEMELY_ADAT>
{
    [Key]
    public decimal ID_SZEMELY_ADAT { get; set; }
    public string CTIPUS { get; set; }
    public decimal? CERTEK_NUM { get; set; }
    public string CERTEK_KOD { get; set; }
    public void Configure(EntityTypeBuilder<SZEMELY_ADAT> builder)
    {
        builder.Property(t => t.ID_SZEMELY_ADAT).UseIdentityColumn(1, 1);
    }
}
