/*
 * Maps a wide row keyed by ID_VEN, which Configure turns into an IDENTITY(1,1) column. Every other
 * member is a plain column, because no navigation or relationship is configured, so the FI_ values
 * are stored as given and nothing loads or checks what they refer to.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System; // for DateTime
using System.ComponentModel.DataAnnotations; // for Key
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class VEN : IEntityTypeConfiguration<VEN>
    {

        [Key]
        public decimal ID_VEN { get; set; }
        /// <summary>
        /// FI_BETEG is a non-nullable decimal, so the column is required and an unset value is
        /// saved as 0 rather than left empty.
        /// </summary>
        public decimal FI_BETEG { get; set; }
        public decimal? FI_VEN_OKMANYTIPUS { get; set; }
        public string OKMANYSZAMA { get; set; }
        /// <summary>
        /// Three parallel name groups follow, VISELT, SZULETESI and ANYA, each with one VEZETEKNEV
        /// and two UTONEV columns; keep the three in step when adding or mapping a name part.
        /// </summary>
        public string VISELTVEZETEKNEV { get; set; }
        public string VISELTUTONEV1 { get; set; }
        public string VISELTUTONEV2 { get; set; }
        public string SZULETESIVEZETEKNEV { get; set; }
        public string SZULETESIUTONEV1 { get; set; }
        public string SZULETESIUTONEV2 { get; set; }
        public string ANYAVEZETEKNEV { get; set; }
        public string ANYAUTONEV1 { get; set; }
        public string ANYAUTONEV2 { get; set; }
        /// <summary>
        /// Unlike the decimal FI_ columns, FI_SZULHELYORSZAG, FI_LAKHELYORSZAG and
        /// FI_EUSZOLG_ORSZAG are strings, so they hold text and cannot be compared numerically.
        /// </summary>
        public string FI_SZULHELYORSZAG { get; set; }
        public string SZULHELYTELEPULES { get; set; }
        public DateTime? SZULDATUM { get; set; }
        public string FI_LAKHELYORSZAG { get; set; }
        public string IRANYITOSZAM { get; set; }
        public string TELEPULESNEVE { get; set; }
        public string CIMSOR { get; set; }
        public string CIMSOR2 { get; set; }
        public decimal? FI_VEN_ALKALMASSAGICSOPORT { get; set; }
        public decimal? FI_VEN_VIZSGALATEREDMENYE { get; set; }
        public DateTime? LEGKOZELEBBIVIZSGDAT { get; set; }
        public string KIALLITASHELYE { get; set; }
        public DateTime? KIALLITASIDEJE { get; set; }
        public decimal? FI_VEN_VIZSGALATCELJA { get; set; }
        public decimal? FI_VEN_VIZSGALATTIPUS { get; set; }
        public string EUSZOLG_NEVE { get; set; }
        public string FI_EUSZOLG_ORSZAG { get; set; }
        public string EUSZOLG_IRSZ { get; set; }
        public string EUSZOLG_TELEPULES { get; set; }
        public string EUSZOLG_CIMSOR { get; set; }
        public string EUSZOLG_CIMSOR2 { get; set; }
        public string EUSZOLG_AZONOSITO { get; set; }
        public string ORVOS_NEVE { get; set; }
        public string ORVOS_PECSETSZAM { get; set; }
        public string ORVOSIIGAZOLASSZAMA { get; set; }
        public string IGAZOLASSTATUSZ { get; set; }
        public string ERKEZTETESAZONOSITO { get; set; }
        public string VEZETOIENGEDELYSZAMA { get; set; }
        public string KULDHETO { get; set; }
        /// <summary>
        /// AKTIV is a non-nullable char here, a single required character, whereas TEST0 and
        /// VEN_KORLKOD declare their AKTIV as a string.
        /// </summary>
        public char AKTIV { get; set; }
        public string EESZT_ID { get; set; }
        public string STATUSZ { get; set; }
        public string STATUSZNEV { get; set; }
        /// <summary>
        /// PDF here is text, not bytes, whereas TAROLT_NYOMT stores its PDF as byte[], so content
        /// moved between the two must be converted.
        /// </summary>
        public string PDF { get; set; }

        public void Configure(EntityTypeBuilder<VEN> builder)
        {
            builder.Property(t => t.ID_VEN).UseIdentityColumn(1, 1);
        }
    }
}
