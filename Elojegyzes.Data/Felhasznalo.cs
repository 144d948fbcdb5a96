/*
 * Extends the ASP.NET Core Identity user with an int key and an optional display name, and maps it
 * through its own EF Core configuration.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.AspNetCore.Identity;

namespace Elojegyzes.Data.Entities
{
    public class Felhasznalo : IdentityUser<int>, IEntityTypeConfiguration<Felhasznalo>
    {
        public string? Nev { get; set; }

        public void Configure(EntityTypeBuilder<Felhasznalo> builder)
        {
            // Stores users in the Felhasznalo table instead of the Identity default, provided this
            // configuration is applied to the model.
            builder.ToTable("Felhasznalo");
            // Limits Nev to 100 characters in the schema; longer names fail on save rather than
            // being truncated by EF Core.
            builder.Property(f => f.Nev)
                .HasMaxLength(100);

        }
    }
}
