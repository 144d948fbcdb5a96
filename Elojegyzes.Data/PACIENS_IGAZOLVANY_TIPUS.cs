/*
 * Maps a PACIENS_IGAZOLVANY_TIPUS lookup row in which every column apart from the int key is
 * optional text; Configure adds nothing.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PACIENS_IGAZOLVANY_TIPUS: IEntityTypeConfiguration<PACIENS_IGAZOLVANY_TIPUS>
{
    [Key]
    public int ID_IGAZOLVANY_TIPUS { get; set; }

    public string? MEGNEV { get; set; }

    public string? ARCHIV { get; set; }

    public string? TIPUS { get; set; }

    /// <summary>
    /// Kept as text rather than bool, so readers must compare the stored string themselves.
    /// </summary>
    public string? DEFAULT_TIPUS { get; set; }

    public void Configure(EntityTypeBuilder<PACIENS_IGAZOLVANY_TIPUS> builder)
    {
    }
}
