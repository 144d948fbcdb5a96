/*
 * Stores weekly schedule rows (RendelesiIdo) for one owner and then activates the pending ones.
 * The owner is either a kezelo, kept in FI_KEZELO, or an egyseg, kept in FI_EGYSEG. Both save
 * methods read the week start, week count and parity from the pipe-separated plusz string of the
 * first record, and GetElsoNap moves that start to a Monday. RendidoAddOrUpdMasol only inserts
 * copies of old records, while RendidoAddOrUpd updates rows that already have an id and inserts
 * the rest. RendidoOrvosAktivalas then runs four separately saved steps that link the owner's new
 * rows to one RendelesAktivalas record.
 */
#region Using dirs・Névterek

using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Net.WebSockets;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using System.Xml.Schema;
using Barcoder.Barcode;
using Barcoder.Renderer.Svg;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Json;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using QRCoder;
using HtmlAgilityPack;
using System.Xml.Serialization;
using System.Text.Encodings.Web;
using System.ServiceModel;
using System.ComponentModel.Design;
#endregion

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        #region orvosrendidobeallit
        /// <summary>
        /// Returns the Monday of the week of start and keeps its time of day. A Wednesday
        /// (DayOfWeek 3) goes back 1 - 3 = -2 days to Monday. A Sunday (0) goes forward one day, so
        /// Sunday maps to the following Monday, not the one before.
        /// </summary>
        public DateTime GetElsoNap(DateTime start)
        {
            DateTime cstart = start;
            int i = (int)start.DayOfWeek;
            if (i == 0) cstart = cstart.AddDays(1); else cstart = cstart.AddDays(1 - i);
            return cstart;
        }
        /// <summary>
        /// Inserts one new RendelesiIdo per old record, always with Id 0 and Aktiv "N". Each row
        /// takes its weekday and from/to times from StartDateOld and EndDateOld. The owner id goes
        /// to FI_KEZELO when tipus is "K" and to FI_EGYSEG for any other tipus. An empty list does
        /// nothing.
        /// </summary>
        public void RendidoAddOrUpdMasol(List<RendidoOrvosOldRecord> rendidoorvos, decimal id, string tipus, System.DateTime start)
        {
            if (rendidoorvos.Count > 0)
            {
                // Only the first record's plusz sets Kezd, Het and Paros for every row, in the
                // form "date|weeks|parity". It needs two '|' separators and parseable parts,
                // otherwise IndexOf gives -1 or Parse fails and the method throws before anything
                // is added. A date on a Wednesday becomes a Kezd on the Monday two days earlier.
                string rd = rendidoorvos[0].plusz;
                DateTime cstart = GetElsoNap(DateTime.Parse(rd.Substring(0, rd.IndexOf("|"))));
                rd = rd.Substring(rd.IndexOf("|") + 1);
                int weekly = int.Parse(rd.Substring(0, rd.IndexOf("|")));
                rd = rd.Substring(rd.IndexOf("|") + 1);
                int? paros = int.Parse(rd);

                for (int i = 0; i < rendidoorvos.Count; i++)
                {
                    // The .Value reads require StartDateOld and EndDateOld to be set on every
                    // record.
                    RendelesiIdo _rend = new RendelesiIdo()
                    {   
                        Id = 0,
                        Nap = (int)rendidoorvos[i].StartDateOld!.Value.DayOfWeek,
                        Mettol = rendidoorvos[i].StartDateOld!.Value,
                        Meddig = rendidoorvos[i].EndDateOld!.Value,
                        FI_EGYSEG = tipus == "K" ? null : id,
                        Archiv = "N",
                        Het = weekly,
                        Kezd = cstart,
                        Aktiv = "N",
                        MODDATUM = DateTime.Now,
                        Paros = paros,
                        Vege = null,
                        FI_KEZELO = tipus == "K" ? id : null,
                        AktivalasId = 0
                    };

                    if (_rend.Id == 0)
                    {
                        Db.RendelesiIdo.Add(_rend);
                    }

                }

                // One SaveChanges writes all added rows together. On failure the inner exception's
                // message, or else the outer one, is logged with the current kezelo. AltMessage is
                // then set instead of rethrowing.
                try
                {
                    Db.SaveChanges();
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("GetRendidoOrvosOld", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                    As.AltMessage = As.Cc("Nem sikerült a rendeleési idő mentése!");
                }
            }
        }
        /// <summary>
        /// Saves edited rows. A nonzero Id_rend loads the existing row with Find, so the
        /// assignments below change that row and SaveChanges updates it. A zero Id_rend starts a
        /// new row that gets added. tip "O" writes the id to FI_KEZELO and "E" to FI_EGYSEG; any
        /// other tip leaves both owner columns unchanged.
        /// </summary>
        public void RendidoAddOrUpd(List<RendidoOrvosRecord> rendidoorvos, decimal id, string tipus, System.DateTime start, string tip = "O")
        {
            int i;
            if (rendidoorvos.Count > 0)
            {
                string rd = rendidoorvos[0].plusz;
                DateTime cstart = GetElsoNap(DateTime.Parse(rd.Substring(0, rd.IndexOf("|"))));
                rd = rd.Substring(rd.IndexOf("|") + 1);
                int weekly = int.Parse(rd.Substring(0, rd.IndexOf("|")));
                rd = rd.Substring(rd.IndexOf("|") + 1);
                int? paros = int.Parse(rd);
                for (i = 0; i < rendidoorvos.Count; i++)
                {
                    RendelesiIdo _rend = new RendelesiIdo();
                    int regi = rendidoorvos[i].Id_rend;
                    if (regi != 0)
                    {
                        _rend=Db.RendelesiIdo.Find(regi)!;
                    }
                    _rend.Id = rendidoorvos[i].Id_rend;
                        _rend.Nap = rendidoorvos[i].Nap;
                        _rend.Mettol = rendidoorvos[i].Mettol;
                        _rend.Meddig = rendidoorvos[i].Meddig;
                    if (tip=="O")
                    {
                        _rend.FI_KEZELO = id;
                    }
                    else if (tip=="E")
                    {
                        _rend.FI_EGYSEG = id;
                    }
                        _rend.Archiv = rendidoorvos[i].Archiv;
                        _rend.Het = weekly;
                        _rend.Kezd = cstart;
                        // A null Aktiv is saved as "N", which is the state RendidoOrvosAktivalas
                        // picks up in its first step.
                        _rend.Aktiv = rendidoorvos[i].Aktiv ?? "N";
                        _rend.MODDATUM = rendidoorvos[i].Moddatum;
                        _rend.Paros = paros;
                        _rend.Vege = rendidoorvos[i].Vege;
                        _rend.AktivalasId = 0;
                    // A null room keeps the row's current FI_KEZELOSZOBA instead of clearing it.
                    if (rendidoorvos[i].Fi_kezeloszoba!=null)
                    {
                        _rend.FI_KEZELOSZOBA = (int)rendidoorvos[i].Fi_kezeloszoba!;
                    }
                    
                    // Only new rows need Add, because rows returned by Find are already tracked by
                    // Db.
                    if (_rend.Id == 0)
                    {
                        Db.RendelesiIdo.Add(_rend);
                    }
                    
                }
                try
                {
                    Db.SaveChanges();
                    
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("RendidoAddOrUpd", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                    As.AltMessage = As.Cc("Nem sikerült a rendeleési idő mentése!");
                }
                
            }
        }
        /// <summary>
        /// Activates the owner's pending schedule, with tip choosing the owner column as in
        /// RendidoAddOrUpd. Each step saves inside its own try. A failure is logged under its step
        /// name, such as "folyamat 2", and the later steps still run.
        /// </summary>
        public void RendidoOrvosAktivalas(List<RendidoOrvosRecord> rendidoorvos, decimal id, string tipus, decimal kezelo, string tip="O") {
            OpeningHoursOwner br = new OpeningHoursOwner();
            br.id = id;
            string vv = "";
            int u = 0;

            #region folyamat1
            //folyamat1
            //'M'-re tömegesen a régiek 
            List<RendelesiIdo> rd = new List<RendelesiIdo>();
            // Step 1 switches every "N" row of the owner to "M". rd keeps the loaded list, and its
            // count decides whether steps 2 to 4 run.
            try
            {
                if (tip=="O")
                {
                    rd = Db.RendelesiIdo.Where(r => r.FI_KEZELO == br.id && r.Aktiv == "N").ToList();
                }
                else if (tip=="E")
                {
                    rd = Db.RendelesiIdo.Where(r => r.FI_EGYSEG == br.id && r.Aktiv == "N").ToList();
                }
                foreach (var item in rd)
		        {
			        item.Aktiv = "M";	
		        }
                Db.SaveChanges();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("RendidoOrvosAktivalas", "folyamat 1", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                vv += As.Cc("Nem sikerült a mentés.");
            }
            #endregion
            // With no "N" rows found, no activation record is created and only the "nothing to
            // activate" text is added.
            if (rd.Count > 0)
            {
                #region folyamat2
                //folyamat2
                //Aktivalasok rögzítése 
                RendelesAktivalas newactiv = new RendelesAktivalas();

                // Step 2 adds one activation with Valtas "X" for the owner.
                try
                {
                    if (tip=="O")
                    {
                        newactiv = new RendelesAktivalas()
                        {
                            Valtas = "X",
                            DolgozoId = (int)br.id
                        };
                    }
                    else if (tip=="E")
                    {
                        newactiv = new RendelesAktivalas()
                        {
                            Valtas = "X",
                            EgysegId = (int)br.id
                        };
                    }
                    Db.RendelesAktivalas.Add(newactiv);
                    Db.SaveChanges();
                    // SaveChanges fills in the generated Id, which u carries into step 3. If this
                    // step fails, u stays 0 and step 3 links the rows to 0.
                    u = newactiv.Id;

                }
                catch (Exception ex)
                {
                    As.LogTableInsert("RendidoOrvosAktivalas", "folyamat 2", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    vv += As.Cc("Nem sikerült a mentés.");
                }
                #endregion
                #region folyamat3
                //folyamat3
                //Id-s tétellek listájának összeállítása a fenti mentésből 
                List<RendelesiIdo> rdr = new List<RendelesiIdo>();
                // Step 3 selects every "M" row of the owner, not only those switched in step 1.
                // Rows left at "M" by earlier activations are therefore relinked to u as well.
                try
                {
                    if (tip=="O")
                    {
                        rdr = Db.RendelesiIdo.Where(r => r.FI_KEZELO == br.id && r.Aktiv=="M").ToList();
                    }
                    else if (tip=="E")
                    {
                        rdr = Db.RendelesiIdo.Where(r => r.FI_EGYSEG == br.id && r.Aktiv=="M").ToList();
                    }
                    foreach (var item in rdr)
                    {
                        item.AktivalasId= u;
                    }
                    Db.SaveChanges();
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("RendidoOrvosAktivalas", "folyamat 3", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    vv += As.Cc("Nem sikerült a mentés.");
                } 
                #endregion
                #region folyamat4
                //folyamat4
                //Régi rendelési idők nem érvényességének elhelyezése az adott orvos-hoz/szakhoz tartozó aktivalasok tábla Valtas mezőjébe 
                try
                {
                    // Step 4 switches every "X" activation of the owner to "M", including the one
                    // added in step 2. After a full run, no "X" activation is left for this owner.
                    List<RendelesAktivalas> _aktiv = new List<RendelesAktivalas>();
                    if (tip=="O")
                    {
                        _aktiv = Db.RendelesAktivalas.Where(a => a.DolgozoId == br.id && a.Valtas == "X").ToList();
                    }
                    else if (tip=="E")
                    {
                        _aktiv = Db.RendelesAktivalas.Where(a => a.EgysegId == br.id && a.Valtas == "X").ToList();
                    }
                   
                    foreach (var item in _aktiv)
                    {
                        item.Valtas = "M";                        
                    }
                    Db.SaveChanges();
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("RendidoOrvosAktivalas", "folyamat 4", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    vv += As.Cc("Nem sikerült a mentés.");
                } 
                #endregion
                // The success text is appended even when an earlier step has logged a failure.
                vv += As.Cc("Aktiválás sikeres!");
            }
            else
            {
                vv += As.Cc("Nincs mit aktiválni!");
            }
        }
        #endregion

    }
}
