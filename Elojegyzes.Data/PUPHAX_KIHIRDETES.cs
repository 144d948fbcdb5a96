/*
 * Holds one PUPHAX_KIHIRDETES row for EF Core, and the class doubles as its own type
 * configuration; every column is a string, and ID is the key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_KIHIRDETES : IEntityTypeConfiguration<PUPHAX_KIHIRDETES>
{
    [Key]
    public string ID { get; set; } = default!;
    public string ERV_DATUM { get; set; } = default!;
    public string KESZ_DATUM { get; set; } = default!;
    public string MUNKAVER { get; set; } = default!;
    public string STATUS { get; set; } = default!;
    public string KIHIRDETES_ID { get; set; } = default!;
    public string BEJEGYZES_DT { get; set; } = default!;
    public string TORLES_DT { get; set; } = default!;
    public string MUVELETI_KOD { get; set; } = default!;
    public string MEGISMERHETOSEG { get; set; } = default!;

    /// <summary>
    /// Adds no settings, so once this configuration is applied the mapping comes only from the
    /// [Key] attribute and EF Core conventions.
    /// </summary>
    public void Configure(EntityTypeBuilder<PUPHAX_KIHIRDETES> builder)
    {
    }
}
