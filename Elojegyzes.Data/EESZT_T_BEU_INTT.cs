/*
 * Maps rows to an EF Core entity keyed by a database-generated decimal, with only string columns
 * besides the key; the class configures that key itself.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_T_BEU_INTT : IEntityTypeConfiguration<EESZT_T_BEU_INTT>
    {
        [Key]
        public decimal ID_EESZT_T_BEU_INTT { get; set; }
        /// <summary>
        /// A separate string column; the primary key is the decimal property above, not this one.
        /// </summary>
        public string ID { get; set; }
        public string KOD { get; set; }
        public string MUVKOD { get; set; }
        public string MEGNEVEZES { get; set; }
        public string LEIRAS { get; set; }
        public string AKTIV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_T_BEU_INTT> builder)
        {
            builder.Property(t => t.ID_EESZT_T_BEU_INTT).UseIdentityColumn();

        }
    }
}
