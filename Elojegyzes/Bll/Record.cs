/*
 * Immutable positional records whose equality compares every field by value; nullable fields let
 * dates and fi_beteg be absent.
 */
using System;

namespace Elojegyzes.Bll;

public record HistDokNaplo(decimal Id, DateTime Datum, string Kezelonev);


/// <summary>
/// All fourteen positional parameters become init-only properties, so a row cannot change after
/// construction.
/// </summary>
public record MunkavallaloListaTorzsadatMunkakorok(

    decimal Id_munkavallalo,
    string MunkavallaloNev,
    string Szulhely,
    string AnyjaNeve,
    string Taj,
    DateTime? Szuldat,
    string Antihb,
    string Munkakornev,
    string Munkaadonev,
    string Telephelynev,
    string Uzemnev,
    DateTime? Ervenyes_e,
    DateTime? Ervenyes_v,
    decimal? fi_beteg);

public record MunkavallaloListaKepzettsegek(
decimal Id_kepzettseg,
string KepzettsegJelleg,
string KepzettsegNev,
DateTime? KepzettsegDatum);
