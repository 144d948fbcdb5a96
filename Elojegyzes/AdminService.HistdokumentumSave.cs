/*
 * Reads, saves and journals document rows in HISTDOKUMENTUM that are keyed by a history value and
 * a description value, and adds byte-array search helpers and a template list for a unit.
 * GetHistdokumentumAll counts the matching rows. With fewer than two rows it loads the single row
 * through Getdoksi; otherwise it joins the text of each row in the order GetHistdokumentumById
 * returns them. HistdokumentumSave creates or updates a row, passes the content through
 * EncryptDocument and saves it. When the setup flag "Dokumentum naplózás" is "I", it then copies
 * the stored row into HISTDOKUMENTUM_NAPLO. Read errors are logged and give null, save errors are
 * logged and return the N message, and a successful save returns an empty string.
 */
using Elojegyzes.Data;
using Elojegyzes.Models;
using Elojegyzes.Models.Beteg;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Web;
using System.Xml.Serialization;
using System.Net.NetworkInformation;

using System.Net.Http;

namespace Elojegyzes
{
    public partial class AdminService
    {
        public HistdokumentumAll GetHistdokumentumAll(decimal hist, decimal id_leiras)
        {
            // The count picks the path: zero or one matching row takes the single-row branch, and
            // two or more are concatenated.
            var rr = db.HISTDOKUMENTUM
                .Count(h => h.FI_HISTORY == hist && h.FI_LEIRAS == id_leiras);
            if (rr < 2)
            {
                // With no matching row, FirstOrDefault gives null and the empty result below is
                // returned.
                var re = db.HISTDOKUMENTUM
                        .Where(h => h.FI_HISTORY == hist && h.FI_LEIRAS == id_leiras)
                        .Select(h => new GetNumberRec((decimal?)h.ID_HISTDOKUMENTUM))
                        .FirstOrDefault();
                if (re != null && re.Ertek != null)
                {
                    string doksi = Getdoksi((decimal)re.Ertek);
                    // In this branch the second value is the row id, while the multi-row result
                    // puts hist in that position.
                    return new HistdokumentumAll(doksi, re.Ertek, id_leiras, "");
                }
                // Empty text and zero ids when no row matches.
                return new HistdokumentumAll("", 0M, 0M, "");
            }
            // Rows come ordered by TIPBELSOSRSZ and then MODDATUM, so the joined text follows that
            // order.
            List<HistdokumentumId> dab = GetHistdokumentumById(hist, id_leiras);
            String doks = "";
            for (int a = 0; a < dab.Count(); a++)
            {
                String doksz = Getdoksi(dab[a].id);
                // A null part counts as empty so joining goes on, e.g. "A", null, "B" gives "AB".
                if (doksz == null)
                    doksz = "";
                doks = doks + doksz;

            }
            return new HistdokumentumAll(doks, hist, id_leiras, "");
        }
        public List<HistdokumentumId> GetHistdokumentumById(decimal history, decimal leiras)
        {
            try
            {
                // The first projection selects only the id column before each id is wrapped in a
                // HistdokumentumId.
                return db.HISTDOKUMENTUM
                       .Where(h => h.FI_HISTORY == history && h.FI_LEIRAS == leiras)
                       .OrderBy(h => h.TIPBELSOSRSZ)
                       .ThenBy(h => h.MODDATUM)
                       .Select(h => new { h.ID_HISTDOKUMENTUM })
                       .Select(t => new HistdokumentumId(t.ID_HISTDOKUMENTUM))
                      .ToList();
            }
            catch (DbUpdateException dbu)
            {
                // The inner exception message is logged when present, and the method then falls
                // through to return null instead of throwing.
                LogTableInsert("GetHistdokumentumById", "select", dbu.InnerException == null ? dbu.Message : dbu.InnerException.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("GetHistdokumentumById", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
            }
            return null;
        }
        /// <summary>
        /// An id_doksi of 0 creates a new row, and any other value loads that row with Find.
        /// </summary>
        public string HistdokumentumSave(decimal hist, decimal id_leiras, decimal id_doksi, string doc, decimal kezelo)
        {
            Data.Entities.HISTDOKUMENTUM h = new Data.Entities.HISTDOKUMENTUM();
            if (id_doksi != 0)
                h = db.HISTDOKUMENTUM.Find(id_doksi);
            if (id_doksi == 0)
            {
                // Only new rows get these owner fields, so an update keeps the original history,
                // description, date, type and handler.
                h.FI_HISTORY = hist;
                h.FI_LEIRAS = id_leiras;
                h.MODDATUM = DateTime.Now;
                h.TIPUS = "U";
                h.FI_KEZELO = kezelo;
            }
            // The label depends only on length: a 5-character doc is marked NONE and a 9-character
            // doc AES256, while the content goes through EncryptDocument in both cases.
            if (doc.Length > 8)
                h.CRYPT = "AES256";
            else
                h.CRYPT = "NONE";

            h.SZOVEG_NEW = EncryptDocument(doc);
            // Only new rows are added. An existing row is already tracked by Find, so SaveChanges
            // writes its changes.
            if (id_doksi == 0)
                db.HISTDOKUMENTUM.Add(h);
            try
            {
                // The serialized entity is passed to DbLog before the save is attempted.
                DbLog("HISTDOKUMENTUM|" + hist.ToString(), "SAVE", JsonConvert.SerializeObject(h), "HistdokumentumSave");
                db.SaveChanges();
                if (F_setup("Dokumentum naplózás") == "I")
                {
                    // The journal id comes from GetIdOszto before the insert, and the cast needs a
                    // non-null result.
                    decimal id_naplo = (decimal)GetIdOszto("HISTDOKUMENTUM_NAPLO", "ID_HISTDOKUMENTUM");
                    try
                    {
                        // The row is read back from the database so the journal gets the stored
                        // values, including SZOVEG and TIPBELSOSRSZ, which this method never sets.
                        var record = db.HISTDOKUMENTUM
                            .Where(x => x.ID_HISTDOKUMENTUM == h.ID_HISTDOKUMENTUM)
                            .Select(x => new { x.FI_LEIRAS, x.TIPBELSOSRSZ, x.SZOVEG_NEW, x.TIPUS, x.CRYPT, x.SZOVEG })
                            .FirstOrDefault();
                        if (record != null)
                        {
                            // ID_OLD links the journal entry to its source row, and MODDATUM is
                            // the journal time, not the source row's time.
                            Data.Entities.HISTDOKUMENTUM_NAPLO n = new Data.Entities.HISTDOKUMENTUM_NAPLO
                            {
                                ID_HISTDOKUMENTUM = id_naplo,
                                FI_HISTORY = hist,
                                FI_LEIRAS = record.FI_LEIRAS,
                                TIPBELSOSRSZ = record.TIPBELSOSRSZ,
                                SZOVEG_NEW = record.SZOVEG_NEW,
                                FI_KEZELO = kezelo,
                                MODDATUM = DateTime.Now,
                                ID_OLD = h.ID_HISTDOKUMENTUM,
                                TIPUS = record.TIPUS,
                                CRYPT = record.CRYPT,
                                SZOVEG = record.SZOVEG,
                            };
                            db.HISTDOKUMENTUM_NAPLO.Add(n);
                            db.SaveChanges();

                        }
                    }
                    catch (DbUpdateException dbu)
                    {
                        LogTableInsert("HISTDOKUMENTUM_NAPLO", "insert", dbu.InnerException?.Message ?? dbu.Message, GetKezelo());
                        // By this point the main row is already saved, so a journal failure
                        // reports an error even though the document change is stored.
                        return N("Nem sikerült a mentés!");
                    }
                    catch (Exception ex)
                    {
                        LogTableInsert("HISTDOKUMENTUM_NAPLO", "insert", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                        return N("Nem sikerült a mentés!");
                    }
                }
            }
            catch (DbUpdateException dbu)
            {
                // Catches failures from DbLog, the main save or GetIdOszto, logs them and returns
                // the failure message.
                LogTableInsert("HistdokumentumSave", "insert/update", dbu.InnerException == null ? dbu.Message : dbu.InnerException.Message, GetKezelo());
                return N("Nem sikerült a mentés!");
            }
            catch (Exception ex)
            {
                LogTableInsert("HistdokumentumSave", "insert/update", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
                return N("Nem sikerült a mentés!");
            }

            return "";
        }
        /// <summary>
        /// Overwrites SZOVEG_NEW of an existing row with the given bytes and leaves CRYPT
        /// unchanged. Errors are logged and not passed to the caller.
        /// </summary>
        public void doski(decimal id, byte[] szoveg)
        {
            Data.Entities.HISTDOKUMENTUM h = new Data.Entities.HISTDOKUMENTUM();
            h = db.HISTDOKUMENTUM.Find(id);
            h.SZOVEG_NEW = szoveg;

            try
            {
                db.SaveChanges();
            }
            catch (DbUpdateException dbu)
            {
                LogTableInsert("doski", "update", dbu.InnerException?.Message ?? dbu.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("doski", "update", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
        }
        public void AppendSpecifiedByte(ref byte[] dst, byte src)
        {
            // Each call allocates and copies the whole array, so appending n bytes one at a time
            // costs quadratic work.
            Array.Resize(ref dst, dst.Length + 1);
            dst[dst.Length - 1] = src;
        }
        public static byte[] ReplaceBytes(byte[] src, byte[] search, byte[]? repl)
        {
            // A null replacement returns src itself, and no match also returns the same array
            // instance.
            if (repl is null) return src;
            byte[] dst = src;
            int index = FindBytes(src, search);
            if (index >= 0)
            {
                // Only the first match is replaced. E.g. src of 10 bytes, a 3-byte match at index
                // 4 and a 5-byte repl: dst has 12 bytes, 4 bytes are copied first, then the 5
                // replacement bytes, then 3 bytes from src index 7 into dst index 9.
                dst = new byte[src.Length - search.Length + repl.Length];
                // before found array
                Buffer.BlockCopy(src, 0, dst, 0, index);
                // repl copy
                Buffer.BlockCopy(repl, 0, dst, index, repl.Length);
                // rest of src array
                Buffer.BlockCopy(
                    src,
                    index + search.Length,
                    dst,
                    index + repl.Length,
                    src.Length - (index + search.Length));
            }
            return dst;
        }
        public static int FindBytes(byte[] src, byte[] find)
        {
            // Null or empty inputs, or a pattern longer than the source, give -1.
            if (src == null || find == null || src.Length == 0 || find.Length == 0 || find.Length > src.Length)
                return -1;

            // The bound keeps src[i + j] in range, e.g. a 5-byte src and 2-byte find test i from 0
            // to 3.
            for (int i = 0; i < src.Length - find.Length + 1; i++)
                if (src[i] == find[0])
                {
                    for (int j = 0; j < find.Length; j++)
                    {
                        // The first mismatch ends this start position, and reaching the last
                        // pattern byte returns the earliest match.
                        if (src[i + j] != find[j]) break;
                        else if (j == find.Length - 1) { return i; }
                    }
                }
            return -1;
        }
        public List<SablonListRec> GetSablonList(decimal egyseg)
        {
            try
            {
                // Lists the templates of one unit sorted by MEGNEV. The fourth field is left
                // empty, so no template text is loaded, and the method returns null on error.
                return db._SZOVEG
                         .Where(t => t.FI_EGYSEG == egyseg)
                         .OrderBy(t => t.MEGNEV)
                         .Select(t => new { t.ID_SZOVEG, t.FI_EGYSEG, t.MEGNEV })
                         .Select(t => new SablonListRec(t.ID_SZOVEG, t.FI_EGYSEG, t.MEGNEV, ""))
                          .ToList();
            }
            catch (DbUpdateException dbu)
            {
                LogTableInsert("GetSablonList", "select", dbu.InnerException?.Message ?? dbu.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("GetSablonList", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return null;
        }
    }
}
