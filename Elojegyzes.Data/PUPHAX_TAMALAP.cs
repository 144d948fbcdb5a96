/*
 * Holds one PUPHAX_TAMALAP row for EF Core as flat string columns keyed by ID. TERMEK_ID and
 * NICHE_ID are strings, the same type as the keys of PUPHAX_TERMEK and PUPHAX_NICHE. No navigation
 * property or foreign key is configured, though, so queries must join on them explicitly. The
 * model does not check that the referenced rows exist.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_TAMALAP : IEntityTypeConfiguration<PUPHAX_TAMALAP>
{
    [Key]
    public string ID { get; set; } = default!;
    public string TERMEK_ID { get; set; } = default!;
    public string ERV_KEZD { get; set; } = default!;
    public string ERV_VEGE { get; set; } = default!;
    /// <summary>
    /// TERMAR through EGYSEGAR are typed string, so arithmetic needs explicit parsing and ordering
    /// compares text rather than numbers.
    /// </summary>
    public string TERMAR { get; set; } = default!;
    public string NKAR { get; set; } = default!;
    public string FAN { get; set; } = default!;
    public string FAB { get; set; } = default!;
    public string MAXFAB { get; set; } = default!;
    public string AFA { get; set; } = default!;
    public string NTK { get; set; } = default!;
    public string EGYSEGAR { get; set; } = default!;
    public string BESOROLAS { get; set; } = default!;
    public string PRAS_TERMEK { get; set; } = default!;
    public string NICHE_ID { get; set; } = default!;
    public string KEST_TERM { get; set; } = default!;
    public string KGYKERET { get; set; } = default!;
    public string KULONL100 { get; set; } = default!;
    public string KIHIRDETES_ID { get; set; } = default!;
    public string BEJEGYZES_DT { get; set; } = default!;
    public string TORLES_DT { get; set; } = default!;
    public string MUVELETI_KOD { get; set; } = default!;
    public string MEGISMERHETOSEG { get; set; } = default!;

    public void Configure(EntityTypeBuilder<PUPHAX_TAMALAP> builder)
    {
    }
}
