/*
 * Defines an immutable positional record that carries one flat row of data as a single value,
 * mixing decimal numeric columns, nullable dates and nullable strings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models.Fesz;

/// <summary>
/// Only ID_OLTASOK and FI_BETEG are non-nullable, so each instance needs both and every other
/// member may be null. As a record, two instances are equal when all member values match, and a
/// with-expression gives a changed copy.
/// </summary>
public record OltasokListRec(
    decimal ID_OLTASOK,
    decimal FI_BETEG,
    decimal? FI_ELLEN,
    decimal? FI_HATOANYAG,
    decimal? FI_KEZELO,
    decimal? FI_BEADO,
    decimal? FI_GYOGYSZ,
    DateTime? DATUM,
    string? MUNKAKORHOZ,
    [StringLength(250)] string? OLTOANYAG,
    [StringLength(250)] string? HATOANYAG,
    decimal? SOR,
    [StringLength(30)] string? GYSZAM,
    DateTime? KOVDATUM,
    DateTime? ELOJEGYZDATUM,
    string? LEIRAS,
    string? UTICEL,
    DateTime? UTAZASIDEJE,
    decimal? UTAZASHOSSZA,
    DateTime? MODDATUM,
    decimal? fevizsgalat,
    string? TALCA,
    string? AMPULLASZAMA,
    string? AMPULLARESZ,
    string? BEADAS,
    string? REAKCIO,
    string? COVID,
    string? LEZART,
    decimal? FI_KART,
    decimal? ID_OLTASOKII,
    string? KOCKAZAT,
    string? REAKCIOVOLT,
    string? BEADASMODJA,
    string? UTOGONDOZAS,
    string? ARCHIV,
    DateTime? TOROLDATUM,
    decimal? FITORLO,
    string? HELYSZIN,
    decimal? DB,
    string? EllenNev,
    string? GyoszerNev,
    string? BeadoNev,
    string? UticelNev,
    string? KezeloNev,
    decimal? fi_egyseg);
