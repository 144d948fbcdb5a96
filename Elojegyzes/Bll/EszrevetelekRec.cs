/*
 * Declares four immutable positional records with value equality, grouping fields for Eszrevetel
 * headers, their Tetel items, Tetel commenters and kezelo lookups.
 */
using System;
using LinqToDB.Mapping;
using LinqToDB;
using Elojegyzes.Data;
using LinqToDB.Data;
using System.Security.Claims;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// Id_Eszrevetel is a required int, while the three Fi_ decimals and both dates are nullable,
    /// so each of those may be absent.
    /// </summary>
    public record EszrevetelekRec(
        int Id_Eszrevetel,
        decimal? Fi_nyito,
        decimal? Fi_Modosito,
        decimal? Fi_lezaro,
        string Targy,
        string Szoveg,
        string Tipus,
        DateTime? CreaDatum,
        DateTime? ModDatum,
        string nyito,
        string modosito,
        string lezaro
    );
    /// <summary>
    /// ParentId and Fi_Kezelo are nullable, so a row can leave them without a value.
    /// </summary>
    public record EszrevetTetelRec(
        int Id_Tetel,
        int Fi_Eszrevetel,
        decimal? Fi_Kezelo,
        string Tipus,
        DateTime? CreaDatum,
        string Szoveg,
        int? ParentId,
        string KezeloNev
    );

    public record EszrevetTetelCommentRec
    (
        int Id_Tetel,
        string kezeloNev
    );

    public record KezeloForEszrevetelRec(
        decimal Id_Kezelo,
        string KezeloNev,
        string Elerhetoseg
    );
}
