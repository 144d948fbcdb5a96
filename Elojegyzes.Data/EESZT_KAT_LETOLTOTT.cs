/*
 * Maps one record to an EF Core entity with a database-generated key, holding the whole DATA text
 * next to one nullable text column per field. Every field is a string, including dates such as
 * ELLATASKEZDETE and ELLATASVEGE, so values keep the format they were written in and any date
 * comparison needs parsing first. Besides the key, FI_BETEG is the only numeric column.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Az EESZT_KAT_VERSION rekord letöltött, validált és dekódolt DATA tartalma.
/// Minden rekordnál van legalább egy key, egyébként a DATA tartalmazhat bármit
/// </summary>
public class EESZT_KAT_LETOLTOTT : IEntityTypeConfiguration<EESZT_KAT_LETOLTOTT>
{
    [Key]
    public decimal ID_EESZT_KAT_LETOLTOTT { get; set; }

    /// <summary>
    /// FI_BETEG is nullable and no relationship is declared, so a record can be saved with it left
    /// null.
    /// </summary>
    public decimal? FI_BETEG { get; set; }

    public string? TAJ { get; set; }

    public string? AMBULANSELLATASTIPUSA { get; set; }

    public string? AMBULANSNAPLOSZAM { get; set; }

    public string? AMBULANSTOVABBKULDES { get; set; }

    public string? APOLASISORSZAM { get; set; }

    public string? APOLASTINDOLKOFODIAGNOZIS { get; set; }

    public string? BETEGIDERTEK { get; set; }

    public string? BETEGIDTIPUS { get; set; }

    public string? BEUTALOESETAZONOSITO { get; set; }

    public string? BEUTALOORVOS { get; set; }

    public string? BEUTALOOSZTALY { get; set; }

    /// <summary>
    /// Nothing in this mapping keeps DATA and the separate field columns consistent, so changing
    /// DATA does not update them.
    /// </summary>
    public string? DATA { get; set; }
    
    public string? EBEUTALOID { get; set; }

    public string? EHRDOKUMENTUMTIPUS { get; set; }

    public string? EHRID { get; set; }

    public string? ELLATASID { get; set; }

    /// <summary>
    /// These are text here, while EESZT_KAT_VERSION holds ELLATASKEZDETE and ELLATASVEGE as
    /// DateTime?, so copying values between the two needs parsing or formatting.
    /// </summary>
    public string? ELLATASKEZDETE { get; set; }

    public string? ELLATASVEGE { get; set; }

    public string? ELLATOORVOS { get; set; }
    
    public string? ELLATOOSZTALY { get; set; }

    public string? ERECEPTID { get; set; }

    public string? ESEMENYTIPUS { get; set; }

    public string? FEKVOBETEGFELVETELJELLEGE { get; set; }

    public string? FEKVOBETEGFELVETELTIPUSA { get; set; }

    public string? FELIRTGYOGYSZERMENNYISEGIDOTARTAMA { get; set; }

    public string? GYOGYSZERATCKOD { get; set; }

    public string? GYOGYSZERTTTKOD { get; set; }

    public string? HIVATKOZOTTEKATID { get; set; }

    public string? IRANYDIAGNOZIS { get; set; }

    public string? JOGCIM { get; set; }

    public string? KISERETOKA { get; set; }

    public string? MENTESATADASHELYE { get; set; }

    public string? MENTESATADOINTEZMENYE { get; set; }

    public string? MENTESATVEVOINTEZMENYE { get; set; }

    public string? MENTESFELVETELHELYE { get; set; }

    public string? MENTESIADATLAPSORSZAMA { get; set; }

    public string? MENTOFELADATTIPUSA { get; set; }

    public string? MIMETYPE { get; set; }

    public string? MUTETIFOBEAVATKOZAS { get; set; }

    public string? PACIENSELETKORA { get; set; }

    public string? UJSZULOTTTESTTOMEGE { get; set; }

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_KAT_LETOLTOTT> builder)
    {
        // Identity column seeded at 1 with step 1.
        builder.Property(t => t.ID_EESZT_KAT_LETOLTOTT).UseIdentityColumn(1, 1);
    }
}
