/*
 * Reads and writes several tables through the shared Db context: it deletes and saves
 * FE_HALLASGORBE rows, adds a JAROBETEG row built from a HISTORY row, updates a JAROBETEG and a
 * HISTORY row together, saves an EU_CARD with an EU_CARD_LOG copy, and lists EESZT_RECEPT_LISTA
 * rows. Each write passes the entity to As.DbLog before SaveChanges. Most failures are logged with
 * As.LogTableInsert and turned into a message through Cc, while success returns an empty string.
 * SanitizeHtml strips scripts, event attributes, script-like URLs and tags outside an allowed
 * list. SanitizeText does not change text; it reports the first forbidden character or word it
 * finds.
 */
using Elojegyzes;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Deletes the FE_HALLASGORBE row with the given id, if one exists. Every path returns
        /// null, so the caller cannot tell a delete from a missing id or a failure. Failures show
        /// only in the log table, under the name GetHallasgorbeById with action select.
        /// </summary>
        public FeHallasgorbeClass GetHallasgorbeDel(decimal id)
        {
            try
            {
                FE_HALLASGORBE? sor = Db.FE_HALLASGORBE.Where(t => t.ID_HALLAS == id).FirstOrDefault();
                if (sor != null)
                {
                    Db.Remove(sor);
                    // The row is logged before SaveChanges, so the log entry exists even when the
                    // delete then fails.
                    As.DbLog("FE_HALLASGORBE" + "|" + sor.ID_HALLAS.ToString(), "delete", JsonConvert.SerializeObject(sor), "HallasgorbeDel");
                    Db.SaveChanges();
                }
            }
            catch (DbUpdateException e)
            {
                string teljeshiba = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("GetHallasgorbeById", "select", teljeshiba, As.GetKezelo());
            }
            catch (Exception e)
            {
                string teljeshiba = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("GetHallasgorbeById", "select", teljeshiba, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Adds a JAROBETEG row keyed by the HISTORY id, with the treating user, the arrival time
        /// and a fresh journal number. The HISTORY row must exist. Otherwise sor is null, the next
        /// line throws, and this happens outside any try, so the exception reaches the caller.
        /// </summary>
        public string JarobetegKimaradt(decimal id, int tip)
        {
            GetNumberTwoDateTimeRec sor = Db.HISTORY.Where(h => h.ID_HISTORY == id)
                .Select(h => new GetNumberTwoDateTimeRec(h.FI_KEZELOORVOS, h.FI_EGYSEG, h.ERKEZESIDO)).FirstOrDefault();
            // The treating physician stored on the visit is used. When it is empty, the current
            // user from As.GetKezelo takes its place.
            decimal kezelo = 0;
            if (sor.Ertek1 == null)
            {
                kezelo = As.GetKezelo();
            }
            else
            {
                kezelo = sor.Ertek1.Value;
            }

            JAROBETEG sor2 = new JAROBETEG();
            sor2.IF_JAROBETEG = id;
            sor2.FI_KEZELO = kezelo;
            sor2.MODDATUM = sor.Ertek3;
            // tip 1 passes "E" to us.GetNaploszam, and any other tip passes "J". The unit (Ertek2)
            // must be non-null, and the returned text must parse as a decimal. A failure in either
            // throws outside the try.
            if (tip == 1)
            {
                sor2.NAPLOSZAM = decimal.Parse(us.GetNaploszam((int)sor.Ertek2!.Value, sor.Ertek3, "E", kezelo));
            }
            else
            {
                sor2.NAPLOSZAM = decimal.Parse(us.GetNaploszam((int)sor.Ertek2!.Value, sor.Ertek3, "J", kezelo));
            }
            Db.JAROBETEG.Add(sor2);
            try
            {
                // The log entry carries the visit id, because IF_JAROBETEG is set to it rather
                // than to a generated key.
                As.DbLog("JAROBETEG" + "|" + sor2.IF_JAROBETEG.ToString(), "save", JsonConvert.SerializeObject(sor2), "JarobetegKimaradt");
                Db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                return Cc("Nem sikerült a mentés.");
            }
        }

        /// <summary>
        /// Saves one FE_HALLASGORBE row. A positive id_hallas loads the existing row with Find. If
        /// no row matches, sor is null, the first assignment throws, and the general catch returns
        /// the error message. An id of zero or less keeps the new object.
        /// </summary>
        public string SavcHallasgorbe(SaveHallas s)
        {
            try
            {
                FE_HALLASGORBE sor = new FE_HALLASGORBE();
                decimal ids = 0;
                if (s.id_hallas > 0)
                {
                    sor = Db.FE_HALLASGORBE.Find(s.id_hallas)!;
                }
                sor.DATUM = s.datum; 
                sor.FI_BETEG = s.fi_beteg;

                // Each of the twenty values maps null to a null column and otherwise goes through
                // decimal.Parse with the current culture. Example: "25" becomes 25. An empty or
                // non-numeric string throws FormatException, which is caught below, so nothing is
                // saved and the error message is returned.
                sor.B125 = s.b125 != null ? decimal.Parse(s.b125) : null;
                sor.B250 = s.b250 != null ? decimal.Parse(s.b250) : null;
                sor.B500 = s.b500 != null ? decimal.Parse(s.b500) : null;
                sor.B1000 = s.b1000 != null ? decimal.Parse(s.b1000) : null;
                sor.B1500 = s.b1500 != null ? decimal.Parse(s.b1500) : null;
                sor.B2000 = s.b2000 != null ? decimal.Parse(s.b2000) : null;
                sor.B3000 = s.b3000 != null ? decimal.Parse(s.b3000) : null;
                sor.B4000 = s.b4000 != null ? decimal.Parse(s.b4000) : null;
                sor.B6000 = s.b6000 != null ? decimal.Parse(s.b6000) : null;
                sor.B8000 = s.b8000 != null ? decimal.Parse(s.b8000) : null;
                sor.J125 = s.j125 != null ? decimal.Parse(s.j125) : null;
                sor.J250 = s.j250 != null ? decimal.Parse(s.j250) : null;
                sor.J500 = s.j500 != null ? decimal.Parse(s.j500) : null;
                sor.J1000 = s.j1000 != null ? decimal.Parse(s.j1000) : null;
                sor.J1500 = s.j1500 != null ? decimal.Parse(s.j1500) : null;
                sor.J2000 = s.j2000 != null ? decimal.Parse(s.j2000) : null;
                sor.J3000 = s.j3000 != null ? decimal.Parse(s.j3000) : null;
                sor.J4000 = s.j4000 != null ? decimal.Parse(s.j4000) : null;
                sor.J6000 = s.j6000 != null ? decimal.Parse(s.j6000) : null;
                sor.J8000 = s.j8000 != null ? decimal.Parse(s.j8000) : null;

                // Only a new object still has ID_HALLAS 0 and needs Add. A row loaded by Find is
                // already tracked, so SaveChanges writes its changes without Add.
                if (sor.ID_HALLAS == 0)
                {
                    Db.FE_HALLASGORBE.Add(sor);
                }

                // For a new row the logged key is still 0, because the log runs before
                // SaveChanges.
                As.DbLog("FE_HALLASGORBE" + "|" + sor.ID_HALLAS.ToString(), "save", JsonConvert.SerializeObject(sor), "SavcHallasgorbe");
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                string teljeshiba = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("SavcHallasgorbe", "select", teljeshiba, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            catch (Exception e)
            {
                string teljeshiba = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("SavcHallasgorbe", "select", teljeshiba, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            return "";
        }

        /// <summary>
        /// Updates the JAROBETEG and HISTORY rows that share the id Id_History, with one
        /// SaveChanges for both. When Id_History is zero or less, both objects are new but never
        /// added to Db. SaveChanges then stores nothing for them, and the method still returns "".
        /// A positive id with no matching row leaves sor or sor2 null, which throws and returns the
        /// error message.
        /// </summary>
        public string SaveOepKodok(OepKodokRec s)
        {
            try
            {
                JAROBETEG sor = new JAROBETEG();
                HISTORY sor2 = new HISTORY();
                decimal ids = 0;
                if (s.Id_History > 0)
                {
                    sor = Db.JAROBETEG.Find(s.Id_History)!;
                    sor2 = Db.HISTORY.Find(s.Id_History)!;
                }

                sor.IF_JAROBETEG = s.Id_History;
                sor.VISSZRENDIDO = s.VisszrendIdo;
                sor.FI_JARTERKAT = s.Fi_Jarterkat;
                sor.FI_ELLATAS_TIPUSA = s.Fi_elatipp;
                sor.FI_RONTGKERES = s.Fi_Rontgenkeres;
                sor2.NAPLO = s.Naploszam;
                sor.FI_FIZIOKERES = s.Fi_Fiziokeres;
                sor.FI_CTKERES = s.Fi_Ctkeres;
                sor.FI_KERESOKEP = s.Fi_Keresokep;
                sor.FI_ELLJELLEG = s.Fi_Elljelleg;
                sor.FI_JARTOVSORS = s.Fi_Jartovsors;
                sor.RECEPTSZAM = s.Receptszam;
                sor.SESZKSZAM = s.Seszkszam;
                sor.FURDOSZAM = s.Furdoszam;
                // Fi_Kezelo and Moddatum must have values. A null cast throws, is caught, and
                // returns the error message. Fi_Kezelo is also written to HISTORY.FI_KEZELOORVOS
                // further down.
                sor.FI_KEZELO = (decimal)s.Fi_Kezelo!;
                sor.MODDATUM = (DateTime)s.Moddatum!;
                sor.FI_KOD = s.Fi_Kod;
                sor.FI_UTIKOLSTEG = s.Fi_Utikoltseg;
                sor.FI_LABKERES = s.Fi_Labkeres;
                sor.FI_BALESETJELZ = s.Fi_Balesetjelz;
                sor.FI_ALKOHOL = s.Fi_Alkohol;
                sor.NAPZAR = s.Napzar;
                sor.FI_ESEM_STATUS = s.Fi_EsemStatus;
                sor2.FI_BEKORV = s.BekorvKod;
                sor2.FI_BEKULDO = s.BekKod;
                sor2.FI_KEZELOORVOS = s.Fi_Kezelo;
                sor2.FI_KEZELOORVOS_2 = s.Fi_Kezelo2;
                sor2.BIZALMAS = s.Bizalmas;
                // Only the JAROBETEG object is logged, though the HISTORY fields are saved in the
                // same call.
                As.DbLog("JAROBETEG" + "|" + sor.IF_JAROBETEG.ToString(), "save", JsonConvert.SerializeObject(sor), "SaveOepKodok");
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                // On failure the user gets a popup message and the caller gets a separate message
                // string.
                As.SetPopmessage(As.Cc("Nem sikerült a mentés!"));
                string teljeshiba = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("SaveOepKodok", "select", teljeshiba, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            catch (Exception e)
            {
                As.SetPopmessage(As.Cc("Nem sikerült a mentés!"));
                string teljeshiba = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("SaveOepKodok", "select", teljeshiba, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            return "";
        }

        /// <summary>
        /// Updates the EU_CARD found by Id_Eucard, or adds a new card when none is found. On
        /// success it then appends an EU_CARD_LOG row. The Find runs outside the try, so an error
        /// there reaches the caller.
        /// </summary>
        public string SaveEuTaj(EuCardRec e)
        {
            EU_CARD sor = new EU_CARD();
            EU_CARD sor1 = Db.EU_CARD.Find(e.Id_Eucard)!;

            if (sor1 != null)
            {
                sor1.FI_BETEG = e.Fi_Beteg;
                sor1.ORSZAG = e.Orszag;
                sor1.NYOMT_JEL = e.NyomtJel;
                sor1.BIZT_SZAM = e.BiztSzam;
                sor1.BIZT_AZON = e.BiztAzon;
                sor1.KARTYA = e.Kartya;
                sor1.KARTYA_LEJARAT = e.KartyaLejarat;
                sor1.NYOMT_ERV_TOL = e.NyomtErvTol;
                sor1.NYOMT_ERV_IG = e.NyomtErvIg;
                sor1.BIZT_NEVE = e.BiztNeve;
                sor1.BIZT_CIME = e.BiztCime;
                sor1.CSALADNEV = e.CsaladNev;
                sor1.KERESZTNEV = e.KeresztNev;
                sor1.SZULDAT = e.Szuldat;
                sor1.MUN_AZON = e.MunAzon;
                sor1.TORZSSZAM = e.TorzsSzam;
                // The log key uses the incoming Id_Eucard in both branches. For a new card it is
                // the id that was passed in, not the key of the stored row.
                Db.EU_CARD.Update(sor1);
                As.DbLog("EU_CARD" + "|" + e.Id_Eucard.ToString(), "save", JsonConvert.SerializeObject(sor1), "SaveEuTaj");
            }
            else
            {
                sor.FI_BETEG = e.Fi_Beteg;
                sor.ORSZAG = e.Orszag;
                sor.NYOMT_JEL = e.NyomtJel;
                sor.BIZT_SZAM = e.BiztSzam;
                sor.BIZT_AZON = e.BiztAzon;
                sor.KARTYA = e.Kartya;
                sor.KARTYA_LEJARAT = e.KartyaLejarat;
                sor.NYOMT_ERV_TOL = e.NyomtErvTol;
                sor.NYOMT_ERV_IG = e.NyomtErvIg;
                sor.BIZT_NEVE = e.BiztNeve;
                sor.BIZT_CIME = e.BiztCime;
                sor.CSALADNEV = e.CsaladNev;
                sor.KERESZTNEV = e.KeresztNev;
                sor.SZULDAT = e.Szuldat;
                sor.MUN_AZON = e.MunAzon;
                sor.TORZSSZAM = e.TorzsSzam;
                Db.EU_CARD.Add(sor);
                As.DbLog("EU_CARD" + "|" + e.Id_Eucard.ToString(), "save", JsonConvert.SerializeObject(sor), "SaveEuTaj");
            }

            // The card is saved first so the log row can take ID_EUCARD from the stored card: sor
            // for a new card, sor1 for an existing one.
            try
            {
                Db.SaveChanges();
                // The log row copies the incoming values and adds Fi_Kezelo and the current time,
                // neither of which is on the card itself.
                EU_CARD_LOG ss = new EU_CARD_LOG();
                if (sor1 == null)
                {
                    ss.FI_EUCARD = sor.ID_EUCARD;
                }
                else
                {
                    ss.FI_EUCARD = sor1.ID_EUCARD;
                }
                ss.FI_BETEG = e.Fi_Beteg;
                ss.FI_KEZELO = e.Fi_Kezelo;
                ss.ORSZAG = e.Orszag;
                ss.NYOMT_JEL = e.NyomtJel;
                ss.BIZT_SZAM = e.BiztSzam;
                ss.BIZT_AZON = e.BiztAzon;
                ss.KARTYA = e.Kartya;
                ss.KARTYA_LEJARAT = e.KartyaLejarat;
                ss.NYOMT_ERV_TOL = e.NyomtErvTol;
                ss.NYOMT_ERV_IG = e.NyomtErvIg;
                ss.BIZT_NEVE = e.BiztNeve;
                ss.BIZT_CIME = e.BiztCime;
                ss.CSALADNEV = e.CsaladNev;
                ss.KERESZTNEV = e.KeresztNev;
                ss.SZULDAT = e.Szuldat;
                ss.MUN_AZON = e.MunAzon;
                ss.TORZSSZAM = e.TorzsSzam;
                ss.DATUM = DateTime.Now;
                Db.EU_CARD_LOG.Add(ss);
                // If only this second save fails, the card change is already stored, yet the
                // method returns the error message.
                try
                {
                    Db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    string teljeshiba = ex.InnerException?.Message ?? ex.Message;
                    As.LogTableInsert("SaveEuTaj", "select", teljeshiba, As.GetKezelo());
                    return Cc("Hiba a mentés során!");
                }
                catch (Exception ex)
                {
                    string teljeshiba = ex.InnerException?.Message ?? ex.Message;
                    As.LogTableInsert("SaveEuTaj", "select", teljeshiba, As.GetKezelo());
                    return Cc("Hiba a mentés során!");
                }
            }
            catch (DbUpdateException ex)
            {
                string teljeshiba = ex.InnerException?.Message ?? ex.Message;
                As.LogTableInsert("SaveEuTaj", "select", teljeshiba, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            catch (Exception ex)
            {
                string teljeshiba = ex.InnerException?.Message ?? ex.Message;
                As.LogTableInsert("SaveEuTaj", "select", teljeshiba, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            return "";
        }

        /// <summary>
        /// Cleans user HTML in a fixed order. Returns "" for null or empty input.
        /// </summary>
        public string SanitizeHtml(string html)
        {
            if (string.IsNullOrEmpty(html))
                return "";

            // Decode HTML entities
            html = HttpUtility.HtmlDecode(html);

            // Remove <script> blocks and all their content.
            html = Regex.Replace(html, @"<script\b[^>]*>(.*?)<\/script>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);

            // Remove event attributes with double quotes
            html = Regex.Replace(html, @"\bon\w+\s*=\s*""[^""]*""", "", RegexOptions.IgnoreCase);

            // Remove event attributes with single quotes
            html = Regex.Replace(html, @"\bon\w+\s*=\s*'[^']*'", "", RegexOptions.IgnoreCase);

            // Remove event attributes with no quotes (e.g., onclick=alert(1))
            html = Regex.Replace(html, @"\bon\w+\s*=[^\s>]*", "", RegexOptions.IgnoreCase);

            // Remove javascript: URLs
            html = Regex.Replace(html, @"javascript:\s*[^>]*", "", RegexOptions.IgnoreCase);

            // Remove data: URLs
            html = Regex.Replace(html, @"data:\s*[^>]*", "", RegexOptions.IgnoreCase);

            // Remove vbscript: URLs
            html = Regex.Replace(html, @"vbscript:\s*[^>]*", "", RegexOptions.IgnoreCase);

            // List of allowed tags
            string sTags = "<p><br><strong><em><u><h1><h2><h3><h4><h5><h6><img><li><ol><ul><span><div><table><tr><td><th><tbody><thead><tfoot><b><i><small><hr><pre><code><blockquote>";
            // Turns the allowed-tag string into bare names. Example: "<p><br>" becomes "p br " and
            // then ["p", "br"].
            string[] allowedTagsList = sTags.Replace("<", "").Replace(">", " ")
                                           .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // Remove all tags that are NOT in allowedTagsList
            string tagRegex = @"</?([^>]+)>";
            // Each remaining opening or closing tag is kept only if its name is in the list.
            // Attributes on kept tags remain, apart from those stripped above. Example: "<IMG
            // src=x>" gives "img" and is kept, and "</a>" gives "a" and is removed while the text
            // around it stays.
            html = Regex.Replace(html, tagRegex, match =>
            {
                // The name is the text before the first space, lowercased, so the case of a tag
                // does not affect the check.
                string tagName = match.Groups[1].Value.Split(' ', StringSplitOptions.RemoveEmptyEntries)[0].ToLower();
                return allowedTagsList.Contains(tagName) ? match.Value : "";
            });

            return html;
        }

        /// <summary>
        /// Returns a message naming the first forbidden character or word, or "" when none is
        /// found. The input is only checked, never altered. Null gives "".
        /// </summary>
        public string SanitizeText(string? ertek)
        {
            if (ertek == null)
            {
                ertek = "";
                return ertek;
            }
            string ellenor = "", k = "";
            // The checks run on a lowercased copy, so "SELECT " and "select " are treated the
            // same.
            k = ertek.ToLower();

            // Only the first hit in this order is reported, so "a'b or c" gives the quote message
            // alone. The test is > 0, so a hit at index 0 does not count. Example: "x' y" reports
            // the quote, while "' y" returns "". Some words need surrounding spaces (" or "),
            // others only a trailing one ("select ").
            if (k.IndexOf("'") > 0)
            {
                ellenor = "Tiltott karakter/szó: '";
            }
            else if (k.IndexOf('"') > 0)
            {
                ellenor = "Tiltott karakter/szó: \"";
            }
            else if (k.IndexOf(" or ") > 0)
            {
                ellenor = "Tiltott karakter/szó: or";
            }
            else if (k.IndexOf(" and ") > 0)
            {
                ellenor = "Tiltott karakter/szó: and";
            }
            else if (k.IndexOf("select ") > 0)
            {
                ellenor = "Tiltott karakter/szó: select";
            }
            else if (k.IndexOf(" from ") > 0)
            {
                ellenor = "Tiltott karakter/szó: from";
            }
            else if (k.IndexOf(" where ") > 0)
            {
                ellenor = "Tiltott karakter/szó: where";
            }
            else if (k.IndexOf(" union ") > 0)
            {
                ellenor = "Tiltott karakter/szó: union";
            }
            else if (k.IndexOf(" group ") > 0)
            {
                ellenor = "Tiltott karakter/szó: group";
            }
            else if (k.IndexOf(" by ") > 0)
            {
                ellenor = "Tiltott karakter/szó: by";
            }
            else if (k.IndexOf("insert ") > 0)
            {
                ellenor = "Tiltott karakter/szó: insert";
            }
            else if (k.IndexOf("update ") > 0)
            {
                ellenor = "Tiltott karakter/szó: update";
            }
            else if (k.IndexOf("delete ") > 0)
            {
                ellenor = "Tiltott karakter/szó: delete";
            }
            else if (k.IndexOf("drop ") > 0)
            {
                ellenor = "Tiltott karakter/szó: drop";
            }
            else if (k.IndexOf("alter ") > 0)
            {
                ellenor = "Tiltott karakter/szó: alter";
            }
            else if (k.IndexOf(" modify ") > 0)
            {
                ellenor = "Tiltott karakter/szó: modify";
            }
            else if (k.IndexOf("--") > 0)
            {
                ellenor = "Tiltott karakter/szó: --";
            }
            return ellenor;
        }

        /// <summary>
        /// Lists prescription rows that match both the patient and the user. On any error it logs
        /// the error and returns an empty list, which looks the same as having no rows.
        /// </summary>
        public List<EesztReceptRec> GetEesztReceptLista(decimal Fi_Beteg, decimal Fi_Kezelo)
        {
            try
            {
                List<EesztReceptRec> recept = Db.EESZT_RECEPT_LISTA.Where(w => w.FI_BETEG == Fi_Beteg && w.FI_KEZELO == Fi_Kezelo)
                    .Select(t => new EesztReceptRec(t.ID_EESZT_RECEPT_LISTA, t.TERMEKNEV, t.TERMEKTIPUS, t.HATOANYAGNEV, t.FELIRASJOGCIME, t.FELIRTMENNYISEG, 
                    t.MENNYISEGIEGYSEG, t.KISZERELES, t.KIADOTTTERMEKNEV, t.KIADOTTTERMEKTIPUS, t.KIADOTTKISZERELES, t.KIADOTTMENNYISEG, t.KIADOTTME,
                    t.KIADASID, t.KIADOGYOGYSZERTARID, t.KIADOGYOGYSZERESZID, t.FELIROORVOSFIRST, t.FELIROORVOSLAST, t.FELIROORVOSSTAMPNO, t.RECEPTID,
                    t.RECEPTSTATUS, t.KIALLITAS_DATUMA, t.KIADASDATUMA)).ToList();
                return recept;
            }
            catch (DbUpdateException e)
            {
                string teljeshiba = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("GetEesztReceptLista", "select", teljeshiba, As.GetKezelo());
            }
            catch (Exception e)
            {
                string teljeshiba = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("GetEesztReceptLista", "select", teljeshiba, As.GetKezelo());
            }
            return new();
        }
    }
}
