/*
 * Defines two shapes for one kind of row with no logic: an immutable five-value positional record,
 * and a mutable class of nine settable properties, most of them nullable.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public record FeszUzemRecRec(decimal Id_uzem, string nev, decimal fi_telephely, bool jel, int db);

    public class FeszUzemRec
    {
        public decimal ID_UZEM { get; set; }
        public decimal FI_TELEPHELY { get; set; }
        public string? NEV { get; set; }
        public string? FI_KOD { get; set; }
        public DateTime? ervenyes_e { get; set; }
        public DateTime? ervenyes_v { get; set; }
        public decimal? SAP_ORGEH { get; set; }
        public string? IDEGEN_KOD { get; set; }
        public int db { get; set; }
    }
}
