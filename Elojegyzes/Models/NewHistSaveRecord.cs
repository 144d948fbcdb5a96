/*
 * Immutable positional record bundling save values; egyseg is its only non-nullable integer.
 */
using System;

namespace Elojegyzes.Models
{
    public record NewHistSaveRecord(int egyseg, string vizsgalat, string munkakor, int? kezelo, int? nover, DateTime? datum, int? beteg, int? dolgozo, int? beosztas, int? munkaado, int? uzem, int? id_v_tipus, int? idkart, int? vansablon);
}
