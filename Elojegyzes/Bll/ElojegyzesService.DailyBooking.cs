/*
 * Books and cancels daily appointment slots in the KARTONOZO table, with a linked ELOJEGYZETTEK
 * pre-registration when the slot is not dynamic. DailyElojegyzesSave refuses a slot that already
 * has a non-deleted KARTONOZO row. Otherwise it inserts the row, then for non-dynamic slots
 * inserts the pre-registration and writes its id back into the row. DailyElojegyzesDelete first
 * copies the row into NAPLO_TEMP, the same copy KartonozoNaplo makes, then removes the
 * pre-registration and its sequence number, clears the JAROBETEG recall link and marks the row
 * with TIPUS "T". Both methods report through strings, empty for success and otherwise messages
 * from As.N, and log each failure through As.LogTableInsert.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using LinqToDB;
using LinqToDB.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Returns an empty string on success, or one message from As.N on the first failure.
        /// egysegId -1 takes the unit from the slot's RENDELESI_IDOK row. A non-null
        /// naptarLapozgatRec supplies the visit type, a fallback note, the arrival flag and the
        /// type in place of the values on e. A non-null fi_dynamic stores the dynamic slot id and
        /// skips the ELOJEGYZETTEK insert.
        /// </summary>
        public string DailyElojegyzesSave(DailyNewElojegyz e, decimal kezelo, int? egysegId, NaptarLapozgatRec? naptarLapozgatRec = null, int? fi_dynamic = null)
        {
            // A slot counts as taken when any KARTONOZO row points at it with a type other than T,
            // the mark DailyElojegyzesDelete sets, so cancelled rows never block a new booking.
            if (Db.KARTONOZO.Where(k => (decimal)e.Idrendido == k.FI_RENDIDO && k.TIPUS != "T").Select(k => k.FI_RENDIDO).Count() > 0)
            {
                return As.N("mar_elfoglalt_idopont");
            }
            // The row id is reserved before the insert because it is needed later to reload the
            // row and attach the pre-registration to it.
            decimal id_kart = (decimal)As.GetIdOszto("KARTONOZO", "ID_KART");
           
            decimal megjelenes = 0;
            string mmeg = "";
            if (!String.IsNullOrEmpty(e.Megnev))
            {
                // Keeps the text after the first pipe, so "12|note" gives "note"; a pipe at index
                // 0 is not greater than zero, so "|note" is kept whole.
                if (e.Megnev.IndexOf("|") > 0)
                {
                    mmeg = e.Megnev.Substring(e.Megnev.IndexOf("|") + 1);
                }
                else
                {
                    mmeg = e.Megnev;
                }
            }

            if(naptarLapozgatRec != null)
            {
                megjelenes = (decimal)naptarLapozgatRec.vizsg;
            }
            decimal iFegysegId;

            // With -1 the slot row must exist and carry a unit, because .Value on an empty or null
            // result throws here, outside any try block.
            if (egysegId == -1)
            {
                iFegysegId = Db.RENDELESI_IDOK.Where(r => r.ID_RENDIDO == (decimal)e.Idrendido).Select(r => r.FI_EGYSEG).SingleOrDefault().Value;

            }else
            {
                iFegysegId = egysegId.Value;
            }

                KARTONOZO kk = new KARTONOZO();
            kk.IF_BETEG = (decimal)e.Idbeteg;
            kk.IF_EGYSEG = iFegysegId;
            kk.ID_KARTONOZVA = e.Kezd;
            kk.FI_KEZELO = kezelo;
            kk.FI_V_TIPUS = megjelenes;
            // With a calendar record, a note parsed from e.Megnev wins and the record's megj is
            // only the fallback.
            if(naptarLapozgatRec != null)
            {
                if(mmeg != null && mmeg != "")
                {
                    kk.MEGJ = mmeg;
                }
                else
                {
                    kk.MEGJ = naptarLapozgatRec.megj;
                }
                // Any arrival flag other than "N" stores type "M" whatever type was requested; the
                // branch without a record applies the same rule to e's fields.
                if(naptarLapozgatRec.Megerkezett == "N")
                {
                    kk.TIPUS = naptarLapozgatRec.type;
                }
                else
                {
                    kk.TIPUS = "M";
                }
 
            }else
            {
                kk.MEGJ = mmeg;
                if (e.Megerkezett == "N")
                {
                    kk.TIPUS = e.Tipus;
                }
                else
                {
                    kk.TIPUS = "M";
                }
            }
            
            // DATUM records the save time, while ID_KARTONOZVA holds the appointment start taken
            // from e.Kezd.
            kk.DATUM = DateTime.Now;
            kk.id_kart = id_kart;
            kk.FORRAS = "WEBFESZ";
            kk.FI_RENDIDO = (decimal)e.Idrendido;
            if(fi_dynamic != null)
            {
                kk.FI_DINAMYC_RENDIDO = fi_dynamic != null ? (decimal)fi_dynamic : null;
            }

            Db.KARTONOZO.Add(kk);
            // Each SaveChanges below commits on its own, and nothing here removes the saved
            // KARTONOZO row if a later step fails.
            try
            {
                Db.SaveChanges();
                // Dynamic bookings stop after the KARTONOZO insert and reach the final empty
                // return; only regular slots get an ELOJEGYZETTEK row.
                if (fi_dynamic == null)
                {
                    // beteg előjegyzése

                    ELOJEGYZETTEK eloj = new ELOJEGYZETTEK();
                    eloj.FI_BETEG = (decimal)e.Idbeteg;
                    eloj.FI_RENDIDO = (decimal)e.Idrendido;
                    eloj.TIPUS = "E";
                    eloj.MODUL = "J";
                    eloj.megj = mmeg;
                    eloj.FORRAS = "WEBFESZ";
                    Db.ELOJEGYZETTEK.Add(eloj);
                    try
                    {
                        Db.SaveChanges();


                        // Kartonozó update Fi_elojegyzett
                        try
                        {
                            // The row is reloaded by the reserved id so that FI_ELOJEGYZETT can
                            // take the id of the pre-registration just saved; if no row is found
                            // the link is skipped and success is still returned.
                            KARTONOZO k = Db.KARTONOZO.Where(k => k.id_kart == id_kart).SingleOrDefault();
                            if (k != null)
                            {
                                k.FI_ELOJEGYZETT = eloj.ID_ELOJEGYZETT;
                                Db.SaveChanges();
                            }
                            return "";

                        }
                        catch (Exception ex)
                        {
                            // Log entries name the step that failed and prefer the inner
                            // exception's message when there is one.
                            As.LogTableInsert("DailyElojegyzesSave", "update_KARTONOZO",
                                ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);

                            return As.N("Nem sikerült a mentés!");
                        }
                    }
                    catch (Exception ex)
                    {
                        As.LogTableInsert("DailyElojegyzesSave", "insert_ELOJEGYZETTEK",
                            ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);

                        return As.N("Nem sikerült a mentés!");
                    }
                }
            }
            catch (Exception ex)
            {
                //Logged
                As.LogTableInsert("DailyElojegyzesSave", "insert_KARTONOZO",
                    ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);

                return As.N("Nem sikerült a mentés!");

            }
            return "";
        }



        /// <summary>
        /// Copies one KARTONOZO row into NAPLO_TEMP as patient, operator, type as STATUS,
        /// appointment time and unit, using a LinqToDB insert-from-select so the copy runs in the
        /// database without loading the row. Failures are logged with the operator from
        /// As.GetKezelo and not rethrown, so the caller gets no signal.
        /// </summary>
        public void KartonozoNaplo(decimal id_kart)
        {
            try
            {
                Db.KARTONOZO
                .Where(k => k.id_kart == id_kart)
                .Select(k => new NAPLO_TEMP
                {
                    FI_BETEG = k.IF_BETEG,
                    FI_KEZELO = k.FI_KEZELO,
                    STATUS = k.TIPUS,
                    DATUM = k.ID_KARTONOZVA,
                    FI_EGYSEG = k.IF_EGYSEG
                })
                .Insert(Db.NAPLO_TEMP.ToLinqToDBTable(), x => x);
                    
            }
            catch (Exception ex)
            {
                As.LogTableInsert("KartonozoNaplo", "insert_NAPLO_TEMP",
                    ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
        }
        /// <summary>
        /// Cancels the booking identified by kart and gathers every failure message into one string
        /// instead of stopping, so an empty result means every step succeeded. megnev becomes the
        /// deletion note, and a positive id_dynamic also releases the dynamic slot through
        /// FoglalasDel.
        /// </summary>
        public string DailyElojegyzesDelete(decimal id, decimal idbeteg, decimal kezelo, string megnev, decimal? kart, decimal? id_dynamic)
        {
             string retmsg = "";
            // A backup copy is made before anything changes, matching KartonozoNaplo; a failure
            // here is reported, but the deletion still goes ahead.
            try
            {
                // BIZTONSÁGI MENTÉS
                Db.KARTONOZO
                .Where(kk => kk.id_kart == kart)
                .Select(kk => new NAPLO_TEMP
                {
                    FI_BETEG = kk.IF_BETEG,
                    FI_KEZELO = kk.FI_KEZELO,
                    STATUS = kk.TIPUS,
                    DATUM = kk.ID_KARTONOZVA,
                    FI_EGYSEG = kk.IF_EGYSEG
                })
                .Insert(Db.NAPLO_TEMP.ToLinqToDBTable(), x => x);
            }catch (Exception ex)
            {
                //Logged
                As.LogTableInsert("DailyElojegyzesDelete", "insert_NAPLO_TEMP",
                    ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                retmsg += As.N("Nem sikerült a naplóba mentés!");
            }
            KARTONOZO kk2 = Db.KARTONOZO.Find(kart);
            if (kk2 != null)
            {
                var idelojegyzett = (kk2.FI_ELOJEGYZETT, kk2.id_kart);
                // Only bookings linked to a positive pre-registration id have ELOJEGYZETTEK data
                // to remove.
                if (idelojegyzett.Item1 != null && (decimal)idelojegyzett.Item1 > 0)
                {
                    try
                    {
                        // The sequence-number row that points at the pre-registration is removed
                        // and saved before the pre-registration itself.
                        ELOJEGYZ_SORSZAM? ss = Db.ELOJEGYZ_SORSZAM.Where(x => x.FI_ELOJEGYZETT == idelojegyzett.Item1).SingleOrDefault();
                        if(ss != null)
                        {
                            Db.ELOJEGYZ_SORSZAM.Remove(ss);
                            Db.SaveChanges();
                        }
                        // ELOJEGYZETTEK
                        ELOJEGYZETTEK? ss2 = Db.ELOJEGYZETTEK.Where(x => x.ID_ELOJEGYZETT == idelojegyzett.Item1).SingleOrDefault();

                        if (ss2 != null)
                        {
                            Db.ELOJEGYZETTEK.Remove(ss2);
                            Db.SaveChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        //Logged
                        As.LogTableInsert("DailyElojegyzesDelete", "delete_ELOJEGYZETTEK",
                            ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                        retmsg += As.N("Nem sikerült az előjegyzett törlése!");
                    }
                }
                // As.AltMessage is appended whenever it is non-empty, whatever set it.
                if (As.AltMessage != "")
                {
                    retmsg += As.AltMessage;
                }

                // ha visszarendeles volt
                var visszarendeles = (kk2.FI_HISTORY_VISSZARENDELO, kk2.csomag, kk2.NET_KOD);
                // A non-null FI_HISTORY_VISSZARENDELO links the booking to a JAROBETEG row, and
                // clearing that row's VISSZRENDIDO detaches it from the cancelled slot.
                if (visszarendeles.Item1 != null)
                {
                    try
                    {
                        JAROBETEG? jb = Db.JAROBETEG.Where(x => x.IF_JAROBETEG == visszarendeles.Item1).SingleOrDefault();
                        if (jb != null)
                        {
                            jb.VISSZRENDIDO = null;
                            Db.SaveChanges();
                        }
                    }
                    catch(Exception ex)
                    {
                        //Logged
                        As.LogTableInsert("DailyElojegyzesDelete", "update_JAROBETEG",
                            ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                        retmsg += As.N("Nem sikerült a visszarendelés törlése!");
                    }
                }

                // KARTONOZO
                try
                {
                    
                    // The row is marked rather than removed: TIPUS "T" plus who, when and why.
                    // Clearing FI_RENDIDO means the slot no longer points at this row.
                    KARTONOZO? k = Db.KARTONOZO.Where(x => x.id_kart == idelojegyzett.id_kart).SingleOrDefault();

                    if (k != null)
                    {
                        k.TIPUS = "T";
                        k.TORLES_MEGJ = megnev;
                        k.FI_KEZELO_TORLES = kezelo;
                        k.DATUM_TORLES = DateTime.Now;
                        k.FI_RENDIDO=null;
                        k.fi_rendelesi_ido_orvos = null;
                        try
                        {
                            Db.SaveChanges();
                        }catch(Exception ex)
                        {
                            //Logged
                            As.LogTableInsert("DailyElojegyzesDelete", "update_KARTONOZO",
                                ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                            retmsg += As.N("Nem sikerült a kartonozo törlése!");
                        }
                    }

                    // ha dinamikus akkor foglaltba vissza
                    if (id_dynamic != null && (decimal)id_dynamic > 0)
                    {
                        retmsg += FoglalasDel((int)id_dynamic);
                    }
                    
                }
                catch(Exception ex)
                {
                    As.LogTableInsert("DailyElojegyzesDelete", "update_KARTONOZO",
                                ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    retmsg += As.N("Nem sikerült a kartonozo törlése!");
                }
            }
            else
            {
                // When kart finds no KARTONOZO row, nothing is changed apart from the backup
                // attempt.
                retmsg += As.N("Nem sikerült a törlés!");
            }
            return retmsg;
        }




    }
}
