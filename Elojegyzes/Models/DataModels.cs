/*
 * Immutable positional records carry rows of lookup and search data, each constructor parameter
 * becoming a property, with value equality supplied by the record type and no other behavior.
 */
using System;

namespace Elojegyzes.Models;

/// <summary>
/// SzulDat is the only field declared nullable here, so a row may lack it.
/// </summary>
public record BetegSearch_CsoportLista (decimal Id_beteg, string TAJ, string Betegnev, string Munkakor,
    DateTime? SzulDat, string Torzsszam, string Palyazoszam, bool Csoportban);

public record OrszagRec(string Id_orszag, string Orszagnev, string Rkod, string Archiv, string Orszagnev_EN);

public record TajTipRec(string Az_kod, string Megnevezes, string Eeszt_nev);

public record CsalallRec(decimal ID_CSALALL, string CSALALLNEV);
    
public record EgysegTipRec(string ID_EGYSEGTIP, string EGYSEGTIPNEV);

public record PavilonRec(decimal ID_PAVILON, string PAVILONNEV);

public record HistMintaRec(decimal ID_HISTMINTA, string MINTATIPUS, string MINTANEV);
