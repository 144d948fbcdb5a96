/*
 * Stores observations and their comment items, and emails the people concerned when one is opened,
 * changes status or gets a comment. Observation and comment text is kept as UTF-8 bytes and
 * decoded when read. Each save follows the same order: log the entity, call SaveChanges, then
 * build an Email row, save it so it gets an id, and pass that id to MailSendForId. A failed
 * observation save returns an error text. A failed comment save is rethrown. A failed email is
 * only logged. Operator names and addresses come from KEZELO_IMTODO.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data.Entities;
using Elojegyzes;
using Newtonsoft.Json;
using System.Linq;
using System;
using System.Net;
using System.Collections.Generic;
using System.Data;
using System.Text;
using LinqToDB;
using QRCoder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Elojegyzes.Data;

namespace Elojegyzes
{
    public class EszrevetService
    {
        private readonly EloDbContext db;
        private readonly EmailService Es;
        private readonly AdminService As;

        public EszrevetService(EloDbContext db, EmailService Es, AdminService As)
        {
            this.db = db;
            this.Es = Es;
            this.As = As;
        }

        public List<EszrevetelekRec> GetEszrevetelek()
        {
            
            // Observations come newest first by CreaDatum. Each of the three operator names is a
            // subquery and is null when the id has no match.
            return db.Eszrevetelek.OrderByDescending(e => e.CreaDatum).Select(e => new EszrevetelekRec(
                e.Id, e.Fi_nyito, e.Fi_modosito, e.Fi_lezaro, e.Targy,Encoding.UTF8.GetString(e.Szoveg), e.Tipus, e.CreaDatum, e.ModDatum,
                db.KEZELO_IMTODO.Where(k1 => k1.ID_KEZELO == e.Fi_nyito).Select(k1 => k1.KEZELONEV).FirstOrDefault(), 
                db.KEZELO_IMTODO.Where(k2 => k2.ID_KEZELO == e.Fi_modosito).Select(k2 => k2.KEZELONEV).FirstOrDefault(),
                db.KEZELO_IMTODO.Where(k3 => k3.ID_KEZELO == e.Fi_lezaro).Select(k3 => k3.KEZELONEV).FirstOrDefault())).ToList();
        }

        /// <summary>
        /// Returns null when no observation has this id.
        /// </summary>
        public EszrevetelekRec GetEszrevetel(int Id_Eszrevetel)
        {
            return db.Eszrevetelek.Where(e => e.Id == Id_Eszrevetel).Select(e => new EszrevetelekRec(
                e.Id, e.Fi_nyito, e.Fi_modosito, e.Fi_lezaro, e.Targy, Encoding.UTF8.GetString(e.Szoveg), e.Tipus, e.CreaDatum, e.ModDatum,
                 db.KEZELO_IMTODO.Where(k1 => k1.ID_KEZELO == e.Fi_nyito).Select(k1 => k1.KEZELONEV).FirstOrDefault(),
                db.KEZELO_IMTODO.Where(k2 => k2.ID_KEZELO == e.Fi_modosito).Select(k2 => k2.KEZELONEV).FirstOrDefault(),
                db.KEZELO_IMTODO.Where(k3 => k3.ID_KEZELO == e.Fi_lezaro).Select(k3 => k3.KEZELONEV).FirstOrDefault())).FirstOrDefault();
        }

        public string EszrevetKezeloNev(decimal? Fi_Kezelo)
        {
            return db.KEZELO_IMTODO.Where(k => k.ID_KEZELO == Fi_Kezelo).Select(s => s.KEZELONEV).FirstOrDefault();
        }

        public List<EszrevetTetelRec> EszrevetTetelekList(int Id_Eszrevetel)
        {
            var ret = new List<EszrevetTetelRec>();
            // Comment items come newest first. The loop below runs one extra query per item to get
            // the author name.
            var ls = db.EszrevetelekTetel.Where(e => e.Fi_eszrevetelek == Id_Eszrevetel).OrderByDescending(e=>e.CreaDatum).Select(e => new
            {
                e.IdTetel,
                e.Fi_eszrevetelek,
                e.Fi_kezelo,
                e.Tipus,
                e.CreaDatum,
                e.szoveg,
                e.ParentId
            }).ToList();

            foreach (var item in ls)
            {
                var szoveg = Encoding.UTF8.GetString(item.szoveg);
                var Kezelonev = db.KEZELO_IMTODO.Where(k => k.ID_KEZELO == item.Fi_kezelo).Select(s => new { s.KEZELONEV }).FirstOrDefault().KEZELONEV;
                ret.Add(new EszrevetTetelRec(item.IdTetel, item.Fi_eszrevetelek,item.Fi_kezelo,item.Tipus,item.CreaDatum,szoveg,item.ParentId,Kezelonev));
            }

            return ret;
        }

        /// <summary>
        /// Returns an empty string after a successful save, and also when only the email step
        /// failed. Returns the As.Cc text when the save itself fails. The opener is kept from the
        /// input, or defaults to the current operator when it is 0 or null.
        /// </summary>
        public string AddEszrevetel(EszrevetelekRec s, decimal Id_Kezelo) //Id_Eszrevetel==0 új felvétel   
        {
            var text = "";
            byte[] b = Encoding.UTF8.GetBytes(s.Szoveg);

            var save = new Eszrevetelek();
            if (s.Id_Eszrevetel != 0)
            {
                save.Id = s.Id_Eszrevetel;
                // Find returns the tracked existing row, so the plain SaveChanges below updates
                // it. The new object made above is replaced.
                save = db.Eszrevetelek.Find(s.Id_Eszrevetel);
            }
            if (s.Fi_nyito == 0 || s.Fi_nyito == null)
                save.Fi_nyito = Id_Kezelo;
            else
                save.Fi_nyito = s.Fi_nyito;
            // The previous modifier must be read before the next line overwrites it. The U and K
            // mails go to that operator.
            var elozoModosito = save.Fi_modosito;
            save.Fi_modosito = Id_Kezelo;
            // CreaDatum is set only for new observations, so an update keeps the original value.
            if (s.Id_Eszrevetel == 0) save.CreaDatum = DateTime.Now;
            save.Targy = s.Targy;
            save.Tipus = s.Tipus;
            save.Szoveg = b;
            save.ModDatum = DateTime.Now;
            if (s.Id_Eszrevetel == 0)
            {
                db.Eszrevetelek.Add(save);
            }
            try
            {
                As.DbLog("Eszrevetelek|" + As.GetKezelo().ToString(), "SAVE", JsonConvert.SerializeObject(save), "AddEszrevetel");
                // After this save, a new observation has its generated Id, which the N and K mails
                // print.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                Es.As.LogTableInsert("AddEszrevetel", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Es.As.GetKezelo());
                return Es.As.Cc("Nem sikerült a mentés.");
            }


            var kezelo = db.KEZELO_IMTODO.FirstOrDefault(w => w.ID_KEZELO == save.Fi_nyito);
            String tipusstr = "";
            // Maps the status code to its label, for example "T" to "Tesztelhető". The label
            // appears in the F, T and U mails.
            switch (save.Tipus)
            {
                case "N":
                    tipusstr = "Nyitás";
                    break;
                case "F":
                    tipusstr = "Fejlesztés alatt";
                    break;
                case "T":
                    tipusstr = "Tesztelhető";
                    break;
                case "U":
                    tipusstr = "Újra javít";
                    break;
                case "K":
                    tipusstr = "Kész";
                    break;
            }
            // For these statuses the opener is notified and the body names the current modifier.
            if ( save.Tipus=="F" || save.Tipus == "T" || save.Tipus == "V")
            {
                string es_body = "Kedves <b>" + WebUtility.HtmlEncode(kezelo.KEZELONEV) + "!</b><br>Változás az " + WebUtility.HtmlEncode(save.Targy) + " net.Mátrix-ban felvett észrevétellel.<br>Időpont: <b>" + save.ModDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Módosító: <b>"
                   + WebUtility.HtmlEncode(db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == save.Fi_modosito).Select(s => s.KEZELONEV).FirstOrDefault()) + "</b></b><br>Módosított státusz: <b>" + tipusstr + "</b>";
                Email es = new Email
                {
                    EmailCim = kezelo.elerhetoseg,
                    Ceg = "Velviren",
                    FromEmail = "",
                    Subject = "Változott a(z) " + save.Targy + " net.Mátrix-ban felvett észrevétel!",
                    Body = es_body,
                    AlapEmail = "",
                    AlapName = "",
                    DevelopEmail = "",
                    DevelopName = "",
                    SendDatum = DateTime.Now,
                    Kuldes = "I",
                };
                try
                {
                    db.Email.Add(es);
                    As.DbLog("Email|" + As.GetKezelo().ToString(), "SAVE", JsonConvert.SerializeObject(es), "AddEszrevetel-MailSend");
                    db.SaveChanges();
                    // The Email row is saved first because MailSendForId sends by the saved row's
                    // id. A failure here is logged and does not change the return value.
                    Es.MailSendForId(es.Id);
                }
                catch (Exception ex)
                {
                    Es.As.LogTableInsert("BetegFromNetSave", "Email insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Es.As.GetKezelo());
                }
            } else if ( save.Tipus == "U")
            {
                var tippCimzett = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == elozoModosito).Select(s => s.KEZELONEV).FirstOrDefault();
                 string es_body = "Kedves <b>" + WebUtility.HtmlEncode(tippCimzett)  + "!</b><br>Változás az " + WebUtility.HtmlEncode(save.Targy) + " net.Mátrix-ban felvett észrevétellel.<br>Időpont: <b>" + save.ModDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Módosító: <b>"
                    + WebUtility.HtmlEncode(kezelo.KEZELONEV) + "</b></b><br>Módosított státusz: <b>" + tipusstr + "</b>";
                Email es = new Email
                {
                    EmailCim = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == elozoModosito).Select(s => s.elerhetoseg).FirstOrDefault(),
                    Ceg = "Velviren",
                    FromEmail = "",
                    Subject = "Változott a(z) " + save.Targy + " net.Mátrix-ban felvett észrevétel!",
                    Body = es_body,
                    AlapEmail = "",
                    AlapName = "",
                    DevelopEmail = "",
                    DevelopName = "",
                    SendDatum = DateTime.Now,
                    Kuldes = "I",
                };
                try
                {
                    db.Email.Add(es);
                    As.DbLog("Email|" + As.GetKezelo().ToString(), "SAVE", JsonConvert.SerializeObject(es), "AddEszrevetel-MailSend");
                    db.SaveChanges();
                    Es.MailSendForId(es.Id);
                }
                catch (Exception ex)
                {
                    Es.As.LogTableInsert("BetegFromNetSave", "Email insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Es.As.GetKezelo());
                }
            } else if (save.Tipus == "K")
            {
                string es_body = "Kedves <b>" + WebUtility.HtmlEncode(db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == elozoModosito).Select(s => s.KEZELONEV).FirstOrDefault()) + "!</b><br><b>Kész</b>nek tekintett a  " +
                    WebUtility.HtmlEncode(save.Targy) + " net.Mátrix-ban felvett észrevétel(<b>"+ save.Id +"</b>).<br>Időpont: <b>"+ save.ModDatum.ToString("yyyy.MM.dd HH:mm")+ "</b><br>Módosító: <b>" + WebUtility.HtmlEncode(kezelo.KEZELONEV)+"</b>";
                Email  es = new Email
                {
                    EmailCim = db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == elozoModosito).Select(s => s.elerhetoseg).FirstOrDefault(),
                    Ceg = "Velviren",
                    FromEmail = "",
                    Subject = "Változott a(z) " + save.Targy + " net.Mátrix-ban felvett észrevétel!",
                    Body = es_body,
                    AlapEmail = "",
                    AlapName = "",
                    DevelopEmail = "",
                    DevelopName = "",
                    SendDatum = DateTime.Now,
                    Kuldes = "I",
                };
                try
                {
                    db.Email.Add(es);
                    As.DbLog("Email|" + As.GetKezelo().ToString(), "SAVE", JsonConvert.SerializeObject(es), "AddEszrevetel-MailSend");
                    db.SaveChanges();
                    Es.MailSendForId(es.Id);
                }
                catch (Exception ex)
                {
                    Es.As.LogTableInsert("BetegFromNetSave", "Email insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Es.As.GetKezelo());
                }
            }
            else if (save.Tipus == "N")
            {
                string es_body = "<b>Új észrevétel felvétele!</b>" + " A felvett észrevétel: " + WebUtility.HtmlEncode(save.Targy) + "(<b>"+save.Id+"</b>).<br>Időpont: <b>" + save.ModDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Felvevő: <b>"
                   + WebUtility.HtmlEncode(kezelo.KEZELONEV) + "</b>";
                Email escs = new Email
                {
                    EmailCim = "fejleszto1@ceg.example",
                    Ceg = "Velviren",
                    FromEmail = "",
                    Subject = "Új észrevétel " + save.Targy + " a net.Mátrix-ban!",
                    Body = es_body,
                    AlapEmail = "",
                    AlapName = "",
                    DevelopEmail = "",
                    DevelopName = "",
                    SendDatum = DateTime.Now,
                    Kuldes = "I",
                };

                Email eska = new Email
                {
                    EmailCim = "fejleszto2@ceg.example",
                    Ceg = "Velviren",
                    FromEmail = "",
                    Subject = "Új észrevétel " + save.Targy + " a net.Mátrix-ban!",
                    Body = es_body,
                    AlapEmail = "",
                    AlapName = "",
                    DevelopEmail = "",
                    DevelopName = "",
                    SendDatum = DateTime.Now,
                    Kuldes = "I",
                };
                try
                {
                    db.Email.AddRange(new[] { escs,eska });
                    As.DbLog("Email|" + As.GetKezelo().ToString(), "SAVE", JsonConvert.SerializeObject(escs), "AddEszrevetel-MailSend");
                    db.SaveChanges();
                    Es.MailSendForId(escs.Id);
                    Es.MailSendForId(eska.Id);
                }
                catch (Exception ex)
                {
                    Es.As.LogTableInsert("BetegFromNetSave", "Email insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Es.As.GetKezelo());
                }
            }
            return text;
        }

        /// <summary>
        /// Saves a comment item, new when Id_Tetel is 0 and updated otherwise, then sends up to two
        /// emails. Fi_Kezelo and CreaDatum must be non-null, because the casts throw on null.
        /// Returns the item id and the author's name.
        /// </summary>
        public EszrevetTetelCommentRec AddEszrevetTetel(EszrevetTetelRec s,decimal? Id_Kezelo)
        {
            byte[] b = Encoding.UTF8.GetBytes(s.Szoveg);

            var save = new EszrevetelekTetel();
            if (s.Id_Tetel != 0)
            {
                save.IdTetel = s.Id_Tetel;
                save = db.EszrevetelekTetel.Find(s.Id_Tetel);
            }

            save.Fi_eszrevetelek = s.Fi_Eszrevetel;
            save.Fi_kezelo = (decimal)s.Fi_Kezelo;
            save.CreaDatum = (DateTime)s.CreaDatum;
            save.Tipus = s.Tipus;
            save.szoveg = b;
            // A null ParentId leaves the stored value unchanged, so editing a reply keeps its
            // parent.
            if (s.ParentId != null)
            {
                save.ParentId = s.ParentId;
            }
            if (s.Id_Tetel == 0)
            {
                db.EszrevetelekTetel.Add(save);
            }
            try
            {
                As.DbLog("Eszrevetelek|" + As.GetKezelo().ToString(), "SAVE", JsonConvert.SerializeObject(save), "AddEszrevetel");
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                Es.As.LogTableInsert("AddEszrevetTetel", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Es.As.GetKezelo());
                // Unlike AddEszrevetel, a save failure is rethrown after logging.
                throw;
            }
            var felvevonev = db.KEZELO_IMTODO.Where(k => k.ID_KEZELO == s.Fi_Kezelo.Value).Select(s => new { s.KEZELONEV }).FirstOrDefault().KEZELONEV;

            var email = "";
            var kezelonev = "";
            var kezelonevcim = "";
            // For a top-level comment written by the observation's opener, the fixed developer
            // addresses are mailed at once. For a top-level comment written by anyone else, the
            // opener becomes the recipient of the mail built below.
            if (save.ParentId == null  )
            {
                var tipusa = save.Fi_kezelo;
                // First throws if the observation does not exist.
                if (tipusa == db.Eszrevetelek.Where(w => w.Id == s.Fi_Eszrevetel).Select(s => s.Fi_nyito).First())
                {
                    string es_body = "Új komment érkezett a <b>"
        + WebUtility.HtmlEncode(db.Eszrevetelek.Where(w => w.Id == s.Fi_Eszrevetel).Select(s => s.Targy).First()) + "</b> (" + s.Fi_Eszrevetel + ") észrevételhez!"
      + " <br>Időpont: <b>" + save.CreaDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Felvevő: <b>" + WebUtility.HtmlEncode(db.KEZELO_IMTODO.Where(w => w.ID_KEZELO == s.Fi_Kezelo).Select(s => s.KEZELONEV).First()) + "</b>";
                    Email es = new Email
                    {
                        EmailCim = "fejleszto1@ceg.example; fejleszto2@ceg.example",
                        Ceg = "Velviren",
                        FromEmail = "",
                        Subject = "Új komment érkezett a " + db.Eszrevetelek.Where(w => w.Id == s.Fi_Eszrevetel).Select(s => s.Targy).First() + " (" + s.Fi_Eszrevetel + ") észrevételhez!",
                        Body = es_body,
                        AlapEmail = "",
                        AlapName = "",
                        DevelopEmail = "",
                        DevelopName = "",
                        SendDatum = DateTime.Now,
                        Kuldes = "I",
                    };
                    try
                    {
                        db.Email.Add(es);
                        As.DbLog("Email|" + As.GetKezelo().ToString(), "SAVE", JsonConvert.SerializeObject(es), "AddEszrevetel-MailSend");
                        db.SaveChanges();
                        Es.MailSendForId(es.Id);
                    }
                    catch (Exception ex)
                    {
                        Es.As.LogTableInsert("BetegFromNetSave", "Email insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Es.As.GetKezelo());
                    }
                }
                else
                {
                    var nyito = db.KEZELO_IMTODO.FirstOrDefault(w => w.ID_KEZELO == db.Eszrevetelek.Where(s => s.Id == save.Fi_eszrevetelek).Select(s => s.Fi_nyito).FirstOrDefault());
                    email = nyito.elerhetoseg;
                    kezelonev = nyito.KEZELONEV;
                    var felvevo = db.KEZELO_IMTODO.FirstOrDefault(w => w.ID_KEZELO == s.Fi_Kezelo);
                    kezelonevcim = felvevo.KEZELONEV;
                }
            } else if (save.ParentId  != null)
            {
                // For a reply, the author of the parent item is the recipient, unless they are
                // replying to their own item. In that case the email stays empty and nothing more
                // is sent.
                var parentKezelo = db.EszrevetelekTetel.Where(w => w.IdTetel == save.ParentId).Select(w => w.Fi_kezelo).First();
                if (parentKezelo != save.Fi_kezelo)
                {
                    //cimzett beállítása
                    var cimzett = db.KEZELO_IMTODO.FirstOrDefault(w => w.ID_KEZELO == parentKezelo);
                    email = cimzett.elerhetoseg;
                    kezelonev = cimzett.KEZELONEV;
                    var modosito = db.KEZELO_IMTODO.FirstOrDefault(w => w.ID_KEZELO == s.Fi_Kezelo);
                    kezelonevcim = modosito.KEZELONEV;
                }
            }

            // This second mail is always built but only sent when email is set. For example, the
            // opener's own top-level comment leaves email empty, so only the developer mail goes
            // out.
            string es_body1 = "Kedves <b>" + WebUtility.HtmlEncode(kezelonev) + "!</b><br>Komment érkezett a "
            + WebUtility.HtmlEncode(db.Eszrevetelek.Where(w => w.Id == save.Fi_eszrevetelek).Select(s => s.Targy).FirstOrDefault()) + "(" + save.Fi_eszrevetelek + ") észrevételhez."
            + "<br>Időpont: <b>" + save.CreaDatum.ToString("yyyy.MM.dd HH:mm") + "</b><br>Módosító: <b>" + WebUtility.HtmlEncode(kezelonevcim) + "</b></b><br>Üzenet: <b>" + WebUtility.HtmlEncode(s.Szoveg) + "</b>";
            Email es1 = new Email
            {
                EmailCim = email,
                Ceg = "Velviren",
                FromEmail = "",
                Subject = "Válasz érkezett a felvett üzenetre: " + db.Eszrevetelek.Where(w => w.Id == save.Fi_eszrevetelek).Select(s => s.Targy).FirstOrDefault() + "!",
                Body = es_body1,
                AlapEmail = "",
                AlapName = "",
                DevelopEmail = "",
                DevelopName = "",
                SendDatum = DateTime.Now,
                Kuldes = "I",
            };
            try
            {
                if (!string.IsNullOrEmpty(email))
                {
                db.Email.Add(es1);
                As.DbLog("Email|" + As.GetKezelo().ToString(), "SAVE", JsonConvert.SerializeObject(es1), "AddEszrevetel-MailSend");
                db.SaveChanges();
                Es.MailSendForId(es1.Id);
                }
            }
            catch (Exception ex)
            {
                Es.As.LogTableInsert("BetegFromNetSave", "Email insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Es.As.GetKezelo());
            }

            return new EszrevetTetelCommentRec(save.IdTetel,felvevonev);
        }

        /// <summary>
        /// Closes the observation by recording the closer and setting status K. It sends no email.
        /// An unknown id changes nothing, and the result is always an empty string.
        /// </summary>
        public string EszrevetLezar(int Id_Eszrevetel, decimal Id_Kezelo)
        {
            var save = db.Eszrevetelek.Find(Id_Eszrevetel);
            if (save != null)
            {
                save.Fi_lezaro = Id_Kezelo;
                save.ModDatum = DateTime.Now;
                save.Tipus = "K";
                As.DbLog("Eszrevetelek|" + As.GetKezelo().ToString(), "SAVE", JsonConvert.SerializeObject(save), "EszrevetLezar");
                db.SaveChanges();
            }

            return "";
        }


        public List<KezeloForEszrevetelRec> KezelokForEszrevetel()
        {
            // Only operators with AKTIVKEZELO equal to "I" are listed, each with their contact
            // address.
            return db.KEZELO_IMTODO.Where(k => k.AKTIVKEZELO == "I").Select(k => new
            {
                k.ID_KEZELO,
                k.KEZELONEV,
                k.elerhetoseg

            }).Select(s => new KezeloForEszrevetelRec
            (
                s.ID_KEZELO, s.KEZELONEV, s.elerhetoseg
                )).ToList();
        }

    }
}
