/*
 * Maps an OLTAS_HATOANYAG lookup row with a required MEGNEV and an optional ARCHIV marker, keyed
 * by a database-generated ID_HATOANYAG.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class OLTAS_HATOANYAG : IEntityTypeConfiguration<OLTAS_HATOANYAG>
{
    [Key]
    public decimal ID_HATOANYAG { get; set; }

    public string MEGNEV { get; set; }

    public string? ARCHIV { get; set; }

    public void Configure(EntityTypeBuilder<OLTAS_HATOANYAG> builder)
    {
        // The first inserted row gets 1 and each later one the next integer; leave the key at 0
        // when adding.
        builder.Property(t => t.ID_HATOANYAG)
                .UseIdentityColumn(1, 1);
    }
}
