/*
 * Works out which JOGPAR rights and JOGCSOPORT role groups can be chosen for a kezelo in an
 * egyseg, and stores a new role assignment. GetValaszthatoJog merges lists from GetJogtetelActual,
 * GetJogtetelKivetel and GetJogtetelAdd, matching entries by ID_JOGPAR. GetValaszthatoSzerepkorok
 * leaves out role groups that already have a KEZELOSZEREPKOROK row, and UjszerepkorToKezelo adds
 * such a row. Each method catches its exceptions, logs them through As.LogTableInsert, and returns
 * an empty list or a message instead of throwing.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class UserService
    {
        /// <summary>
        /// With tipus "k" the result is the kezelo's current rights, with exceptions merged in and
        /// additions removed. Any other tipus gives the active rights the kezelo does not hold,
        /// with additions merged in and exceptions removed.
        /// </summary>
        public List<GetJogtetelAct> GetValaszthatoJog(int kezelo, int egyseg, string tipus)
        {
            try
            {
                // The starting set is every active JOGPAR row, with false and "N" as defaults for
                // the last two fields. Only the non-"k" branch keeps this set.
                List < GetJogtetelAct > list = db._JOGPAR
                    .Where(j => j.AKTIV == "I")
                    .Select(j => new GetJogtetelAct(j.ID_JOGPAR, j.JOGPARNEV, j.IF_MODUL, false, "N")).ToList();
                List<GetJogtetelAct> kezeloactjog = GetJogtetelActual(kezelo, egyseg);
                if (tipus == "k")
                {
                    list = GetJogtetelActual(kezelo, egyseg);
                    List<GetJogtetelAct> kiv = GetJogtetelKivetel(kezelo, egyseg);

                    int i = 0;
                    // An exception entry replaces the entry with the same ID_JOGPAR in place, or
                    // is appended if there is none. For example, current {1,2} and exceptions
                    // {2',5} give {1,2',5}.
                    while (i < kiv.Count)
                    {
                        int idx = list.FindIndex(p => kiv[i].ID_JOGPAR == p.ID_JOGPAR);

                        if (list.FirstOrDefault(p => p.ID_JOGPAR == kiv[i].ID_JOGPAR) != null)
                        {
                            list[idx] = kiv[i];
                        }
                        else
                        {
                            list.Add(kiv[i]);
                        }

                        i++;
                    };
                    // Rights from GetJogtetelAdd are then dropped, so additions {1} turn {1,2',5}
                    // into {2',5}. An ID found in both lists ends up absent, because removal runs
                    // last.
                    kiv = GetJogtetelAdd(kezelo, egyseg);

                    i = 0;
                    while (i < kiv.Count)
                    {
                        int idx = list.FindIndex(p => p.ID_JOGPAR == kiv[i].ID_JOGPAR);

                        GetJogtetelAct item = list.FirstOrDefault(p => p.ID_JOGPAR == kiv[i].ID_JOGPAR);
                        if (item != null)
                        {
                            list.Remove(item);
                        }

                        i++;
                    };
                }
                else
                {
                    // Every right the kezelo already holds is removed from the active set.
                    // List.Remove drops only the first match.
                    int i = 0;
                    GetJogtetelAct delitem;
                    int idx;
                    while (i < kezeloactjog.Count)
                    {
                        idx = list.FindIndex(p => p.ID_JOGPAR == kezeloactjog[i].ID_JOGPAR);
                        delitem = list.FirstOrDefault(p => p.ID_JOGPAR == kezeloactjog[i].ID_JOGPAR);
                        if (delitem != null)
                        {
                            list.Remove(delitem);
                        }

                        i++;
                    }
                    // The same replace-or-append merge runs as in the "k" branch, but with the
                    // lists swapped: additions are merged here and exceptions are removed
                    // afterwards.
                    List<GetJogtetelAct> kiv = GetJogtetelAdd(kezelo, egyseg);

                    i = 0;
                    while (i < kiv.Count)
                    {
                        idx = list.FindIndex(p => kiv[i].ID_JOGPAR == p.ID_JOGPAR);

                        if (list.FirstOrDefault(p => p.ID_JOGPAR == kiv[i].ID_JOGPAR) != null)
                        {
                            list[idx] = kiv[i];
                        }
                        else
                        {
                            list.Add(kiv[i]);
                        }

                        i++;
                    };
                    kiv = GetJogtetelKivetel(kezelo, egyseg);

                    i = 0;
                    while (i < kiv.Count)
                    {
                        idx = list.FindIndex(p => p.ID_JOGPAR == kiv[i].ID_JOGPAR);

                        GetJogtetelAct item = list.FirstOrDefault(p => p.ID_JOGPAR == kiv[i].ID_JOGPAR);
                        if (item != null)
                        {
                            list.Remove(item);
                        }
                        i++;
                    };
                }

                return list;
            }
            catch (DbUpdateException db)
            {
                // The failure is logged with the method name and the current kezelo, and an empty
                // list is returned. Callers therefore get the same result as when nothing is
                // selectable.
                var strmessage = db.InnerException?.Message ?? db.Message;
                As.LogTableInsert("GetValaszthatoJog", "select", strmessage, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
            catch (Exception e)
            {
                var strmessage = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("GetValaszthatoJog", "select", strmessage, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
        }

        public List<GetJogcsoport> GetValaszthatoSzerepkorok(int kezelo, int egyseg)
        {
            try
            {
                // This query is not materialized, so EF composes it into the JOGCSOPORT query as a
                // subquery. Only one database query runs, at ToList.
                IQueryable<decimal> foglaltJogcsoportok = db.KEZELOSZEREPKOROK
                     .Where(x => x.FI_KEZELO == kezelo && x.FI_EGYSEG == egyseg)
                     .Select(x => x.FI_JOGCSOPORT);
                return db.JOGCSOPORT
                        .Where(j => !foglaltJogcsoportok.Contains(j.ID_JOGCSOPORT))
                        .Select(j => new GetJogcsoport(j.ID_JOGCSOPORT, j.MEGNEV))
                        .ToList();
            }
            catch (DbUpdateException db)
            {
                var strmessage = db.InnerException?.Message ?? db.Message;
                As.LogTableInsert("GetValaszthatoSzerepkorok", "select", strmessage, As.GetKezelo());
                return new List<GetJogcsoport>();
            }
            catch (Exception e)
            {
                var strmessage = e.InnerException?.Message ?? e.Message;
                As.LogTableInsert("GetValaszthatoSzerepkorok", "select", strmessage, As.GetKezelo());
                return new List<GetJogcsoport>();
            }
        }

        /// <summary>
        /// Adds a KEZELOSZEREPKOROK row linking kezelo to jogcsoport in egyseg, with id_kezelo as
        /// FI_MODOSITO and the local time as DATUM. Returns an empty string on success and the
        /// As.Cc result on failure, so callers test for an empty string. Nothing here checks for an
        /// existing row with the same values.
        /// </summary>
        public string UjszerepkorToKezelo(decimal kezelo, decimal jogcsoport, decimal egyseg, decimal id_kezelo)
        {
            try
            {
                KEZELOSZEREPKOROK a = new KEZELOSZEREPKOROK();

                a.FI_KEZELO = kezelo;
                a.FI_JOGCSOPORT = jogcsoport;
                a.FI_EGYSEG = egyseg;
                a.FI_MODOSITO = id_kezelo;
                a.DATUM = DateTime.Now;
                db.KEZELOSZEREPKOROK.Add(a);

                // The entity is serialized before SaveChanges, so the log holds the values set
                // above. This call runs even when the save then fails.
                As.DbLog("KEZELOSZEREPKOROK|" + a.FI_KEZELO.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(a), "UjszerepkorToKezelo");
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException db)
            {
                var strmessage = db.InnerException?.Message ?? db.Message;
                As.LogTableInsert("UjszerepkorToKezelo", "select", strmessage, As.GetKezelo());
                // A save failure and any other exception give the same message to the caller. Only
                // the logged text tells them apart.
                return As.Cc("Nem sikerült a mentés!");
            }
            catch (Exception e)
            {
                var strmessage = e.InnerException?.Message ?? e.Message;

                As.LogTableInsert("UjszerepkorToKezelo", "select", strmessage, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés!");
            }
        }
    }
}
