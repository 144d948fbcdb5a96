/*
 * Maps an EF Core entity that shares many columns with GYFEL_GYSE but has stricter nullability:
 * FI_GYOGYSZ, FI_BETEG, FI_HISTORY, FI_KEZELO, DBSZAM and ADAG_NAPONTA are non-nullable decimals
 * and FELIRVA is a non-nullable DateTime, so all are required columns. Several properties are
 * lower-case, and Configure makes ID_GYFEL_OEP an identity column.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class GYFEL_OEP : IEntityTypeConfiguration<GYFEL_OEP>
{
    [Key]
    public decimal ID_GYFEL_OEP { get; set; }
    /// <summary>
    /// These four FI_ values default to 0 if never set, and 0 is saved as a real value, not as
    /// null.
    /// </summary>
    public decimal FI_GYOGYSZ { get; set; }
    public decimal FI_BETEG { get; set; }
    public decimal FI_HISTORY { get; set; }
    public decimal FI_KEZELO { get; set; }
    public decimal? FI_SZAKVELEMENY { get; set; }
    public string CSOMAGOLAS { get; set; } = null!;
    public decimal DBSZAM { get; set; }
    public string DOZIS { get; set; } = null!;
    public DateTime FELIRVA { get; set; }
    public string JOGCIM { get; set; } = null!;
    public string HELYETTESITHETO { get; set; } = null!;
    public string KOD { get; set; } = null!;
    public string TAROLT { get; set; } = null!;
    public decimal? ADAG1 { get; set; }
    public decimal? ADAG2 { get; set; }
    /// <summary>
    /// Lower-case names such as bnokod and naploszam are kept as written, because by convention EF
    /// Core uses the property name for the column.
    /// </summary>
    public string bnokod { get; set; } = null!;
    public string SZAKV_PECSET { get; set; } = null!;
    public DateTime? SZAKV_DATUM { get; set; }
    public string MOJ_ANTSZ { get; set; } = null!;
    public string TOROLT { get; set; } = null!;
    public string MOD_SOR { get; set; } = null!;
    public string FI_CSOPORT { get; set; } = null!;
    public DateTime? MEDDIG_SZEDI { get; set; }
    public string naploszam { get; set; } = null!;
    public decimal? FI_KEZELOORVOS { get; set; }
    public string CEG { get; set; } = null!;
    public string KIHI { get; set; } = null!;
    /// <summary>
    /// NETTO, BRUTTO and the LEGOLCSOBB and EREDETI values are nullable decimals with no precision
    /// set in this class, so unless it is set elsewhere, the provider's default decimal mapping
    /// applies.
    /// </summary>
    public decimal? NETTO { get; set; }
    public decimal? BRUTTO { get; set; }
    public decimal? LEGOLCSOBBID { get; set; }
    public decimal? LEGOLCSOBBNETTO { get; set; }
    public decimal? LEGOLCSOBBBRUTTO { get; set; }
    public string FELMENTVE { get; set; } = null!;
    public decimal? NAPOKSZAMA { get; set; }
    public string SZAKJAV_SORSZAM { get; set; } = null!;
    public DateTime? KIVALTHATO { get; set; }
    public string KOZGY_SZAM { get; set; } = null!;
    public DateTime? ERV_DATUM { get; set; }
    public DateTime? SZAKV_DATUM_VEGE { get; set; }
    public decimal? EREDETINETTO { get; set; }
    public decimal? EREDETIBRUTTO { get; set; }
    public string TORZSTIPUS { get; set; } = null!;
    public string AZONOSITO { get; set; } = null!;
    public decimal? afakulcs { get; set; }
    public decimal? tech { get; set; }
    public string idegen { get; set; } = null!;
    public DateTime? szakv_lejarat_idegen { get; set; }
    public string szakv_naplo { get; set; } = null!;
    public string TOLT_SOR { get; set; } = null!;
    public string EXTRA_BNO { get; set; } = null!;
    public string E_TIPUS { get; set; } = null!;
    public string speci { get; set; } = null!;
    public DateTime? NYOMTATVA { get; set; }
    public string archiv { get; set; } = null!;
    public decimal? FI_SZOC_GYOGYSZ_KEZELES { get; set; }
    public string UTASITAS { get; set; } = null!;
    /// <summary>
    /// ADAG_NAPONTA is non-nullable here, so an unset amount is saved as 0, whereas GYFEL_GYSE
    /// allows null.
    /// </summary>
    public decimal ADAG_NAPONTA { get; set; }
    /// <summary>
    /// FI_GYFEL_GYSE has the type of the GYFEL_GYSE key, but no relationship is configured in this
    /// class.
    /// </summary>
    public decimal? FI_GYFEL_GYSE { get; set; }

    public void Configure(EntityTypeBuilder<GYFEL_OEP> builder)
    {
        builder.Property(t => t.ID_GYFEL_OEP).UseIdentityColumn();
    }
}
