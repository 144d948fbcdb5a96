using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// IF_BETEG is the only key, so there is one row per IF_BETEG value. A second note for the same
/// value must update the existing row, not be added.
/// </summary>
public class BETEG_MEGJEGYZES : IEntityTypeConfiguration<BETEG_MEGJEGYZES>
{

    /// <summary>
    /// FI_BETEG
    /// </summary>
    [Key]
    public decimal IF_BETEG { get; set; }

    /// <summary>
    /// MEGJEGYZ
    /// </summary>
    public string MEGJEGYZ { get; set; }

    /// <summary>
    /// MOD_SOR
    /// </summary>
    public string MOD_SOR { get; set; }

    /// <summary>
    /// TOLT_SOR
    /// </summary>
    public string TOLT_SOR { get; set; }

    /// <summary>
    /// HMEGJ
    /// </summary>
    public string HMEGJ { get; set; }

    /// <summary>
    /// TITKOS
    /// </summary>
    public string TITKOS { get; set; }

    public void Configure(EntityTypeBuilder<BETEG_MEGJEGYZES> builder)
    {
        
    }
}
