namespace Elojegyzes.Models.Lists
{
    /// <summary>
    /// A kartonozós paraméterlekérdezéshez szükséges típus
    /// </summary>
    /// <param name="Id_egyseg">id_egyseg</param>
    /// <param name="Kezd">kezd</param>
    /// <param name="Vege">vege</param>
    public partial record KartonozonMaradtFeszProp(
       decimal Id_egyseg,
       DateTime Kezd,
       DateTime Vege
        )
    {

    }
}
