/*
 * Maps an EF Core entity keyed by the string ID_JOGSI_KATEGORIA, which uses null! only to silence
 * the compiler and must be set before saving. The other three columns accept NULL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_JOGSI_KATEGORIA : IEntityTypeConfiguration<FE_JOGSI_KATEGORIA>
    {
        [Key]
        public string ID_JOGSI_KATEGORIA { get; set; } = null!;

        public string? MEGNEV { get; set; }

        public string? ARCHIV { get; set; }

        public string? TIPUS { get; set; }

        public void Configure(EntityTypeBuilder<FE_JOGSI_KATEGORIA> builder)
        {
        }
    }
}
