/*
 * Holds one PUPHAX_KODSZOTAR row for EF Core as string columns keyed by ID. Unlike the other
 * PUPHAX entities, it lacks the KIHIRDETES_ID through MEGISMERHETOSEG column group and has
 * ERV_KEZD and ERV_VEGE instead.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_KODSZOTAR : IEntityTypeConfiguration<PUPHAX_KODSZOTAR>
{
    [Key]
    public string ID { get; set; } = default!;
    public string KATEGORIA { get; set; } = default!;
    public string FOTIPUS { get; set; } = default!;
    public string ALTIPUS { get; set; } = default!;
    public string NDX { get; set; } = default!;
    public string SZOVEGKOD { get; set; } = default!;
    /// <summary>
    /// SZAMKOD is typed string, so sorting or comparing it is textual: "10" orders before "9".
    /// </summary>
    public string SZAMKOD { get; set; } = default!;
    public string DEFERTEK { get; set; } = default!;
    public string LEIRAS { get; set; } = default!;
    public string ERV_KEZD { get; set; } = default!;
    public string ERV_VEGE { get; set; } = default!;

    public void Configure(EntityTypeBuilder<PUPHAX_KODSZOTAR> builder)
    {
    }
}
