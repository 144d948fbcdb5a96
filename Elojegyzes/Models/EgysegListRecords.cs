/*
 * Two immutable positional records hold the same ten unit-list fields and compare by value; the
 * second adds a boolean flag.
 */
namespace Elojegyzes.Models;

public record EgysegKarbListRec(
    decimal Id_Egyseg,
    string? Belsokod,
    string? Egysegnev,
    string? AktivEgyseg,
    string? RendszerTip,
    string? Jelentokod,
    string? Kotet,
    decimal? Fi_Histminta,
    string? Eeszt,
    string? Eeszt_Kod
);

/// <summary>
/// Repeats EgysegKarbListRec's fields in the same order, then jel; neither record derives from the
/// other, so converting between them copies each field.
/// </summary>
public record EgysegKarbListRecJel(
    decimal Id_Egyseg,
    string? Belsokod,
    string? Egysegnev,
    string? AktivEgyseg,
    string? RendszerTip,
    string? Jelentokod,
    string? Kotet,
    decimal? Fi_Histminta,
    string? Eeszt,
    string? Eeszt_Kod,
    bool jel);
