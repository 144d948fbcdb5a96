/*
 * Declares two positional records with the same thirteen fields in the same order; the first types
 * IF_EGYSEG as decimal, while the second types every field, IF_EGYSEG included, as string.
 */
using Elojegyzes.Data;
using LinqToDB;
using Microsoft.AspNetCore.DataProtection.XmlEncryption;

namespace Elojegyzes.Bll
{
    public record EgysEesztSetupKarbRec(decimal IF_EGYSEG, string EESZT_INTKOD, string EESZT_INTNEV, string EESZT_INTCIM, string EESZT_INTTEL, string IRSZ, string TELEPULES, string CIM, string EESZT_SZOLGALTATAS, string EHR_TIPUS, string BELSOKOD, string EGYSEGNEV, string AKTIVEGYSEG);
    /// <summary>
    /// As records, instances compare by value, so two built separately with equal strings are
    /// equal.
    /// </summary>
    public record EgysEesztSetupKarbRecH(string IF_EGYSEG, string EESZT_INTKOD, string EESZT_INTNEV, string EESZT_INTCIM, string EESZT_INTTEL, string IRSZ, string TELEPULES, string CIM, string EESZT_SZOLGALTATAS, string EHR_TIPUS, string BELSOKOD, string EGYSEGNEV, string AKTIVEGYSEG);
}
