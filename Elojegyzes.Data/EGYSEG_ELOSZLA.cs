/*
 * Maps a row made only of the decimals IF_ELOSZLA and IF_EGYSEG for Entity Framework Core;
 * Configure adds no fluent mapping.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class EGYSEG_ELOSZLA: IEntityTypeConfiguration<EGYSEG_ELOSZLA>
{
    [Key]
    public decimal IF_ELOSZLA { get; set; }

    [Key]
    public decimal IF_EGYSEG { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_ELOSZLA> builder)
    {
    }
}
