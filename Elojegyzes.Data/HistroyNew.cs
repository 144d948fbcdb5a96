/*
 * An internal EF Core mapping that uses long instead of decimal for its numeric columns. None of
 * its value types is nullable, so every one is a required column, and Configure adds nothing
 * beyond [Key].
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

internal class HistroyNew :IEntityTypeConfiguration<HistroyNew>
{
[Key]
public long Id_History { get; set; }
public long Fi_Beteg { get; set; }
public long Fi_Egyseg { get; set; }
public long Fi_Kezeloorvos { get; set; }
public long Fi_Felvevo { get; set; }
public string Hist_Tipus { get; set; }
public string Hist_Lezarva { get; set; }
public long Fi_Kezelo { get; set; }
public DateTime ModDatum { get; set; }
public DateTime ErkIdo { get; set; }
public long Fi_Modosito { get; set; }
public void Configure(EntityTypeBuilder<HistroyNew> builder) 
{
}
}
