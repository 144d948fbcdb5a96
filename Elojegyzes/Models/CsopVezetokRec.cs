/*
 * Immutable positional record: a decimal id, three nullable strings and a count.
 */
namespace Elojegyzes.Models;

public record CsopVezetokRec(decimal Id_CsopVez, string? Nev, string? PalyazoSzam, string? TorzsSzam, int BeosztottakSzama);
