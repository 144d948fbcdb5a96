/*
 * Maps a row with a decimal key, two string columns and a timestamp. Configure adds nothing, so
 * the table name and value generation come from EF Core conventions alone.
 */
using System;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities.EESZT
{
    public class EESZT_EHR : IEntityTypeConfiguration<EESZT_EHR>
    {
        [Key]
        public decimal ID_EESZT_EHR { get; set; }
        public string EESZTID { get; set; }
        public string DOC { get; set; }
        /// <summary>
        /// Non-nullable, so the column is required, and an entity saved without setting it stores
        /// DateTime.MinValue.
        /// </summary>
        public DateTime Date { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_EHR> builder)
        {
        }
    }
}
