/*
 * Declares two immutable positional records whose properties are init-only and which compare by
 * value.
 */
namespace Elojegyzes.Models;

/// <summary>
/// Two decimal fields come first, then sixteen strings, in constructor order.
/// </summary>
public record FeVizsgalatSablonRec(decimal Id_Fe_V_Sabl, decimal Fi_Egyseg, string Panasz, string Bor, string Mirigy, string Csont, string Szaj, string Fogazat, string Tudo, string Sziv, string Errendszer, string Has, string Ideg, string Kieg, string Vizus, string Hallas, string Vizelet, string Megnev);

/// <summary>
/// To change HozzaAdva, create a copy with a with-expression.
/// </summary>
public record FeVSCopyRec(decimal Id_Egyseg, string Belsokod, string Egysegnev, bool HozzaAdva);
