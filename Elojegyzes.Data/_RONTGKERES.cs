/*
 * Maps a row with a string primary key and four string columns. The empty Configure leaves the
 * mapping to EF Core conventions.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _RONTGKERES : IEntityTypeConfiguration<_RONTGKERES>
    {
        /// <summary>
        /// String key, not generated by convention, so each row's ID_RONTGKERES has to be assigned
        /// before insert.
        /// </summary>
        [Key]
        public string ID_RONTGKERES { get; set; }
        public string RONTGKERESNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_RONTGKERES> builder)
        {
        }
    }
}
