/*
 * Immutable positional record of thirteen values. Fi_munkavallalo and Kovetkezo are nullable, so
 * either one can hold null rather than a default value.
 */
namespace Elojegyzes_new.Bll;

public record FeInfoLapRec(decimal Id_history,decimal Id_vizsgalat,DateTime Erkezesido,
        string Fe_v_jelleg_nev, string Eredmeny, string Fe_v_jelleg_tip_nev, decimal? Fi_munkavallalo, string Uzemnev,
        string Munkakornev, string telepheylnev,string KorlatozasTipusnev,string VizsgálatSzoveg, DateTime? Kovetkezo);
