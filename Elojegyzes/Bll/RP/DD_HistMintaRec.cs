/*
 * Positional record with a decimal ID_HISTMINTA and two strings, compared by value.
 */
namespace Elojegyzes.BLL.RP;

public record DD_HistMintaRec(decimal ID_HISTMINTA, string MINTATIPUS, string MINTANEV);
