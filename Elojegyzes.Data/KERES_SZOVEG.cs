/*
 * Maps KERES_SZOVEG rows keyed by IF_VIZSKER, with no generated value declared for the key. SZOVEG
 * and SZOVEG_NEW are nullable byte arrays mapped as binary columns, and they are loaded in full
 * whenever the entity is.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KERES_SZOVEG :IEntityTypeConfiguration<KERES_SZOVEG>
{
    [Key]
public decimal IF_VIZSKER { get; set; }
public byte[]? SZOVEG { get; set; }
public string MOD_SOR { get; set; }
public string TOLT_SOR { get; set; }
public string TOLT_SZOV { get; set; }
public string JEL { get; set; }
public string LEIRAS_TEXT { get; set; }
    public byte[]? SZOVEG_NEW { get; set; }
public string TIPUS { get; set; }
public string CRYPT { get; set; }
public void Configure(EntityTypeBuilder<KERES_SZOVEG> builder)
    {
    }
}
