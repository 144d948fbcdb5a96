/*
 * Maps HISTVIZSGALAT with decimal key ID_VIZSGALAT taken from [Key]. Configure is empty, so,
 * unlike the tables that call UseIdentityColumn, nothing here declares how new keys are produced.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class HISTVIZSGALAT : IEntityTypeConfiguration<HISTVIZSGALAT>
{
    [Key]
    public decimal ID_VIZSGALAT { get; set; }
    public decimal? FI_HISTORY { get; set; }
    public decimal? FI_DIAGNOZIS { get; set; }
    public string VIZSGALAT { get; set; }
    public void Configure(EntityTypeBuilder<HISTVIZSGALAT> builder)
    {
    }
}
