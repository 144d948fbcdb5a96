/*
 * Maps a row of strings and two decimal references to an EF Core entity with a database-generated
 * decimal key; DATUM is kept as a string, so no date conversion happens on read or write.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_RECEPT : IEntityTypeConfiguration<EESZT_RECEPT>
    {
        [Key]
        public decimal ID_EESZT_RECEPT { get; set; }
        /// <summary>
        /// Non-nullable decimal, so a row left unset stores zero here rather than null.
        /// </summary>
        public decimal FI_HISTORY { get; set; }
        public decimal FI_GYFEL_OEP { get; set; }
        public string DATUM { get; set; }
        public string STATUS { get; set; }
        public string RECEPTID { get; set; }
        public string RECEPTVERSION { get; set; }
        public string CSOPORTID { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public string VONALKOD { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_RECEPT> builder)
        {
            builder.Property(t => t.ID_EESZT_RECEPT).UseIdentityColumn();
        }
    }
}
