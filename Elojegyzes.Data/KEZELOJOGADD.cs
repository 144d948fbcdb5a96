/*
 * Maps KEZELOJOGADD rows with an int identity key, where most other entities here use decimal
 * keys. All of its value-type columns are required.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KEZELOJOGADD :IEntityTypeConfiguration<KEZELOJOGADD>
{
[Key]
public int ID { get; set; }
public decimal FI_KEZELO { get; set; }
public decimal FI_EGYSEG { get; set; }
public decimal FI_MODOSITO { get; set; }
public string IF_MODUL { get; set; }
public string IF_JOGPAR { get; set; }
public DateTime DATUM { get; set; }
public void Configure(EntityTypeBuilder<KEZELOJOGADD> builder) 
{
// Seed 1 and step 1; the int type limits the key to 2,147,483,647.
builder.Property(t => t.ID).UseIdentityColumn(1 ,1);
}
}
