/*
 * Immutable positional record of three decimal ids and two strings, compared by value.
 */
namespace Elojegyzes.Models.Fesz;

public record FeJogsiKorlatozasRec(decimal Id, decimal Fi_korl_tipus, decimal Fi_jogsi,string Korlatozas,  string JogsiNev)
{

}
