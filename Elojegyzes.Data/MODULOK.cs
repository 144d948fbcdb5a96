using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// (EGYSEGID, MODULNEV) is matched with JOGTETELEK (EGYSEGMODUL, MODULNEV) in an anonymous join
/// key, so the types must stay identical to those two.
/// </summary>
public class MODULOK : IEntityTypeConfiguration<MODULOK>
{
    [Key]
    public string MODULKOD { get; set; }
    public decimal? EGYSEGID { get; set; }
    public string MODULNEV { get; set; }
    public string MODULNEVMEG { get; set; }
    public void Configure(EntityTypeBuilder<MODULOK> builder)
    {
    }
}
