/*
 * Maps one row to an EF Core entity with a database-generated key. The row holds EESZT_USER, NONCE
 * and UID, plus two parallel response groups, EESZT_RESP and ESZIG_RESP, each with its own text,
 * date and error column.
 */
using Elojegyzes.Data;
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class EESZT_ESZIG : IEntityTypeConfiguration<EESZT_ESZIG>
{
    [Key]
    public decimal ID_EESZT_ESZIG { get; set; }
    
    /// <summary>
    /// FI_KEZELO is a non-nullable decimal, so an unset value is saved as 0; no relationship is
    /// declared for it.
    /// </summary>
    public decimal FI_KEZELO { get; set; }
    
    /// <summary>
    /// EESZT_USER and UID are non-nullable strings, so with nullable reference types enabled they
    /// map as required columns and need a value before a row is saved.
    /// </summary>
    public string EESZT_USER { get; set; }
    
    public string? NONCE { get; set; }
    
    public string UID { get; set; }
    
    public DateTime? KERES_DATUM { get; set; }
    
    public string? EESZT_RESP { get; set; }
    
    public DateTime? EESZT_RESP_DATUM { get; set; }
    
    public string? EESZT_RESP_HIBA { get; set; }
    
    public string? ESZIG_RESP { get; set; }
    
    public DateTime? ESZIG_RESP_DATUM { get; set; }
    
    public string? ESZIG_RESP_HIBA { get; set; }

    /// <summary>
    /// IGEN, NEM
    /// </summary>
    public string? SAML_OK { get; set; }

    public string? MOD_SOR { get; set; }
    
    public string? TOLT_SOR { get; set; }

    public string? TOLT_SZOV { get; set; }
    
    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_ESZIG> builder)
    {
        // Identity column seeded at 1 with step 1, so a new entity keeps 0 here until SaveChanges
        // returns the generated key.
        builder.Property(t => t.ID_EESZT_ESZIG).UseIdentityColumn(1, 1);
    }
    
    
}
