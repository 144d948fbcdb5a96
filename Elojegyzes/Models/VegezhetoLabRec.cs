/*
 * Carries a decimal TestId and six strings as a positional record with init-only properties,
 * compared by value.
 */
using Elojegyzes.Data;
using LinqToDB.Mapping;

namespace Elojegyzes.Models;

public record VegezhetoLabRec(decimal TestId, string Megnevezes, string RovNev, string Jelzes, string Szures, string Surgos, string BovitettNev);
