/*
 * Maps rows to an EF Core entity whose decimal key the database generates, with string columns and
 * one required decimal SORREND mapped by convention.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_T_BEU_UTKTG : IEntityTypeConfiguration<EESZT_T_BEU_UTKTG>
    {
        [Key]
        public decimal ID_EESZT_T_BEU_UTKTG { get; set; }
        public string ID { get; set; }
        public string KOD { get; set; }
        public string MUVKOD { get; set; }
        public string MEGNEVEZES { get; set; }
        public string LEIRAS { get; set; }
        /// <summary>
        /// Saved as 0 when left unset, since decimal cannot be null; the class adds no index or
        /// sort rule for it.
        /// </summary>
        public decimal SORREND { get; set; }
        public string AKTIV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_T_BEU_UTKTG> builder)
        {
            builder.Property(t => t.ID_EESZT_T_BEU_UTKTG).UseIdentityColumn();

        }
    }
}
