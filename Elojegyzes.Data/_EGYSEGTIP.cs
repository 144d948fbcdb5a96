/*
 * Entity for _EGYSEGTIP rows with a string key, ID_EGYSEGTIP, that each insert must set, plus four
 * string columns. Configure is empty, so only the attributes and conventions shape the mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _EGYSEGTIP : IEntityTypeConfiguration<_EGYSEGTIP>
    {
        [Key]
        public string ID_EGYSEGTIP { get; set; }
        public string EGYSEGTIPNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public void Configure(EntityTypeBuilder<_EGYSEGTIP> builder)
        {
        }
    }
}
