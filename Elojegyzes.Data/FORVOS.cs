/*
 * Maps FORVOS with ID_FORVOS as an identity key (seed 1, step 1), set by the database on insert,
 * and NAPTARI_NEV as a string.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class FORVOS : IEntityTypeConfiguration<FORVOS>
{
    [Key]
    public decimal ID_FORVOS { get; set; }
    public string NAPTARI_NEV { get; set; }
    public void Configure(EntityTypeBuilder<FORVOS> builder)
    {
        builder.Property(t => t.ID_FORVOS).UseIdentityColumn(1, 1);
    }
}
