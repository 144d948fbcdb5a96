/*
 * Declares two immutable positional records for selection results. The second repeats the first's
 * six fields in the same order and adds more, so neither record derives from the other.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.Update.Internal;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace Elojegyzes.Models
{
    #region Select


            /// <summary>
            /// Record equality compares all six values, so two rows with the same Id_egyseg but a
            /// different Jel are unequal.
            /// </summary>
            public record EgysegSelect(
    bool Jel,
    decimal Id_egyseg,
    string  filenev,
    string  szoveg,
    string tipusnev,
    int tipusid
);

/// <summary>
/// The int? fields may hold null, unlike tipusid.
/// </summary>
public record EgysegSelectForms(
    bool Jel,
    decimal Id_egyseg,
    string filenev,
    string szoveg,
    string tipusnev,
    int tipusid,
    int? mt,
    int? mb,
    int? ml,
    int? mr,
    int? paperW,
    int? paperH,
    string lathato,
    string tech,
    string oriont,
    DateTime ervenyes,
    string verzio,
    int? fi_header,
    int? fi_footer

);

#endregion
}
