using Newtonsoft.Json;

namespace Elojegyzes.Models;

/// <summary>
/// All three decimal fields are non-nullable; records compare equal when every field matches.
/// </summary>
public partial record KorlatozasokRec(decimal ID_KORLATOZAS,
    decimal FI_KORL_TIPUS,
    decimal FI_VIZSGALAT,
    string JELLEG,
    string szoveg,
    string TipusNev,
    string JellegNev);
