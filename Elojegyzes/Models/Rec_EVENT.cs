/*
 * Declares two positional records whose values are init-only; record equality compares every
 * component.
 */
using System;

namespace Elojegyzes.Models;

public record MagiReceptRec(
    decimal Id_Gyogysz,
    string GyogyszNev,
    decimal Fi_Kezelo,
    string MagiLeiras,
    string EesztKuld);
public record RecetToEsemneny(
    string nev,
    string kisz,
    int napidb,
    string dozis,
    int db,
    DateTime felirva); 
