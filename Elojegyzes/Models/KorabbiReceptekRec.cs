/*
 * Declares an immutable positional record that holds one row of values as flat properties, with no
 * behaviour beyond the value equality, deconstruction and ToString that C# records provide.
 */
namespace Elojegyzes.Models;
/// <summary>
/// Only Id_gyogysz and Fi_beteg are non-nullable, and every other parameter accepts null. Equality
/// compares every parameter, so two instances that differ only in Nyomtatva are unequal.
/// </summary>
public record KorabbiReceptekRec(decimal Id_gyogysz, decimal Fi_beteg, string? Nev, string? Kisz, string? Oep_ttt, string? Oep_atc, string? Oep_iso, decimal? Jidokorlat, decimal? Kisz_menny, string? Magi, string? Adagmod, string? Magi1, string? Magi2, string? Magi3, decimal? Oep_fab, decimal? Dbszam, DateTime? Felirva, string? Csomagolas, string? Helyettesitheto, string? Jogcim, string? A1, string? A2, string? A3, string? A4, string? A5, string? A6, string? A7, string? A8, decimal? Adag1, string? x, decimal? Adag2, string? Dozis, decimal? Id_gyfel_oep, decimal? Fi_szakvelemeny, string? Szakv_pecset, DateTime? Szakv_datum, string? Moj_antsz, string? Utasitas, decimal? Adag_naponta, decimal? Fi_history, string? Oep_niche_leiras, DateTime? Datum_ig, string? Extra_bno, string? Bno, long? Akt_erv, DateTime? Nyomtatva, decimal? Fi_gyfel_gyse, long? Jel);
