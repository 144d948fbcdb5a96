using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Referrer read by the laboratory and radiology request sheets through VIZSKER.ID_BEKULDO;
/// separate from _BEKULDO.
/// </summary>
public class BEKULDO : IEntityTypeConfiguration<BEKULDO>
{
    [Key]
    public decimal ID_BEKULDO { get; set; }
    public string NEV { get; set; }
    public string OSZTALY { get; set; }
    public void Configure(EntityTypeBuilder<BEKULDO> builder)
    {
        builder.Property(t => t.ID_BEKULDO).UseIdentityColumn(1, 1);
    }
}
