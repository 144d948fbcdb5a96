/*
 * Positional record of eight values: decimal Id, nullable decimal Fi_Kezelo that may be null, and
 * six strings.
 */
namespace Elojegyzes.BLL.RP;
public record KezeloKarbSzamlaRec( decimal Id , decimal? Fi_Kezelo , string Nev , string Varos , string Utca , string Adoszam , string SzamlaSzam , string Bank  );
