/*
 * Holds one flat row as an immutable positional record, and its nullable types mark the values
 * that may be absent.
 */
using System;

namespace Elojegyzes.Models;

/// <summary>
/// Equality compares every positional member, so two rows that differ in any single field are
/// unequal.
/// </summary>
public record BetegKartomozoRec(
DateTime Id_kartonozva,
string Tipus,
decimal If_egyseg,
decimal If_beteg,
string? Akut,
string? Megj,
DateTime Datum,
string? Belsokod,
string? Egysegnev,
string? Rendszertipus,
string? Kezelonev,
string? Betegnev,
string? Taj,
int? Id,
string Vonalkod,
string? Vonalkod2,
string? Felvett,
bool Jel,
decimal Id_kart,
decimal? EloSorsz,
string? Orvosnev,
string? TorlesMegj,
decimal? Fi_history,
string? TorloKezelo,
DateTime? DatumTorles,
string? Net_kod,
string? Forras,
decimal? Fi_konzilium,
decimal? Fi_gyujto,
string? B2B,
string? Gyujtonev,
decimal? Fi_rendido,
decimal? Fi_rendelesi_ido_orvos,
decimal? Fi_dynamic_rendido
);
