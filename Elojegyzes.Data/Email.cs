/*
 * Maps one e-mail message row with company, sender, subject, body, base and develop address and
 * name pairs, creation and send timestamps, a send flag, a target address and error text.
 * EmailAttach and EmailCc rows refer to its Id through their FI_email value.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public  class Email : IEntityTypeConfiguration<Email>
    {
        [Key]
        public int Id { get; set; }

        public string? Ceg { get; set; }

        public string? FromEmail { get; set; }

        public string? Subject { get; set; }

        public string? Body { get; set; }

        public string? AlapEmail { get; set; }

        public string? DevelopEmail { get; set; }

        public string? FromName { get; set; }

        public string? AlapName { get; set; }

        public string? DevelopName { get; set; }

        public DateTime? Datum { get; set; }

        public DateTime? SendDatum { get; set; }

        public string? Kuldes { get; set; }

        public string? EmailCim { get; set; }

        public string? Hiba { get; set; }

        public void Configure(EntityTypeBuilder<Email> builder)
        {
            // SQL Server generates Id, so an Email must be saved before child rows can store its
            // Id in FI_email.
            builder.Property(t => t.Id).UseIdentityColumn();
        }
    }
}
