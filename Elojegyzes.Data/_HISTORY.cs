using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// ID_HISTORY is the HISTORY row's id (callers look it up by VIZSKER.ID_HISTORY_KERT), so it is
/// not generated here.
/// </summary>
public class _HISTORY : IEntityTypeConfiguration<_HISTORY>
{
    [Key]
    public decimal ID_HISTORY { get; set; }
    public string SZAK_KOD { get; set; }
    public string VAR_ERK { get; set; }
    public void Configure(EntityTypeBuilder<_HISTORY> builder)
    {
    }
}
