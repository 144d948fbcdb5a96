/*
 * Entity for _FOGTERKAT rows keyed by the string KOD; Configure is empty.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _FOGTERKAT : IEntityTypeConfiguration<_FOGTERKAT>
    {
        [Key]
        public string KOD { get; set; }
        public string NEV { get; set; }
        /// <summary>
        /// LEIRAS is a nullable byte, so it holds a value from 0 to 255 or null, not text.
        /// </summary>
        public Nullable<byte> LEIRAS { get; set; }
        public string ARCHIV { get; set; }
        public void Configure(EntityTypeBuilder<_FOGTERKAT> builder)
        {
        }
    }
}
