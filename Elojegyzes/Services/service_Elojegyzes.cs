/*
 * Declares three positional records: a validated form record, an id-only record and a save record
 * with extra flags.
 */
using Elojegyzes;
using Elojegyzes.Models;
using LinqToDB;
using LinqToDB.Async;
using LinqToDB.Data;
using Microsoft.Data.SqlClient;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Services;

/// <summary>
/// Required rejects a null, empty or whitespace Email and EmailAddress rejects a malformed one, but
/// only when a DataAnnotations validator checks the record.
/// </summary>
public record BetegTempElojegyzes(
    decimal? idrendido,
    decimal? idegyseg,
    string egyseg,
    decimal? idvizsg,
    string vizsg,
    decimal? id_beteg,
    string Betegnev,
    string Anyjanev,
    DateTime? Szuldat,
    string Neme,
    [Required(ErrorMessage = "Az e-mail megadása kötelező!"), EmailAddress(ErrorMessage = "Érvénytelen e-mail cím!")]
    string Email,
    string Tel,
    DateTime? rendidoDatum);

/// <summary>
/// All three ids are non-nullable decimals, unlike the nullable ids in the other records.
/// </summary>
public record ElojegyzesAnonim(
    decimal idrendido,
    decimal idegyseg,
    decimal idvizsg);

/// <summary>
/// Omits the egyseg and vizsg text fields, has no validation attributes, and adds three bool flags
/// and an int perc.
/// </summary>
public record BetegTempElojegyzesSave(
    decimal? idrendido,
    decimal? idegyseg,
    decimal? idvizsg,
    decimal? id_beteg,
    string Betegnev,
    string Anyjanev,
    DateTime? Szuldat,
    string Neme,
    string Email,
    string Tel,
    bool adat,
    bool hozza,
    bool hirlev,
    int perc);
