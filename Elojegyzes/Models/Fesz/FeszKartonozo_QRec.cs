/*
 * Defines an immutable positional record holding one flat row of 35 values, with value-based
 * equality and a generated constructor and deconstructor.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    /// <summary>
    /// Parameter order sets the constructor and Deconstruct order, so positional callers must match
    /// it exactly; Taj, Betegnev, Leanynev, Cim, Temp_beteg, Megj and Pid are the only strings not
    /// marked nullable.
    /// </summary>
    public record FeszKartonozo_QRec(decimal Id_beteg, string? Labor, string? Rtg, string Taj, string? Betegneme, string Betegnev, string Leanynev, string? Varos, string Cim, string? Anyjanev, DateTime? Szuldat, string Temp_beteg, DateTime? Id_kartonozva, decimal? If_egyseg, decimal? If_beteg, string? Kezelonev, decimal? Id_kezelo, string? Tipus, decimal? Fi_konz_egyseg, DateTime? Datum, decimal Id_kart, string Megj, int? c_count, string Pid, DateTime? MEGREKEZETT, decimal? Elo_sorsz, decimal? Fi_konzilium, decimal? Fi_elojegyzett, decimal? Sorszam, string? Fi_fe_v_jelleg_tipkod, decimal? Fi_kezeloorvos, string? Szla, int? Dolgozo, string? kezeloorvos, int? egyseg);

}
