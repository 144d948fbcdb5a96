/*
 * Entity for _FOG_STATUSZ_KODOK rows keyed by the string KOD, with an empty Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _FOG_STATUSZ_KODOK : IEntityTypeConfiguration<_FOG_STATUSZ_KODOK>
    {
        [Key]
        public string KOD { get; set; }
        public string MEGNEV { get; set; }
        /// <summary>
        /// R, G and B are required ints stored next to the string SZIN, and this class puts no
        /// 0–255 limit on them.
        /// </summary>
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
        public string SZIN { get; set; }
        public void Configure(EntityTypeBuilder<_FOG_STATUSZ_KODOK> builder)
        {
        }
    }
}
