/*
 * Defines an immutable positional record whose eighteen constructor parameters become init-only
 * properties, with equality comparing every value.
 */
using System;
using Newtonsoft.Json;

namespace Elojegyzes.Models;

/// <summary>
/// Fi_Kezelo is the only non-nullable decimal, so unlike Id_Eucard and Fi_Beteg it cannot hold
/// null.
/// </summary>
public record EuCardRec(decimal? Id_Eucard,
    decimal? Fi_Beteg,
    decimal Fi_Kezelo,
    string Orszag,
    string NyomtJel,
    string BiztSzam,
    string BiztAzon,
    string Kartya,
    DateTime? KartyaLejarat,
    DateTime? NyomtErvTol,
    DateTime? NyomtErvIg,
    string BiztNeve,
    string BiztCime,
    string CsaladNev,
    string KeresztNev,
    DateTime? Szuldat,
    string MunAzon,
    string TorzsSzam);
