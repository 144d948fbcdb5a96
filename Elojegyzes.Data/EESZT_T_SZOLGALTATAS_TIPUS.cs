/*
 * Maps rows to an EF Core entity with a database-generated decimal key, string columns and three
 * required dates; it has the same shape as EESZT_T_DOKUMENTUM_TIPUS and configures itself the same
 * way.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_T_SZOLGALTATAS_TIPUS : IEntityTypeConfiguration<EESZT_T_SZOLGALTATAS_TIPUS>
    {
        [Key]
        public decimal ID_EESZT_T_SZOLGALTATAS_TIPUS { get; set; }
        public string KOD { get; set; }
        public string MEGNEVEZES { get; set; }
        /// <summary>
        /// Required dates; an unset value is stored as DateTime.MinValue.
        /// </summary>
        public DateTime KEZD { get; set; }
        public DateTime VEGE { get; set; }
        public DateTime MEGJELENITHETO { get; set; }
        public string AKTIV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_T_SZOLGALTATAS_TIPUS> builder)
        {
            builder.Property(t => t.ID_EESZT_T_SZOLGALTATAS_TIPUS).UseIdentityColumn();
        }
    }
}
