/*
 * Holds _BEAV_TELEMEDICINA rows: a decimal ID generated by a SQL Server identity, plus the string
 * columns KOD, MEGNEV and ARCHIV.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _BEAV_TELEMEDICINA : IEntityTypeConfiguration<_BEAV_TELEMEDICINA>
    {
        [Key]
        public decimal ID { get; set; }
        public string KOD { get; set; }
        public string MEGNEV { get; set; }
        public string ARCHIV { get; set; }
        public void Configure(EntityTypeBuilder<_BEAV_TELEMEDICINA> builder)
        {
            // Keep ID at 0 when adding a row; the database numbers rows from 1.
            builder.Property(t => t.ID).UseIdentityColumn(1, 1);
        }
    }
}
