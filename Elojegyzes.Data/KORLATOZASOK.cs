/*
 * Maps rows of the KORLATOZASOK view for queries only.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Read-only view filtered by H_TYPE; no key column is used by the callers.
/// </summary>
public class KORLATOZASOK : IEntityTypeConfiguration<KORLATOZASOK>
{
    public decimal ID_KORLATOZAS { get; set; }
    public decimal FI_KORL_TIPUS { get; set; }
    public decimal FI_VIZSGALAT { get; set; }
    public string JELLEG { get; set; }
    public string SZOVEG { get; set; }
    public string TIPUSNEV { get; set; }
    public string JELLEGNEV { get; set; }
    public decimal? H_TYPE { get; set; }
    public void Configure(EntityTypeBuilder<KORLATOZASOK> builder)
    {
        // Because the type is keyless, EF does not track these rows and SaveChanges cannot write
        // them.
        builder.HasNoKey();
        // ToView keeps migrations from creating a table for this type.
        builder.ToView("KORLATOZASOK");
    }
}
