/*
 * Declares an immutable positional record: one decimal identifier plus nullable string and
 * DateTime values, exposed as init-only properties.
 */
using System;

namespace Elojegyzes.Bll.Data_Class
{
    /// <summary>
    /// Instances compare equal only when all twenty-four values match.
    /// </summary>
    public record EesztBeutaloKeresesRec
        (decimal ID_EESZT_BEUTALO_KERESES, string? ALLAPOT, string? BEUTALOAZONOSITO, DateTime? KIALLITAS, string? EESZT_ID, string? EESZT_VERSION, string? EESZT_INTEGRATIONID,
        string? PECSETSZAM, string? ORVOSNEV, string? BNONEV, string? BEUINTKOD, string? BEUINTNEV, string? BEUEGYSKOD, string? BEUEGYSNEV, string? NAPLOSZAM,
        DateTime? ERVENYESSEG, string? FOGLALASID, string? ELLINTKOD, string? ELLINTNEV, string? ELLEGYSKOD, string? ELLEGYSNEV, string? UTOLAGOSINTVALASZTAS,
        string? TORLESOKA, string? BNO);
}
