/*
 * Maps an EF Core entity keyed by the string KOD. Configure adds nothing, so the key is not
 * generated and callers must supply a unique KOD, because tracking two instances with one key
 * makes EF Core throw.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class GOND_KEZDOK : IEntityTypeConfiguration<GOND_KEZDOK>
{
    [Key]
    public string KOD { get; set; } = null!;
    public string MEGNEV { get; set; } = null!;
    public string ARCHIV { get; set; } = null!;
    public string MOD_SOR { get; set; } = null!;
    public string TOLT_SOR { get; set; } = null!;
    public string TOLT_SZOV { get; set; } = null!;

    public void Configure(EntityTypeBuilder<GOND_KEZDOK> builder)
    {
    }
}
