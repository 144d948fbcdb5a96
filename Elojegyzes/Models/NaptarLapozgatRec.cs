/*
 * Positional record of fourteen values, all required when constructing. szelet is the only int?
 * member, and kezd and vege are plain strings.
 */
namespace Elojegyzes.Models

{
    public record NaptarLapozgatRec(
    int kezelo,
    int beteg,
    string kezd,
    string vege,
    int vizsg,
    string lapoz,
    int perc,
    int id_rendelesi_nap,
    int? szelet,
    string tipus,
    string megj,
    string type,
    string Megerkezett,
    string Sorszamosztas
    );
}
