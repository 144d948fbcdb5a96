/*
 * Entity keyed by the NEV string itself, with an ARCHIV text column; Configure adds nothing, so
 * each NEV must be set by the caller and be unique.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KOZTEREK_JELLEGE : IEntityTypeConfiguration<KOZTEREK_JELLEGE>
{
    /// <summary>
    /// ID_KOZTERULET_JELLEGE
    /// </summary>
    [Key]
    public string NEV { get; set; }

    /// <summary>
    /// ARCHIV
    /// </summary>
    public string ARCHIV { get; set; }

    public void Configure(EntityTypeBuilder<KOZTEREK_JELLEGE> builder)
    {
        
    }
}
