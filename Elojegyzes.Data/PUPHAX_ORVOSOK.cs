/*
 * Holds one PUPHAX_ORVOSOK row for EF Core. Unlike the string-keyed PUPHAX entities, its key is a
 * decimal that the database generates.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_ORVOSOK : IEntityTypeConfiguration<PUPHAX_ORVOSOK>
{
    [Key]
    public decimal ID { get; set; }
    public string PECSETKOD { get; set; } = default!;
    public string SZAKV_ID { get; set; } = default!;
    public string KEZDET { get; set; } = default!;
    public string VEGE { get; set; } = default!;
    public string KIHIRDETES_ID { get; set; } = default!;
    public string BEJEGYZES_DT { get; set; } = default!;
    public string TORLES_DT { get; set; } = default!;
    public string MUVELETI_KOD { get; set; } = default!;
    public string MEGISMERHETOSEG { get; set; } = default!;
    public string EESZT_AZON { get; set; } = default!;

    public void Configure(EntityTypeBuilder<PUPHAX_ORVOSOK> builder)
    {
        // This is the only non-empty Configure among these entities, and it applies only when this
        // configuration is registered with the model builder.
        builder.Property(t => t.ID).UseIdentityColumn();
    }
}
