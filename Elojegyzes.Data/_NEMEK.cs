using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// ID_NEM is matched with the PATIENT.NEM code.
/// </summary>
public class _NEMEK : IEntityTypeConfiguration<_NEMEK>
{
    [Key]
    public string ID_NEM { get; set; }
    public string NEV { get; set; }
    public void Configure(EntityTypeBuilder<_NEMEK> builder)
    {
    }
}
