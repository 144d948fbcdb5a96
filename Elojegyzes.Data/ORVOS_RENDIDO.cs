/*
 * Maps an ORVOS_RENDIDO row holding a KEZD–VEGE time span for one FI_KEZELO, plus creation and
 * modification timestamps and an ARCHIV marker.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class ORVOS_RENDIDO : IEntityTypeConfiguration<ORVOS_RENDIDO>
{
    /// <summary>
    /// A decimal key with no identity setting, so EF inserts whatever value the entity holds.
    /// </summary>
    [Key]
    public decimal ID_ORVOS_RENDIDO { get; set; }

    public decimal FI_KEZELO { get; set; }

    public DateTime KEZD { get; set; }

    public DateTime VEGE { get; set; }

    public string? ARCHIV { get; set; }

    /// <summary>
    /// Both timestamps are required and nothing here fills them; an unset entity saves
    /// DateTime.MinValue.
    /// </summary>
    public DateTime CREA_DATUM { get; set; }

    public DateTime MODDATUM { get; set; }

    public void Configure(EntityTypeBuilder<ORVOS_RENDIDO> builder)
    {
    }
}
