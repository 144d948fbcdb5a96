/*
 * Maps _BEKULDO with ID_BEKULDO as an identity key (seed 1, step 1). BEKULDOKOD and BEKULDONEV are
 * separate strings, so nothing here ties one to the other or makes either unique.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class _BEKULDO : IEntityTypeConfiguration<_BEKULDO>
{
    [Key]
    public decimal ID_BEKULDO { get; set; }
    public string BEKULDOKOD { get; set; }
    public string BEKULDONEV { get; set; }
    public string ARCHIV { get; set; }
    public void Configure(EntityTypeBuilder<_BEKULDO> builder)
    {
        builder.Property(t => t.ID_BEKULDO).UseIdentityColumn(1, 1);
    }
}
