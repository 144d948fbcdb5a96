/*
 * Reads, deletes and saves FE_ELOZO_DATAOK rows for a given FI_MUNKAVALLALO, lists active VEN rows
 * for a given FI_BETEG, and splits a whitespace-separated name into three parts. Every database
 * method works through the shared Db context. Writes are logged through As.DbLog before
 * Db.SaveChanges, and exceptions are written through As.LogTableInsert. Read methods return null
 * or an empty list after logging a failure, so callers never see the exception. Save and delete
 * report failure as a message string instead, with an empty string meaning success.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.ViewModels;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ConstrainedExecution;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Looks up one row by both the employee and the row id, so an id belonging to another
        /// employee yields null.
        /// </summary>
        public ElozoAdatokRec GetElozoAdatokEdit(decimal Fi_munkavallalo, decimal Id_Fe_Elozo)
        {
            try
            {
                // FirstOrDefault gives null when no row matches, and the projection copies only
                // the columns the edit record needs.
                return Db.FE_ELOZO_DATAOK.Where(t => t.FI_MUNKAVALLALO == Fi_munkavallalo && t.ID_FE_ELOZO == Id_Fe_Elozo).
                    Select(t => new ElozoAdatokRec(t.ID_FE_ELOZO, t.FI_MUNKAVALLALO, t.CEG, t.TELEP, t.UZEM, t.MUNKAKOR, t.KEZD, t.VEGE, t.FI_KEZELO)).FirstOrDefault();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetElozoAdatokEdit", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetElozoAdatokEdit", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }

            // Reached only after an exception has been logged, so null means either no match or a
            // failed query.
            return null;
        }

        public string DelElozoAdatok(decimal Id_Fe_Elozo)
        {
            try
            {
                // Materialises the rows so the same list can be removed and serialised for the
                // log.
                var delList = Db.FE_ELOZO_DATAOK.Where(x => x.ID_FE_ELOZO == Id_Fe_Elozo).ToList();

                if (delList.Any())
                {
                    Db.FE_ELOZO_DATAOK.RemoveRange(delList);
                    // Serialises the rows while they are still loaded, so the log records what was
                    // deleted before SaveChanges runs.
                    As.DbLog("FE_ELOZO_DATAOK|" + Id_Fe_Elozo.ToString(), "delete", JsonConvert.SerializeObject(delList), "DelElozoAdatok");
                    Db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                // The failure text is stored on As.AltMessage and is what the method returns.
                As.AltMessage = (e.InnerException != null ? e.InnerException.Message : e.Message); ;
            }

            // Returns As.AltMessage as it stands, set here only on failure, or an empty string
            // when it is null.
            return As.AltMessage ?? "";
        }

        /// <summary>
        /// Updates the row whose key is s.Id_Fe_Elozo if it exists, otherwise inserts a new row. In
        /// both cases FI_KEZELO is set to the caller's Fi_Kezelo.
        /// </summary>
        public string SaveElozoAdatok(ElozoAdatokRec s, decimal Fi_Kezelo)
        {
            // Find searches by the entity key, using the id carried in the record.
            var ent = Db.FE_ELOZO_DATAOK.Find(s.Id_Fe_Elozo);

            if (ent != null)
            {
                ent.CEG = s.Ceg;
                ent.TELEP = s.Telep;
                ent.UZEM = s.Uzem;
                ent.MUNKAKOR = s.Munkakor;
                ent.KEZD = s.Kezd;
                ent.VEGE = s.Vege;
                ent.FI_KEZELO = Fi_Kezelo;
                Db.Update(ent);
                As.DbLog("FE_ELOZO_DATAOK|" + s.Id_Fe_Elozo.ToString(), "save", JsonConvert.SerializeObject(ent), "SaveElozoAdatok");
            }
            else
            {
                // A new row gets no id here, so its key comes from whatever the model or database
                // assigns on SaveChanges.
                var entNew = new FE_ELOZO_DATAOK();
                entNew.FI_MUNKAVALLALO = s.Fi_Munkavallalo;
                entNew.CEG = s.Ceg;
                entNew.TELEP = s.Telep;
                entNew.UZEM = s.Uzem;
                entNew.MUNKAKOR = s.Munkakor;
                entNew.KEZD = s.Kezd;
                entNew.VEGE = s.Vege;
                entNew.FI_KEZELO = Fi_Kezelo;
                Db.Add(entNew);
                // The log key still uses s.Id_Fe_Elozo, the id passed in, not the id the new row
                // will receive.
                As.DbLog("FE_ELOZO_DATAOK|" + s.Id_Fe_Elozo.ToString(), "save", JsonConvert.SerializeObject(entNew), "SaveElozoAdatok");
            }

            // Staged changes from either branch are committed here, and the log entry above has
            // already been written.
            try
            {
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SaveElozoAdatok", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                // On failure the message is passed through Cc before returning, while success
                // returns an empty string.
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception e)
            {
                As.LogTableInsert("SaveElozoAdatok", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }

            return "";
        }

        /// <summary>
        /// Returns only rows for the patient whose AKTIV equals StatusEnum.F_aktiv, each projected
        /// into an EesztJogositvanyRec.
        /// </summary>
        public List<EesztJogositvanyRec> EesztJogositvanyList(decimal Fi_Beteg)
        {
            try
            {
                // Constructor arguments are positional, so their order must match the record's
                // parameter list exactly.
                return Db.VEN.Where(t => t.FI_BETEG == Fi_Beteg && t.AKTIV == StatusEnum.F_aktiv).
                    Select(t => new EesztJogositvanyRec(t.ID_VEN, t.FI_BETEG, t.FI_VEN_OKMANYTIPUS,
                                                        t.OKMANYSZAMA, t.VISELTVEZETEKNEV, t.VISELTUTONEV1, t.VISELTUTONEV2,
                                                        t.SZULETESIVEZETEKNEV, t.SZULETESIUTONEV1, t.SZULETESIUTONEV2,
                                                        t.ANYAVEZETEKNEV, t.ANYAUTONEV1, t.ANYAUTONEV2,
                                                        t.FI_SZULHELYORSZAG, t.SZULHELYTELEPULES, t.SZULDATUM,
                                                        t.FI_LAKHELYORSZAG, t.IRANYITOSZAM, t.TELEPULESNEVE, t.CIMSOR, t.CIMSOR2,
                                                        t.FI_VEN_ALKALMASSAGICSOPORT, t.FI_VEN_VIZSGALATEREDMENYE, t.LEGKOZELEBBIVIZSGDAT,
                                                        t.KIALLITASHELYE, t.KIALLITASIDEJE, t.FI_VEN_VIZSGALATCELJA,
                                                        t.FI_VEN_VIZSGALATTIPUS,
                                                        t.EUSZOLG_NEVE, t.FI_EUSZOLG_ORSZAG, t.EUSZOLG_IRSZ, t.EUSZOLG_TELEPULES,
                                                        t.EUSZOLG_CIMSOR, t.EUSZOLG_CIMSOR2,
                                                        t.EUSZOLG_AZONOSITO, t.ORVOS_NEVE, t.ORVOS_PECSETSZAM, t.ORVOSIIGAZOLASSZAMA, t.IGAZOLASSTATUSZ,
                                                        t.ERKEZTETESAZONOSITO, t.VEZETOIENGEDELYSZAMA, t.KULDHETO, t.AKTIV, t.EESZT_ID)).ToList() ?? new List<EesztJogositvanyRec>();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("EesztJogositvanyList", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("EesztJogositvanyList", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }

            // Callers get an empty list after a logged failure, so they can iterate without a null
            // check.
            return new List<EesztJogositvanyRec>();
        }

        public NevDaraboloRec NevDarabraszedoHelper(string Nev)
        {
            // Trimming first stops leading or trailing spaces from producing empty parts, and runs
            // of whitespace count as one separator. A null Nev throws on Trim.
            var npart = System.Text.RegularExpressions.Regex.Split(Nev.Trim(), @"\s+");

            switch (npart.Length)
            {
                // An empty or all-blank name also lands here as one empty part.
                case 1: return new NevDaraboloRec(npart[0], null, null);
                case 2: return new NevDaraboloRec(npart[0], npart[1], null);
                case 3: return new NevDaraboloRec(npart[0], npart[1], npart[2]);
                default:
                    {
                        // For "Kiss Anna Maria Eva" there are 4 parts, so the first is "Kiss", the
                        // middle joins parts 1 to 2 into "Anna Maria", and the last is "Eva".
                        var middle = string.Join(" ", npart, 1, npart.Length - 2);
                        return new NevDaraboloRec(npart[0], middle, npart[npart.Length - 1]);
                    }
            }
        }
    }
}
