/*
 * Maps an EF Core entity keyed by the decimal ID, with one required decimal, one non-nullable
 * string, and many nullable text and numeric columns. Configure is empty, so attributes and
 * conventions define the whole mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_FESZ : IEntityTypeConfiguration<FE_FESZ>
    {
        /// <summary>
        /// IF_MUNKAVALLALO is a non-nullable decimal, so its column is required and it holds 0 on a
        /// new instance.
        /// </summary>
        public decimal IF_MUNKAVALLALO { get; set; }
        /// <summary>
        /// HRSZ_NEM_ISMERET is declared without ? and has no initializer. Where nullable reference
        /// types are enabled, EF Core conventions treat a non-nullable string like this as
        /// required.
        /// </summary>
        public string HRSZ_NEM_ISMERET { get; set; }
        /// <summary>
        /// The key appears after two properties, but its position in the class does not change
        /// which column is the key.
        /// </summary>
        [Key]
        public decimal ID { get; set; }

        public string? NEV { get; set; }

        public string? VAROS { get; set; }

        public string? CIM1 { get; set; }

        public string? CIM2 { get; set; }

        public decimal? FOALLASU { get; set; }

        public decimal? RESZALLASU { get; set; }

        public decimal? APOLO { get; set; }

        public string? EGYEB { get; set; }

        public string? Vezeto_orvos { get; set; }

        public string? titulus { get; set; }

        public string? TEL1 { get; set; }

        public string? TEL2 { get; set; }

        public string? EMAIL { get; set; }

        public string? WEB { get; set; }

        public string? IRSZ { get; set; }

        public string? MEGYE { get; set; }

        public string? HAZSZAM { get; set; }

        public string? ADOS { get; set; }

        public string? JOGOSULT_SZEMELY { get; set; }

        public string? JOGOSULT_TEL { get; set; }

        public string? KITOLTO { get; set; }

        public string? KITOLTO_TEL { get; set; }

        public string? KITOLTO_EMAIL { get; set; }

        public decimal? ORVOS_1_3 { get; set; }

        public decimal? ORVOS_1_4 { get; set; }

        public decimal? ORVOS_1_7 { get; set; }

        public decimal? ORVOS_1_8 { get; set; }
        /// <summary>
        /// ID_FE, IF_BETEG and IF_EGYSEG are nullable decimals separate from the key ID, so a row
        /// may leave them empty.
        /// </summary>
        public decimal? ID_FE { get; set; }
        public decimal? IF_BETEG { get; set; }
        public decimal? IF_EGYSEG { get; set; }
        public decimal? MUNKAKEZ_ALKALMASSA_NYIL { get; set; }
        public decimal? MUNKAVEGZESB_SORAN { get; set; }

        public void Configure(EntityTypeBuilder<FE_FESZ> builder)
        {
        }
    }
}
