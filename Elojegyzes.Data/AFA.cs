using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// ID_AFA is a string key and is never generated. Set it before Add, since EF cannot track an
/// entity whose key is null.
/// </summary>
public class AFA : IEntityTypeConfiguration<AFA>
{
    /// <summary>
    /// ID_AFA
    /// </summary>
    [Key]
    public string ID_AFA { get; set; }

    /// <summary>
    /// FI_AFATIPUS
    /// </summary>
    public string FI_AFATIPUS { get; set; }

    /// <summary>
    /// SZAZALEK
    /// </summary>
    public decimal? SZAZALEK { get; set; }

    /// <summary>
    /// SZLAMOZG
    /// </summary>
    public string SZLAMOZG { get; set; }

    /// <summary>
    /// FSZLA
    /// </summary>
    public string FSZLA { get; set; }

    /// <summary>
    /// AFABEVALL
    /// </summary>
    public string AFABEVALL { get; set; }

    /// <summary>
    /// AFAOSZLOP
    /// </summary>
    public decimal? AFAOSZLOP { get; set; }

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

    /// <summary>
    /// No precision is set here, so when EF creates the columns, SZAZALEK and AFAOSZLOP default to
    /// decimal(18,2).
    /// </summary>
    public void Configure(EntityTypeBuilder<AFA> builder)
    {
        
    }
}
