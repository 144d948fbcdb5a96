/*
 * Entity for _PAVILON rows: a decimal key generated by a SQL Server identity and a long run of
 * string columns, among them SMTP_SERVER, PORT, AUTH and ENCRYPT. Configure only sets the identity
 * on ID_PAVILON.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _PAVILON : IEntityTypeConfiguration<_PAVILON>
    {
        [Key]
        public decimal ID_PAVILON { get; set; }
        public string PAVILONNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public string PAVILONNEV_DE { get; set; }
        public string PAVILONNEV_EN { get; set; }
        public string NET { get; set; }
        public string email { get; set; }
        public string SMTP_SERVER { get; set; }
        public string FELHASZNALO { get; set; }
        public string PASSW { get; set; }
        /// <summary>
        /// PORT is a string column, so a reader must parse it before using it as a number.
        /// </summary>
        public string PORT { get; set; }
        public string AUTH { get; set; }
        public string ENCRYPT { get; set; }
        public string KULDO_NEV { get; set; }
        public string NET_KOD { get; set; }
        public string UNIO { get; set; }
        public string PCALLERID { get; set; }
        public string UNIO_AZON { get; set; }
        public void Configure(EntityTypeBuilder<_PAVILON> builder)
        {
            // Leave ID_PAVILON at 0 when adding; the database numbers rows from 1.
            builder.Property(t => t.ID_PAVILON).UseIdentityColumn(1, 1);
        }
    }
}
