/*
 * Maps a row keyed by the string ID_DEVIZA for Entity Framework Core, and Configure leaves the
 * whole mapping to attributes and conventions.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class DEVIZA: IEntityTypeConfiguration<DEVIZA>
{
    /// <summary>
    /// EF Core does not generate string keys, so the caller must set this before insert.
    /// </summary>
    [Key]
    public string ID_DEVIZA { get; set; }

    public string MEGNEV { get; set; }

    public string? ARCHIV { get; set; }

    public string? ALAP { get; set; }

    public void Configure(EntityTypeBuilder<DEVIZA> builder)
    {
    }
}
