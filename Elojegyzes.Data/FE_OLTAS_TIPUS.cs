/*
 * Maps a row keyed by ID_OLTAS_TIPUS with text NEV and ERVENYES and a required decimal SZAM, which
 * is stored as 0 when unset.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_OLTAS_TIPUS : IEntityTypeConfiguration<FE_OLTAS_TIPUS>
    {
        [Key]
        public decimal ID_OLTAS_TIPUS { get; set; }
        public string NEV { get; set; }
        public decimal SZAM { get; set; }
        public string ERVENYES { get; set; }
        public void Configure(EntityTypeBuilder<FE_OLTAS_TIPUS> builder)
        {
        }
    }
}
