/*
 * Maps a row with a string primary key and four string columns. Configure adds nothing, so EF Core
 * conventions apply.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _SZAKVIZSGA : IEntityTypeConfiguration<_SZAKVIZSGA>
    {
        /// <summary>
        /// EF Core does not generate string keys by convention, so a unique ID_SZAKVIZSGA must be
        /// set on each new row.
        /// </summary>
        [Key]
        public string ID_SZAKVIZSGA { get; set; }
        public string SZAKVIZSGA { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_SZAKVIZSGA> builder)
        {
        }
    }
}
