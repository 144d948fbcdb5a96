/*
 * Entity for ECSALADIANAMNEZIS rows, keyed by a database-generated decimal ID_CSALADIANAMNEZIS and
 * tied to IF_BETEG. The other columns are plain strings with no length or format declared here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class ECSALADIANAMNEZIS : IEntityTypeConfiguration<ECSALADIANAMNEZIS>
    {
        [Key]
        public decimal ID_CSALADIANAMNEZIS { get; set; }
        public decimal IF_BETEG { get; set; }
        public string EESZT_SZOTAR_ROKONSAGIFOK { get; set; }
        /// <summary>
        /// ELETKOR is a string, so this class neither checks nor converts a number in it.
        /// </summary>
        public string ELETKOR { get; set; }
        public string EESZT_SZOTAR_BETEGSEG_KOD { get; set; }
        public string BNO_KOD { get; set; }
        public void Configure(EntityTypeBuilder<ECSALADIANAMNEZIS> builder)
        {
            builder.Property(t => t.ID_CSALADIANAMNEZIS).UseIdentityColumn(1, 1);
        }
    }
}
