/*
 * Holds one row of values in an immutable record that is compared by value, not by reference.
 */
using System;
using System.Threading.Tasks;

using LinqToDB;
using Elojegyzes.Data;
using Task = System.Threading.Tasks.Task;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// Only Id_Szakvelemeny and Sorszam are non-nullable; every string and both dates may be null.
    /// </summary>
    public record SzakvelemenyRec(decimal Id_Szakvelemeny, string? Kezelo, string? Egyseg,
                                  string? Gyogysz, string? Bno, decimal Sorszam,
                                  DateTime? Datum_Tol, DateTime? Datum_Ig,
                                  string? Dozis, string? Eupontok, string? Tetelek,
                                  string? Old, string? Aktiv, string? Jogcim);
}
