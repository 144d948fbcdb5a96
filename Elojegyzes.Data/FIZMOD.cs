using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// ID_FIZMOD is a string key and is never generated. Set it before Add.
/// </summary>
public class FIZMOD : IEntityTypeConfiguration<FIZMOD>
{
    /// <summary>
    /// EF also runs this constructor when reading rows, then overwrites PARTNER_FUGGO with the
    /// stored value. So "N" only applies to rows created in code.
    /// </summary>
    public FIZMOD()
    {
        PARTNER_FUGGO = "N";
    }
    /// <summary>
    /// ID_FIZMOD
    /// </summary>
    [Key]
    public string ID_FIZMOD { get; set; }

    /// <summary>
    /// FIZMODNEV
    /// </summary>
    public string FIZMODNEV { get; set; }

    /// <summary>
    /// HATARIDO
    /// </summary>
    public short HATARIDO { get; set; }

    /// <summary>
    /// KESLELTET
    /// </summary>
    public short KESLELTET { get; set; }

    /// <summary>
    /// PNZKEDV
    /// </summary>
    public decimal PNZKEDV { get; set; }

    /// <summary>
    /// SZLASZOV
    /// </summary>
    public string SZLASZOV { get; set; }

    /// <summary>
    /// PARTNER_FUGGO
    /// </summary>
    public string PARTNER_FUGGO { get; set; }

    /// <summary>
    /// MOD_SOR
    /// </summary>
    public string MOD_SOR { get; set; }

    /// <summary>
    /// TOLT_SOR
    /// </summary>
    public string TOLT_SOR { get; set; }

    /// <summary>
    /// TOLT_SZOV
    /// </summary>
    public string TOLT_SZOV { get; set; }

    /// <summary>
    /// ARCHIV
    /// </summary>
    public string ARCHIV { get; set; }
    public void Configure(EntityTypeBuilder<FIZMOD> builder)
    {
    }
}
