/*
 * Maps a row with a string primary key and four string columns. Configure is empty, so EF Core
 * conventions decide the table and column mapping.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _JARTOVSORS : IEntityTypeConfiguration<_JARTOVSORS>
    {
        /// <summary>
        /// String key, not generated by the database by convention, so each new row needs its own
        /// ID_JARTOVSORS value.
        /// </summary>
        [Key]
        public string ID_JARTOVSORS { get; set; }
        public string JARTOVSORSNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_JARTOVSORS> builder)
        {
            
        }
    }
}
