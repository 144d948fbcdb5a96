using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// FI_ORVOS, FI_KEZELOSZOBA and FI_EGYSEG stay NULL unless set. Int and decimal columns left unset
/// are saved as 0.
/// </summary>
public class BETEG_ELOJEGYZETTEK : IEntityTypeConfiguration<BETEG_ELOJEGYZETTEK>
{
    /// <summary>
    /// ID_ELO
    /// </summary>
    [Key]
    public int ID_ELO { get; set; }

    /// <summary>
    /// ID_REND
    /// </summary>
    public int ID_REND { get; set; }

    /// <summary>
    /// KEZD
    /// </summary>
    public DateTime KEZD { get; set; }

    /// <summary>
    /// VEGE
    /// </summary>
    public DateTime VEGE { get; set; }

    /// <summary>
    /// FI_BETEG
    /// </summary>
    public decimal FI_BETEG { get; set; }

    /// <summary>
    /// FI_VIZSG
    /// </summary>
    public int FI_VIZSG { get; set; }

    /// <summary>
    /// FI_ORVOS
    /// </summary>
    public decimal? FI_ORVOS { get; set; }

    /// <summary>
    /// FI_KEZELOSZOBA
    /// </summary>
    public int? FI_KEZELOSZOBA { get; set; }

    /// <summary>
    /// TIPUS
    /// </summary>
    public string TIPUS { get; set; }

    /// <summary>
    /// PERC
    /// </summary>
    public int PERC { get; set; }

    /// <summary>
    /// ID_REND_FO
    /// </summary>
    public int ID_REND_FO { get; set; }

    /// <summary>
    /// SEGED
    /// </summary>
    public int SEGED { get; set; }

    /// <summary>
    /// FI_EGYSEG
    /// </summary>
    public decimal? FI_EGYSEG { get; set; }

    public void Configure(EntityTypeBuilder<BETEG_ELOJEGYZETTEK> builder)
    {
        // An int key is already identity by convention; this pins seed and increment at 1, so keys
        // run 1, 2, 3. Leave ID_ELO at 0 when inserting.
        builder.Property(t => t.ID_ELO).UseIdentityColumn(1, 1);
    }
}
