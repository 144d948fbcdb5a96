/*
 * Maps one carbon-copy recipient, an address and a name, for an Email row referenced by integer
 * value.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public  class EmailCc : IEntityTypeConfiguration<EmailCc>
    {
        [Key]
        public int IdCc { get; set; }
        /// <summary>
        /// MappedEmailAddress / Email-ek(tábla) "id" mezőjére mutat
        /// </summary>
        public int FI_email { get; set; }
        /// <summary>
        /// Both address and name are nullable, so a row can hold either alone.
        /// </summary>
        public string? CcEmail { get; set; }
        public string? CcNev { get; set; }

        public void Configure(EntityTypeBuilder<EmailCc> builder)
        {
            // Identity key generated by SQL Server, so callers never set IdCc.
            builder.Property(t => t.IdCc).UseIdentityColumn();
        }
    }
}
