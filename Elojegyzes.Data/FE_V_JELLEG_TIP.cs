/*
 * Maps a table keyed by the text KOD, with text columns and an optional decimal NAP. With a string
 * key and an empty Configure, no key value is generated, so each row must carry a distinct KOD.
 * The names tipus and seged stay lower-case as column names.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_V_JELLEG_TIP : IEntityTypeConfiguration<FE_V_JELLEG_TIP>
    {
        [Key]
        public string KOD { get; set; }
        public string NEV { get; set; }
        public string ERVENYES { get; set; }
        public string tipus { get; set; }
        public decimal? NAP { get; set; }
        public string IDEGEN_KOD { get; set; }
        public string seged { get; set; }
        public void Configure(EntityTypeBuilder<FE_V_JELLEG_TIP> builder)
        {
        }
    }
}
