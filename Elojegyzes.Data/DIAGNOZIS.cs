using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// DIAGKOD, FI_HISTORY and FI_KEZELO are non-nullable decimals and are saved as 0 when unset.
/// DIAGDATUM and MODDATUM, if unset, hold DateTime.MinValue. Among the value columns, only
/// fi_diagnozis_statusz can be NULL.
/// </summary>
public class DIAGNOZIS : IEntityTypeConfiguration<DIAGNOZIS>
{
    /// <summary>
    /// ID_DIAGNOZIS
    /// </summary>
    [Key]
    public decimal ID_DIAGNOZIS { get; set; }

    /// <summary>
    /// FI_HISTORY
    /// </summary>
    public decimal FI_HISTORY { get; set; }

    /// <summary>
    /// FI_DIAGTIP
    /// </summary>
    public string FI_DIAGTIP { get; set; }

    /// <summary>
    /// DIAGKOD
    /// </summary>
    public decimal DIAGKOD { get; set; }

    /// <summary>
    /// DIAGDATUM
    /// </summary>
    public DateTime DIAGDATUM { get; set; }

    /// <summary>
    /// FI_KEZELO
    /// </summary>
    public decimal FI_KEZELO { get; set; }

    /// <summary>
    /// MODDATUM
    /// </summary>
    public DateTime MODDATUM { get; set; }

    /// <summary>
    /// LATIN
    /// </summary>
    public string LATIN { get; set; }

    /// <summary>
    /// TIPUS
    /// </summary>
    public string TIPUS { get; set; }

    /// <summary>
    /// NEM_OEP
    /// </summary>
    public string NEM_OEP { get; set; }

    /// <summary>
    /// SPECI
    /// </summary>
    public string SPECI { get; set; }

    /// <summary>
    /// fi_diagnozis_statusz
    /// </summary>
    public int? fi_diagnozis_statusz { get; set; }

    /// <summary>
    /// oldalisag
    /// </summary>
    public string oldalisag { get; set; }

    /// <summary>
    /// EXTRA_KOD
    /// </summary>
    public string EXTRA_KOD { get; set; }

    /// <summary>
    /// NURSINGCYCLEDATAID
    /// </summary>
    public string NURSINGCYCLEDATAID { get; set; }

    public void Configure(EntityTypeBuilder<DIAGNOZIS> builder)
    {
        // Generated keys are whole numbers 1, 2, 3 even though ID_DIAGNOZIS is decimal. Read the
        // key only after SaveChanges.
        builder.Property(t => t.ID_DIAGNOZIS).UseIdentityColumn(1, 1);
    }
}
