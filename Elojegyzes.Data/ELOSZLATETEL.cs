/*
 * Maps an ELOSZLATETEL row holding an amount, a validity range and optional text and numeric
 * columns. Configure is empty, so only the attributes and conventions shape the mapping.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class ELOSZLATETEL: IEntityTypeConfiguration<ELOSZLATETEL>
{
    [Key]
    public decimal ID_BSRSZ { get; set; }

    [Key]
    public decimal IF_ELOSZLA { get; set; }

    public string? FI_AFA { get; set; }

    public DateTime ERV_TOL { get; set; }

    public DateTime? ERV_IG { get; set; }

    /// <summary>
    /// Non-nullable, so the column is required and an entity whose OSSZEG was never set saves 0.
    /// </summary>
    public decimal OSSZEG { get; set; }

    public string? MEGNEV { get; set; }

    public string? FSZLA { get; set; }

    public string? KONTIR { get; set; }

    public decimal? FI_JAV_BEAVTIP { get; set; }

    public decimal? FI_BEAV { get; set; }

    public decimal? FI_TESTID { get; set; }

    public string? MEGNEV_NAV { get; set; }
    
    /// <summary>
    /// Nullable and without a key attribute, so Id maps as an optional ordinary column.
    /// </summary>
    public decimal? Id { get; set; }

    public void Configure(EntityTypeBuilder<ELOSZLATETEL> builder)
    {
    }
}
