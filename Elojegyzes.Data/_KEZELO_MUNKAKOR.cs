/*
 * Holds _KEZELO_MUNKAKOR rows keyed by the string ID_MUNKAKOR, which callers must set, with the
 * string columns MUNKAKOR and ARCHIV and an empty Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _KEZELO_MUNKAKOR : IEntityTypeConfiguration<_KEZELO_MUNKAKOR>
    {
        [Key]
        public string ID_MUNKAKOR { get; set; }
        public string MUNKAKOR { get; set; }
        public string ARCHIV { get; set; }
        public void Configure(EntityTypeBuilder<_KEZELO_MUNKAKOR> builder)
        {
        }
    }
}
