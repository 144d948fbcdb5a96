/*
 * Maps a PUPHAX_KATEGTAM row keyed by the string ID that holds a long set of text columns, among
 * them age bounds, percentage and amount-like values, and the shared announcement and status
 * columns. Configure adds nothing, and EF performs no numeric or date conversion on any of them.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_KATEGTAM: IEntityTypeConfiguration<PUPHAX_KATEGTAM>
{
    /// <summary>
    /// Not generated by EF Core, so the value must arrive with the imported data.
    /// </summary>
    [Key]
    public string ID { get; set; }

    public string TAMALAP_ID { get; set; }

    public string KATEGORIA { get; set; }

    public string TAMTECHN { get; set; }

    public string KGYIRHATO { get; set; }

    /// <summary>
    /// Both bounds are strings; if they hold digits, a text comparison puts "9" after "10", so
    /// convert before range checks.
    /// </summary>
    public string MIN_ELETKOR { get; set; }

    public string MAX_ELETKOR { get; set; }

    public string NEM { get; set; }

    /// <summary>
    /// Stored as text like the amount-like columns after it; arithmetic on these needs conversion
    /// in the caller.
    /// </summary>
    public string TAMSZAZ { get; set; }

    public string FIX_ID { get; set; }

    public string REFNTK { get; set; }

    public string NTAM { get; set; }

    public string BTAM { get; set; }

    public string TERDIJ { get; set; }

    public string NTKTD { get; set; }

    public string MIHAID { get; set; }

    public string MIHACEL { get; set; }

    public string MIHASTAT { get; set; }

    public string KIHI { get; set; }

    public string FELME { get; set; }

    public string KIHIRDETES_ID { get; set; }

    /// <summary>
    /// Date-like values stay strings, read and written unchanged.
    /// </summary>
    public string BEJEGYZES_DT { get; set; }

    public string TORLES_DT { get; set; }

    public string MUVELETI_KOD { get; set; }

    public string MEGISMERHETOSEG { get; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_KATEGTAM> builder)
    {
    }
}
