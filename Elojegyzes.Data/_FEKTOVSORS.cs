/*
 * Maps a row with a string primary key and six string columns, among them both TOLT_SOR and
 * TOLT_SOR_UJ. Configure is empty, so only EF Core conventions apply.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _FEKTOVSORS : IEntityTypeConfiguration<_FEKTOVSORS>
    {
        /// <summary>
        /// As a string key it gets no database-generated value by convention; each row needs a
        /// distinct ID_FEKTOVSORS set before insert.
        /// </summary>
        [Key]
        public string ID_FEKTOVSORS { get; set; }
        public string FEKTOVSORSNEV { get; set; }
        public string VEZERLO { get; set; }
        public string ARCHIV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SOR_UJ { get; set; }

        public void Configure(EntityTypeBuilder<_FEKTOVSORS> builder)
        {
            
        }
    }
}
