/*
 * Maps an EF Core entity of text columns and two nullable decimals, keyed by a decimal the
 * database generates through the class's own Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_BNO10_5KARAKTERES : IEntityTypeConfiguration<EESZT_BNO10_5KARAKTERES>
    { 
        /// <summary>
        /// The attribute names the key because the property name matches no EF Core key convention.
        /// </summary>
        [Key]
        public Decimal ID_BNO10_5KARAKTERES { get; set; }

        public String BNO10_KOD { get; set; }

        public String BNO10_NEV { get; set; }

        public String BNO10_JEL { get; set; }

        /// <summary>
        /// Nullable, so a row without a value reads as null rather than 0.
        /// </summary>
        public Decimal? BNO10_KOR_A { get; set; }

        public Decimal? BNO10_KOR_F { get; set; }

        public String BNO10_NEM { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_BNO10_5KARAKTERES> builder)
        {
            builder.Property(t => t.ID_BNO10_5KARAKTERES).UseIdentityColumn();
        }
    }
}
