/*
 * Reads and tidies records for the FESZService partial class: a per-day DocumentMobil row for each
 * beteg and kezelo pair, searches and name lookups over BEKORV and _BEKULDO, and the
 * FE_ELOZO_DATAOK rows of one FI_MUNKAVALLALO. Each method catches every exception, passes its own
 * name and the inner or outer message to As.LogTableInsert, and returns null, an empty list or an
 * empty string instead of throwing. GetDocumentMobil is the only method that writes: it blanks the
 * text of a row dated on another day before it looks up the current day's row. The BEKORV and
 * _BEKULDO queries all filter on ARCHIV == "N", so archived rows never reach the results.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Newtonsoft.Json;
using QRCoder;
using System.Data;
using System.Security.Cryptography;
using System.Text.Json;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Returns the pair's row for today whose Nyugta is "N", or null. It first empties SZOVEG
        /// and SZOVEG_ELMONDOTT on one row of the same pair dated on any other day, past or future.
        /// For example, with a row from yesterday holding text and no row for today, the call
        /// blanks yesterday's texts and then returns null.
        /// </summary>
        public GetDocumentMobil GetDocumentMobil(int beteg, int kezelo)
        {
            // The local clock is cut to a calendar day, so both queries compare by day and ignore
            // the time of DATUM.
            var date = DateOnly.FromDateTime(DateTime.Now);
            // Only the first matching row is taken, so a pair with several rows from other days
            // has one of them cleared per call. With no match, FirstOrDefault yields 0 and the
            // clearing block is skipped.
            var fi_document_mobil = Db.DocumentMobil
                .Where(d => d.FI_BETEG == beteg && d.FI_KEZELO == kezelo && DateOnly.FromDateTime(d.DATUM) != date)
                .Select(d => d.Id)
                .FirstOrDefault();
            As.AltMessage = "";
            if (fi_document_mobil > 0)
            {
                var rekord = Db.DocumentMobil.Find(fi_document_mobil);
                if (rekord != null)
                {
                    // The row is kept and only its two text columns are emptied.
                    rekord.SZOVEG = "";
                    rekord.SZOVEG_ELMONDOTT = "";
                    try
                    {
                        // As.DbLog is called before SaveChanges with the already blanked record,
                        // so the JSON it gets holds the empty texts even when the save then fails.
                        As.DbLog("DOCUMENT_MOBIL|" + rekord.Id, "save", JsonConvert.SerializeObject(rekord), "SaveDocumentMobil");
                        Db.SaveChanges();
                    }
                    catch (DbUpdateException e)
                    {
                        // A failed clear returns null at once, so the current-day lookup never
                        // runs in that call.
                        As.LogTableInsert("GetDocumentMobil", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                        return null;
                    }
                    catch (Exception e)
                    {
                        As.LogTableInsert("GetDocumentMobil", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                        return null;
                    }
                }
            }

            try
            {
                // The anonymous projection is mapped to GetDocumentMobil afterwards.
                // FirstOrDefault gives null when no row for today has Nyugta "N".
                var result = Db.DocumentMobil
                    .Where(d => d.FI_BETEG == beteg && d.FI_KEZELO == kezelo && DateOnly.FromDateTime(d.DATUM) == date && d.Nyugta == "N")
                    .Select(d => new
                    {
                        d.Id,
                        d.SZOVEG,
                        d.SZOVEG_ELMONDOTT,
                        d.DATUM,
                        d.FI_BETEG,
                        d.FI_KEZELO,
                        d.Nyugta
                    })
                    .Select(t => new GetDocumentMobil(t.Id, t.FI_BETEG, t.FI_KEZELO, t.SZOVEG, t.SZOVEG_ELMONDOTT, t.DATUM, t.Nyugta))
                    .FirstOrDefault();
                return result;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetDocumentMobil", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetDocumentMobil", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            // Reached only when the lookup threw.
            return null;
        }

        /// <summary>
        /// Both null and the empty string count as "no filter" and return every active row with a
        /// non-empty BELEPOKOD and KEZELONEV.
        /// </summary>
        public List<BekorvRec> GetBekorv(string ertek)
        {
            try
            {
                if (ertek == "" || ertek == null)
                {
                    var query = Db.BEKORV
                        .Where(t => t.ARCHIV == "N" && t.BELEPOKOD != "" && t.KEZELONEV != "")
                        .OrderBy(t => t.KEZELONEV)
                        .Select(t => new BekorvRec(t.ID_BEKORV, t.BELEPOKOD, t.KEZELONEV, t.ARCHIV))
                        .ToList();
                    return query;
                }
                else
                {
                    // A value matches either a BELEPOKOD prefix or any part of KEZELONEV. For
                    // example, "12" finds BELEPOKOD "1234" as well as a KEZELONEV containing "12".
                    // The non-empty checks of the unfiltered branch are not applied here.
                    var query = Db.BEKORV
                        .Where(t => t.ARCHIV == "N" && (t.BELEPOKOD.StartsWith(ertek) || t.KEZELONEV.Contains(ertek)))
                        .OrderBy(t => t.KEZELONEV)
                        .Select(t => new BekorvRec(t.ID_BEKORV, t.BELEPOKOD, t.KEZELONEV, t.ARCHIV))
                        .ToList();
                    return query;
                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetBekorv", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetBekorv", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return new List<BekorvRec>();
        }

        /// <summary>
        /// Gives the KEZELONEV for one ID_BEKORV, but only if that row is active and both of its
        /// name fields are non-empty. A missing row, a null name or an error all give "".
        /// </summary>
        public string BekorvPreLoad(decimal Id_Bekorv)
        {
            try
            {
                return Db.BEKORV
                    .Where(t => t.ID_BEKORV == Id_Bekorv && t.ARCHIV == "N" && t.BELEPOKOD != "" && t.KEZELONEV != "")
                    .OrderBy(t => t.KEZELONEV)
                    .Select(t => t.KEZELONEV)
                    .FirstOrDefault() ?? "";
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BekorvPreLoad", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("BekorvPreLoad", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return "";
        }

        /// <summary>
        /// Only the empty string counts as absent here. Each non-empty argument adds its own
        /// condition, and when both are given they must both hold. For example, ("12", "ab") needs
        /// a BELEPOKOD starting with "12" and a KEZELONEV containing "ab", unlike the
        /// single-argument overload, which accepts either.
        /// </summary>
        public List<BekorvRec> GetBekorv(string ertek1, string ertek2)
        {
            try
            {
                if (ertek1 == "" && ertek2 == "")
                {
                    var query = Db.BEKORV
                        .Where(t => t.ARCHIV == "N" && t.BELEPOKOD != "" && t.KEZELONEV != "")
                        .OrderBy(t => t.KEZELONEV)
                        .Select(t => new BekorvRec(t.ID_BEKORV, t.BELEPOKOD, t.KEZELONEV, t.ARCHIV))
                        .ToList();
                    return query;
                }
                else if (ertek1 != "" && ertek2 == "")
                {
                    var query = Db.BEKORV
                        .Where(t => t.ARCHIV == "N" && t.BELEPOKOD.StartsWith(ertek1))
                        .OrderBy(t => t.KEZELONEV)
                        .Select(t => new BekorvRec(t.ID_BEKORV, t.BELEPOKOD, t.KEZELONEV, t.ARCHIV))
                        .ToList();
                    return query;
                }
                else if (ertek1 == "" && ertek2 != "")
                {
                    var query = Db.BEKORV
                        .Where(t => t.ARCHIV == "N" && t.KEZELONEV.Contains(ertek2))
                        .OrderBy(t => t.KEZELONEV)
                        .Select(t => new BekorvRec(t.ID_BEKORV, t.BELEPOKOD, t.KEZELONEV, t.ARCHIV))
                        .ToList();
                    return query;
                }
                else
                {
                    var query = Db.BEKORV
                        .Where(t => t.ARCHIV == "N" && (t.BELEPOKOD.StartsWith(ertek1) && t.KEZELONEV.Contains(ertek2)))
                        .OrderBy(t => t.KEZELONEV)
                        .Select(t => new BekorvRec(t.ID_BEKORV, t.BELEPOKOD, t.KEZELONEV, t.ARCHIV))
                        .ToList();
                    return query;
                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetBekorv", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetBekorv", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return new List<BekorvRec>();
        }

        public List<BekuldoRec> GetBekuldoIntezmenyek()
        {
            try
            {
                // No ordering is applied, so rows come back in the order the query returns them. A
                // null BEKULDONEV is replaced by "" so every BekuldoRec gets a name string.
                var query = Db._BEKULDO
                    .Where(t => t.ARCHIV == "N")
                    .Select(t => new BekuldoRec(t.ID_BEKULDO, t.BEKULDONEV == null ? "" : t.BEKULDONEV, t.BEKULDOKOD))
                    .ToList();
                return query;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetBekuldoIntezmenyek", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetBekuldoIntezmenyek", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return new List<BekuldoRec>();
        }

        /// <summary>
        /// Gives the BEKULDONEV of one active ID_BEKULDO, or "" when there is no such row, the name
        /// is null or the query fails.
        /// </summary>
        public string BekuldIntPreLoad(decimal Id_Bekuldo)
        {
            try
            {
                return Db._BEKULDO
                    .Where(t => t.ID_BEKULDO == Id_Bekuldo && t.ARCHIV == "N")
                    .OrderBy(t => t.BEKULDONEV)
                    .Select(t => t.BEKULDONEV)
                    .FirstOrDefault() ?? "";
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BekuldIntPreLoad", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("BekuldIntPreLoad", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return "";
        }

        /// <summary>
        /// Returns every row for the given FI_MUNKAVALLALO, with no archive filter and no ordering.
        /// The list is empty both when no row exists and when the query fails, so callers cannot
        /// tell the two apart.
        /// </summary>
        public List<ElozoAdatokRec> GetElozoAdatok(decimal Fi_munkavallalo)
        {
            try
            {
                var query = Db.FE_ELOZO_DATAOK
                    .Where(t => t.FI_MUNKAVALLALO == Fi_munkavallalo)
                    .Select(t => new ElozoAdatokRec(t.ID_FE_ELOZO, t.FI_MUNKAVALLALO, t.CEG, t.TELEP, t.UZEM, t.MUNKAKOR, t.KEZD, t.VEGE, t.FI_KEZELO))
                    .ToList();
                return query;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetElozoAdatok", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetElozoAdatok", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return new List<ElozoAdatokRec>();
        }

    }
}
