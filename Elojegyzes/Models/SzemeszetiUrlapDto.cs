/*
 * Holds one form's data as an immutable positional record: an integer key, two nullable decimals,
 * a long run of nullable text fields grouped by shared prefixes with od and os variants, and two
 * nullable timestamps. It has no logic of its own, and the System import is there only for
 * DateTime.
 */
using System;

namespace Elojegyzes.Models
{
    /// <summary>
    /// No parameter has a default, so every construction must supply all values in this order or by
    /// name. Only Id_urlap cannot be null. Record equality compares every property, so two
    /// instances with the same Id_urlap but different text are unequal.
    /// </summary>
    public record SzemeszetiUrlapDto(
     int Id_urlap,
     decimal? FI_HISTORY,
     decimal? FI_KEZELO,
     string? AltAnamnezis,
     string? SzemeszetiAnamnezis,
     string? Sut_od,
     string? Sut_od_Dsph,
     string? Sut_od_Dcyl,
     string? Sut_os,
     string? Sut_os_Dsph,
     string? Sut_os_Dcyl,
     string? Sut_Add,
     string? Suk_od,
     string? Suk_od_Dsph,
     string? Suk_od_Dcyl,
     string? Suk_os,
     string? Suk_os_Dsph,
     string? Suk_os_Dcyl,
     string? Ar_od,
     string? Ar_od_Dsph,
     string? Ar_od_Dcyl,
     string? Ar_os,
     string? Ar_os_Dsph,
     string? Ar_os_Dcyl,
     string? Latas_od,
     string? Latas_od_Dsph,
     string? Latas_od_Dcyl,
     string? Latas_od_Box,
     string? Latas_os,
     string? Latas_os_Dsph,
     string? Latas_os_Dcyl,
     string? Latas_os_Box,
     string? Empty_Box,
     string? Tkorrekcio_od,
     string? Tkorrekcio_od_Dsph,
     string? Tkorrekcio_od_Dcyl,
     string? Tkorrekcio_os,
     string? Tkorrekcio_os_Dsph,
     string? Tkorrekcio_os_Dcyl,
     string? Tkorrekcio_Add,
     string? Kkorrekcio_od,
     string? Kkorrekcio_od_Dsph,
     string? Kkorrekcio_od_Dcyl,
     string? Kkorrekcio_os,
     string? Kkorrekcio_os_Dsph,
     string? Kkorrekcio_os_Dcyl,
     string? Kkorrekcio_PD,
     string? Reslampa,
     string? Szenfenek,
     string? Szinlatas,
     string? Velemeny,
     DateTime? Crea_datum,
     DateTime? Moddatum,
     string? Kezelonev,
     string? Latas_od_text,
     string? Latas_os_text
     );

}
