/*
 * Extends ASP.NET Core Identity's user with an int key by adding a first and last name. Configure
 * maps the entity to a table named Users instead of Identity's default AspNetUsers and caps both
 * names at 100 characters, so longer values are rejected by the database on save.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class Users : IdentityUser<int>, IEntityTypeConfiguration<Users>
    {

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public void Configure(EntityTypeBuilder<Users> builder)
        {
            builder.ToTable("Users");

            builder.Property(f => f.FirstName)
                .HasMaxLength(100);

            builder.Property(f => f.LastName)
                .HasMaxLength(100);
        }
    }
}
