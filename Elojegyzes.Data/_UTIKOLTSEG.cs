/*
 * Maps a row with a string primary key and four string columns. Configure is empty, so EF Core
 * conventions alone shape the mapping.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _UTIKOLTSEG : IEntityTypeConfiguration<_UTIKOLTSEG>
    {
        /// <summary>
        /// By convention this string key gets no database-generated value, so ID_UTIKOLSTEG must be
        /// set before insert.
        /// </summary>
        [Key]
        public string ID_UTIKOLSTEG { get; set; }
        public string UTIKOLSTEGNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_UTIKOLTSEG> builder)
        {
        }
    }
}
