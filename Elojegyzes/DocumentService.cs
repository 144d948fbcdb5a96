/*
 * Keeps observations and their threaded comments, and exports and imports form definitions and
 * menu entries. Observation and comment text is stored as UTF-8 bytes and decoded on read.
 * Operator names and contact addresses are looked up in KEZELO_IMTODO by operator id. Each write
 * builds its entity, records an audit entry through As.DbLog, and then calls SaveChanges.
 * Notification mails are first saved as Email rows and only then sent by their id, so each send
 * has to come after the save that assigns that id. Failures are written with LogTableInsert; some
 * methods then return a message and others rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes
{
    /// <summary>
    /// Its only state is the injected context and services. Entities that one method loads or adds
    /// stay tracked by that context, and later calls on the same instance see them.
    /// </summary>
    public class DocumentService
    {
        /// <summary>
        /// Every query and every save goes through this context, including the saves of the
        /// notification Email rows.
        /// </summary>
        EloDbContext db;

        /// <summary>
        /// Used to send a saved Email row by its id. Error entries are written through this
        /// service's own As member, not through the field below.
        /// </summary>
        Bll.EmailService Es;
        /// <summary>
        /// Writes the audit entries (DbLog) before each save. The import and export methods also
        /// write their own log and error entries through it.
        /// </summary>
        AdminService As;
        public DocumentService(EloDbContext db, Bll.EmailService Es, AdminService As)
        {
            this.db = db;

            this.Es = Es;
            this.As = As;
        }

        /// <summary>
        /// Returns every observation, newest CreaDatum first. The opener, modifier and closer names
        /// each come from a separate subquery on KEZELO_IMTODO. A null id, or an id with no
        /// operator row, gives a null name.
        /// </summary>
        public List<EszrevetelekRec> GetEszrevetelek()
        {
            var list = db.Eszrevetelek
                .OrderByDescending(e => e.CreaDatum)
                .Select(e => new EszrevetelekRec(
                    e.Id,
                    e.Fi_nyito,
                    e.Fi_modosito,
                    e.Fi_lezaro,
                    e.Targy,
                    System.Text.Encoding.UTF8.GetString(e.Szoveg),
                    e.Tipus,
                    e.CreaDatum,
                    e.ModDatum,
                    db.KEZELO_IMTODO.Where(k=>k.ID_KEZELO == e.Fi_nyito).Select(k=>k.KEZELONEV).FirstOrDefault(),
                    db.KEZELO_IMTODO.Where(k => k.ID_KEZELO == e.Fi_modosito).Select(k => k.KEZELONEV).FirstOrDefault(),
                    db.KEZELO_IMTODO.Where(k => k.ID_KEZELO == e.Fi_lezaro).Select(k => k.KEZELONEV).FirstOrDefault()
                ))
                .ToList();
            return list;
        }

        /// <summary>
        /// Same projection as the list above, but for a single id. Returns null when no observation
        /// has that id.
        /// </summary>
        public EszrevetelekRec GetEszrevetel(int Id_Eszrevetel)
        {
            var list = db.Eszrevetelek.Where(e => e.Id == Id_Eszrevetel)
                .Select(e => new EszrevetelekRec(
                    e.Id,
                    e.Fi_nyito,
                    e.Fi_modosito,
                    e.Fi_lezaro,
                    e.Targy,
                    System.Text.Encoding.UTF8.GetString(e.Szoveg),
                    e.Tipus,
                    e.CreaDatum,
                    e.ModDatum,
                    db.KEZELO_IMTODO.Where(k => k.ID_KEZELO == e.Fi_nyito).Select(k => k.KEZELONEV).FirstOrDefault(),
                    db.KEZELO_IMTODO.Where(k => k.ID_KEZELO == e.Fi_modosito).Select(k => k.KEZELONEV).FirstOrDefault(),
                    db.KEZELO_IMTODO.Where(k => k.ID_KEZELO == e.Fi_lezaro).Select(k => k.KEZELONEV).FirstOrDefault()
                ))
                .FirstOrDefault();
            return list;
        }

        /// <summary>
        /// Returns the first matching operator name, or null when the id is null or matches no row.
        /// The projection is materialized before the first item is taken.
        /// </summary>
        public string EszrevetKezeloNev(decimal? Fi_Kezelo)
        {
            
            var list = db.KEZELO_IMTODO.Where(k=>k.ID_KEZELO == Fi_Kezelo)
                .Select(e => new {KezeloNev = e.KEZELONEV }).ToList().Select(s=>s.KezeloNev).FirstOrDefault();
                
            return list;
        }

        /// <summary>
        /// Loads the comments of one observation, newest first, into memory. It then decodes each
        /// comment's text and looks up its author, so every comment costs one extra name query.
        /// </summary>
        public List<EszrevetTetelRec> EszrevetTetelekList(int Id_Eszrevetel)
        {

            List<EszrevetTetelRec> result = new List<EszrevetTetelRec>();
            var list = db.EszrevetelekTetel.Where(e=>e.Fi_eszrevetelek == Id_Eszrevetel)
                .OrderByDescending(e => e.CreaDatum)
                .Select(e => new {IdTetel = e.IdTetel,Fi_eszrevetelek = e.Fi_eszrevetelek,Fi_kezelo = e.Fi_kezelo,Tipus = e.Tipus,CreaDatum = e.CreaDatum,szoveg = e.szoveg,ParentId = e.ParentId})
                .ToList();
            // An empty comment set gives an empty list, not null.
            foreach (var item in list)
            {
                string szoveg = Encoding.UTF8.GetString(item.szoveg);
                string KezeloNev = db.KEZELO_IMTODO.Where(k => k.ID_KEZELO == item.Fi_kezelo).Select(k => k.KEZELONEV).FirstOrDefault();
                result.Add(new EszrevetTetelRec(item.IdTetel, item.Fi_eszrevetelek, item.Fi_kezelo, item.Tipus, item.CreaDatum, szoveg,item.ParentId,KezeloNev));
            }
            return result;
        }
        /// <summary>
        /// Creates the observation when Id_Eszrevetel is 0, otherwise updates the stored row.
        /// Returns an empty string on success, or the message from Cc when the save fails. A mail
        /// failure after a successful save is only logged, and the method still returns the empty
        /// string.
        /// </summary>
        public string AddEszrevetel(EszrevetelekRec s, decimal Id_Kezelo)
        {
            byte[] szoveg = Encoding.UTF8.GetBytes(s.Szoveg);

            Eszrevetelek save = new Eszrevetelek();
            // For an update, the new entity is replaced by the tracked row from Find, so the
            // assignments below change that row in place.
            if (s.Id_Eszrevetel != 0)
            {
                save.Id = s.Id_Eszrevetel;
                save = db.Eszrevetelek.Find(s.Id_Eszrevetel);
            }

            // When the caller sends an opener of 0 or null, the current operator becomes the
            // opener. For example, a new observation by operator 7 with Fi_nyito 0 is stored with
            // opener 7 and modifier 7.
            save.Fi_nyito = s.Fi_nyito ==0 || s.Fi_nyito == null ? Id_Kezelo : s.Fi_nyito;
            // Must be read before the next line overwrites it. The U and K mails go to this
            // previous modifier. For example, if operator 12 made the last change and operator 7
            // now sets status U, the mail goes to operator 12.
            var elozoModosito = save.Fi_modosito;
            save.Fi_modosito = Id_Kezelo;
            // The creation time is set only for a new row, so an update keeps the original
            // CreaDatum while ModDatum moves on.
            if (s.Id_Eszrevetel == 0) save.CreaDatum = DateTime.Now;
            save.Targy = s.Targy;
            save.Tipus = s.Tipus;
            save.Szoveg = szoveg;
            save.ModDatum = DateTime.Now;

            // Only a new entity is added. An updated row is already tracked through Find, and
            // SaveChanges picks up its changes.
            if (s.Id_Eszrevetel == 0)
            {
                db.Eszrevetelek.Add(save);
            }
            try
            {
                // The audit entry is written before SaveChanges, inside the same try, so an
                // exception from the logging call also ends in the failure message.
                if (s.Id_Eszrevetel > 0)
                {
                    As.DbLog("Eszrevetelek|" + s.Id_Eszrevetel.ToString(), "SAVE", Newtonsoft.Json.JsonConvert.SerializeObject(save), "AddEszrevetel");
                }
                else
                {
                    As.DbLog("Eszrevetelek|" + save.Id.ToString(), "NEW", Newtonsoft.Json.JsonConvert.SerializeObject(save), "AddEszrevetel");
                }
                    db.SaveChanges();
            }
            catch (Exception e)
            {

                // The inner exception's message is preferred when there is one, because it usually
                // holds the database error.
                Es.As.LogTableInsert("AddEszrevetel", "select", e.InnerException != null ? e.InnerException.Message : e.Message, Es.As.GetKezelo());
                return Es.As.Cc("Nem sikerült a mentés.");

            }

            // The opener's operator row. The mail bodies below read its name and, for F, T and V,
            // its contact address.
            var sKezelo = db.KEZELO_IMTODO.Where(k=>k.ID_KEZELO == save.Fi_nyito).FirstOrDefault();

            string tip = "";

            // Turns the status code into the Hungarian label used in the mails. Any code not
            // listed here, V included, leaves the label empty.
            switch (save.Tipus)
            {
                case "N":
                    {
                        tip = "Nyitás";

                        break;
                    }
                case "F":
                    {
                        tip = "Fejlesztés alatt";

                        break;
                    }
                case "T":
                    {
                        tip = "Tesztelhető";

                        break;
                    }
                case "U":
                    {
                        tip = "Újra javít";

                        break;
                    }
                case "K":
                    {
                        tip = "Kész";

                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // Who is told depends on the new status. F, T and V go to the opener's contact. U and
            // K go to the contact of the operator who made the previous change. N goes to two fixed
            // addresses. Any other code sends nothing.
            if (save.Tipus == "F" || save.Tipus == "T" || save.Tipus == "V")
            {
                // Names are HTML-encoded because they are concatenated into an HTML body. The
                // modifier's name is looked up again by Fi_modosito, which now holds the current
                // operator.
                string _SzovegBody = "Kedves <b>" + WebUtility.HtmlEncode(sKezelo.KEZELONEV) + "!</b><br>Változás az " + WebUtility.HtmlEncode(save.Targy) + " net.Mátrix-ban felvett észrevétellel.<br>Időpont: <b>" + save.ModDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Módosító: <b>" + WebUtility.HtmlEncode(db.KEZELO_IMTODO.Where(w=>w.ID_KEZELO == save.Fi_modosito).Select(s=>s.KEZELONEV).FirstOrDefault()) + "</b>" +
                                        "</b><br>Módosított státusz: <b>" + tip + "</b>";

                // Empty strings fill the sender and fallback address fields. Kuldes is set to "I"
                // on every mail built in this class.
                Email e = new Email
                {
                    EmailCim = sKezelo.elerhetoseg,
                    Ceg = "Velviren",
                    FromEmail = "",
                    Subject = "Változott a(z) " + save.Targy + " net.Mátrix-ban felvett észrevétel!",
                    Body = _SzovegBody,
                    AlapEmail = "",
                    AlapName = "",
                    DevelopEmail = "",
                    DevelopName = "",
                    SendDatum = DateTime.Now,
                    Kuldes = "I"

                };
                try
                {
                    // Order matters: SaveChanges assigns e.Id, and MailSendForId sends the row
                    // with that id, so the send cannot come before the save.
                    db.Email.Add(e);
                    As.DbLog("Email|" + e.Id.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(e), "AddEszrevetel-Email");
                    db.SaveChanges();

                    Es.MailSendForId(e.Id);

                }

                catch (Exception e1)
                {
                    // A mail failure is only logged. The observation saved above stays saved.
                    Es.As.LogTableInsert("BetegFromNetSave", "Email insert", e1.InnerException != null ? e1.InnerException.Message : e1.Message, Es.As.GetKezelo());
                }
            }
            else
            {
                // U (fix again) goes back to the operator who made the previous change. The name
                // and address both come from elozoModosito.
                if (save.Tipus == "U")
                {
                    string _SzovegBody = "Kedves <b>" + WebUtility.HtmlEncode(db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == elozoModosito).Select(s => s.KEZELONEV).FirstOrDefault()) + "!</b><br>Változás az " + WebUtility.HtmlEncode(save.Targy) + " net.Mátrix-ban felvett észrevétellel.<br>Időpont: <b>" + save.ModDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Módosító: <b>" + WebUtility.HtmlEncode(sKezelo.KEZELONEV) + "</b></b><br>Módosított státusz: <b>" + tip + "</b>";

                    // When the previous modifier id matches no operator, the address is null and
                    // the mail row is still queued with it.
                    Email i = new Email
                    {
                        EmailCim = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == elozoModosito).Select(s => s.elerhetoseg).FirstOrDefault(),
                        Ceg = "Velviren",
                        FromEmail = "",
                        Subject = "Változott a(z) " + save.Targy + " net.Mátrix-ban felvett észrevétel!",
                        Body = _SzovegBody,
                        AlapEmail = "",
                        AlapName = "",
                        DevelopEmail = "",
                        DevelopName = "",
                        SendDatum = DateTime.Now,
                        Kuldes = "I"
                    };
                    try
                    {
                        db.Email.Add(i);
                        As.DbLog("Email|" + i.Id.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(i), "AddEszrevetel-Email");
                        db.SaveChanges();

                        Es.MailSendForId(i.Id);

                    }

                    catch (Exception e1)
                    {
                        Es.As.LogTableInsert("BetegFromNetSave", "Email insert", e1.InnerException != null ? e1.InnerException.Message : e1.Message, Es.As.GetKezelo());
                    }

                }
                else
                {
                    // K (done) also goes to the previous modifier, and its body names the
                    // observation's id, which SaveChanges has assigned by this point.
                    if (save.Tipus == "K")
                    {
                        string _SzovegBody = "Kedves <b>" + WebUtility.HtmlEncode(db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == elozoModosito).Select(s => s.KEZELONEV).FirstOrDefault()) + "!</b><br><b>Kész</b>nek tekintett a  " + WebUtility.HtmlEncode(save.Targy) + $" net.Mátrix-ban felvett észrevétel(<b>{save.Id}</b>).<br>Időpont: <b>" + save.ModDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Módosító: <b>" + WebUtility.HtmlEncode(sKezelo.KEZELONEV) + "</b>";

                        Email i = new Email
                        {
                            EmailCim = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == elozoModosito).Select(s => s.elerhetoseg).FirstOrDefault(),
                            Ceg = "Velviren",
                            FromEmail = "",
                            Subject = "Változott a(z) " + save.Targy + " net.Mátrix-ban felvett észrevétel!",
                            Body = _SzovegBody,
                            AlapEmail = "",
                            AlapName = "",
                            DevelopEmail = "",
                            DevelopName = "",
                            SendDatum = DateTime.Now,
                            Kuldes = "I"
                        };
                        try
                        {
                            db.Email.Add(i);
                            As.DbLog("Email|" + i.Id.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(i), "AddEszrevetel-Email");
                            db.SaveChanges();

                            Es.MailSendForId(i.Id);

                        }

                        catch (Exception e1)
                        {
                            Es.As.LogTableInsert("BetegFromNetSave", "Email insert", e1.InnerException != null ? e1.InnerException.Message : e1.Message, Es.As.GetKezelo());
                        }

                    }
                    else
                    {
                        // N (new) goes to two fixed addresses, one Email row each, with the same
                        // subject and body.
                        if (save.Tipus == "N")
                        {
                            string _SzovegBody = "<b>Új észrevétel felvétele!</b>" + $" A felvett észrevétel: {WebUtility.HtmlEncode(save.Targy)}(<b>{save.Id}</b>).<br>Időpont: <b>" + save.ModDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Felvevő: <b>" + WebUtility.HtmlEncode(sKezelo.KEZELONEV) + "</b>";

                            Email e = new Email
                            {
                                EmailCim = "developer1@support.example",
                                Ceg = "Velviren",
                                FromEmail = "",
                                Subject = "Új észrevétel " + save.Targy + " a net.Mátrix-ban!",
                                Body = _SzovegBody,
                                AlapEmail = "",
                                AlapName = "",
                                DevelopEmail = "",
                                DevelopName = "",
                                SendDatum = DateTime.Now,
                                Kuldes = "I"

                            };
                            Email e2 = new Email
                            {
                                EmailCim = "developer2@support.example",
                                Ceg = "Velviren",
                                FromEmail = "",
                                Subject = "Új észrevétel " + save.Targy + " a net.Mátrix-ban!",
                                Body = _SzovegBody,
                                AlapEmail = "",
                                AlapName = "",
                                DevelopEmail = "",
                                DevelopName = "",
                                SendDatum = DateTime.Now,
                                Kuldes = "I"

                            };
                            try
                            {
                                // Both rows are saved by one SaveChanges, so both ids exist before
                                // the two sends run one after the other.
                                db.Email.AddRange(e, e2);
                                As.DbLog("Email|" + e.Id.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(e), "AddEszrevetel-Email");
                                db.SaveChanges();

                                Es.MailSendForId(e.Id);
                                Es.MailSendForId(e2.Id);

                            }

                            catch (Exception e1)
                            {
                                Es.As.LogTableInsert("BetegFromNetSave", "Email insert", e1.InnerException != null ? e1.InnerException.Message : e1.Message, Es.As.GetKezelo());
                            }

                        }
                    }
                }
            }



            // Reached whenever the observation itself was saved, whatever happened to the mails.
            return "";
        }

        /// <summary>
        /// Creates the comment when Id_Tetel is 0, otherwise updates it. It then mails the
        /// observation's opener, the parent comment's author or a fixed developer list. It returns
        /// the comment's id and its author's name.
        /// </summary>
        public EszrevetTetelCommentRec AddEszrevetTetel(EszrevetTetelRec s, decimal? Id_Kezelo) 
        {
            
            // Fi_Kezelo and CreaDatum must not be null: calling .Value on an empty nullable throws
            // InvalidOperationException before anything is saved.
            byte[] Szoveg = Encoding.UTF8.GetBytes(s.Szoveg);

            EszrevetelekTetel save = new EszrevetelekTetel();
            if (s.Id_Tetel != 0)
            {
                save.IdTetel = s.Id_Tetel;
                // For an update, the tracked row from Find replaces the new entity, and the fields
                // below overwrite it.
                save = db.EszrevetelekTetel.Find(s.Id_Tetel);
            }
            save.Fi_eszrevetelek = s.Fi_Eszrevetel;
            save.Fi_kezelo = s.Fi_Kezelo.Value;
            save.CreaDatum = s.CreaDatum.Value;
            save.Tipus = s.Tipus;
            save.szoveg = Szoveg;
            // ParentId is only ever set, never cleared, so updating a reply without a parent id
            // keeps its old parent.
            if (s.ParentId != null)
            {
                save.ParentId = s.ParentId;
            }

            if (s.Id_Tetel == 0)
            {
                db.EszrevetelekTetel.Add(save);
            }
            // Unlike AddEszrevetel, a failed save is logged and then rethrown to the caller
            // instead of being turned into a message.
            try
            {

                if (s.Id_Tetel > 0)
                {
                    As.DbLog("EszrevetelekTetel|" + s.Id_Tetel.ToString(), "SAVE", Newtonsoft.Json.JsonConvert.SerializeObject(save), "AddEszrevetTetel");
                }
                else
                {
                    As.DbLog("EszrevetelekTetel|" + save.IdTetel.ToString(), "NEW", Newtonsoft.Json.JsonConvert.SerializeObject(save), "AddEszrevetTetel");
                }
                db.SaveChanges();
            }
            catch (Exception e)
            {

                Es.As.LogTableInsert("AddEszrevetTetel", "select", e.InnerException != null ? e.InnerException.Message : e.Message, Es.As.GetKezelo());
                throw;
            }
            // The commenter's operator row. Its name is the default greeting name and is also
            // returned. A missing row makes the later .KEZELONEV reads throw.
            var sKezelo = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == s.Fi_Kezelo.Value).Select(s => s).FirstOrDefault();


            string elerhetoseg = "";
            string KezeloNev = sKezelo.KEZELONEV;
            string SenderKezeloNev = "";
            

            // A top-level comment. The observation must exist, because First throws when no row
            // matches.
            if (save.ParentId == null)
            {
                decimal? nyito = db.Eszrevetelek.Where(w => w.Id == s.Fi_Eszrevetel).Select(s => s.Fi_nyito).First();
                // When the opener comments on their own observation, only the developer list is
                // told. elerhetoseg stays empty, so the reply mail further down is not queued.
                if (save.Fi_kezelo == nyito)
                {

                    string _SzovegBody2 = "Kedves <b>" + WebUtility.HtmlEncode(sKezelo.KEZELONEV) + "!</b><br>Új komment érkezett a " + WebUtility.HtmlEncode(db.Eszrevetelek.Where(w => w.Id == s.Fi_Eszrevetel).Select(s => s.Targy).First()) + $" ({s.Fi_Eszrevetel}) észrevételhez. " +
                                       " <br>Időpont: <b>" + save.CreaDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Felvevő: <b>" + WebUtility.HtmlEncode(db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == s.Fi_Kezelo).First().KEZELONEV) + "</b>";

                    // Both developer addresses go in one semicolon-separated recipient string, so
                    // this is a single Email row.
                    Email e = new Email
                    {
                        EmailCim = "developer1@support.example; developer2@support.example",
                        Ceg = "Velviren",
                        FromEmail = "",
                        Subject = "Új komment érkezett a " + db.Eszrevetelek.Where(w => w.Id == s.Fi_Eszrevetel).Select(s => s.Targy).First() + $" ({s.Fi_Eszrevetel}) észrevételhez!",
                        Body = _SzovegBody2,
                        AlapEmail = "",
                        AlapName = "",
                        DevelopEmail = "",
                        DevelopName = "",
                        SendDatum = DateTime.Now,
                        Kuldes = "I"

                    };
                    try
                    {
                        db.Email.Add(e);
                        As.DbLog("Email|" + e.Id.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(e), "AddEszrevetTetel-AdEmail");
                        db.SaveChanges();

                        Es.MailSendForId(e.Id);

                    }

                    catch (Exception e1)
                    {
                        Es.As.LogTableInsert("BetegFromNetSave", "Email insert", e1.InnerException != null ? e1.InnerException.Message : e1.Message, Es.As.GetKezelo());
                    }
                }
                else 
                {
                    // Someone other than the opener commented, so the opener becomes the recipient
                    // and the commenter is named as sender.
                    var q = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == db.Eszrevetelek.Where(w => w.Id == s.Fi_Eszrevetel).Select(s => s.Fi_nyito).First()).First();
                    elerhetoseg = q.elerhetoseg;
                    KezeloNev = q.KEZELONEV;
                    var q2 = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == save.Fi_kezelo).First();
                    SenderKezeloNev = q2.KEZELONEV;
                }
            }
            else 
            {
                // Reply. When the parent comment's author is not the replier, the parent's author
                // becomes the recipient.
                var parentKezelo = db.EszrevetelekTetel.Where(w => w.IdTetel == save.ParentId).Select(w => w.Fi_kezelo).First();
                // A reply to one's own comment sets no recipient, so no reply mail follows. For
                // example, operator 5 replying to operator 5's comment sends nothing, while
                // operator 8 replying to it mails operator 5.
                if (save.ParentId != null && parentKezelo != save.Fi_kezelo)
                {
                    var q = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == parentKezelo).First();
                    elerhetoseg = q.elerhetoseg;
                    KezeloNev = q.KEZELONEV;
                    var q2 = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == save.Fi_kezelo).First();
                    SenderKezeloNev = q2.KEZELONEV;
                }
            }

            // This mail is queued only when a recipient address was set. elerhetoseg stays "" and
            // SenderKezeloNev stays "" unless one of the branches above set them.
            string _SzovegBody = "Kedves <b>" + WebUtility.HtmlEncode(KezeloNev) + "!</b><br>Komment érkezett a " + WebUtility.HtmlEncode(db.Eszrevetelek.Where(w => w.Id == save.Fi_eszrevetelek).Select(s => s.Targy).First()) + "(" + save.Fi_eszrevetelek + ") észrevételhez." +
                                        "<br>Időpont: <b>" + save.CreaDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Módosító: <b>" + WebUtility.HtmlEncode(SenderKezeloNev) + "</b></b><br>Üzenet: <b>" + WebUtility.HtmlEncode(s.Szoveg) + "</b>";

            // The mail object is built on every path. Whether it is saved depends on the check
            // below.
            Email email = new Email
            {
                EmailCim = elerhetoseg,
                Ceg = "Velviren",
                FromEmail = "",
                Subject = "Válasz érkezett a felvett üzenetre: " + db.Eszrevetelek.Where(w => w.Id == save.Fi_eszrevetelek).Select(s => s.Targy).First() + "!",
                Body = _SzovegBody,
                AlapEmail = "",
                AlapName = "",
                DevelopEmail = "",
                DevelopName = "",
                SendDatum = DateTime.Now,
                Kuldes = "I"
            };
            try
            {
                // An empty address means none of the branches above chose a recipient. The row is
                // then neither saved nor sent.
                if (!string.IsNullOrEmpty(elerhetoseg))
                {
                db.Email.Add(email);
                 As.DbLog("Email|" + email.Id.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(email), "AddEszrevetTetel-Email");
                db.SaveChanges();

                Es.MailSendForId(email.Id);
                }

            }

            catch (Exception e1)
            {
                Es.As.LogTableInsert("BetegFromNetSave", "Email insert", e1.InnerException != null ? e1.InnerException.Message : e1.Message, Es.As.GetKezelo());
            }

            // The id is the one SaveChanges assigned, so a new comment returns its database id.
            return new EszrevetTetelCommentRec(save.IdTetel, sKezelo.KEZELONEV);
        }

        /// <summary>
        /// Closes an observation: records the closer, sets the status to K and stamps ModDatum. An
        /// unknown id changes nothing. Both cases return an empty string, and no mail is sent from
        /// here.
        /// </summary>
        public string EszrevetLezar(int Id_Eszrevetel, decimal Id_Kezelo)
        {
            var s = db.Eszrevetelek.Find(Id_Eszrevetel);
            // Find checks the tracked entities first and only then queries the database, so an
            // already loaded row is updated in place.
            if (s != null)
            {
                s.Fi_lezaro = Id_Kezelo;
                s.ModDatum = DateTime.Now;
                s.Tipus = "K";

                As.DbLog("Eszrevetelek|" + s.Id.ToString(), "UPDATE", Newtonsoft.Json.JsonConvert.SerializeObject(s), "EszrevetLezar");
               db.SaveChanges();
            }
            return "";
        }
        /// <summary>
        /// Lists only operators whose AKTIVKEZELO is "I", each with id, name and contact address.
        /// The rows are materialized before the records are built.
        /// </summary>
        public List<KezeloForEszrevetelRec> KezelokForEszrevetel()
        {
            var list = db.KEZELO_IMTODO.Where(k=>k.AKTIVKEZELO=="I").Select(s=> new {s.ID_KEZELO,s.KEZELONEV,s.elerhetoseg }).ToList()
                .Select(s => new KezeloForEszrevetelRec(
                    s.ID_KEZELO,
                    s.KEZELONEV,
                    s.elerhetoseg
                ))
                .ToList();
            return list;
        }

        /// <summary>
        /// Returns the non-archived forms whose ids appear in ertek. A null ertek or an id that
        /// does not parse throws; the error is logged and rethrown.
        /// </summary>
        public List<FormsExportDto> GetFormsForExport(string? ertek)
        {
            try
            {
              
                // Strips single quotes, removes the "title," prefix and splits on commas. For
                // example, "'title,3,5'" becomes "title,3,5", then "3,5", and then the ids 3 and
                // 5.
                var idsv = ertek.Replace("'","").Replace("title,","").Split(",");
                HashSet<decimal> ids = new HashSet<decimal>();
                foreach (var i in idsv)
                {
                    // Decimal.Parse reads with the current culture. The HashSet drops repeated
                    // ids, so "3,3" selects the form once.
                    ids.Add(Decimal.Parse(i));
                }

                // Rows with ARCHIV "I" are left out even when their id was asked for. Ids that
                // match nothing are simply missing from the result.
                var forms = db.Forms
                    .Where(f => f.ARCHIV != "I" && ids.Contains(f.ID_FORMS))
                    .Select(f => new FormsExportDto
                    {
                        ID_FORMS = f.ID_FORMS,
                        FI_EGYSEG = f.FI_EGYSEG,
                        FI_KEZELO = f.FI_KEZELO,
                        LABEL = f.LABEL,
                        DOCUMENT = f.DOCUMENT,
                        ARCHIV = f.ARCHIV,
                        CREATEDATUM = f.CREATEDATUM,
                        LASTMODIFIED = f.LASTMODIFIED,
                        Fi_szoveg = f.Fi_szoveg,
                        Fi_tipus = f.Fi_tipus,
                        MT = f.MT,
                        ML = f.ML,
                        MB = f.MB,
                        MR = f.MR,
                        PAPERW = f.PAPERW,
                        PAPERH = f.PAPERH,
                        LATHATO = f.LATHATO,
                        TECH = f.TECH,
                        ERVENYES = f.ERVENYES,
                        VERZIO = f.VERZIO,
                        ORIONT = f.ORIONT,
                        KEZD = f.KEZD,
                        FI_HEADER = f.FI_HEADER,
                        FI_FOOTER = f.FI_FOOTER,           
                    })
                    .ToList();

                return forms;
            }
            catch (Exception ex)
            {
                // Only the outer message is logged here, then the exception goes on to the caller.
                As.LogTableInsert("GetFormsForExport", "Forms export", ex.Message, As.GetKezelo());
                throw;
            }
        }

        /// <summary>
        /// Merges forms into the Forms table by label and unit. It returns a summary text, or an
        /// error text when anything throws, so callers get a string in both cases.
        /// </summary>
        public string ImportForms(List<FormsExportDto> formsToImport, decimal kezeloId)
        {
            try
            {
                int importedCount = 0;
                int updatedCount = 0;
                int skippedCount = 0;

                foreach (var formDto in formsToImport)
                {
                    // Matching queries the database and not the entities added earlier in this
                    // loop. Two list entries with the same label and unit therefore both count as
                    // new.
                    var existingForm = db.Forms
                        .FirstOrDefault(f => f.LABEL == formDto.LABEL && f.FI_EGYSEG == formDto.FI_EGYSEG);

                    if (existingForm != null)
                    {
                        // Only a strictly newer incoming LASTMODIFIED overwrites. For example,
                        // incoming 10:00 against stored 09:00 updates the form, while an equal or
                        // older time counts as skipped.
                        if (formDto.LASTMODIFIED > existingForm.LASTMODIFIED)
                        {
                            existingForm.DOCUMENT = formDto.DOCUMENT;
                            existingForm.ARCHIV = formDto.ARCHIV;
                            // The stored time becomes the import time, not the incoming value.
                            // Label, unit, creator, CREATEDATUM and KEZD of an existing form are
                            // left unchanged.
                            existingForm.LASTMODIFIED = DateTime.Now;

                            existingForm.Fi_szoveg = formDto.Fi_szoveg;
                            existingForm.Fi_tipus = formDto.Fi_tipus;
                            existingForm.MT = formDto.MT;
                            existingForm.ML = formDto.ML;
                            existingForm.MB = formDto.MB;
                            existingForm.MR = formDto.MR;
                            existingForm.PAPERW = formDto.PAPERW;
                            existingForm.PAPERH = formDto.PAPERH;
                            existingForm.LATHATO = formDto.LATHATO;
                            existingForm.TECH = formDto.TECH;
                            existingForm.ERVENYES = formDto.ERVENYES;
                            existingForm.VERZIO = formDto.VERZIO;
                            existingForm.ORIONT = formDto.ORIONT;
                            existingForm.FI_HEADER = formDto.FI_HEADER;
                            existingForm.FI_FOOTER = formDto.FI_FOOTER;

                            updatedCount++;
                        }
                        else
                        {
                            skippedCount++;
                        }
                    }
                    else
                    {
                        // A new form is credited to the importing operator. A missing ARCHIV
                        // defaults to "N", and a missing KEZD defaults to now.
                        var newForm = new Forms
                        {
                            FI_EGYSEG = formDto.FI_EGYSEG,
                            FI_KEZELO = kezeloId,
                            LABEL = formDto.LABEL,
                            DOCUMENT = formDto.DOCUMENT,
                            ARCHIV = formDto.ARCHIV ?? "N",
                            CREATEDATUM = DateTime.Now,
                            LASTMODIFIED = DateTime.Now,
                            
                            Fi_szoveg = formDto.Fi_szoveg,
                            Fi_tipus = formDto.Fi_tipus,
                            MT = formDto.MT,
                            ML = formDto.ML,
                            MB = formDto.MB,
                            MR = formDto.MR,
                            PAPERW = formDto.PAPERW,
                            PAPERH = formDto.PAPERH,
                            LATHATO = formDto.LATHATO,
                            TECH = formDto.TECH,
                            ERVENYES = formDto.ERVENYES,
                            VERZIO = formDto.VERZIO,
                            ORIONT = formDto.ORIONT,
                            KEZD = formDto.KEZD ?? DateTime.Now,
                            FI_HEADER = formDto.FI_HEADER,
                            FI_FOOTER = formDto.FI_FOOTER
                        };

                        db.Forms.Add(newForm);
                        importedCount++;
                    }
                }

                // One SaveChanges covers every add and update in the list. An empty list skips the
                // audit entry and the save.
                if (formsToImport.Count > 0)
                {
                    As.DbLog("Forms|-", "UPDATE", Newtonsoft.Json.JsonConvert.SerializeObject(formsToImport), "ImportForms");
                    db.SaveChanges();
                }
                

                // The counts are logged even when the list was empty, in which case all three are
                // 0.
                As.LogTableInsert("ImportForms",
                    $"Import: {importedCount}, Frissítés: {updatedCount}, Kihagyva: {skippedCount}",
                    "", As.GetKezelo());

                return $"Sikeres importálás! Új: {importedCount}, Frissítve: {updatedCount}, Kihagyva: {skippedCount}";
            }
            catch (Exception ex)
            {
                As.LogTableInsert("ImportForms", "Forms import error", ex.Message, As.GetKezelo());
                // The exception message is returned to the caller as part of the Hungarian error
                // text.
                return "Hiba történt az importálás során: " + ex.Message;
            }
        }

        /// <summary>
        /// Lists non-archived forms with their unit name, sorted by unit name and then label. The
        /// inner join drops forms whose unit has no EGYSEG row. The trailing false is passed to
        /// every record.
        /// </summary>
        public List<FormsExportRec> GetFormsExport()
        {
            var list = (from f in db.Forms
                        join e in db.EGYSEG on f.FI_EGYSEG equals e.ID_EGYSEG
                        where f.ARCHIV != "I"
                        orderby e.EGYSEGNEV, f.LABEL
                        select new FormsExportRec(f.ID_FORMS, f.LABEL,e.EGYSEGNEV,false)).ToList();


            return list;
        }

        /// <summary>
        /// Returns every menu entry, with no filter or ordering. Each record gets false as its last
        /// argument.
        /// </summary>
        public List<MenuszerkJelClass> GetMenuExport()
        {
            var list = (from f in db.MenuSzerk
                        select new MenuszerkJelClass(f.Id,
                                                     f.ParentId,
                                                     f.MenuName,
                                                     f.MenuType,
                                                     f.MenuIcon,
                                                     f.Action,
                                                     f.Sorrend,
                                                     f.Tipus,
                                                     f.Modul,
                                                     false)).ToList();
            return list;
        }

        /// <summary>
        /// Same id parsing as the form export, but the ids are kept as strings and compared to the
        /// menu Id as they are. A space after a comma therefore becomes part of the id and matches
        /// nothing.
        /// </summary>
        public List<MenuszerkClass> GetMenuForExport(string? ertek)
        {
            try
            {

                // For example, "'title,A1,B2'" gives the ids "A1" and "B2". A null ertek throws
                // here and is logged and rethrown below.
                var idsv = ertek.Replace("'", "").Replace("title,", "").Split(",");
                HashSet<string> ids = new HashSet<string>();
                foreach (var i in idsv)
                {
                    ids.Add(i.ToString());
                }

                // Ids that match no menu entry are simply missing from the result. The error entry
                // below is written under the forms export labels.
                var forms = (from f in db.MenuSzerk
                             where ids.Contains(f.Id)
                             select new MenuszerkClass(f.Id,
                                                     f.ParentId,
                                                     f.MenuName,
                                                     f.MenuType,
                                                     f.MenuIcon,
                                                     f.Action,
                                                     f.Sorrend,
                                                     f.Tipus,
                                                     f.Modul)).ToList();




                return forms;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFormsForExport", "Forms export", ex.Message, As.GetKezelo());
                throw;
            }
        }

        /// <summary>
        /// Inserts menu entries whose Id is not yet stored and leaves existing ones untouched. It
        /// returns a summary text, or an error text when the save throws.
        /// </summary>
        public string ImportMenu(List<MenuszerkClass> formsToImport, decimal kezeloId)
        {
            try
            {
                int importedCount = 0;
                int updatedCount = 0;
                int skippedCount = 0;

                foreach (var formDto in formsToImport)
                {
                    // An entry that already exists is counted as updated, but none of its fields
                    // are changed. skippedCount is never increased and stays 0.
                    if (db.MenuSzerk.FirstOrDefault(f => f.Id == formDto.Id) is not null)
                    {

                        updatedCount++;

                    }
                    else
                    {
                        // The incoming Id is kept, so after an export and import the ParentId
                        // links point to the same ids.
                        var newForm = new MenuSzerk
                        {
                             Id = formDto.Id,
                             ParentId = formDto.ParentId,
                             MenuName = formDto.MenuName,
                             MenuIcon = formDto.MenuIcon, 
                             MenuType = formDto.MenuType, 
                             Action = formDto.Action,
                             Sorrend = formDto.Sorrend,
                             Tipus = formDto.Tipus,
                             Modul = formDto.Modul,
                            
                          

                        };
                        db.MenuSzerk.Add(newForm);

                        importedCount++;
                    }
                }

                // Called even when nothing was added. Two list entries with the same new Id make
                // the Add or this save fail, and the catch turns that into the returned error
                // text.
                db.SaveChanges();

                As.LogTableInsert("ImportForms",
                    $"Import: {importedCount}, Frissítés: {updatedCount}, Kihagyva: {skippedCount}",
                    "", As.GetKezelo());

                // The text reports the inserted and existing counts. The skipped count is always
                // 0.
                return $"Sikeres importálás! Új: {importedCount}, Frissítve: {updatedCount}, Kihagyva: {skippedCount}";
            }
            catch (Exception ex)
            {
                As.LogTableInsert("ImportForms", "Forms import error", ex.Message, As.GetKezelo());
                return "Hiba történt az importálás során: " + ex.Message;
            }
        }


    }
}
