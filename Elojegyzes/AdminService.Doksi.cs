/*
 * Turns stored document bytes from the HISTDOKUMENTUM and HISTDOKUMENTUM_NAPLO tables back into
 * text, and encodes text for storage. The CRYPT column picks the format. Null or empty sends the
 * bytes to Uncompress, "NONE" means plain Windows-1250 text, and any other value means
 * ADVAPI32.Decrypt with a fixed key. The three readers share this choice, and EncryptDocument
 * produces either the encrypted or the plain form. GetHistdokumentum and GetHistdokumentumList
 * find documents by history and description ids and return their text together with the
 * description name.
 */
using System.Data;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Beteg;
using LinqToDB;
using LinqToDB.EntityFrameworkCore;
using LinqToDB.SqlQuery;
using LinqToDB.Tools;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using QRCoder;
using System.Numerics;
using System.Reflection.PortableExecutable;
using System.Security.AccessControl;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Loads one document by id and decodes it by its CRYPT marker. SingleOrDefault gives an
        /// empty string for a missing id and throws if the id matches more than one row.
        /// </summary>
        public string Getdoksi(decimal id_histdok)
        {
            Crypt crypt = new Crypt();

            Doksik doc = db.HISTDOKUMENTUM.Where(h => h.ID_HISTDOKUMENTUM == id_histdok)
                  .Select(h => new Doksik()
                  {
                      Id_histdokumentum = h.ID_HISTDOKUMENTUM,
                      Szoveg = h.SZOVEG_NEW,
                      crypt = h.CRYPT == null ? "" : h.CRYPT

                  }).SingleOrDefault();
            if (doc != null)
            {
                if (doc.crypt == "")
                {
                    return Uncompress(doc.Szoveg);
                }
                else if (doc.crypt == "NONE")
                {
                    int l = doc.Szoveg.Length;
                    // Every byte of the array is read as one Windows-1250 character.
                    return Encoding.GetEncoding(1250).GetString(doc.Szoveg, 0, l);
                }
                else
                {
                    return ADVAPI32.Decrypt(doc.Szoveg, "<document-encryption-key>");
                }
            }
            else { return ""; }

        }
        /// <summary>
        /// Applies the same decoding to bytes the caller already holds. A null marker counts as "",
        /// and null bytes give an empty string rather than an exception.
        /// </summary>
        public string GetDoksi(byte[] doksi, string crypt_)
        {
            if (crypt_ == null)
            {
                crypt_ = "";
            }
            if (doksi != null)
            {
                if (crypt_ == "")
                {
                    return Uncompress(doksi);
                }
                else if (crypt_ == "NONE")
                {
                    int l = doksi.Length;
                    return Encoding.GetEncoding(1250).GetString(doksi, 0, l);
                }
                else
                {
                    return ADVAPI32.Decrypt(doksi, "<document-encryption-key>");
                }
            }
            else { return ""; }
        }
        /// <summary>
        /// Works like Getdoksi but reads the HISTDOKUMENTUM_NAPLO table, so an id absent there
        /// yields "".
        /// </summary>
        public string GetdoksiNaplo(decimal id_histdok)
        {
            Crypt crypt = new Crypt();

            Doksik doc = db.HISTDOKUMENTUM_NAPLO.Where(h => h.ID_HISTDOKUMENTUM == id_histdok)
                  .Select(h => new Doksik()
                  {
                      Id_histdokumentum = h.ID_HISTDOKUMENTUM,
                      Szoveg = h.SZOVEG_NEW,
                      crypt = h.CRYPT == null ? "" : h.CRYPT

                  }).SingleOrDefault();
            if (doc != null)
            {
                if (doc.crypt == "")
                {
                    return Uncompress(doc.Szoveg);
                }
                else if (doc.crypt == "NONE")
                {
                    int l = doc.Szoveg.Length;
                    return Encoding.GetEncoding(1250).GetString(doc.Szoveg, 0, l);
                }
                else
                {
                    return ADVAPI32.Decrypt(doc.Szoveg, "<document-encryption-key>");
                }
            }
            else { return ""; }
        }
        /// <summary>
        /// Text longer than 8 characters is encoded as Windows-1250 and then encrypted. Text of up
        /// to 8 characters comes back as raw bytes, the form the "NONE" branch of the readers
        /// decodes. A null doc throws on Length.
        /// </summary>
        public byte[] EncryptDocument(string doc)
        {
            if (doc.Length > 8)
            {
                return ADVAPI32.Encrypt(Encoding.GetEncoding(1250).GetBytes(doc), "<document-encryption-key>");
            }
            else
            {
                return Encoding.GetEncoding(1250).GetBytes(doc);
            }
        }
        /// <summary>
        /// Returns the decoded text, the document id and the description name for the first
        /// document matching both ids. For example, when no row has FI_HISTORY 5 and FI_LEIRAS 3,
        /// the result is ("", 0, "") even if description 3 exists.
        /// </summary>
        public (string, decimal, string) GetHistdokumentum(decimal hist, decimal id_leiras)
        {
            string leirasnev = db._LEIRAS.Where(l => l.ID_LEIRAS == id_leiras).Select(l => l.LEIRASNEV).FirstOrDefault();
            // The Count query and the FirstOrDefault below run as two separate database queries.
            if (db.HISTDOKUMENTUM.Where(h => h.FI_HISTORY == hist && h.FI_LEIRAS == id_leiras).Count() != 0)
            {
                GetNumberRec r = db.HISTDOKUMENTUM.Where(h => h.FI_HISTORY == hist && h.FI_LEIRAS == id_leiras)
                    .Select(h => new GetNumberRec(h.ID_HISTDOKUMENTUM)).FirstOrDefault();
                if (r != null)
                {
                    // A null Ertek is treated the same as no matching row.
                    if (r.Ertek != null)
                    {
                        return (Getdoksi((decimal)r.Ertek), (decimal)r.Ertek, leirasnev);
                    }
                    else
                    {
                        return ("", 0, "");
                    }
                }
                else
                {
                    return ("", 0, "");
                }
            }
            else
            {
                return ("", 0, "");
            }
        }
        /// <summary>
        /// Builds one entry per document row whose history id is in the array. Each entry carries
        /// the text returned by GetHistdokumentumAll and the description name.
        /// </summary>
        public List<HistdokumentumAll> GetHistdokumentumList(decimal[] history)
        {
            // The set drops duplicate ids before they are used in the query's Contains filter.
            HashSet<decimal> histHmap = history.ToHashSet();
            List<HistdokumentumAll> ch = new List<HistdokumentumAll>();
            List<HistdokumentumAll> hists = new List<HistdokumentumAll>();
            try
            {
                var v = from h in db.HISTDOKUMENTUM
                        join l in db._LEIRAS on h.FI_LEIRAS equals l.ID_LEIRAS
                        where histHmap.Contains(h.FI_HISTORY)
                        select new { hist = h.FI_HISTORY, id_leiras = h.FI_LEIRAS, leirasnev = l.LEIRASNEV, kotelez = l.KOTELEZO };
                hists = v.Select(s => new HistdokumentumAll(s.kotelez, s.hist, s.id_leiras, s.leirasnev)).ToList();

            }
            catch (DbUpdateException e)
            {
                // Logs the inner exception's message when there is one. The exception leaves hists
                // empty, so the method returns an empty list instead of throwing.
                LogTableInsert("GetHistdokumentumList", "select",
                 e.InnerException == null ? e.Message : e.InnerException.Message, GetKezelo());
            }
            for (int i = 0; i < hists.Count; i++)
            {
                // Each row makes its own GetHistdokumentumAll call with that row's history and
                // description ids.
                HistdokumentumAll tartalom = GetHistdokumentumAll((decimal)hists[i].history, (decimal)hists[i].id_leiras);
                ch.Add(new HistdokumentumAll(tartalom.Doksi, hists[i].history, hists[i].id_leiras, hists[i].leirasnev));
            }
            return ch;
        }
    }
}
