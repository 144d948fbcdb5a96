/*
 * Maps _ORSZAG rows keyed by the string ID_ORSZAG, with ORSZAGNEV, RKOD, archiv and ORSZAGNEV_EN
 * as string columns. Configure is empty, so callers supply the key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _ORSZAG : IEntityTypeConfiguration<_ORSZAG>
    {
        [Key]
        public string ID_ORSZAG { get; set; }
        public string ORSZAGNEV { get; set; }
        public string RKOD { get; set; }
        public string archiv { get; set; }
        public string ORSZAGNEV_EN { get; set; }
        public void Configure(EntityTypeBuilder<_ORSZAG> builder)
        {
        }
    }
}
