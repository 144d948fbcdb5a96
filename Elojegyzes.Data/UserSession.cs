/*
 * Maps a session record that ties a UserId string to a SessionId, with a creation time, an active
 * flag, and optional last-activity and expiry times. Id is the integer key found by the Id naming
 * convention.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System; // for DateTime
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class UserSession : IEntityTypeConfiguration<UserSession>
    {

        public int Id { get; set; }
        public string UserId { get; set; }
        public string SessionId { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// LastActivity and ExpiresAt are nullable, so any code comparing them against the current
        /// time has to handle null first.
        /// </summary>
        public DateTime? LastActivity { get; set; }
        public DateTime? ExpiresAt { get; set; }

        public void Configure(EntityTypeBuilder<UserSession> builder)
        {
            builder.Property(t => t.Id).UseIdentityColumn(1, 1);//megmondja, hogy milyen oszlop legyen IDENTITY, IDENTITY(1,1)
        }
    }
}
