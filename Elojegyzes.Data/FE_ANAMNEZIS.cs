/*
 * Maps an anamnesis entry tying a worker to an anamnesis type, with a job title and an optional
 * duration.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elojegyzes.Data.Entities
{
    public class FE_ANAMNEZIS : IEntityTypeConfiguration<FE_ANAMNEZIS>
    {
        [Key]
        public decimal ID_ANAM { get; set; }
        /// <summary>
        /// Non-nullable decimal matching FE_ANAMNEZIS_TIPUS.ID_ANAM_TIP, so each entry names a
        /// type.
        /// </summary>
        public decimal FI_ANAM_TIP { get; set; }
        public decimal FI_MUNKAVALLALO { get; set; }
        public string MUNKAKOR { get; set; }
        public decimal? IDOTARTAM { get; set; }

        public void Configure(EntityTypeBuilder<FE_ANAMNEZIS> builder)
        {
        }
    }
}
