using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// One default form per unit and tech; Id_formssablon is the A_FESZ_FORMOK.ID it points to.
/// </summary>
public class A_FESZ_FORMOK_DEFAULT : IEntityTypeConfiguration<A_FESZ_FORMOK_DEFAULT>
{
    public decimal Id_Egyseg { get; set; }
    public string Tech { get; set; }
    public int Id_formssablon { get; set; }
    public void Configure(EntityTypeBuilder<A_FESZ_FORMOK_DEFAULT> builder)
    {
        builder.HasKey(t => new { t.Id_Egyseg, t.Tech });
    }
}
