/*
 * Holds _RENPAR rows keyed by the string ID_RENPAR, with RENPARNEV, RENPARERTEK and an optional
 * decimal RENNUMERIC.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _RENPAR : IEntityTypeConfiguration<_RENPAR>
    {
        [Key]
        public string ID_RENPAR { get; set; }
        public string RENPARNEV { get; set; }
        public string RENPARERTEK { get; set; }
        /// <summary>
        /// Nullable, so any row may leave RENNUMERIC empty.
        /// </summary>
        public Nullable<decimal> RENNUMERIC { get; set; }
        public void Configure(EntityTypeBuilder<_RENPAR> builder)
        {
        }
    }
}
