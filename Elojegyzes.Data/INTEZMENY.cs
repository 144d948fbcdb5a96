using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// The address parts are separate string columns with no length or format rules here. Nothing in
/// this class combines them into one address.
/// </summary>
public class INTEZMENY : IEntityTypeConfiguration<INTEZMENY>
{
    /// <summary>
    /// ID_INTEZMENY
    /// </summary>
    [Key]
    public decimal ID_INTEZMENY { get; set; }

    /// <summary>
    /// IRSZ
    /// </summary>
    public string IRSZ { get; set; }

    /// <summary>
    /// VAROS
    /// </summary>
    public string VAROS { get; set; }

    /// <summary>
    /// KOZTERULET_NEV
    /// </summary>
    public string KOZTERULET_NEV { get; set; }

    /// <summary>
    /// KOZTERULET_JELLEGE
    /// </summary>
    public string KOZTERULET_JELLEGE { get; set; }

    /// <summary>
    /// HAZSZAM
    /// </summary>
    public string HAZSZAM { get; set; }

    /// <summary>
    /// EPULET
    /// </summary>
    public string EPULET { get; set; }

    /// <summary>
    /// SZINT
    /// </summary>
    public string SZINT { get; set; }

    /// <summary>
    /// AJTO
    /// </summary>
    public string AJTO { get; set; }

    /// <summary>
    /// ARCHIV
    /// </summary>
    public string ARCHIV { get; set; }

    /// <summary>
    /// NEV
    /// </summary>
    public string NEV { get; set; }

    /// <summary>
    /// OTH
    /// </summary>
    public string OTH { get; set; }

    public void Configure(EntityTypeBuilder<INTEZMENY> builder)
    {
        // SQL Server generates ID_INTEZMENY from 1 and EF reads it back after SaveChanges. A
        // nonzero value on a new row is inserted as given.
        builder.Property(t => t.ID_INTEZMENY).UseIdentityColumn(1, 1);
    }
}
