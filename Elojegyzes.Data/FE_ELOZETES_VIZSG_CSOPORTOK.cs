/*
 * Maps an EF Core entity keyed by ID_ELOZETES that holds a required decimal FI_EGYEDI and a
 * nullable FI_KOD. FI_KOD is a string, unlike the decimal FI_EGYEDI.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_ELOZETES_VIZSG_CSOPORTOK : IEntityTypeConfiguration<FE_ELOZETES_VIZSG_CSOPORTOK>
    {
        [Key]
        public decimal ID_ELOZETES { get; set; }

        public decimal FI_EGYEDI { get; set; }

        public string? FI_KOD { get; set; }

        public void Configure(EntityTypeBuilder<FE_ELOZETES_VIZSG_CSOPORTOK> builder)
        {
        }
    }
}
