/*
 * Closes a patient event (HISTLEZARVA "T") and returns any warnings about follow-up work as text;
 * a second method lists active operators. For inpatient events (HISTTIPUS "F") it also frees the
 * patient's bed and clears the inpatient record's bed link, so one SaveChanges call stores all of
 * these changes together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Newtonsoft.Json;

namespace Elojegyzes
{
    public partial class AdminService
    {
        public string EsemTorles(decimal Id_Esem, decimal Fi_Kezelo, string Indoklas, decimal KeroKezeloId)
        {
            var hist = db.HISTORY.Find(Id_Esem);
            string res = string.Empty;
            
            // Any KONZILIUM row for this event with VER "V" adds only a warning; the event is
            // still closed.
            if (db.KONZILIUM.Where(k => k.FI_HISTORY == Id_Esem && k.VER == "V").Select(k => k.ID_KONZILIUM).Count() > 0)
                res = res + "Figyelem! Volt vérkérés, azt a véradóban le kell mondani!";

            if (hist != null && hist.HISTTIPUS == "F")
            {
                // A stay with no departure time is checked up to today.
                var tavIdo = hist.TAVOZASIDO ?? DateTime.Today;
                if ((from h in db.HISTORY
                     join j in db.JAROBETEG on h.ID_HISTORY equals j.IF_JAROBETEG
                     where j.FI_JARTERKAT == "6" && h.HISTLEZARVA != "T" 
                           && h.ERKEZESIDO > hist.ERKEZESIDO && h.ERKEZESIDO < tavIdo && h.FI_BETEG == hist.FI_BETEG
                     select h.ID_HISTORY).Count() > 0)
                    res = res + "\r\nA bentfekvés ideje alatt volt járóbeteg ellátás, ezen események térítési kategóriáit meg kellene változtatni.";

                // For an inpatient, finds the bed held by this patient in a room of the event's
                // unit; First() throws if the unit has no matching room, and the bed is only
                // released when one is found.
                AGY? by = db.AGY.Where(a => a.FI_BETEG == hist.FI_BETEG && a.FI_SZOBA == db.SZOBA.Where(s => s.FI_EGYSEG == hist.FI_EGYSEG && s.ID_SZOBA == a.FI_SZOBA).Select(s => s.ID_SZOBA).First()).FirstOrDefault();
                if (by != null)
                {
                    by.FI_BETEG = null;
                    by.AGYONFEKVO = null;
                }

                // First() throws when the event has no FEKVOBETEG row, and this call sits outside
                // the try block below.
                var w = db.FEKVOBETEG.Where(w => w.IF_FEKVOBETEG == hist.ID_HISTORY).First();
                w.FI_AGY = null;
            }
            
            string ret;
            if (hist!=null)
            {
                hist.HISTLEZARVA = "T";
                hist.FI_MODOSITO = Fi_Kezelo;

                // FI_KEZELO keeps the event's own operator; the requester is KeroKezeloId, while
                // Fi_Kezelo is stored on the event as modifier.
                var log = new HISTORY_NAPLO_BFEL()
                {
                    FI_HISTORY = hist.ID_HISTORY,
                    FI_VIZSKER = null,
                    FI_KEZELO = hist.FI_KEZELO,
                    INDOKLAS = Indoklas,
                    FI_KEZELO_KERO = KeroKezeloId,
                    MUVELET = "Esemény törlése",
                    DATUM = DateTime.Now
                };

                // If saving fails, the caller receives the exception message in place of the
                // warnings.
                try
                {
                    DbLog("HISTORY|" + Id_Esem.ToString(), "SAVE", JsonConvert.SerializeObject(log), "EsemTorles");
                    db.SaveChanges();
                    ret = res;
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }
            }
            else
            {
                // The blood-request check runs before this point, so its warning can still precede
                // the not-found note.
                return res = res + "\r\n Nem található az esemény!";
            }

            return ret;
        }

        public List<TorlIndokRec> KezeloList()
        {
            // Only operators whose AKTIVKEZELO is "I" are listed.
            return db.KEZELO.Where(k => k.AKTIVKEZELO == "I").Select(k => new { k.ID_KEZELO, k.BELEPOKOD, k.KEZELONEV }).Select(s => new TorlIndokRec(s.ID_KEZELO, s.BELEPOKOD, s.KEZELONEV)).ToList();
        }

    }
}
