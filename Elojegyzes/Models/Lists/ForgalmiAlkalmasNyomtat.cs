/*
 * Positional record holding one row of values, where two records are equal when all their members
 * match; only belepokod, kezeloorvos and erkezesido are non-nullable.
 */
using System;

namespace Elojegyzes.Models.Lists
{
    public record ForgalmiAlkalmasNyomtat(string belepokod, string? kezelonev, string? munkavallalo, DateTime? szuldat, string? anyja, string? jellegnev, string? tipusnev, string? FI_FE_V_JELLEG_TIPKOD, string? jelleg_kod, decimal kezeloorvos, int? db, string? eredmeny, DateTime erkezesido, string? torzsszam, string? uzemnev, string? munkakornev);
}
