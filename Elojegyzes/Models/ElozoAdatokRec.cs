
/*
 * Immutable positional record with value equality; Kezd, Vege and Fi_Kezelo may be null.
 */
namespace Elojegyzes.Models;

public record ElozoAdatokRec(decimal Id_Fe_Elozo,decimal Fi_Munkavallalo,string Ceg
    ,string Telep,string Uzem,string Munkakor,DateTime? Kezd,DateTime? Vege,decimal? Fi_Kezelo);
