/*
 * Maps a table keyed by the text JELLEG_KOD, with seven further text columns. EF Core does not
 * generate string keys by convention, and Configure is empty, so each row needs its own distinct
 * JELLEG_KOD before insert.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_V_JELLEG : IEntityTypeConfiguration<FE_V_JELLEG>
    {
        [Key]
        public string JELLEG_KOD { get; set; }
        public string FI_KOD { get; set; }
        public string NEV { get; set; }
        public string ERVENYES { get; set; }
        public string KOD { get; set; }
        public string IDEGEN_KOD { get; set; }
        public string SAP_KOD { get; set; }
        public string EREDMENY_KOTELEZO { get; set; }
        public void Configure(EntityTypeBuilder<FE_V_JELLEG> builder)
        {
        }
    }
}
