/*
 * Maps rows to an EF Core entity with a database-generated decimal key, three nullable dates,
 * string columns and a nullable decimal, all by convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_T_MEGYE_IRANYITOSZAM : IEntityTypeConfiguration<EESZT_T_MEGYE_IRANYITOSZAM>
    {
        [Key]
        public decimal ID_EESZT_T_MEGYE_IRANYITOSZAM { get; set; }
        public DateTime? MEGISMERHETOSEG { get; set; }
        public DateTime? BEJEGYZES { get; set; }
        public DateTime? TORLES { get; set; }
        public string KOD { get; set; }
        /// <summary>
        /// Numeric and nullable, unlike KOD and IRANYITOSZAM, which are strings, so any leading
        /// zeros in those survive a round trip.
        /// </summary>
        public decimal? MEGYE_KOD { get; set; }
        public string IRANYITOSZAM { get; set; }
        public string VAROS { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_T_MEGYE_IRANYITOSZAM> builder)
        {
            builder.Property(t => t.ID_EESZT_T_MEGYE_IRANYITOSZAM).UseIdentityColumn();
        }
    }
}
