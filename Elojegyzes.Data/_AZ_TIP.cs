/*
 * Maps _AZ_TIP with the string key AZ_KOD, which callers must supply because string keys get no
 * generated value. ARCHIV is kept as a string flag column.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class _AZ_TIP : IEntityTypeConfiguration<_AZ_TIP>
{
    [Key]
    public string AZ_KOD { get; set; }
    public string MEGNEVEZES { get; set; }
    public string EESZT_NEV { get; set; }
    public string ARCHIV { get; set; }
    public void Configure(EntityTypeBuilder<_AZ_TIP> builder)
    {
    }
}
