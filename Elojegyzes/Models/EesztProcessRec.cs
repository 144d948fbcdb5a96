/*
 * Immutable record of nullable decimal identifiers, module and function strings, and a Close flag.
 */
namespace Elojegyzes.Models;
public record EesztProcessRec(decimal? Il_kezelo, string Modul, string Fuggveny, decimal? Il_history, string ExtraParam, decimal? Il_vizsker, decimal? Il_egyseg, bool Close, decimal? Il_beteg);
