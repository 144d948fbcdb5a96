/*
 * Maps a row with a string primary key and four string columns. Configure is empty, so EF Core
 * conventions alone decide the mapping.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _LABKERES : IEntityTypeConfiguration<_LABKERES>
    {
        /// <summary>
        /// Because string keys are not database-generated by convention, ID_LABKERES must be set
        /// and unique before SaveChanges.
        /// </summary>
        [Key]
        public string ID_LABKERES { get; set; }
        public string LABKERESNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_LABKERES> builder)
        {
            
        }
    }
}
