/*
 * Maps KEZELO rows for EF Core, with ID_KEZELO as a database-generated identity key. Only two
 * non-key columns, MODDATUM and KEZELOOLDALAVB, are value types without ?, so they are required.
 * If left unset, they are saved as DateTime.MinValue and 0. All other numeric and date columns are
 * nullable.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KEZELO :IEntityTypeConfiguration<KEZELO>
{
[Key]
public decimal ID_KEZELO { get; set; }
public string BELEPOKOD { get; set; }
public string KEZELONEV { get; set; }
public string PWD { get; set; }
public string AKTIVKEZELO { get; set; }
public string KEZELOTIP { get; set; }
public string KEZELOBEOSZT { get; set; }
public DateTime MODDATUM { get; set; }
public string AVBJOG { get; set; }
public string AVBKOD { get; set; }
public string AVBJELSZO { get; set; }
public string AVBJOGCIM { get; set; }
public string PWD_KELL { get; set; }
public string ANTSZ { get; set; }
public string IKIR_HASH { get; set; }
public string BEKULDO_ORVOS { get; set; }
public decimal? OLD_ID { get; set; }
public string IDEGEN_KOD { get; set; }
public string ALIAS_ { get; set; }
public string EESZT_USER { get; set; }
public string EESZT_PASS { get; set; }
public string EESZT_PASS_MENT { get; set; }
public string EESZT_TOKEN_ID { get; set; }
public DateTime? VALID_TIME { get; set; }
public string OBR { get; set; }
public string EMAIL { get; set; }
public string SZAKTERULET { get; set; }
public string sm_user { get; set; }
public string sm_pwd { get; set; }
public string sap_kod { get; set; }
public string SZLATIP { get; set; }
public string SZLA_PWD { get; set; }
public string SZLA_PWD_KELL { get; set; }
public string SSO_ID { get; set; }
public string SSO_ADMIN { get; set; }
public string KEZELOBEOSZT_EN { get; set; }
public string AGAZAT { get; set; }
public string ELOJEGYZES_SMS { get; set; }
public string ELOJEGYZES_EMAIL { get; set; }
public string NET_KOD { get; set; }
public string OJOTE_USER { get; set; }
public string OJOTE_PASSW { get; set; }
public decimal? IDOTARTAM { get; set; }
public string ELOJEGYZES { get; set; }
public string orvos_azon_tip { get; set; }
/// <summary>
/// This shares the decimal type of JOGCSOPORT.ID_JOGCSOPORT and is nullable, so a row may have
/// none.
/// </summary>
public decimal? FI_JOGCSOPORT { get; set; }
public string NOTIFICATION { get; set; }
public string USERNEV { get; set; }
public decimal KEZELOOLDALAVB { get; set; }
public void Configure(EntityTypeBuilder<KEZELO> builder) 
{
// Identity seed 1 and increment 1; EF fills ID_KEZELO after SaveChanges.
builder.Property(t => t.ID_KEZELO).UseIdentityColumn(1 ,1);
}
}
