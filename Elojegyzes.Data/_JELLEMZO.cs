/*
 * Maps _JELLEMZO rows with the decimal key ID_JELLEMZO and a required decimal FI_JELCSOP.
 * Configure is empty, so no identity or relationship is set up here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _JELLEMZO : IEntityTypeConfiguration<_JELLEMZO>
    {
        [Key]
        public decimal ID_JELLEMZO { get; set; }
        public decimal FI_JELCSOP { get; set; }
        public string JELLEMZONEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public void Configure(EntityTypeBuilder<_JELLEMZO> builder)
        {
        }
    }
}
