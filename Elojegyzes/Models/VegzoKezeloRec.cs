/*
 * Pairs a decimal Id_Kezelo with two strings in a record whose equality compares all three values.
 */
using Elojegyzes.Data;
using LinqToDB.Data;
using LinqToDB.Mapping;

namespace Elojegyzes.Models;

public record VegzoKezeloRec(decimal Id_Kezelo, string BelepoKod, string Kezelonev);
