/*
 * Holds data only: one record per web user account, one record per patient row linked to such an
 * account, and a mutable class that pairs an account with its patient rows.
 */
namespace Elojegyzes.Bll;

/// <summary>
/// Positional record, so its properties are init-only; FI_HAZIORV and FI_KEZELO may be null, unlike
/// both leading decimal fields.
/// </summary>
public record WebKezeloRec
(
    decimal       ID_WEBKEZELO,
    decimal       Fi_Beteg,
    string        FELHASZNALO,
    string        JELSZO,
    string        NEV,
    string        IRSZ,
    string        VAROS,
    string        CIM,
    string        TEL,
    string        FAX,
    string        EMAIL,
    string        ARCHIV,
    string        PECSETSZAM,
    string        PRAXIS,
    decimal?      FI_HAZIORV,
    string        USERTYPE,
    string        BELEPOKOD,
    string        KEZELONEV,
    decimal?      FI_KEZELO
);

/// <summary>
/// KEZD, VEGE and SZULDAT are nullable, so a row can lack any of them.
/// </summary>
public record WebKezeloBetegekRec
(
    decimal        ID_WEBKEZELO_BETEG,
    DateTime?      KEZD,
    DateTime?      VEGE,
    string         BETEGNEV,
    string         TAJ,
    DateTime?      SZULDAT,
    string         ANYJANEV,
    string         VAROS,
    string         CIM,
    string         RELATION,
    decimal        ID_BETEG,
    string         ARCHIV
);

public class WebKezeloClass
{
    public WebKezeloRec                 webKezelo        { get; set; }
    /// <summary>
    /// Has no initializer, so it stays null until a caller assigns a list.
    /// </summary>
    public List<WebKezeloBetegekRec>    webKezeloBetegek { get; set; }
}
