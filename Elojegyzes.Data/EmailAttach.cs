/*
 * Maps an attachment row holding a file name and binary content, linked by integer value to an
 * Email row.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public class EmailAttach : IEntityTypeConfiguration<EmailAttach>
    {
        [Key]
        public int IdAttach { get; set; }
        /// <summary>
        /// MappedEmailAddress / Email-ek(tábla) "id" mezőjére mutat
        /// </summary>
        public int FI_email { get; set; }
        /// <summary>
        /// No relationship is configured here, so nothing in this mapping removes attachments when
        /// their Email row is deleted.
        /// </summary>
        public string? Attach_File { get; set; }
        /// <summary>
        /// Raw bytes of the attachment, nullable, so a row may carry a name without content.
        /// </summary>
        public byte[]? Szoveg { get; set; }

        public void Configure(EntityTypeBuilder<EmailAttach> builder)
        {
            // Identity key assigned by the database on insert.
            builder.Property(t => t.IdAttach).UseIdentityColumn();
        }
    }
}
