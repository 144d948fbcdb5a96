/*
 * Maps a row keyed by a string, with four more string columns. Only EF Core conventions apply,
 * because Configure is empty.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _ELLJELLEG : IEntityTypeConfiguration<_ELLJELLEG>
    {
        /// <summary>
        /// The database does not generate this string key by convention, so the caller must assign
        /// each row a unique ID_ELLJELLEG before saving.
        /// </summary>
        [Key]
        public string ID_ELLJELLEG { get; set; }
        public string ELLJELLEGNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public void Configure(EntityTypeBuilder<_ELLJELLEG> builder)
        {
            
        }
    }
}
