/*
 * Maps a row with a string primary key and four string columns. Configure is empty, so EF Core
 * conventions alone shape the mapping.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Data.Entities
{
    public class _ELLATTIP : IEntityTypeConfiguration<_ELLATTIP>
    {
        /// <summary>
        /// By EF Core convention string keys are not generated by the database, so ID_ELATTIP must
        /// be set before insert.
        /// </summary>
        [Key]
        public string ID_ELATTIP { get; set; }
        public string ELLATTIPNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public void Configure(EntityTypeBuilder<_ELLATTIP> builder)
        {
            
        }
    }
}
