/*
 * Maps one profile row with a decimal identity key, two required decimal references FI_BETEG and
 * FI_KEZELO, numeric version columns, and nullable text and date columns. Configure makes the key
 * database-generated, and no relationships are declared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_EPROFIL: IEntityTypeConfiguration<EESZT_EPROFIL>
    {
        [Key]
        public decimal ID_EESZT_EPROFIL { get; set; }
        /// <summary>
        /// FI_BETEG and FI_KEZELO are non-nullable, so both are required columns and an unset value
        /// is saved as 0.
        /// </summary>
        public decimal FI_BETEG { get; set; }
        public decimal FI_KEZELO { get; set; }
        public string? EESZT_ID { get; set; }
        /// <summary>
        /// VERSION and EHRVERSION are nullable decimals, unlike the required VERSION in
        /// EESZT_EPROFIL_ADATSZERKEZET.
        /// </summary>
        public decimal? VERSION { get; set; }
        public string? BETEGID { get; set; }
        public string? BETEGIDTIPUS { get; set; }
        public DateTime? LETREHOZAS { get; set; }
        public string? HITELESITO { get; set; }
        public string? MEGFIGYELO { get; set; }
        public string? INTEZMENYID { get; set; }
        public string? EHRID { get; set; }
        public decimal? EHRVERSION { get; set; }
        public string? LEIRAS { get; set; }
        public string? BIZONYOSSAG { get; set; }
        public string? DORKAT { get; set; }
        /// <summary>
        /// AKTIV and MODOSITVA are plain strings, so EF does not restrict which values they hold.
        /// </summary>
        public string? AKTIV { get; set; }
        public string? MODOSITVA { get; set; }
        public DateTime? LETOLTVE { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }


        public void Configure(EntityTypeBuilder<EESZT_EPROFIL> builder)
        {
           builder.Property(t => t.ID_EESZT_EPROFIL).UseIdentityColumn();
        }
    }


}
