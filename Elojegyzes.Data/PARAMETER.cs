using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Callers read row 43 with Find(43), an int, so the key must be int: Find checks the CLR type
/// of the key.
/// </summary>
public class PARAMETER : IEntityTypeConfiguration<PARAMETER>
{
    [Key]
    public int ID_PARAMETER { get; set; }
    public string PARAMNEV { get; set; }
    public string PARAMERTEK { get; set; }
    public void Configure(EntityTypeBuilder<PARAMETER> builder)
    {
    }
}
