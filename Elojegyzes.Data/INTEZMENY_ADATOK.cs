using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// No string property has a length set, so EF creates each as nvarchar(max) and accepts text of any
/// length, including TEL and FAX. None is validated here.
/// </summary>
public class INTEZMENY_ADATOK : IEntityTypeConfiguration<INTEZMENY_ADATOK>
{
    /// <summary>
    /// ID_INTEZMENY_ADATOK
    /// </summary>
    [Key]
    public decimal ID_INTEZMENY_ADATOK { get; set; }

    /// <summary>
    /// NEV
    /// </summary>
    public string NEV { get; set; }

    /// <summary>
    /// IRSZ
    /// </summary>
    public string IRSZ { get; set; }

    /// <summary>
    /// VAROS
    /// </summary>
    public string VAROS { get; set; }

    /// <summary>
    /// CIM
    /// </summary>
    public string CIM { get; set; }

    /// <summary>
    /// POSTACIM
    /// </summary>
    public string POSTACIM { get; set; }

    /// <summary>
    /// POSTAFIOK
    /// </summary>
    public string POSTAFIOK { get; set; }

    /// <summary>
    /// TEL
    /// </summary>
    public string TEL { get; set; }

    /// <summary>
    /// FAX
    /// </summary>
    public string FAX { get; set; }

    /// <summary>
    /// IKIR_REGIO
    /// </summary>
    public string IKIR_REGIO { get; set; }

    /// <summary>
    /// IKIR_AZON
    /// </summary>
    public string IKIR_AZON { get; set; }

    /// <summary>
    /// LDAP_AZON
    /// </summary>
    public string LDAP_AZON { get; set; }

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

    public void Configure(EntityTypeBuilder<INTEZMENY_ADATOK> builder)
    {
        // SQL Server assigns ID_INTEZMENY_ADATOK on insert as 1, 2, 3 and so on. Leave it at 0 on
        // new rows and read it after SaveChanges.
        builder.Property(t => t.ID_INTEZMENY_ADATOK).UseIdentityColumn(1, 1);
    }
}
