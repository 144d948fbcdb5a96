/*
 * Maps a PACIENS_IGAZOLVANY row: a required KOD of a given FI_IGAZOLVANY_TIPUS recorded by
 * FI_KEZELO, with an optional DATUM_E–DATUM_V range and optional FI_BETEG or FI_MUNKAVALLALO.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PACIENS_IGAZOLVANY: IEntityTypeConfiguration<PACIENS_IGAZOLVANY>
{
    [Key]
    public int ID_IGAZOLVANY { get; set; }

    public int FI_IGAZOLVANY_TIPUS { get; set; }

    public decimal FI_KEZELO { get; set; }

    public string KOD { get; set; }

    /// <summary>
    /// Both ends are nullable, so the range may be open on either side.
    /// </summary>
    public DateTime? DATUM_E { get; set; }

    public DateTime? DATUM_V { get; set; }

    public int? FI_BETEG { get; set; }

    public int? FI_MUNKAVALLALO { get; set; }

    public void Configure(EntityTypeBuilder<PACIENS_IGAZOLVANY> builder)
    {
    }
}
