/*
 * Maps optional INFO, IMG_URL and DETAIL_URL strings, one row per IF_KEZELO key, with Configure
 * adding nothing to the annotations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class KEZELO_WEBEXT : IEntityTypeConfiguration<KEZELO_WEBEXT>
    {
        [Key]
        public decimal IF_KEZELO { get; set; }
        public string? INFO { get; set; }
        public string? IMG_URL { get; set; }
        public string? DETAIL_URL { get; set; }

        public void Configure(EntityTypeBuilder<KEZELO_WEBEXT> builder)
        {
            
        }
    }
}
