/*
 * Positional record holding a decimal Id and a string Name, with init-only properties and
 * value-based equality.
 */
namespace Elojegyzes.Bll.Data;

public record DD_BetegJellemzoRec(decimal Id, string Name);
