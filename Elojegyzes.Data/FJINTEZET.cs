/*
 * Maps FJINTEZET with ID_FJINTEZET as a SQL Server identity key (seed 1, step 1) and MEGNEVEZES as
 * its only other column.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class FJINTEZET : IEntityTypeConfiguration<FJINTEZET>
{
    [Key]
    public decimal ID_FJINTEZET { get; set; }
    public string MEGNEVEZES { get; set; }
    public void Configure(EntityTypeBuilder<FJINTEZET> builder)
    {
        builder.Property(t => t.ID_FJINTEZET).UseIdentityColumn(1, 1);
    }
}
