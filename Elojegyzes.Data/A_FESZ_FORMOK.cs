using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// ID_FORMS is the Forms.ID_FORMS of the form; ID_EGYSEG null means a form shared by all units,
/// Hataly 1 an active one.
/// </summary>
public class A_FESZ_FORMOK : IEntityTypeConfiguration<A_FESZ_FORMOK>
{
    [Key]
    public int ID { get; set; }
    public int ID_FORMS { get; set; }
    public string TECH { get; set; }
    public decimal? ID_EGYSEG { get; set; }
    public int? Hataly { get; set; }
    public void Configure(EntityTypeBuilder<A_FESZ_FORMOK> builder)
    {
    }
}
