/*
 * Immutable positional records, each holding one lookup entry as an identifier plus a name or
 * description, with value equality so instances with equal fields compare equal.
 */
namespace Elojegyzes.Models;

public record JARTERKATRec(string ID_JARTERKAT, string JARTERKATNEV);

public record KERESOKEPRec(string ID_KERESOKEP, string KERESOKEPNEV);

public record LABKERESRec(string ID_LABKERES, string LABKERESNEV);

public record KEZELO_EGYSEG_ORVOSRec(string ID_KEZELO, string KEZELONEV, string KEZELOTIP, string BELEPOKOD);

public record RONTGKERESRec(string ID_RONTGKERES, string RONTGKERESNEV);

public record UTIKOLTSEGRec(string ID_UTIKOLSTEG, string UTIKOLSTEGNEV);

public record VIZITDIJ_FIZMODRec(string KOD, string MEGNEV);

/// <summary>
/// Unlike the string-keyed records above, this identifier is decimal.
/// </summary>
public record VEN_OKMANYTIPRec(decimal ID_VEN_OKMANYTIPUS, string MEGNEVEZES);

public record VEN_ALKALMASSAGICSOPORTREC(decimal ID_VEN_ALKALMASSAGICSOPORT, string MEGNEVEZES);
