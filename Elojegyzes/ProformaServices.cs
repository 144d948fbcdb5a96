/*
 * Reads and writes the data behind proforma documents through the EloDbContext. It covers currency
 * lists, ELOSZLA records with their ELOSZLATETEL items and per-currency amounts, PROFORMA_GYUJTO
 * records, PROF headers with their PROFTETEL lines, and SZAMLA_ADAT rows. Each method works
 * directly on the shared context. SaveEloszlaTetelC and SaveProforma run their steps in one
 * database transaction, so a header and its child rows are stored or discarded together. Most
 * methods catch failures, log them through fe.As.LogTableInsert and return null, "*" or a message
 * instead of throwing; GetFizmod has no handler. All four save methods return an empty string on
 * success.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Data.Entities.Proforma;
using Elojegyzes.Models;
using static Elojegyzes.Models.ProformaModels;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;

namespace Elojegyzes
{
    public partial class ProformaServices
    {

        /// <summary>
        /// Every query and save in the class goes through this one context. Entities loaded with
        /// tracking in one call stay tracked by the context for later calls made on the same
        /// instance.
        /// </summary>
        private readonly EloDbContext db;
        /// <summary>
        /// Used only through its As member: Cc wraps message texts, SetPopmessage receives them,
        /// LogTableInsert records failures, and GetKezelo supplies the id logged with each failure.
        /// SaveProforma also uses GetKezelo as the default FI_KEZELO.
        /// </summary>
        private readonly FESZService fe;

        /// <summary>
        /// Both dependencies are stored as given. No query runs until a method is called.
        /// </summary>
        public ProformaServices(EloDbContext db, FESZService fe)
        {
            this.fe = fe;
            this.db = db;
        }

        /// <summary>
        /// Returns the DEVIZA rows whose ARCHIV is "N" as GetDeviza records, with ALAP passed along
        /// so callers can tell the rows apart by it. There is no OrderBy, so rows come back in
        /// whatever order the database returns them.
        /// </summary>
        public List<GetDeviza> GetDevizak()
        {
            try
            {
                return db.DEVIZA
                 .Where(d => d.ARCHIV == "N")            
                 .Select(d => new GetDeviza(
                     d.ID_DEVIZA,
                     d.MEGNEV,
                     d.ARCHIV,
                     d.ALAP
                  ))
                  .ToList();
            }
            catch (Exception ex)
            {
                // On failure the caller gets null rather than an empty list, so callers have to
                // handle both.
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a devizák lekérése!"));
                fe.As.LogTableInsert("GetDevizak", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                 return null;
            }
        }

        /// <summary>
        /// Builds drop-down items for the non-archived currencies, with ID_DEVIZA as Value and
        /// MEGNEV as Text. Like GetDevizak, it returns null when the query fails.
        /// </summary>
        public List<SelectListItem> DDDeviza()
        {

            try
            {
                // This empty list is never used. It is replaced by the query result on the next
                // line.
                List<SelectListItem> modlist = new List<SelectListItem>();
                // The database orders rows by ALAP == "I". After ToList the items are sorted again
                // by Text in memory. LINQ's OrderBy is stable, so the database order only decides
                // the order of items whose names are equal. For example, two currencies both named
                // "X" keep their ALAP order, while distinct names end up alphabetical regardless
                // of ALAP.
                modlist = (from d in db.DEVIZA.Where(d => d.ARCHIV == "N").OrderBy(d => d.ALAP == "I")
                                select new
                                {
                                    Id_deviza = d.ID_DEVIZA,
                                    Nev = d.MEGNEV
                                })
                                .ToList() 
                                .Select(t => new SelectListItem() { Value = t.Id_deviza, Text = t.Nev })
                                .OrderBy(x => x.Text).ToList();
                return modlist;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a devizák lekérése!"));
                fe.As.LogTableInsert("DDDeviza", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Returns MEGNEV of the ELOSZLA row with the given id. The result is null both when no row
        /// matches and when the query fails, so a caller cannot tell the two apart from the result.
        /// </summary>
        public string GetEloszlaNev(decimal id)
        {
            try
            {
                return db.ELOSZLA.Where(e => e.ID_ELOSZLA == id).Select(e => e.MEGNEV).FirstOrDefault();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a tétel adatainak lekérése!"));
                fe.As.LogTableInsert("GetEloszlaNev", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Inserts a new ELOSZLA row when Id_eloszla is 0 and otherwise overwrites the existing
        /// row. Returns "" on success and a text passed through Cc in every other case, so callers
        /// test for "" rather than for null.
        /// </summary>
        public string SaveEloszla(GetEloszlaRec getEloszlaRec)
        {
            string ret;
            // With no input nothing touches the database. The same text goes to SetPopmessage and
            // is returned.
            if (getEloszlaRec == null)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nincs mentendő adat."));
                return fe.As.Cc("Nincs mentendő adat.");
            }
            try
            {
                // Id 0 marks a new record. ID_ELOSZLA is not set in the initializer.
                if (getEloszlaRec.Id_eloszla == 0)
                {
                     ELOSZLA record = new ELOSZLA()
                    {
                        MEGNEV = getEloszlaRec.Megnev,
                        ERV_TOL = getEloszlaRec.Erv_tol,
                        ERV_IG = getEloszlaRec.Erv_ig,
                        ARCHIV =  getEloszlaRec.Archiv,
                        MEGNEV_NAV = getEloszlaRec.Megnev_nav,
                        ID_ELOSZLA_NEW =getEloszlaRec.Id_eloszla_new,
                        FI_PAVILON = getEloszlaRec.Fi_pavilon,
                        FI_ELOSZLA_CSOPORT = getEloszlaRec.Fi_eloszla_csoport,
                    };
                    db.ELOSZLA.Add(record);
                    db.SaveChanges();
                    ret = "";
                }
                else
                {
                     // Loads the row with tracking. The property copies below change the tracked
                     // entity in place.
                     var record = db.ELOSZLA.FirstOrDefault(e => e.ID_ELOSZLA == getEloszlaRec.Id_eloszla);
                    if (record == null)
                    {
                        // A missing row is not treated as an exception. Nothing is saved, the text
                        // is returned, and SetPopmessage is not called on this path.
                        ret = fe.As.Cc("Előszámla (Eloszla) rekord nem található.");
                    }
                    else
                    {
                        record.MEGNEV = getEloszlaRec.Megnev;
                        record.ERV_TOL = getEloszlaRec.Erv_tol;
                        record.ERV_IG = getEloszlaRec.Erv_ig;
                        record.ARCHIV = getEloszlaRec.Archiv;
                        record.MEGNEV_NAV = getEloszlaRec.Megnev_nav;
                        record.ID_ELOSZLA_NEW = getEloszlaRec.Id_eloszla_new;
                        record.FI_PAVILON = getEloszlaRec.Fi_pavilon;
                        record.FI_ELOSZLA_CSOPORT = getEloszlaRec.Fi_eloszla_csoport;
                        // Update on a tracked entity marks every property as modified, so all
                        // mapped columns are written even if only one value changed.
                        db.ELOSZLA.Update(record);
                        db.SaveChanges();
                        ret = "";
                    }

                }
            }
            catch (DbUpdateException ex)
            {
                // This catch and the next behave the same way: they log and return the failure
                // text without calling SetPopmessage.
                fe.As.LogTableInsert("SaveEloszla", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                ret = fe.As.Cc("Nem sikerült a mentés!");
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("SaveEloszla", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                ret = fe.As.Cc("Nem sikerült a mentés!");
            }

            return ret;
        }

        /// <summary>
        /// Finds the TEST0 row with the given TESTID and the EGYSEG row its FI_EGYSEG points to.
        /// Both are returned together as GetNNSSRec(ID_EGYSEG, TESTID, EGYSEGNEV, MEGNEVEZES).
        /// </summary>
        public GetNNSSRec GetEloszlaTestidEgyseg(decimal id)
        {
            try
            {
                // This is an inner join, so the result is null when the TEST0 row is missing or
                // when its FI_EGYSEG matches no EGYSEG row. Null is also returned after a caught
                // failure.
                return (from t in db.TEST0
                        join e in db.EGYSEG   on t.FI_EGYSEG equals e.ID_EGYSEG
                        where t.TESTID == id
                        select new GetNNSSRec(
                            e.ID_EGYSEG,
                            t.TESTID,
                            e.EGYSEGNEV,
                            t.MEGNEVEZES
                            )
                        ).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az egység kiválasztása a laborkódhoz!"));
                fe.As.LogTableInsert("GetEloszlaTestidEgyseg", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az egység kiválasztása a laborkódhoz!"));
                fe.As.LogTableInsert("GetEloszlaTestidEgyseg", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Produces the rows for the ELOSZLA export. The result is null when the query fails.
        /// </summary>
        public List<EloszlaExportRec> EloszlaDataForExport()
        {
            try
            {
                // Only templates with at least one item are exported, one row per item. Items with
                // no end date, or an end date of today or later, are included; the template's own
                // validity is not checked. The amount is the item's base-currency row of
                // ELOSZLATETEL_DEVIZA, where SaveEloszlaTetelC keeps it, else its own OSSZEG.
                string alap = AlapDeviza();
                // AlapDeviza() is called once before the query, so its result enters the SQL as a
                // fixed value. The amount lookup in the projection runs as a correlated subquery
                // for each item row. For example, an item with OSSZEG 5000 and a matching currency
                // row of 4800 exports 4800. A matching row whose OSSZEG is null falls back to
                // 5000, the same as having no matching row.
                return (from e in db.ELOSZLA
                        join et in db.ELOSZLATETEL on e.ID_ELOSZLA equals et.IF_ELOSZLA
                        where et.ERV_IG == null || et.ERV_IG >= DateTime.Today
                        select new EloszlaExportRec(
                            e.MEGNEV,
                            e.ERV_TOL,
                            et.MEGNEV,
                            et.MEGNEV_NAV,
                            db.ELOSZLATETEL_DEVIZA.Where(d => d.FI_ELOSZLA == et.IF_ELOSZLA && d.FI_BSRSZ == et.ID_BSRSZ && d.FI_DEVIZA == alap).Select(d => d.OSSZEG).FirstOrDefault() ?? et.OSSZEG,
                            et.FI_AFA,
                            et.KONTIR,
                            et.FSZLA,
                            et.IF_ELOSZLA,
                            et.ID_BSRSZ
                             )
                             ).ToList();
            }
            catch (DbUpdateException ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az előszámla export adatok lekérése!"));
                fe.As.LogTableInsert("EloszlaDataForExport", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az előszámla export adatok lekérése!"));
                fe.As.LogTableInsert("EloszlaDataForExport", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Saves one ELOSZLATETEL item and replaces its ELOSZLATETEL_DEVIZA amounts with the given
        /// list. Everything happens in one transaction. Returns "" on success and null on failure,
        /// unlike SaveEloszla, which returns a message.
        /// </summary>
        public string SaveEloszlaTetelC(GetEloszlaTetelSave tetel, List<GetEloszlaTetelDeviza> devizak)
        {
            try
            {
                // Every SaveChanges below runs inside this transaction. If any step throws, the
                // using block disposes the transaction without Commit. The item and its currency
                // rows are then rolled back together.
                using (IDbContextTransaction tr = db.Database.BeginTransaction())
                {
                    // Despite its name, count holds the IF_ELOSZLA of the first row matching both
                    // keys, or 0 when there is none. A value above 0 therefore means the item
                    // already exists.
                    decimal count = db.ELOSZLATETEL.Where(d => d.IF_ELOSZLA ==tetel.If_eloszla && d.ID_BSRSZ==tetel.Id_bsrsz).Select(d => d.IF_ELOSZLA).FirstOrDefault();
                    ELOSZLATETEL rec; 
                    if (count > 0)
                    {
                       // Loads the item with tracking. The assignments below are stored by the
                       // SaveChanges that follows the if/else, without an explicit Update call.
                       rec = db.ELOSZLATETEL.Where(e => e.IF_ELOSZLA == tetel.If_eloszla && e.ID_BSRSZ == tetel.Id_bsrsz).FirstOrDefault();
                        rec.ID_BSRSZ = (decimal)tetel.Id_bsrsz;
                        rec.IF_ELOSZLA = (decimal)tetel.If_eloszla;
                        rec.FI_AFA = tetel.Afa;
                        // ERV_TOL falls back to today's date when none is given. The new-item
                        // branch applies the same rule.
                        rec.ERV_TOL = tetel.Erv_tol == null ? DateTime.Today : (System.DateTime)tetel.Erv_tol;
                        rec.ERV_IG = tetel.Erv_ig;
                        rec.MEGNEV = tetel.Megnev;
                        rec.FSZLA = tetel.Fszla;
                        rec.KONTIR = tetel.Kontir;
                        rec.FI_BEAV = tetel.Fi_beav;
                        rec.FI_TESTID = tetel.Fi_testid;
                        rec.MEGNEV_NAV = tetel.Megnev_nav;

                    }
                    else
                    {
                        // Keys start from the input with 0 for null. ID_BSRSZ is replaced a few
                        // lines below.
                        rec = new ELOSZLATETEL()
                        {
                            IF_ELOSZLA = tetel.If_eloszla ?? 0,
                            ID_BSRSZ = tetel.Id_bsrsz ?? 0,
                            FI_AFA = tetel.Afa,
                            ERV_TOL = tetel.Erv_tol == null ? DateTime.Today : (System.DateTime)tetel.Erv_tol,
                            ERV_IG = tetel.Erv_ig,
                            MEGNEV = tetel.Megnev,
                            FSZLA = tetel.Fszla,
                            KONTIR = tetel.Kontir,
                            FI_BEAV = tetel.Fi_beav,
                            FI_TESTID = tetel.Fi_testid,
                            MEGNEV_NAV = tetel.Megnev_nav,


                        };
                       // The new ID_BSRSZ is one above the highest ID_BSRSZ within the same
                       // ELOSZLA. The cast to decimal? makes Max return null on an empty set
                       // instead of throwing. Existing numbers 1, 2 and 5 give 6, and no items
                       // give 1.
                       decimal max = db.ELOSZLATETEL.Where(e => e.IF_ELOSZLA == tetel.If_eloszla).Select(e => (decimal?)e.ID_BSRSZ).Max() ?? 0;
                        max += 1;
                        rec.ID_BSRSZ = max;
                        db.ELOSZLATETEL.Add(rec);
                    }
                   
                    // The item is written first, so rec holds its stored Id, IF_ELOSZLA and
                    // ID_BSRSZ before the currency rows copy them.
                    db.SaveChanges();

                     // Old currency rows for the item are deleted, so the list passed in becomes
                     // the complete set. An empty devizak list leaves the item with no currency
                     // rows at all.
                     List<ELOSZLATETEL_DEVIZA> savedDevData = db.ELOSZLATETEL_DEVIZA.Where(x => x.FI_ELOSZLA == tetel.If_eloszla && x.FI_BSRSZ == rec.ID_BSRSZ).ToList();
                    if (savedDevData.Any())
                    {
                        db.ELOSZLATETEL_DEVIZA.RemoveRange(savedDevData);
                        db.SaveChanges();
                    }

                    // Each entry adds one row, with no check for a repeated FI_DEVIZA.
                    // EloszlaDataForExport reads only the first matching base-currency row.
                    foreach (var devrec in devizak)
                    {
                        var ebdev = new Elojegyzes.Data.Entities.ELOSZLATETEL_DEVIZA()
                        {
                            TetelId = rec.Id,
                            FI_ELOSZLA = rec.IF_ELOSZLA,
                            FI_BSRSZ=rec.ID_BSRSZ,
                            FI_DEVIZA = devrec.Fi_deviza,
                            OSSZEG = devrec.Osszeg

                        };
                        db.ELOSZLATETEL_DEVIZA.Add(ebdev);
                    }
                   
                    db.SaveChanges();
                    // Commit happens only after the item and all its currency rows are saved. A
                    // failure earlier leaves nothing behind.
                    tr.Commit();
                    return "";
                }


            }
            catch (DbUpdateException ex)
            {
                // Both catches call SetPopmessage and log the error, then return null. The
                // uncommitted transaction has already been disposed by the using block at this
                // point.
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az előszámla mentése!"));
                fe.As.LogTableInsert("SaveEloszlaTetelC", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az előszámla mentése!"));
                fe.As.LogTableInsert("SaveEloszlaTetelC", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Returns every PROF header of one FI_HISTORY, ordered by SZLADATUM with the newest first
        /// and then by SZLA ascending. ProformaListaBeteg is built positionally, so the arguments
        /// must stay in its parameter order. EGYBEAZON, FI_GYUJTO and FI_BIZTOSITOK are each passed
        /// at two positions.
        /// </summary>
        public List<ProformaListaBeteg> BetegProformak(decimal Id_History)
        {
            try
            {
                return db.PROF
                    .Where(p => p.FI_HISTORY == Id_History)
                    .OrderByDescending(p => p.SZLADATUM)                 
                    .ThenBy(p => p.SZLA)                                
                    .Select(p => new ProformaListaBeteg(
                             p.ID_PROF,
                             p.FI_EGYSEG,
                             p.FI_FIZMOD,
                             p.FI_MODUL,
                             p.FI_DEVIZA,
                             p.FI_SZLATIP,
                             p.FI_PARTNER,
                             p.ERVENYES,
                             p.IKTATOTT,
                             p.PROFTIPUS,
                             p.BK,
                             p.EGYBEAZON,
                             p.PARTNERNEV,
                             p.IRSZ,
                             p.PARTNERHELY,
                             p.PARTNERCIM,
                             p.ADOSZAM,
                             p.TELJDATUM,
                             p.FIZHATAR,
                             p.SZLADATUM,
                             p.KULAFAS,
                             p.KULAFALAP,
                             p.DEVOSSZEG,
                             p.MEGJEGYZES,
                             p.MODOSITAS,
                             p.FI_HISTORY,
                             p.FI_BETEG,
                             p.SZLA,
                             p.SZLA_SZT,
                             p.SZT,
                             p.FI_KEZELO,
                             p.FI_GYUJTO,
                             p.FI_BIZTOSITOK,
                             p.profazon,
                             p.MASOLAT,
                             p.EGYBEAZON,
                             p.JOGCIM,
                             p.FI_VIZSKER,
                             p.FI_ORVOS,
                             p.FI_AJANLO,
                             p.FI_GYUJTO,
                             p.EUKARTYA,
                             p.EUKARTYA_AZON,
                             p.GYUJTO,
                             p.FI_BIZTOSITOK,
                             p.KEDVEZMENY_NEV,
                             p.FI_KEDVEZMENY,
                             p.KEDVEZMENY_SZAZALEK,
                             p.EMAIL,
                             p.NET_KOD,
                             p.JELZO_ADAT
                        )).ToList();                  
            }
            catch (DbUpdateException ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a proforma adatok lekérése!"));
                fe.As.LogTableInsert("BetegProformak", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a proforma adatok lekérése!"));
                fe.As.LogTableInsert("BetegProformak", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// Lists PROFORMA_GYUJTO rows whose ARCHIV is "N" and whose tipus is "C", sorted by NEV.
        /// ProformaGyujtoSave stamps "C" on every record it creates. Placing Where after OrderBy
        /// still yields one filtered, sorted query.
        /// </summary>
        public List<ProformaGyujtoListRec> ProformaGyujtos()
        {
            try
            {
                   return db.PROFORMA_GYUJTO.OrderBy(g => g.NEV).Where(g => g.ARCHIV == "N" && g.tipus == "C").Select(g => new ProformaGyujtoListRec(
                    g.ID_GYUJTO,
                    g.NEV,
                    g.IRSZ,
                    g.VAROS,
                    g.CIM

                    ) 
                ).ToList();

            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a proforma gyűjtők lekérése!"));
                fe.As.LogTableInsert("ProformaGyujtos", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }
              
        /// <summary>
        /// Loads one PROFORMA_GYUJTO for editing without filtering on ARCHIV or tipus, so archived
        /// records can be opened too. The result is null when the id is unknown or the query fails.
        /// </summary>
        public ProformaGyujtoEditRec ProformaGyujtoEditById(decimal id)
        {
            try
            {
                return db.PROFORMA_GYUJTO.Where(g => g.ID_GYUJTO == id)
     .Select(g => new ProformaGyujtoEditRec(
         g.ID_GYUJTO,
         g.NEV,
         g.IRSZ,
         g.VAROS,
         g.CIM,
         g.JELLEG,
         g.HSZ,
         g.ADOSZAM,
         g.tel,
         g.mobil,
         g.email,
         g.ARCHIV
     ))
     .FirstOrDefault();

            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a proforma gyűjtő adatainak lekérése!"));
                fe.As.LogTableInsert("ProformaGyujtoEditById", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Inserts when ID_GYUJTO is 0 and otherwise updates. Returns "" on success, or a Cc text
        /// when the record is missing or saving fails.
        /// </summary>
        public string ProformaGyujtoSave(ProformaGyujtoEditRec model)
        {
            try
            {
                PROFORMA_GYUJTO? record; 
                if (model.ID_GYUJTO == 0)
                {
                    // New records always get tipus "C", which is the only tipus ProformaGyujtos
                    // lists.
                    record = new PROFORMA_GYUJTO()
                    {
                        NEV = model.NEV,
                        IRSZ = model.IRSZ,
                        VAROS = model.VAROS,
                        CIM = model.CIM,
                        JELLEG=model.Jelleg,
                        HSZ = model.HazSzam,
                        ADOSZAM = model.Adoszam,
                        tel=model.Tel,
                        mobil = model.Mobil,
                        email = model.Email,
                        ARCHIV = model.Archiv,
                        tipus = "C",
                    };
                    db.PROFORMA_GYUJTO.Add(record);
                    db.SaveChanges();                
                    return "";
                }
                else {
                    // The update path copies the editable fields only, so tipus keeps its stored
                    // value.
                    record = db.PROFORMA_GYUJTO
        .FirstOrDefault(e => e.ID_GYUJTO == model.ID_GYUJTO);

                    if (record == null)
                    {
                        // A missing record returns a text without throwing. Nothing is written and
                        // SetPopmessage is not called.
                        return fe.As.Cc("Proforma gyűjtő rekord nem található.");
                    }
                    record.NEV = model.NEV;
                    record.IRSZ = model.IRSZ;
                    record.VAROS = model.VAROS;
                    record.CIM = model.CIM;
                    record.JELLEG = model.Jelleg;
                    record.HSZ = model.HazSzam;
                    record.ADOSZAM = model.Adoszam;
                    record.tel = model.Tel;
                    record.mobil = model.Mobil;
                    record.email = model.Email;
                    record.ARCHIV = model.Archiv;
                    db.PROFORMA_GYUJTO.Update(record);
                    db.SaveChanges();
                    return "";
                }
            }

                    catch (DbUpdateException ex)
                    {
                        // As in SaveEloszla, the failure is logged and a text is returned without
                        // SetPopmessage.
                        fe.As.LogTableInsert("ProformaGyujtoSave", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                        return fe.As.Cc("Nem sikerült a mentés!");
                    }
                    catch (Exception ex)
                    {
                        fe.As.LogTableInsert("ProformaGyujtoSave", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                        return fe.As.Cc("Nem sikerült a mentés!");
                    }
        }
        
        /// <summary>
        /// Returns the PROFTETEL lines of one PROF, ordered by ERTEKSOR. ID_BSRSZ, FI_FORMATUM and
        /// FI_SZLATIPSOR are cast to short in the projection. A literal 0 fills one constructor
        /// position, and FI_JAV_BEAVTIP is passed twice. Failures are logged and return null
        /// without SetPopmessage.
        /// </summary>
        public List<ProformaTetelRec> GetProfTetel(decimal prof)
        {
            try
            {
                return db.PROFTETEL.Where(t => t.IF_PROF == prof).OrderBy(t => t.ERTEKSOR).Select(t => new ProformaTetelRec(
                    (short)t.ID_BSRSZ,
                    t.IF_PROF,
                    t.FI_AFA,
                    (short?)t.FI_FORMATUM,
                    t.ERTEKSOR,
                    t.TETFORMTIP,
                    t.SZAMLAN,
                    t.TETELSZOVEG,
                    t.MENNYISEG,
                    t.MEEGYSNEV,
                    t.EGYSEGAR,
                    t.TETELOSSZEG,
                    t.AFAOSSZEG,
                    t.FI_SZLASORTIP,
                    t.KONTIR,
                    t.FI_JAV_BEAVTIP,
                    t.KEZ_JAV_MOD,
                    t.KEZ_JAV_ERTEK,
                    t.KEZ_JAV_OSSZEG,
                    t.FI_SABLON,
                    t.FI_ELOSZLATETEL_BSRSZ,
                    t.FSZLA,
                    (short?)t.FI_SZLATIPSOR,
                    t.FI_KEDVEZMENY,
                    t.KEDVEZMENY_NEV,
                    t.KEDVEZMENY_SZAZALEK,
                    t.KEDVEZMENY_TETEL,
                    t.FI_BETEG_KEDVEZMENY,
                    t.FI_ELOSZLA_KEDVEZMENY,
                    t.FI_E_B_KEDV_MOD,
                    t.MEGNEV_NAV,
                    0,
                    t.FI_AMBBEAV,
                    t.FI_JAV_BEAVTIP
                     )).ToList();
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("GetProfTetel", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetProfTetel", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }


        /// <summary>
        /// Saves a PROF header and replaces all of its PROFTETEL lines in one transaction. Returns
        /// "" on success, "*" on a caught failure, or a Cc text when the header to update does not
        /// exist.
        /// </summary>
        public string SaveProforma(ProformaRec Proforma)
        {
            ProformaListaBeteg? prof = Proforma.ProformaFej; 
            List<ProformaTetelRec> ProformaTetelek = Proforma.ProformaTetelek;
            decimal id_prof = new decimal();
                // The transaction is opened outside the try so that both catch blocks can roll it
                // back explicitly.
                using (IDbContextTransaction tr = db.Database.BeginTransaction())
                {
            
                try
                {
                    // When the header is null or the line list is null or empty, nothing is
                    // written. The empty transaction is still committed and "" is returned, the
                    // same result as a real save.
                    if (prof != null && ProformaTetelek!=null && ProformaTetelek.Count > 0)
                    {
                        // A positive ID_PROF means an existing header is overwritten. Otherwise a
                        // new one is inserted.
                        if (prof.ID_PROF > 0)
                        {
                            var record = db.PROF
         .FirstOrDefault(e => e.ID_PROF == prof.ID_PROF);

                            if (record == null)
                            {
                                // Returning here leaves the using block without Commit, so the
                                // transaction is discarded. Nothing has been written yet on this
                                // path.
                                return fe.As.Cc("Proforma rekord nem található.");
                            }
                            record.FI_EGYSEG = prof.FI_EGYSEG;
                            record.FI_FIZMOD = prof.FI_FIZMOD;
                            record.FI_MODUL = prof.FI_MODUL;
                            record.FI_DEVIZA = prof.FI_DEVIZA;
                            record.FI_SZLATIP = prof.FI_SZLATIP;
                            record.FI_PARTNER = prof.FI_PARTNER;
                            record.ERVENYES = prof.ERVENYES;
                            record.IKTATOTT = prof.IKTATOTT;
                            record.PROFTIPUS = prof.PROFTIPUS;
                            record.BK = prof.BK;
                            record.EGYBEAZON = prof.EGYBEAZON;
                            record.PARTNERNEV = prof.PARTNERNEV;
                            record.IRSZ = prof.IRSZ;
                            record.PARTNERHELY = prof.PARTNERHELY;
                            record.PARTNERCIM = prof.PARTNERCIM;
                            record.ADOSZAM = prof.ADOSZAM;
                            record.TELJDATUM = prof.TELJDATUM;
                            record.FIZHATAR = prof.FIZHATAR;
                            // On update an incoming SZLADATUM is kept and only a missing one
                            // becomes the current time. The insert path always uses the current
                            // time.
                            record.SZLADATUM = prof.SZLADATUM == null ? DateTime.Now : prof.SZLADATUM;
                            record.KULAFAS = prof.KULAFAS;
                            record.KULAFALAP = prof.KULAFALAP;
                            record.DEVOSSZEG = prof.DEVOSSZEG;
                            record.MEGJEGYZES = prof.MEGJEGYZES;
                            record.FI_HISTORY = prof.FI_HISTORY;
                            record.FI_BETEG = prof.FI_BETEG;
                            record.SZLA = prof.SZLA;
                            record.SZLA_SZT = prof.SZLA_SZT;
                            record.SZT = prof.SZT;
                            record.FI_KEZELO = prof.FI_KEZELO;
                            record.FI_GYUJTO = prof.FI_GYUJTO;
                            record.FI_BIZTOSITOK = prof.FI_BIZTOSITOK;
                            record.profazon = prof.profazon;
                            record.MASOLAT = prof.Masolat;
                            record.EGYBEAZON = prof.EGYBEAZON;
                            record.JOGCIM = prof.Jogcim;
                            record.FI_VIZSKER = prof.Fi_vizsker;
                            record.FI_ORVOS = prof.Fi_orvos;
                            record.FI_AJANLO = prof.Fi_ajanlo;
                            record.FI_GYUJTO = prof.FI_GYUJTO;
                            record.EUKARTYA = prof.Eukartya;
                            record.EUKARTYA_AZON = prof.Eukartya_azon;
                            record.GYUJTO = prof.Gyujto;
                            record.FI_BIZTOSITOK = prof.FI_BIZTOSITOK;
                            record.KEDVEZMENY_NEV = prof.Kedvezmeny_nev;
                            record.FI_KEDVEZMENY = prof.Fi_kedvezmeny;
                            record.KEDVEZMENY_SZAZALEK = prof.Kedvezmeny_szazalek;
                            record.EMAIL = prof.email;
                            record.NET_KOD = prof.Net_kod;
                            record.JELZO_ADAT = prof.Jelzo_adat;
                            db.PROF.Update(record);
                            db.SaveChanges();
                            // id_prof selects which header the line rewrite below attaches to.
                            id_prof = record.ID_PROF;
                        }
                        else
                        {
                            // Defaults apply to a new header only. FI_KEZELO comes from GetKezelo
                            // when not given, the flags ERVENYES, IKTATOTT, KULAFAS, EUKARTYA and
                            // GYUJTO become "N", and KULAFALAP becomes 0.
                            PROF addrec = new PROF()
                            {
                                FI_EGYSEG = prof.FI_EGYSEG,
                                FI_FIZMOD = prof.FI_FIZMOD,
                                FI_MODUL = prof.FI_MODUL,
                                FI_DEVIZA = prof.FI_DEVIZA,
                                FI_SZLATIP = prof.FI_SZLATIP,
                                FI_PARTNER = prof.FI_PARTNER,
                                FI_KEZELO = prof.FI_KEZELO == null ? fe.As.GetKezelo() : (decimal)prof.FI_KEZELO,
                                ERVENYES = prof.ERVENYES == null ? "N" : prof.ERVENYES,
                                IKTATOTT = prof.IKTATOTT == null ? "N" : prof.IKTATOTT,
                                PROFTIPUS = prof.PROFTIPUS,
                                BK = prof.BK,
                                EGYBEAZON = prof.EGYBEAZON,
                                PARTNERNEV = prof.PARTNERNEV,
                                IRSZ = prof.IRSZ,
                                PARTNERHELY = prof.PARTNERHELY,
                                PARTNERCIM = prof.PARTNERCIM,
                                ADOSZAM = prof.ADOSZAM,
                                TELJDATUM = prof.TELJDATUM,
                                FIZHATAR = prof.FIZHATAR,
                                SZLADATUM = DateTime.Now,
                                KULAFAS = prof.KULAFAS==null ? "N" : prof.KULAFAS,
                                KULAFALAP = prof.KULAFALAP==null ? 0: (decimal)prof.KULAFALAP,
                                DEVOSSZEG = prof.DEVOSSZEG,
                                MEGJEGYZES = prof.MEGJEGYZES,
                                MODOSITAS = prof.MODOSITAS,
                                FI_HISTORY = prof.FI_HISTORY,
                                FI_BETEG = prof.FI_BETEG,
                                SZLA = prof.SZLA,
                                SZLA_SZT = prof.SZLA_SZT,
                                SZT = prof.SZT,
                                MASOLAT=prof.Masolat,
                                EGYEBAZON=prof.EGYBEAZON,
                                JOGCIM=prof.Jogcim,
                                FI_VIZSKER = prof.Fi_vizsker,
                                FI_ORVOS = prof.Fi_orvos,
                                FI_AJANLO = prof.Fi_ajanlo,
                                FI_GYUJTO = prof.FI_GYUJTO,
                                EUKARTYA = prof.Eukartya == null ? "N" : prof.Eukartya,
                                EUKARTYA_AZON=prof.Eukartya_azon,
                                GYUJTO = prof.Gyujto == null ? "N" : prof.Gyujto,
                                FI_BIZTOSITOK = prof.FI_BIZTOSITOK,
                                KEDVEZMENY_NEV = prof.Kedvezmeny_nev,
                                FI_KEDVEZMENY = prof.Fi_kedvezmeny,
                                KEDVEZMENY_SZAZALEK = prof.Kedvezmeny_szazalek,
                                EMAIL = prof.email,
                                NET_KOD = prof.Net_kod,
                                JELZO_ADAT = prof.Jelzo_adat
                            };
                            db.PROF.Add(addrec);
                            db.SaveChanges();
                            // Read after SaveChanges. The line rewrite below runs only when this
                            // value is greater than 0.
                            id_prof = addrec.ID_PROF;

                        }
                        if (id_prof > 0)
                        {
                            // All existing lines of the header are deleted and the incoming list
                            // is inserted in their place. Each ID_BSRSZ is taken from the input as
                            // given.
                            if (db.PROFTETEL.Where(x => x.IF_PROF == id_prof).FirstOrDefault() != null)
                            {
                                db.PROFTETEL.RemoveRange(db.PROFTETEL.Where(x => x.IF_PROF == id_prof));
                                db.SaveChanges();
                            }
                            foreach (var t in ProformaTetelek)
                            {
                                // The VAT percentage is looked up from AFA separately for every
                                // line using its FI_AFA.
                                decimal ertek = (decimal)db.AFA.Where(d => d.ID_AFA == t.FI_AFA).Select(d => d.SZAZALEK).FirstOrDefault();
                                // The line total and VAT amount are recalculated here. Incoming
                                // TETELOSSZEG and AFAOSSZEG values are ignored. For example,
                                // MENNYISEG 2, EGYSEGAR 1500 and SZAZALEK 27 give TETELOSSZEG 3000
                                // and AFAOSSZEG 810.
                                decimal osszeg = (decimal)t.MENNYISEG * 
                                    (decimal)t.EGYSEGAR;
                                decimal afa = 0;
                                // A zero total or zero percentage leaves AFAOSSZEG at 0.
                                if (osszeg != 0 && ertek != 0)
                                {
                                    afa = (osszeg * ertek /100);
                                }

                                PROFTETEL tetel = new PROFTETEL()
                                {
                                    IF_PROF=id_prof,
                                    ID_BSRSZ = t.ID_BSRSZ,
                                    FI_AFA=t.FI_AFA,
                                    FI_FORMATUM=t.FI_FORMATUM,
                                    ERTEKSOR=t.ERTEKSOR,
                                    TETFORMTIP=t.TETFORMTIP,
                                    SZAMLAN=t.SZAMLAN==null ? "I" : t.SZAMLAN,
                                    TETELSZOVEG=t.TETELSZOVEG,
                                    MENNYISEG=t.MENNYISEG,
                                    MEEGYSNEV=t.MEEGYSNEV,
                                    EGYSEGAR=t.EGYSEGAR,
                                    TETELOSSZEG=osszeg,
                                    AFAOSSZEG=afa,
                                    FSZLA=t.FSZLA,
                                    FI_SZLASORTIP=t.FI_SZLASORTIP,
                                    KONTIR=t.KONTIR,
                                    FI_JAV_BEAVTIP=t.FI_JAV_BEAVTIP,
                                    KEZ_JAV_MOD=t.KEZ_JAV_MOD,
                                    KEZ_JAV_ERTEK=t.KEZ_JAV_ERTEK,
                                    KEZ_JAV_OSSZEG=t.KEZ_JAV_OSSZEG,
                                    FI_SABLON=t.FI_SABLON,
                                    FI_ELOSZLATETEL_BSRSZ=t.FI_ELOSZLATETEL_BSRSZ,
                                    FI_SZLATIPSOR=t.FI_SZLATIPSOR,
                                    FI_KEDVEZMENY=t.FI_KEDVEZMENY,
                                    KEDVEZMENY_NEV=t.KEDVEZMENY_NEV,
                                    KEDVEZMENY_SZAZALEK=t.KEDVEZMENY_SZAZALEK,
                                    KEDVEZMENY_TETEL=t.KEDVEZMENY_TETEL,
                                    FI_BETEG_KEDVEZMENY=t.FI_BETEG_KEDVEZMENY,
                                    FI_ELOSZLA_KEDVEZMENY=t.FI_ELOSZLA_KEDVEZMENY,
                                    FI_E_B_KEDV_MOD=t.FI_E_B_KEDV_MOD,
                                    MEGNEV_NAV=t.megnev_nav,
                                    FI_AMBBEAV=t.FI_AMBBEAV
                                };
                                db.PROFTETEL.Add(tetel);
                                // Each line is saved separately inside the same transaction. A
                                // failure on any line rolls back the header and every line already
                                // added.
                                db.SaveChanges();


                            }
                        }

                    }
                    // Reached only when every step succeeded, or when nothing was to be saved.
                    tr.Commit();
                    return "";
                }
                catch (DbUpdateException ex)
                {
                    // Rolls back the header and line changes, calls SetPopmessage, logs the error
                    // and returns "*". The next catch does the same.
                    tr.Rollback();
                    fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a mentés!"));
                    fe.As.LogTableInsert("SaveProforma", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                    return "*";
                }
                catch (Exception ex)
                {
                    fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a mentés!"));
                    tr.Rollback();
                    fe.As.LogTableInsert("SaveProforma", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                    return "*"; 
                }
            
                }
        }

        /// <summary>
        /// Returns the SZAMLA_ADAT row for the given FI_KEZELO, with its text fields trimmed. If
        /// that user has no row, it falls back to a row whose FI_KEZELO is null or 0. For example,
        /// id 12 with no own row gets the shared default. Null means neither row exists or the
        /// query failed.
        /// </summary>
        public SzamlaAdatRec GetSzamlaAdat(decimal? kezelo)
        {
            try
            {
                SzamlaAdatRec szamlaadat = db.SZAMLA_ADAT.Where(p => p.FI_KEZELO == kezelo).Select(p => new SzamlaAdatRec(p.ID, p.FI_KEZELO, p.NEV.Trim(), p.VAROS.Trim(), p.UTCA.Trim(), p.ADOSZAM.Trim(), p.SZAMLASZAM.Trim(), p.BANK.Trim())).FirstOrDefault();
                if (szamlaadat == null)
                {
                    szamlaadat = db.SZAMLA_ADAT.Where(p => p.FI_KEZELO == null || p.FI_KEZELO == 0).Select(p => new SzamlaAdatRec(p.ID, p.FI_KEZELO, p.NEV.Trim(), p.VAROS.Trim(), p.UTCA.Trim(), p.ADOSZAM.Trim(), p.SZAMLASZAM.Trim(), p.BANK.Trim())).FirstOrDefault();
                }
                return szamlaadat;
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("GetSzamlaAdat", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetSzamlaAdat", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Returns FIZMODNEV of the payment mode linked to a PROF through FI_FIZMOD. The result is
        /// null when the PROF or its FIZMOD row is missing. There is no try/catch, so database
        /// errors reach the caller unlike in the other methods.
        /// </summary>
        public string GetFizmod(decimal idprof)
        {
            var fizmod = (from p in db.PROF
                          join ff in db.FIZMOD on p.FI_FIZMOD equals ff.ID_FIZMOD
                          where p.ID_PROF == idprof
                          select ff.FIZMODNEV).FirstOrDefault();
            return fizmod;
        }
    }
}
