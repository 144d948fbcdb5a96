/*
 * Entity for _PARAMETER rows keyed by the string ID_PARAM.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _PARAMETER : IEntityTypeConfiguration<_PARAMETER>
    {
        [Key]
        public string ID_PARAM { get; set; }
        public string PARAMNEV { get; set; }
        public decimal ID { get; set; }
        public string PARAMCSOP { get; set; }
        public string PARAMSZO { get; set; }
        public void Configure(EntityTypeBuilder<_PARAMETER> builder)
        {
            // ID is not the key, yet SQL Server fills it as an identity starting at 1, while the
            // caller must still set ID_PARAM.
            builder.Property(t => t.ID).UseIdentityColumn(1, 1);
        }
    }
}
