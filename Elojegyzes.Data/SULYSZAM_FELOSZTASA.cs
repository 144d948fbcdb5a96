using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// SZAZ is required and saves 0 when unset, while SORSZ is nullable. With no precision configured,
/// EF creates both as decimal(18,2). KEPLET is stored as plain text and is not evaluated here.
/// </summary>
public class SULYSZAM_FELOSZTASA : IEntityTypeConfiguration<SULYSZAM_FELOSZTASA>
{
    /// <summary>
    /// ID_FELOSZT
    /// </summary>
    [Key]
    public decimal ID_FELOSZT { get; set; }

    /// <summary>
    /// TETEL
    /// </summary>
    public string TETEL { get; set; }

    /// <summary>
    /// SZAZ
    /// </summary>
    public decimal SZAZ { get; set; }

    /// <summary>
    /// SORSZ
    /// </summary>
    public decimal? SORSZ { get; set; }

    /// <summary>
    /// KEPLET
    /// </summary>
    public string KEPLET { get; set; }

    /// <summary>
    /// MOD_SOR
    /// </summary>
    public string MOD_SOR { get; set; }

    /// <summary>
    /// TOLT_SOR
    /// </summary>
    public string TOLT_SOR { get; set; }

    /// <summary>
    /// TOLT_SZOV
    /// </summary>
    public string TOLT_SZOV { get; set; }


    public void Configure(EntityTypeBuilder<SULYSZAM_FELOSZTASA> builder)
    {
        builder.Property(t => t.ID_FELOSZT).UseIdentityColumn(1, 1);
    }
}
