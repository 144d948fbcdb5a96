/*
 * Maps _ALLERGIA with ID_ALLERGIA as a SQL Server identity key (seed 1, step 1) and ALLERGNEV as
 * its only other column.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class _ALLERGIA : IEntityTypeConfiguration<_ALLERGIA>
{
    [Key]
    public decimal ID_ALLERGIA { get; set; }
    public string ALLERGNEV { get; set; }
    public void Configure(EntityTypeBuilder<_ALLERGIA> builder)
    {
        builder.Property(t => t.ID_ALLERGIA).UseIdentityColumn(1, 1);
    }
}
