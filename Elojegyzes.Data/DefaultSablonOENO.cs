/*
 * Entity Framework Core entity holding only the int key IdBeav; its Configure makes that key a SQL
 * Server identity column, so inserts get 1, 2, 3 in turn.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class DefaultSablonOENO : IEntityTypeConfiguration<DefaultSablonOENO>
{
    /// <summary>
    /// ID_SABLON_OENO
    /// </summary>
    [Key]
    public int IdBeav { get; set; }

    public void Configure(EntityTypeBuilder<DefaultSablonOENO> builder)
    {
        builder.Property(t => t.IdBeav).UseIdentityColumn(1, 1);
    }
}
