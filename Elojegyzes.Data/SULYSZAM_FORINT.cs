using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// FORINT and DATUM are non-nullable, so if unset they save 0 and DateTime.MinValue. No precision
/// is set, so EF creates FORINT as decimal(18,2).
/// </summary>
public class SULYSZAM_FORINT : IEntityTypeConfiguration<SULYSZAM_FORINT>
{
    /// <summary>
    /// ID_SULY_FORINT
    /// </summary>
    [Key]
    public decimal ID_SULY_FORINT { get; set; }

    /// <summary>
    /// FORINT
    /// </summary>
    public decimal FORINT { get; set; }

    /// <summary>
    /// DATUM
    /// </summary>
    public DateTime DATUM { get; set; }

    /// <summary>
    /// TIPUS
    /// </summary>
    public string TIPUS { get; set; }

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


    public void Configure(EntityTypeBuilder<SULYSZAM_FORINT> builder)
    {
        builder.Property(t => t.ID_SULY_FORINT).UseIdentityColumn(1, 1);
    }
}
