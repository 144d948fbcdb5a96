/*
 * Maps the FE_MUNKAVALLALO_MUNKAKOR database view as a keyless entity type through HasNoKey and
 * ToView. EF Core never tracks keyless entities and cannot insert, update or delete them, so the
 * set serves only queries. Date and time of MUNKAKEZDO come from two separate nullable columns,
 * and VALIDTOL and VALIDIG are nullable dates.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Read-only view of employees with their roles; none of the fields callers use is a key.
/// </summary>
public class FE_MUNKAVALLALO_MUNKAKOR : IEntityTypeConfiguration<FE_MUNKAVALLALO_MUNKAKOR>
{
    public decimal ID_MUNKAVALLALO { get; set; }
    public decimal? FI_MUNKAVALLALO { get; set; }
    public string MUNKAVALLALO_NEV { get; set; }
    public string POZICIO { get; set; }
    public string ENG_TIPUS { get; set; }
    public decimal? FI_EGYSEG { get; set; }
    public decimal? FOLYOSSZAM { get; set; }
    public DateTime? MUNKAKEZDO { get; set; }
    public TimeSpan? MUNKAKEZDO_IDO { get; set; }
    public DateTime? VALIDTOL { get; set; }
    public DateTime? VALIDIG { get; set; }
    public void Configure(EntityTypeBuilder<FE_MUNKAVALLALO_MUNKAKOR> builder)
    {
        builder.HasNoKey();
        builder.ToView("FE_MUNKAVALLALO_MUNKAKOR");
    }
}
