/*
 * Maps the v_Kartonozon_Maradt_Fesz view as a keyless entity type that EF Core reads but never
 * tracks or saves. Every column is nullable, including Bejegyzesek and both dates, so each one can
 * come back as null.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Read-only view (set v_Kartonozon_Maradt_Feszs). Id is nullable: callers test Id.HasValue.
/// </summary>
public class v_Kartonozon_Maradt_Fesz : IEntityTypeConfiguration<v_Kartonozon_Maradt_Fesz>
{
    /// <summary>
    /// A plain int? with no key role. HasNoKey stops EF Core from treating this Id as the primary
    /// key by its naming convention.
    /// </summary>
    public int? Id { get; set; }
    public int? Bejegyzesek { get; set; }
    public string Vonalkod { get; set; }
    public string Batch { get; set; }
    public string Material { get; set; }
    public string Description { get; set; }
    public string LastInspLenotv { get; set; }
    public DateTime? DatumFesztartaly { get; set; }
    public DateTime? DatumKartonozo { get; set; }
    public void Configure(EntityTypeBuilder<v_Kartonozon_Maradt_Fesz> builder)
    {
        builder.HasNoKey();
        builder.ToView("v_Kartonozon_Maradt_Fesz");
    }
}
