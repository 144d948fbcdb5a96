/*
 * Maps KORABBIVIZSGT with decimal key ID_VIZSG taken from [Key] and four string columns. Configure
 * is empty, so no identity is declared for the key.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KORABBIVIZSGT : IEntityTypeConfiguration<KORABBIVIZSGT>
{
    [Key]
    public decimal ID_VIZSG { get; set; }
    public string TECH { get; set; }
    public string PLANT { get; set; }
    public string Postponated { get; set; }
    public string Open { get; set; }
    public void Configure(EntityTypeBuilder<KORABBIVIZSGT> builder)
    {
    }
}
