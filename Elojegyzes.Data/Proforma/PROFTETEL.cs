/*
 * Maps a row with a short primary key and a long list of scalar columns: strings, nullable
 * decimals and nullable shorts. Configure is empty, so the table name, key value generation and
 * any relationships come only from EF Core conventions; none are declared here.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities.Proforma
{
    public class PROFTETEL : IEntityTypeConfiguration<PROFTETEL>
    {
        /// <summary>
        /// Single-column short key, so every row needs a distinct value between -32768 and 32767,
        /// which allows at most 65536 rows under this key.
        /// </summary>
        [Key]
        public short ID_BSRSZ { get; set; }
        /// <summary>
        /// Non-nullable decimal, so the column is required and holds 0 if never assigned.
        /// </summary>
        public decimal IF_PROF { get; set; }
        public string FI_AFA { get; set; }
        public short? FI_FORMATUM { get; set; }
        public string ERTEKSOR { get; set; }
        public string TETFORMTIP { get; set; }
        public string SZAMLAN { get; set; }
        public string TETELSZOVEG { get; set; }
        public decimal? MENNYISEG { get; set; }
        public string MEEGYSNEV { get; set; }
        public decimal? EGYSEGAR { get; set; }
        public decimal? TETELOSSZEG { get; set; }
        public decimal? AFAOSSZEG { get; set; }
        public string FSZLA { get; set; }
        public short? FI_SZLATIPSOR { get; set; }
        public decimal? FI_SZLASORTIP { get; set; }
        public string KONTIR { get; set; }
        public string KEZ_JAV_MOD { get; set; }
        public decimal? KEZ_JAV_ERTEK { get; set; }
        public decimal? KEZ_JAV_OSSZEG { get; set; }
        public decimal? FI_JAV_BEAVTIP { get; set; }
        public decimal? FI_SABLON { get; set; }
        public decimal? FI_ELOSZLATETEL_BSRSZ { get; set; }
        public decimal? FI_KEDVEZMENY { get; set; }
        public string KEDVEZMENY_NEV { get; set; }
        public decimal? KEDVEZMENY_SZAZALEK { get; set; }
        public string KEDVEZMENY_TETEL { get; set; }
        public decimal? FI_BETEG_KEDVEZMENY { get; set; }
        public decimal? FI_ELOSZLA_KEDVEZMENY { get; set; }
        public decimal? FI_E_B_KEDV_MOD { get; set; }
        public string MEGNEV_NAV { get; set; }
        public decimal? FI_AMBBEAV { get; set; }

        public void Configure(EntityTypeBuilder<PROFTETEL> builder)
        {
        }
    }
}
