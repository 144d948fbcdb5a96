/*
 * Maps JOGOK with the string key JOGKOD taken from [Key]. Configure adds nothing, and EF Core
 * generates no values for string keys, so each new row must set JOGKOD itself.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// JOGKOD is matched with JOGTETELEK.JOGKOD.
/// </summary>
public class JOGOK : IEntityTypeConfiguration<JOGOK>
{
    [Key]
    public string JOGKOD { get; set; }
    public string JOGNEV { get; set; }
    public void Configure(EntityTypeBuilder<JOGOK> builder)
    {
    }
}
