/*
 * Holds one PUPHAX_KIINTOR row for EF Core as flat string columns. It configures itself the same
 * way as the other PUPHAX entities. It shares KIHIRDETES_ID and PECSETKOD with PUPHAX_ORVOSOK, but
 * no navigation property links them, so the model enforces no relationship.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_KIINTOR : IEntityTypeConfiguration<PUPHAX_KIINTOR>
{
    /// <summary>
    /// EF Core generates no value for a string key by convention, so ID must be set before the
    /// entity is added.
    /// </summary>
    [Key]
    public string ID { get; set; } = default!;
    public string JAROFEKVO { get; set; } = default!;
    public string MEGYE { get; set; } = default!;
    public string INTKOD { get; set; } = default!;
    public string INTEZET { get; set; } = default!;
    public string GYFKOD { get; set; } = default!;
    public string EGYSEG { get; set; } = default!;
    public string PECSETKOD { get; set; } = default!;
    public string KIHIRDETES_ID { get; set; } = default!;
    public string BEJEGYZES_DT { get; set; } = default!;
    public string TORLES_DT { get; set; } = default!;
    public string MUVELETI_KOD { get; set; } = default!;
    public string MEGISMERHETOSEG { get; set; } = default!;

    public void Configure(EntityTypeBuilder<PUPHAX_KIINTOR> builder)
    {
    }
}
