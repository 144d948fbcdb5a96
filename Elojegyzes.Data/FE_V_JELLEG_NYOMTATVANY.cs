/*
 * Maps pairs of a text key IF_KOD and a required decimal IF_NY. Because IF_KOD alone is the key,
 * each IF_KOD has at most one row and so one IF_NY.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_V_JELLEG_NYOMTATVANY : IEntityTypeConfiguration<FE_V_JELLEG_NYOMTATVANY>
    {
        [Key]
        public string IF_KOD { get; set; }
        public decimal IF_NY { get; set; }
        public void Configure(EntityTypeBuilder<FE_V_JELLEG_NYOMTATVANY> builder)
        {
        }
    }
}
