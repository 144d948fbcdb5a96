/*
 * Immutable positional record of one decimal Id and six string fields.
 */
namespace Elojegyzes.Bll;

public record FeSzolgalatRec(decimal Id,string Nev,string Varos,string cim1,string cim2,string Titulus,string Vezeto);
