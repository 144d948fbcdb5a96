/*
 * Reads and writes the EESZT-related tables through db: justification codes, ESZIG start requests
 * and their results, prescription lists, communication-type settings, stored request and response
 * XML, and resend flags. Most methods catch every exception, record it with fe.As.LogTableInsert
 * under the method name and an operator value, and return an empty list, a default record or a
 * short marker string instead of throwing. Writes pass a JSON snapshot to fe.As.DbLog before
 * calling SaveChanges. EesztEszigStart inserts a row keyed by a nonce, and EesztEszigSelect later
 * uses the same nonce to read that row's response columns back.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using QRCoder;
using System.Net.Mail;
using System.Xml;

namespace Elojegyzes
{
    public partial class EESZTService
    {

        #region EESZT Indoklás

        /// <summary>
        /// Returns only rows whose AKTIV is "I", mapped to SosIndoklasRec. Any exception is logged
        /// and gives an empty list, so a caller cannot tell a failure from a table with no active
        /// rows.
        /// </summary>
        public List<SosIndoklasRec> GetSOSIndoklas(Decimal kezelo)
        {
            try
            {
                var res = db.EESZT_T_BG_INDOK.Where(t => t.AKTIV == "I").Select(t => new SosIndoklasRec(t.ID_EESZT_T_BG_INDOK, t.KOD, t.MEGNEVEZES, t.AKTIV)).ToList();

                return res;

            }


            catch (DbUpdateException ex)
            {
                // The inner exception's message is used when there is one, falling back to the
                // outer message.
                fe.As.LogTableInsert("GetSOSIndoklas", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return new List<SosIndoklasRec>();
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetSOSIndoklas", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return new List<SosIndoklasRec>();
            }
        }

        #endregion EESZT Indoklás

        #region ESZIG

        /// <summary>
        /// Builds a new EESZT_ESZIG row from the request. FI_KEZELO is taken from e.kezelo, while
        /// the kezelo argument is used only for logging. Returns an empty string on success and the
        /// fe.Cc result on failure.
        /// </summary>
        public string EesztEszigStart(EesztEszigStart e, Decimal kezelo)
        {
            EESZT_ESZIG o = new EESZT_ESZIG();

            o.FI_KEZELO = e.kezelo;
            o.EESZT_USER = e.user;
            o.NONCE = e.Nonce;
            o.UID = e.Uid;
            // KERES_DATUM is local server time from DateTime.Now, not UTC.
            o.KERES_DATUM = DateTime.Now;


            db.EESZT_ESZIG.Add(o);

            try
            {
                // DbLog is called before SaveChanges, so this log call has already been made even
                // when the save then fails.
                fe.As.DbLog("EESZT_ESZIG|" + kezelo, "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(o), "EesztEszigStart");
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("EesztEszigStart", "insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.Cc("nem_sikerult_az_eszig_inditasa");
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("EesztEszigStart", "insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.Cc("nem_sikerult_az_eszig_inditasa");
            }
        }

        /// <summary>
        /// Looks up the row whose NONCE matches the one passed to EesztEszigStart and returns its
        /// response fields. EesztEszigStart does not set these response columns. No match returns
        /// null. More than one row with the same nonce makes SingleOrDefault throw, which lands in
        /// the catch blocks below.
        /// </summary>
        public EesztEszigSelect EesztEszigSelect(EesztEszigStart e, Decimal kezelo)
        {
            try
            {
                var res = db.EESZT_ESZIG.Where(t => t.NONCE == e.Nonce).Select(t => new EesztEszigSelect(t.EESZT_RESP, t.ESZIG_RESP_DATUM, t.SAML_OK)).SingleOrDefault();
                return res;
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("EesztEszigSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                // The fallback has an empty response, the current time and SAML_OK "N", so a
                // failed lookup reads the same as an unconfirmed SAML result.
                return new EesztEszigSelect("", DateTime.Now, "N"); ;
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("EesztEszigSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return new EesztEszigSelect("", DateTime.Now, "N"); ;
            }
        }

        #endregion ESZIG

        #region EESZT Recept

        /// <summary>
        /// Filters by both patient and operator, so the same patient under another operator yields
        /// a different list. SetJogcim sits in the final projection, which EF Core evaluates on the
        /// client after the rows are fetched.
        /// </summary>
        public List<EesztReceptRec> GetEesztReceptLista(decimal Fi_Beteg, decimal Fi_Kezelo)
        {
            try
            {
                var res = db.EESZT_RECEPT_LISTA.Where(w => w.FI_BETEG == Fi_Beteg && w.FI_KEZELO == Fi_Kezelo)
                        .Select(t => new EesztReceptRec(t.ID_EESZT_RECEPT_LISTA, t.TERMEKNEV, t.TERMEKTIPUS, t.HATOANYAGNEV, SetJogcim(t.FELIRASJOGCIME), t.FELIRTMENNYISEG, t.MENNYISEGIEGYSEG,
                              t.KISZERELES, t.KIADOTTTERMEKNEV, t.KIADOTTTERMEKTIPUS, t.KIADOTTKISZERELES, t.KIADOTTMENNYISEG, t.KIADOTTME, t.KIADASID,
                              t.KIADOGYOGYSZERTARID, t.KIADOGYOGYSZERESZID, t.FELIROORVOSFIRST, t.FELIROORVOSLAST, t.FELIROORVOSSTAMPNO, t.RECEPTID,
                              t.RECEPTSTATUS, t.KIALLITAS_DATUMA, t.KIADASDATUMA)).ToList();
                return res;
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("GetEesztReceptLista", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Fi_Kezelo);
                return new List<EesztReceptRec>();
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetEesztReceptLista", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Fi_Kezelo);
                return new List<EesztReceptRec>();
            }
        }

        /// <summary>
        /// Maps a prescription title code to a display label by exact string match. For example,
        /// "1" becomes "Normatív" and "35" becomes "KGY+Eü emelt". An unknown code such as "9", a
        /// padded " 1" or null is returned unchanged.
        /// </summary>
        public static string SetJogcim(string ertek)
        {
            switch (ertek)
            {
                case "1":
                    ertek = "Normatív";
                    break;
                case "2":
                    ertek = "HM";
                    break;
                case "3":
                    ertek = "közgyógy (KGY)";
                    break;
                case "4":
                    ertek = "Üzemi baleset";
                    break;
                case "5":
                    ertek = "Eü emelt";
                    break;
                case "6":
                    ertek = "Eü kiemelt";
                    break;
                case "7":
                    ertek = "Teljes ár";
                    break;
                case "8":
                    ertek = "Egyedi tám.";
                    break;
                // These two-digit codes have their own cases; the switch does not split them into
                // single-digit parts.
                case "35":
                    ertek = "KGY+Eü emelt";
                    break;
                case "36":
                    ertek = "KGY+Eü kiemelt";
                    break;
            }

            return ertek;
        }

        #endregion EESZT Recept

        #region EESZT Kommunikáció

        #region EESZT Kommunikáció típus

        /// <summary>
        /// Returns every communication type, active or not, sorted by MODUL and then FUGGVENY.
        /// Errors give an empty list.
        /// </summary>
        public List<EesztKommTipRec> EesztKommTipList(Decimal kezelo)
        {
            try
            {
                var res = db.EESZT_KOMM_TIPUS.OrderBy(e => e.MODUL).ThenBy(e => e.FUGGVENY)
                      .Select(e => new EesztKommTipRec(e.ID_EESZT_KOMM_TIPUS, e.MODUL, e.FUGGVENY, e.KOMM_TIPUS, e.MEGJEGYZES, e.AKTIV))
                       .ToList();

                return res;


            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("EesztKommTipList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return new List<EesztKommTipRec>();
            }
            catch (Exception ex)
            {
               fe.As.LogTableInsert("EesztKommTipList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return new List<EesztKommTipRec>();
            }

        }

        /// <summary>
        /// Saves each record in turn with its own SaveChanges, so rows handled before a failure
        /// stay committed. A missing existing row returns the fe.Cc message, and a database error
        /// returns "**". The empty string means every record in the list was saved.
        /// </summary>
        public string EesztKommTipSave(List<EesztKommTipRec> s, Decimal kezelo)
        {

            string res = "";
            foreach (EesztKommTipRec ss in s)
            {
                EESZT_KOMM_TIPUS o = new EESZT_KOMM_TIPUS();

                // A positive ID loads the tracked entity so it is updated in place; otherwise a
                // new entity is created.
                if (ss.ID_EESZT_KOMM_TIPUS > 0)
                {

                    o = db.EESZT_KOMM_TIPUS.Find(ss.ID_EESZT_KOMM_TIPUS);

                    if (o == null)
                    {
                        return fe.Cc("Nincs ilyen rekord az adatbázisban!");
                    }
                }
                else o = new EESZT_KOMM_TIPUS();

                o.MODUL = ss.MODUL;
                o.FUGGVENY = ss.FUGGVENY;
                o.KOMM_TIPUS = ss.KOMM_TIPUS;
                o.MEGJEGYZES = ss.MEGJEGYZES;
                o.AKTIV = ss.AKTIV;

                // Only records with an ID of exactly 0 are added to the context. Loaded entities
                // are already tracked, so the property assignments above are what SaveChanges
                // writes for them.
                if (ss.ID_EESZT_KOMM_TIPUS == 0)
                    db.EESZT_KOMM_TIPUS.Add(o);

                try
                {
                    // The log label is "UPDATE" for both inserts and updates.
                    fe.As.DbLog("EESZT_KOMM_TIPUS|" + kezelo, "UPDATE", Newtonsoft.Json.JsonConvert.SerializeObject(o), "EesztKommTipSave");

                    db.SaveChanges();
                    res = res ?? "";
                }
                catch (DbUpdateException ex)
                {
                    fe.As.LogTableInsert("EesztKommTipSave", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return "**";
                }
                catch (Exception ex)
                {
                    fe.As.LogTableInsert("EesztKommTipSave", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return "**";
                }

            }
            return res;
        }

        /// <summary>
        /// Removes the row with the given ID and returns an empty string. An unknown ID returns the
        /// fe.Cc message before anything is removed, and a save error returns "**".
        /// </summary>
        public string DelKommTip(decimal Id_KommTip, Decimal kezelo)
        {
            var feCsoport = db.EESZT_KOMM_TIPUS.Find(Id_KommTip);
            var o = db.EESZT_KOMM_TIPUS.Find(Id_KommTip);

            if (o == null)
            {
                return fe.Cc("Nincs ilyen rekord az adatbázisban!");
            }

            db.EESZT_KOMM_TIPUS.Remove(o);

            try
            {
                // feCsoport refers to the same tracked entity as o, because the second Find
                // returns the instance the first one loaded.
                fe.As.DbLog("EESZT_KOMM_TIPUS|" + kezelo, "DELETE", Newtonsoft.Json.JsonConvert.SerializeObject(feCsoport), "DelKommTip");
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("DelKommTip", "delete", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return "**";
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("DelKommTip", "delete", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return "**";
            }
        }


        #endregion EESZT Kommunikáció típus

        #region Eeszt Kommunikáció XMl megjelenítő

        /// <summary>
        /// Returns the stored request and response XML for one communication row, each
        /// re-serialized through XDocument so it comes back indented. Null or empty columns become
        /// "". An unknown ID leaves both properties at their defaults. There is no catch here, so
        /// text that does not parse makes XDocument.Parse throw to the caller.
        /// </summary>
        public XmlViewerRec EesztKommXML(Decimal Id_Komm)
        {
            // Projects just the two XML columns, so the rest of the row is not loaded.
            var r = db.EESZT_KOMMUNIKACIO
                .Where(e => e.ID_EESZT_KOMMUNIKACIO == Id_Komm)
                .Select(e => new { keres = e.KERES_XML, valasz = e.VALASZ_XML })
                .FirstOrDefault();

            var vissza = new XmlViewerRec();
            if (r != null)
            {
                if (!string.IsNullOrEmpty(r.keres))
                {
                    vissza.KeresXML = System.Xml.Linq.XDocument.Parse(r.keres).ToString();
                }
                else
                {
                    vissza.KeresXML = "";
                }

                if (!string.IsNullOrEmpty(r.valasz))
                {

                    vissza.ValaszXML = System.Xml.Linq.XDocument.Parse(r.valasz).ToString();
                }
                else
                {
                    vissza.ValaszXML = "";
                }

            }


            return vissza;
        }


        #endregion Eeszt Kommunikáció XMl megjelenítő

        #region Tervezet -> Indító

        /// <summary>
        /// Sets KULDENDO to kuld on every communication row whose ID appears in ertek, using a
        /// single SaveChanges. Returns "" on success. On failure it logs the error, sets a popup
        /// message and returns "*".
        /// </summary>
        public string EESZTKommunikacioUjrakuldes(string ertek, string kuld)
        {
            try
            {
                // Quotes and the "title," prefix are removed before splitting on commas. For
                // example, "'title,12','13','12'" becomes "12,13,12", which gives the set {12,
                // 13}. Any part that is not a decimal, including the single empty part of an empty
                // string, makes decimal.Parse throw, and the general catch turns that into "*".
                HashSet<decimal> ids = new(ertek.Replace("'", "").Replace("title,", "").Split(',').Select(v => decimal.Parse(v)));

                // The set becomes an SQL IN list, and IDs with no matching row are simply skipped.
                var kommunikacio = db.EESZT_KOMMUNIKACIO
                        .Where(k => ids.Contains(k.ID_EESZT_KOMMUNIKACIO))
                        .ToList();

                foreach (var v in kommunikacio)
                {
                    v.KULDENDO = kuld;
                }

                // The operator value here comes from fe.As.GetKezelo, because this method takes no
                // operator parameter.
                fe.As.DbLog("EESZT_KOMMUNIKACIO|" + fe.As.GetKezelo(), "UPDATE", Newtonsoft.Json.JsonConvert.SerializeObject(kommunikacio), "EESZTKommunikacioUjrakuldes");

                db.SaveChanges();
                return "";
            }

            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("EESZTKommunikacioUjrakuldes", "update", (ex.InnerException?.Message ?? ex.Message), fe.As.GetKezelo());
                fe.As.SetPopmessage(fe.As.Cc("nem_sikerult_az_eeszt_kommunikacio_ujrakuldese"));
                return "*";
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("EESZTKommunikacioUjrakuldes", "update", (ex.InnerException?.Message ?? ex.Message), fe.As.GetKezelo());
                fe.As.SetPopmessage(fe.As.Cc("nem_sikerult_az_eeszt_kommunikacio_ujrakuldese"));
                return "*";
            }

        }

        /// <summary>
        /// Returns the version rows whose ID equals the argument, newest DATUM first. Unlike the
        /// other readers it has no try/catch, so database errors reach the caller.
        /// </summary>
        public List<EesztKatEllenorBalListRec> KatEllenorBalOldaliLista(String AttendanceId)
        {
                var res = db.EESZT_KAT_VERSION.Where(k => k.ID == AttendanceId)
                    .OrderByDescending(k => k.DATUM)
                     .Select(k => new EesztKatEllenorBalListRec(k.DATUM, k.MUVELET, k.STATUS, k.ID, k.VERSION, k.ATTENDANCE_ID))
                     .ToList();
                return res;
        }
        #endregion Tervezet -> Indító

        #endregion EESZT Kommunikáció
    }

}
