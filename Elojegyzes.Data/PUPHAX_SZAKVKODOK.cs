/*
 * Holds one PUPHAX_SZAKVKODOK row for EF Core as string columns keyed by ID. It carries the
 * KIHIRDETES_ID through MEGISMERHETOSEG column group used by most PUPHAX entities.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_SZAKVKODOK : IEntityTypeConfiguration<PUPHAX_SZAKVKODOK>
{
    [Key]
    public string ID { get; set; } = default!;
    public string KOD { get; set; } = default!;
    public string LEIRAS { get; set; } = default!;
    public string MEGFELEL { get; set; } = default!;
    public string KIHIRDETES_ID { get; set; } = default!;
    public string BEJEGYZES_DT { get; set; } = default!;
    public string TORLES_DT { get; set; } = default!;
    public string MUVELETI_KOD { get; set; } = default!;
    public string MEGISMERHETOSEG { get; set; } = default!;

    /// <summary>
    /// Empty, so column types and nullability follow EF Core conventions, and no index or length is
    /// set for KOD.
    /// </summary>
    public void Configure(EntityTypeBuilder<PUPHAX_SZAKVKODOK> builder)
    {
    }
}
