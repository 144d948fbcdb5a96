using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;
/// <summary>
/// Értesítések beteg felé
/// </summary>
public class BETEG_ERTESITES : IEntityTypeConfiguration<BETEG_ERTESITES>
{
    /// <summary>
    /// ID_BETEG_ERTESITES
    /// </summary>
    [Key]
    public decimal ID_BETEG_ERTESITES { get; set; }

    /// <summary>
    /// FI_BETEG
    /// </summary>
    public decimal FI_BETEG { get; set; }

    /// <summary>
    /// DATUM
    /// </summary>
    public DateTime DATUM { get; set; }

    /// <summary>
    /// ERTESIT
    /// </summary>
    public string ERTESIT { get; set; }

    /// <summary>
    /// FI_KEZELO
    /// </summary>
    public decimal? FI_KEZELO { get; set; }

    public void Configure(EntityTypeBuilder<BETEG_ERTESITES> builder)
    {
        // SQL Server assigns ID_BETEG_ERTESITES from 1 upward and EF reads it back after
        // SaveChanges. A nonzero value set before insert is sent as given.
        builder.Property(t => t.ID_BETEG_ERTESITES).UseIdentityColumn(1, 1);
    }
}
