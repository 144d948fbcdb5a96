/*
 * Maps a row with a string primary key and four string columns. Configure adds nothing to EF
 * Core's conventions.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _FEOR : IEntityTypeConfiguration<_FEOR>
    {
        /// <summary>
        /// String keys are not generated by EF Core convention, so ID_FEOR must be supplied and
        /// unique for every new row.
        /// </summary>
        [Key]
        public string ID_FEOR { get; set; }
        public string FOGLALKOZAS { get; set; }
        public string ARCHIV { get; set; }
        public string OLD_ID { get; set; }
        public string OLD_NEV { get; set; }

        public void Configure(EntityTypeBuilder<_FEOR> builder)
        {
            
        }
    }
}
