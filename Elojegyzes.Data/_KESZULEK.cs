using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// KESZULEKID is matched with VIZSKER.FI_KESZULEK and FI_EGYEDI with _EGYEDI.EGYEDI.
/// </summary>
public class _KESZULEK : IEntityTypeConfiguration<_KESZULEK>
{
    [Key]
    public decimal KESZULEKID { get; set; }
    public string FI_EGYEDI { get; set; }
    public void Configure(EntityTypeBuilder<_KESZULEK> builder)
    {
    }
}
