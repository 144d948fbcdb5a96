/*
 * EF Core mapping for JOGCSOPORT: a database-generated identity key plus four string columns.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class JOGCSOPORT :IEntityTypeConfiguration<JOGCSOPORT>
{
[Key]
public decimal ID_JOGCSOPORT { get; set; }
public string MEGNEV { get; set; }
public string MOD_SOR { get; set; }
public string TOLT_SOR { get; set; }
public string TOLT_SZOV { get; set; }
public void Configure(EntityTypeBuilder<JOGCSOPORT> builder) 
{
// Seed 1 and increment 1; EF writes the generated value back to ID_JOGCSOPORT after insert.
builder.Property(t => t.ID_JOGCSOPORT).UseIdentityColumn(1 ,1);
}
}
