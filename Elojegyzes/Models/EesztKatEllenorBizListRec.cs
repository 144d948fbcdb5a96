/*
 * Declares two immutable positional records that only carry row data: nullable decimals and
 * DateTimes plus strings, with record value equality, deconstruction and with-copies.
 */
using System;

namespace Elojegyzes.Models;
/// <summary>
/// Jel is the only non-nullable parameter, so every instance must supply it.
/// </summary>
public record EesztKatEllenorListRec(
    decimal? Id_History,
    decimal? Fi_Egyseg,
    decimal? Fi_Beteg,
    string BelsoKod,
    string EgysegNev,
    string RendszerTip,
    string AzKod,
    string Taj,
    string BetegNev,
    DateTime? SzulDat,
    string HistTip,
    string HistLezarva,
    decimal? Fi_KezeloOrv,
    DateTime? ErkIdo,
    DateTime? TavIdo,
    decimal? Id_Vizsker,
    string AddEventEntryId,
    string Eeszt_Kuldheto,
    decimal? UpdateEventEntryCount,
    decimal? DeleteEventEntryCount,
    decimal? EHRCount,
    string Hiba,
    bool jel,
    decimal? id_kat_version);

/// <summary>
/// Equality compares all ten fields, including both XML strings by content.
/// </summary>
public record EesztKatEllenorKozepsoListRec(
    DateTime? KeresDatum,
    string Modul,
    string Fuggveny,
    decimal? Fi_Vizsker,
    string Diagn,
    string Hiba_Leiras,
    string Kuldendo,
    string Keres_XML,
    string Valasz_XML,
    decimal? Id_history);
