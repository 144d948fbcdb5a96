using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// KOD is a string key that is never generated. Set it before Add, because EF cannot track an
/// entity with a null key.
/// </summary>
public class MENUTIP : IEntityTypeConfiguration<MENUTIP>
{

    /// <summary>
    /// KOD
    /// </summary>
    [Key]
    public string KOD { get; set; }

    /// <summary>
    /// MEGNEV
    /// </summary>
    public string MEGNEV { get; set; }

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

    public void Configure(EntityTypeBuilder<MENUTIP> builder)
    {
    }
}
