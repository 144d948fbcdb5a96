/*
 * Maps TEAOR with the string key KOD. No value is generated for it, so inserts must supply it.
 * ARCHIV is kept as a string.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class TEAOR : IEntityTypeConfiguration<TEAOR>
{
    [Key]
    public string KOD { get; set; }
    public string MEGNEV { get; set; }
    public string ARCHIV { get; set; }
    public void Configure(EntityTypeBuilder<TEAOR> builder)
    {
    }
}
