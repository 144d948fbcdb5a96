using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// IF_BETEG alone is the key, so EF tracks at most one instance per IF_BETEG value; attaching a
/// second instance with the same value throws.
/// </summary>
public class BETEG_ALLERGIA : IEntityTypeConfiguration<BETEG_ALLERGIA>
{
    /// <summary>
    /// FI_BETEG
    /// </summary>
    [Key]
    public decimal IF_BETEG { get; set; }

    /// <summary>
    /// Alergia id FI_ALLERGIA
    /// </summary>
    public decimal IF_ALLERGIA { get; set; }

    /// <summary>
    /// FI_KEZELO
    /// </summary>
    public decimal FI_KEZELO { get; set; }

    /// <summary>
    /// Utolso allergia modosításanak dátuma MODDATUM
    /// </summary>
    public DateTime MODDATUM { get; set; }

    /// <summary>
    /// MOD_SOR
    /// </summary>
    public string MOD_SOR { get; set; }

    /// <summary>
    /// TOLT_SOR
    /// </summary>
    public string TOLT_SOR { get; set; }

    /// <summary>
    /// Left empty, so the mapping rests only on [Key] and EF conventions.
    /// </summary>
    public void Configure(EntityTypeBuilder<BETEG_ALLERGIA> builder)
    {
        
    }
}
