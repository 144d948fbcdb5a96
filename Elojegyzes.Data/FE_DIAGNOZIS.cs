/*
 * Maps FE_DIAGNOZIS for EF Core. The class configures itself and makes the decimal key
 * ID_DIAGNOZIS a SQL Server identity with seed 1 and step 1, so new rows leave it at 0.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class FE_DIAGNOZIS : IEntityTypeConfiguration<FE_DIAGNOZIS>
{
    [Key]
    public decimal ID_DIAGNOZIS { get; set; }
    public string MEGNEVEZES { get; set; }
    public void Configure(EntityTypeBuilder<FE_DIAGNOZIS> builder)
    {
        builder.Property(t => t.ID_DIAGNOZIS).UseIdentityColumn(1, 1);
    }
}
