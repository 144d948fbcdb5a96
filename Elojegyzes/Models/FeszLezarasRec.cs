/*
 * Immutable positional record holding one set of values; System is imported for the nullable
 * DateTime KOVETKEZO.
 */
using System;

namespace Elojegyzes.Models;

/// <summary>
/// Only ID_VIZSGALAT, FI_HISTORY and FI_MUNKAVALLALO are non-nullable decimals; the other decimals
/// may be null.
/// </summary>
public record FeszLezarasRec(
    decimal ID_VIZSGALAT,
    decimal FI_HISTORY,
    string PALYAZOSZAM,
    string TORZSSZAM,
    string FI_FE_V_JELLEG_TIPKOD,
    string JELLEG_KOD,
    decimal? PULZUS,
    decimal? BVER1,
    decimal? BVER2,
    decimal? JVER1,
    decimal? JVER2,
    decimal? TESTMAG,
    decimal? SULY,
    string EREDMENY,
    string FIZET,
    DateTime? KOVETKEZO,
    decimal? FI_LEZARO_ORVOS,
    decimal? FI_LEZARO_NOVER,
    string FOLYAMAT,
    string TIPUS,
    decimal FI_MUNKAVALLALO,
    decimal? FI_KEZELOORVOS
);
