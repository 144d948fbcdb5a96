/*
 * Maps rows of the EmailOtp table: a required email of at most 256 characters, a required code
 * string, an expiry, a creation time, an attempt counter and a used flag. Configure gives the int
 * key an identity column with seed 1 and step 1.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities.Login
{
    public class EmailOtp : IEntityTypeConfiguration<EmailOtp>
    {
        [Key]
        public int Id { get; set; }

        [Required]
        [StringLength(256)]
        public string Email { get; set; }

        [Required]
        public string CodeHash { get; set; }

        public DateTime Expiration { get; set; }
        /// <summary>
        /// Set from DateTime.UtcNow on the client when the object is constructed, not by a database
        /// default; EF Core overwrites it with the stored value when a row is read back.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// Attempts starts at 0 and IsUsed at false on a new object, since neither has an
        /// initializer.
        /// </summary>
        public int Attempts { get; set; }
        public bool IsUsed { get; set; }

        public void Configure(EntityTypeBuilder<EmailOtp> builder)
        {
            builder.ToTable("EmailOtp");
            builder.Property(t => t.Id).UseIdentityColumn(1, 1);
        }
    }
}
