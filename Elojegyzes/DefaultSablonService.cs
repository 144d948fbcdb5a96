/*
 * Maintains default templates in the database through Entity Framework, one per unit and
 * examination type pair. Each public method first finds the DefaultSablon row for that pair,
 * creating it when absent if the method saves. It then adds, updates or removes child rows (text
 * items under a section, BNO items, or Beav items) and keeps the template's FIRovat, FIBno and
 * FIBeav fields in step. Every change is written with its own SaveChanges call and no explicit
 * transaction, so earlier steps stay stored if a later one throws. The return contract is shared:
 * an empty string on success, an fe.As.Cc message for null, empty or nothing-to-delete input, and
 * null after an exception.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Elojegyzes
{
    public partial class DefaultSablonService
    {
        private readonly EloDbContext db;
        /// <summary>
        /// fe also gives access to its own As member, which supplies message text, popups, the
        /// current user and error logging; the injected As field is used only for DbLog audit
        /// entries.
        /// </summary>
        private readonly FESZService fe;
        private readonly AdminService As;

        public DefaultSablonService(EloDbContext db, FESZService fe, AdminService As)
        {
            this.db = db;
            this.fe = fe;
            this.As = As;
        }
        ///////////////////////////////////////////////
        /////////////EloVizsRovatTetelSave
        ///////////////////////////////////////////////
        public string GetEloVizsRovatTetelSave(List<EloVizsRovatTetelSave> e)
        {
            // Stores a list of text items under one section of one template. The template is
            // chosen by the unit and type of the first element only, so egyseg and vizsgid on
            // later elements are ignored. Example: two items with egyseg 5, vizsgid 12 and
            // idleiras 3 and 7 end up as two rows of template (5, 12), both in the same section.
            int dsId = 0;
            int rovatId = 0;

            try
            {

                if (e == null)
                { return (fe.As.Cc("Hiba a mentéskor!")); }
                if (e.Count==0)
                { return (fe.As.Cc("Nincs mit menteni!")); }
                // A result of 0 means there is no template yet, because FirstOrDefault on an int
                // projection returns 0 when no row matches.
                dsId = db.DefaultSablon.Where(d => d.FI_EGYSEG==e[0].egyseg && d.FI_V_TIPUS==e[0].vizsgid).Select(d => d.Id).FirstOrDefault();

                if (dsId==0)
                {
                    DefaultSablon ds = new DefaultSablon();
                    ds.FI_EGYSEG = e[0].egyseg;
                    ds.FI_V_TIPUS = e[0].vizsgid;

                    db.DefaultSablon.Add(ds);
                    As.DbLog("DefaultSablon|new", "SAVE" , JsonConvert.SerializeObject(ds), "DefaultSablon");
                    // SaveChanges runs before ds.Id is read, because a database-generated key is
                    // filled in only when the insert executes.
                    db.SaveChanges();
                    dsId = ds.Id;
                }
                for (int i = 0; i < e.Count(); i++)
                {
                    // Only the first section of the template is used. The lookup runs on every
                    // pass, so a section created in the first iteration is found again later
                    // instead of being duplicated.
                    rovatId = db.DefaultSablonRovat.Where(d => d.FiSablon == dsId).Select(d => d.IdRovat).FirstOrDefault();
                    if (rovatId==0)
                    {
                        DefaultSablonRovat dsr = new DefaultSablonRovat();
                        dsr.FiSablon = dsId;
                        db.DefaultSablonRovat.Add(dsr);
                            As.DbLog("DefaultSablonRovat|" + dsId, "SAVE", JsonConvert.SerializeObject(dsr), "DefaultSablonRovat");
                            db.SaveChanges();
                        rovatId = dsr.IdRovat;
                        // The new section's id is written back to the template's FIRovat, so the
                        // template refers to its section.
                        DefaultSablon curDs =  db.DefaultSablon.Find(dsId);
                        if (curDs != null) { 
                            curDs.FIRovat = rovatId; 
                            As.DbLog("DefaultSablon|" + dsId, "SAVE", JsonConvert.SerializeObject(dsr), "DefaultSablon");
                            db.SaveChanges(); 
                        }
                    }

                    // The join limits the match to items whose section belongs to this template.
                    // With the description id and section id this targets one row per idleiras,
                    // and FirstOrDefault takes the first if duplicates exist.
                    var dsToSave = db.DefaultSablonRovat
                            .Join(db.DefaultSablonRovatTetel,
                            d => d.IdRovat,
                            f => f.FiRovat,
                            (d, f) => new { d, f })
                            .Where(h=>h.d.FiSablon==dsId && h.f.FI_LEIRAS== e[i].idleiras && h.f.FiRovat== rovatId)
                            .Select(h => h.f.Id).FirstOrDefault();
                    // Absent items are inserted. Existing ones only have their text overwritten,
                    // so saving the same idleiras twice updates rather than adds.
                    if (dsToSave == 0)
                    {
                        DefaultSablonRovatTetel dsrt = new DefaultSablonRovatTetel();
                        dsrt.FiRovat = rovatId;
                        dsrt.FI_LEIRAS = e[i].idleiras;
                        dsrt.Szoveg = e[i].Szoveg;
                        dsrt.FiSablon = dsId;
                        db.DefaultSablonRovatTetel.Add(dsrt);
                        As.DbLog("DefaultSablonRovatTetel|new", "SAVE", JsonConvert.SerializeObject(dsrt), "DefaultSablonRovatTetel");
                        db.SaveChanges();
                    }
                    else
                    {
                        // Find returns a tracked entity, so setting its properties and calling
                        // SaveChanges issues an update rather than an insert.
                        DefaultSablonRovatTetel curDsrt = db.DefaultSablonRovatTetel.Find(dsToSave);
                        if (curDsrt != null)
                        {
                            curDsrt.Szoveg = e[i].Szoveg;
                            curDsrt.FiSablon = dsId;
                            As.DbLog("DefaultSablonRovatTetel|" + dsToSave, "SAVE", JsonConvert.SerializeObject(curDsrt), "DefaultSablonRovatTetel");
                            db.SaveChanges();
                        }
                    }
                }

            } catch (DbUpdateException ex)
            {
                // Both handlers show a generic popup and log the inner exception's message when
                // present, together with the current user from GetKezelo. They return null so
                // callers can tell a failure from a validation message.
                fe.As.SetPopmessage(fe.As.Cc("Nincs Adat!")); fe.As.LogTableInsert("GetEloVizsRovatTetelSave", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nincs Adat!")); fe.As.LogTableInsert("GetEloVizsRovatTetelSave", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }

            // An empty string signals success to the caller.
            return "";
        }
        ///////////////////////////////////////////////
        /////////////EloVizsBNOTetelSave
        ///////////////////////////////////////////////
        public string GetEloVizsBNOTetelSave(GetNumberThreeRec e)
        {
            // Adds the BNO item Ertek3 to the template chosen by unit Ertek1 and type Ertek2,
            // creating the template if needed. No DbLog audit entry is written on this path.
            int dsId = 0;
            

            try
            {

                if (e == null)
                { return (fe.As.Cc("Hiba a mentéskor!")); }
                
                dsId = db.DefaultSablon.Where(d => d.FI_EGYSEG == e.Ertek1 && d.FI_V_TIPUS == e.Ertek2).Select(d => d.Id).FirstOrDefault();

                if (dsId == 0)
                {
                    DefaultSablon ds = new DefaultSablon();
                    ds.FI_EGYSEG = e.Ertek1;
                    ds.FI_V_TIPUS = e.Ertek2;

                    db.DefaultSablon.Add(ds);
                    db.SaveChanges();
                    dsId = ds.Id;
                }

                // If the BNO is already on the template, the call does nothing and still returns
                // an empty string, so repeated saves create no duplicates.
                var dsToSave = db.DefaultSablonBnotETEL
                        .Where(f => f.FiSablon == dsId && f.FI_BNO==e.Ertek3)
                        .Select(f => f.Id).FirstOrDefault(); 
                if (dsToSave == 0)
                {
                    DefaultSablonBnotETEL dsrt = new DefaultSablonBnotETEL();
                    dsrt.FI_BNO= e.Ertek3;
                    dsrt.FiSablon = dsId;
                    db.DefaultSablonBnotETEL.Add(dsrt);
                    db.SaveChanges();
                    // Once the insert has produced the new row's Id, the template's FIBno is
                    // pointed at it. FIBno therefore changes only when a BNO row is added.
                    DefaultSablon curDs = db.DefaultSablon.Find(dsId);
                    if (curDs != null)
                    {
                        curDs.FIBno = dsrt.Id;
                        db.SaveChanges();
                    }

                }

            }
            catch (DbUpdateException ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nincs Adat!")); fe.As.LogTableInsert("GetEloVizsRovatTetelSave", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nincs Adat!")); fe.As.LogTableInsert("GetEloVizsRovatTetelSave", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }

            return "";
        }
        public string GetEloVizsBNOTetelDel(GetNumberThreeRec e)
        {
            // Removes the BNO item Ertek3 from the template chosen by Ertek1 and Ertek2. Unlike
            // the save methods, it never creates a template.
            int dsId = 0;
            


            try
            {

                if (e == null)
                { return (fe.As.Cc("Nincs mit törölni!")); }

                dsId = db.DefaultSablon.Where(d => d.FI_EGYSEG == e.Ertek1 && d.FI_V_TIPUS == e.Ertek2).Select(d => d.Id).FirstOrDefault();
                if (dsId == 0)
                {
                    return (fe.As.Cc("Nincs mit törölni!"));
                }
                // A missing BNO row is not an error: removal is skipped and the check below still
                // runs.
                DefaultSablonBnotETEL? dsBnoToDelete = db.DefaultSablonBnotETEL.Where(f => f.FiSablon == dsId && f.FI_BNO == e.Ertek3).FirstOrDefault();
                if (dsBnoToDelete != null)
                {
                    db.DefaultSablonBnotETEL.Remove(dsBnoToDelete);
                    db.SaveChanges();
                }
                // If any BNO row remains, FIBno is left as it is. Only when the template has none
                // left is FIBno cleared to null.
                DefaultSablonBnotETEL? dsTestToCheckBnoDelete = db.DefaultSablonBnotETEL.Where(t => t.FiSablon == dsId).FirstOrDefault();
                if (dsTestToCheckBnoDelete == null)
                {
                    DefaultSablon? curDs = db.DefaultSablon.Find(dsId);
                    if (curDs != null)
                    {
                        curDs.FIBno = null;
                        db.SaveChanges();
                    }

                }

            }
            catch (DbUpdateException ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nincs Adat!")); fe.As.LogTableInsert("GetEloVizsRovatTetelSave", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nincs Adat!")); fe.As.LogTableInsert("GetEloVizsRovatTetelSave", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }

            return "";
        }


        ///////////////////////////////////////////////
        /////////////EloVizsBeavTetelSave
        ///////////////////////////////////////////////
        public string GetEloVizsBeavTetelSave(GetNumberThreeRec e)
        {
            // Follows the same flow as the BNO save, applied to DefaultSablonOENOTetel rows keyed
            // by FI_BEAV and to the template's FIBeav field.
            int dsId = 0;


            try
            {

                if (e == null)
                { return (fe.As.Cc("Hiba a mentéskor!")); }

                dsId = db.DefaultSablon.Where(d => d.FI_EGYSEG == e.Ertek1 && d.FI_V_TIPUS == e.Ertek2).Select(d => d.Id).FirstOrDefault();

                if (dsId == 0)
                {
                    DefaultSablon ds = new DefaultSablon();
                    ds.FI_EGYSEG = e.Ertek1;
                    ds.FI_V_TIPUS = e.Ertek2;

                    db.DefaultSablon.Add(ds);
                    db.SaveChanges();
                    dsId = ds.Id;
                }

                var dsToSave = db.DefaultSablonOENOTetel
                        .Where(f => f.FiSablon == dsId && f.FI_BEAV == e.Ertek3)
                        .Select(f => f.Id).FirstOrDefault();
                // An existing Beav row for this template makes the call a no-op that returns an
                // empty string.
                if (dsToSave == 0)
                {
                    DefaultSablonOENOTetel dsrt = new DefaultSablonOENOTetel();
                    dsrt.FI_BEAV = e.Ertek3;
                    dsrt.FiSablon = dsId;
                    db.DefaultSablonOENOTetel.Add(dsrt);
                    db.SaveChanges();
                    // The template's FIBeav is set to the id of the row just inserted.
                    DefaultSablon curDs = db.DefaultSablon.Find(dsId);
                    if (curDs != null)
                    {
                        curDs.FIBeav = dsrt.Id;
                        db.SaveChanges();
                    }

                }

            }
            catch (DbUpdateException ex)
            {
                // This handler differs from the BNO one only in its popup text and the method name
                // passed to the log.
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a mentés!")); fe.As.LogTableInsert("GetEloVizsBeavTetelSave", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a mentés!")); fe.As.LogTableInsert("GetEloVizsBeavTetelSave", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }

            return "";
        }
        public string GetEloVizsBeavTetelDel(GetNumberThreeRec e)
        {
            // Mirrors the BNO delete for Beav rows. A missing template returns a message, not
            // null, and is not logged.
            int dsId = 0;
            

            try
            {

                if (e == null)
                { return (fe.As.Cc("Nincs mit törölni!")); }

                dsId = db.DefaultSablon.Where(d => d.FI_EGYSEG == e.Ertek1 && d.FI_V_TIPUS == e.Ertek2).Select(d => d.Id).FirstOrDefault();
                if (dsId == 0)
                {
                     
                    return (fe.As.Cc("Nincs mit törölni!"));
                }
                DefaultSablonOENOTetel? dsBeavToDelete = db.DefaultSablonOENOTetel.Where(f => f.FiSablon == dsId && f.FI_BEAV == e.Ertek3).FirstOrDefault();

                if (dsBeavToDelete != null)
                {
                    db.DefaultSablonOENOTetel.Remove(dsBeavToDelete);
                    db.SaveChanges();
                    
                }
                // Example: a template with Beav rows for 4 and 9. Deleting 4 leaves 9, so FIBeav
                // is unchanged; deleting 9 then finds no row and sets FIBeav to null.
                DefaultSablonOENOTetel? dsTestToCheckBnoDelete = db.DefaultSablonOENOTetel.Where(t => t.FiSablon == dsId).FirstOrDefault();
                if (dsTestToCheckBnoDelete == null)
                {
                    DefaultSablon? curDs = db.DefaultSablon.Find(dsId);
                    if (curDs != null)
                    {
                        curDs.FIBeav = null;
                        db.SaveChanges();
                    }

                }



            }
            catch (DbUpdateException ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a mentés!")); fe.As.LogTableInsert("GetEloVizsBeavTetelDel", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a mentés!")); fe.As.LogTableInsert("GetEloVizsBeavTetelDel", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo()); return null;
            }

            // An empty string is returned even when no matching row existed to delete.
            return "";
        }
    }
}
