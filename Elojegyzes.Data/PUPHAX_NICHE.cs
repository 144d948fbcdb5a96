/*
 * Holds one PUPHAX_NICHE row for EF Core as string columns keyed by ID, with an empty Configure
 * that leaves the mapping to conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_NICHE : IEntityTypeConfiguration<PUPHAX_NICHE>
{
    [Key]
    public string ID { get; set; } = default!;
    /// <summary>
    /// EGYEN_ID also exists on PUPHAX_TERMEK; with no navigation properties declared, any join
    /// between them must be written in the query.
    /// </summary>
    public string EGYEN_ID { get; set; } = default!;
    public string LEIRAS { get; set; } = default!;
    public string KIHIRDETES_ID { get; set; } = default!;
    public string BEJEGYZES_DT { get; set; } = default!;
    public string TORLES_DT { get; set; } = default!;
    public string MUVELETI_KOD { get; set; } = default!;
    public string MEGISMERHETOSEG { get; set; } = default!;

    public void Configure(EntityTypeBuilder<PUPHAX_NICHE> builder)
    {
    }
}
