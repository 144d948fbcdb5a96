/*
 * Maps _DIAGTIP rows, keyed by the string ID_DIAGTIP, which the caller must supply because no
 * value generation is configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _DIAGTIP : IEntityTypeConfiguration<_DIAGTIP>
    {
        [Key]
        public string ID_DIAGTIP { get; set; }
        public string DIAGTIPNEV { get; set; }
        public string FELVETEL { get; set; }
        public string TOBB { get; set; }
        /// <summary>
        /// SORREND is nullable, so code that sorts on it must handle null.
        /// </summary>
        public Nullable<decimal> SORREND { get; set; }
        public string ARCHIV { get; set; }
        public string SPECI { get; set; }
        public void Configure(EntityTypeBuilder<_DIAGTIP> builder)
        {
        }
    }
}
