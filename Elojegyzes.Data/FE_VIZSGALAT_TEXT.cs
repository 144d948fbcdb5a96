/*
 * Maps twelve optional text columns keyed by IF_VIZSGALAT. Because IF_VIZSGALAT alone is the
 * primary key, each value holds at most one row of texts, and Configure sets no value generation
 * for it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_VIZSGALAT_TEXT : IEntityTypeConfiguration<FE_VIZSGALAT_TEXT>
    {
        [Key]
        public decimal IF_VIZSGALAT { get; set; }
        public string PANASZ { get; set; }
        public string BOR { get; set; }
        public string MIRIGY { get; set; }
        public string CSONT { get; set; }
        public string SZAJ { get; set; }
        public string FOGAZAT { get; set; }
        public string TUDO { get; set; }
        public string SZIV { get; set; }
        public string ERRENDSZER { get; set; }
        public string HAS { get; set; }
        public string IDEG { get; set; }
        public string KIEG { get; set; }
        public void Configure(EntityTypeBuilder<FE_VIZSGALAT_TEXT> builder)
        {
        }
    }
}
