/*
 * Stores and reads workers' exposure records, family-history flags and training entries through
 * the Db context. Save methods build or load an entity, pass a JSON snapshot of it to As.DbLog,
 * then call Db.SaveChanges. They return an empty string on success, or Cc-wrapped error text after
 * logging the exception through As.LogTableInsert. Read methods project rows into model classes
 * and return null or an empty list after logging a failure. GetExpozicioatemel feeds GetExpozicio
 * results into BetegExpozicioSave, and family-history flags are stored as seven-character I/N
 * strings built by AnamnOssze.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Loads the exposure list for (ertek, mit) and inserts a copy of each row attached to
        /// value. Only the pair mit 1 with mire 2 targets the job-role column; every other pair
        /// targets the worker column. The results of the individual saves are concatenated, so an
        /// empty string means every insert succeeded. A failed row adds its error text, and the
        /// other rows are still saved. The cast (int)value drops any fraction, so 12.7 becomes 12.
        /// </summary>
        public string GetExpozicioatemel(decimal ertek, decimal mit, decimal mire, decimal value)
        {
            string s = "";
            List<ExpozicoClass> expl = GetExpozicio(ertek, mit);
            if(mit == 1 && mire == 2)
            {
                for (int i = 0; i < expl.Count(); i++)
                {
                    s += BetegExpozicioSave(true, (int)expl[i].FI_EXP_TIPUS, (int)value, "munkakor", expl[i].IDOSZAK_E, expl[i].IDOSZAK_V);
                }
            }
            else
            {
                for (int i = 0; i < expl.Count(); i++)
                {
                    // "dolgozo" matches neither named branch in BetegExpozicioSave, so it falls
                    // through to the FI_MUNKAVALLALO branch.
                    s += BetegExpozicioSave(true, (int)expl[i].FI_EXP_TIPUS, (int)value, "dolgozo", expl[i].IDOSZAK_E, expl[i].IDOSZAK_V);
                }
            }
            return s;
        }

        /// <summary>
        /// Inserts one FE_EXPOZICIO row and saves it immediately. tipus picks the single foreign
        /// key that is set: "uzem" sets the plant, "munkakor" sets the job role, and any other text
        /// sets the worker. kezd and vege may be null and are stored as given.
        /// </summary>
        public string BetegExpozicioSave(bool jel, int id_exp, int id_munkav, string tipus, DateTime? kezd = null, DateTime? vege = null)
        {
            var einfo = new FE_EXPOZICIO();
            // The key comes from As.GetIdOszto rather than from the database, so the log entry
            // below can already include it.
            var tabla = As.GetIdOszto("FE_EXPOZICIO", "ID_EXPOZICIO");
            einfo.ID_EXPOZICIO = tabla;
            if (tipus == "uzem")
            {
                einfo.FI_UZEM = id_munkav;
            }
            else if(tipus == "munkakor")
            {
                einfo.FI_MUNKAKOR = id_munkav;
            }
            else
            {
                einfo.FI_MUNKAVALLALO = id_munkav;
            }
            einfo.FI_EXP_TIPUS = id_exp;
            einfo.IDOSZAK_E = kezd;
            einfo.IDOSZAK_V = vege;

            Db.FE_EXPOZICIO.Add(einfo);
            try
            {
                // DbLog is called before SaveChanges, so it runs even when the save then fails.
                As.DbLog("FE_EXPOZICIO|" + einfo.ID_EXPOZICIO.ToString(), "save", JsonConvert.SerializeObject(einfo), "BetegExpozicioSave");
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                // The inner exception is preferred because EF Core's DbUpdateException wraps the
                // provider's database error there.
                As.LogTableInsert("BetegExpozicioSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("BetegExpozicioSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            return "";
        }

        /// <summary>
        /// Updates only the period start and end of existing exposure rows, matched by ID and saved
        /// one row at a time. IDs with no row are skipped silently. The first failure returns the
        /// error at once, and rows saved before it stay committed. s is never changed, so success
        /// returns an empty string. Each ID_EXPOZICIO must have a value, because .Value throws on
        /// null.
        /// </summary>
        public string BetegExpozicioDatumSave(List<ExpozicioDatumClass> props)
        {
            string s = "";
            for (int i = 0; i < props.Count(); i++)
            {
                FE_EXPOZICIO einfo = new FE_EXPOZICIO();
                // Find returns the tracked or stored row, or null, and replaces the object created
                // on the line above.
                einfo = Db.FE_EXPOZICIO.Find(props[i].ID_EXPOZICIO.Value);
                if (einfo != null)
                {
                    // The entity is tracked after Find, so assigning these properties is enough
                    // for SaveChanges to write them.
                    einfo.IDOSZAK_E = props[i].IDOSZAK_E;
                    einfo.IDOSZAK_V = props[i].IDOSZAK_V;
                    try
                    {
                        As.DbLog("FE_EXPOZICIO|" + einfo.ID_EXPOZICIO.ToString(), "save", JsonConvert.SerializeObject(einfo), "BetegExpozicioDatumSave");
                        Db.SaveChanges();
                    }
                    catch (DbUpdateException e)
                    {
                        As.LogTableInsert("BetegExpozicioDatumSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                        return Cc("Hiba a mentés során!");
                    }
                    catch (Exception e)
                    {
                        As.LogTableInsert("BetegExpozicioDatumSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                        return Cc("Hiba a mentés során!");
                    }
                }
                einfo = null;
            }

           
            return s;
        }

        /// <summary>
        /// Reads one worker's family-history fields. Null flag strings become seven spaces and null
        /// deceased markers become one space, which matches the lengths that AnamnOssze and the I/N
        /// markers produce. SingleOrDefault gives null when no row matches. More than one match
        /// throws, and the catch logs it and returns null.
        /// </summary>
        public FeCsaladiAnamnezis GetFeCsaladiAnamnezis(decimal dolgozo)
        {
            try
            {
                var fecsad = (from t in Db.FE_MUNKAVALLALO
                              where t.ID_MUNKAVALLALO == dolgozo
                              select new FeCsaladiAnamnezis(
                                  t.ANAMNEZIS_APA == null ? "       " : t.ANAMNEZIS_APA,
                                  t.ANAMNEZIS_ANYA == null ? "       " : t.ANAMNEZIS_ANYA,
                                  t.ANAMNEZIS_TESTVER == null ? "       " : t.ANAMNEZIS_TESTVER,
                                  t.ANAMNEZIS_APA_HALOTT == null ? " " : t.ANAMNEZIS_APA_HALOTT,
                                  t.ANAMNEZIS_ANYA_HALOTT == null ? " " : t.ANAMNEZIS_ANYA_HALOTT,
                                  t.ANAMNEZIS_TESTVER_HALOTT == null ? " " : t.ANAMNEZIS_TESTVER_HALOTT,
                                  t.anamn_megj,
                                  t.ANAMNEZIS_CSALAD == null ? "       " : t.ANAMNEZIS_CSALAD,
                                  t.ANAMNEZIS_CSALAD_HALOTT == null ? " " : t.ANAMNEZIS_CSALAD_HALOTT,
                                  t.ID_MUNKAVALLALO,
                                  (decimal)t.FI_BETEG,
                                  t.NEV)).SingleOrDefault();
                return fecsad;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetFeCsaladiAnamnezis", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetFeCsaladiAnamnezis", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Expects props in a fixed order: index 0 is the father, 1 the mother, 2 the siblings and
        /// 3 the wider family. The worker ID and the note are read from index 0 only. Fewer than
        /// four entries throw before the try block, so that exception is not caught here. An
        /// unknown worker returns the As.N message instead of saving.
        /// </summary>
        public string SaveFeCsaladiAnamnezis(List<CsaladiAnamnezisProperties> props)
        {
            var feinfo = new FE_MUNKAVALLALO();
            feinfo = Db.FE_MUNKAVALLALO.Find(props[0].id_munkavallalo);
            if(feinfo != null)
            {
                feinfo.ANAMNEZIS_APA = AnamnOssze(props[0]);
                feinfo.ANAMNEZIS_ANYA = AnamnOssze(props[1]);
                feinfo.ANAMNEZIS_TESTVER = AnamnOssze(props[2]);
                // Value8 becomes the deceased marker, "I" when true and "N" otherwise.
                feinfo.ANAMNEZIS_APA_HALOTT = (props[0].Value8)?"I":"N";
                feinfo.ANAMNEZIS_ANYA_HALOTT = (props[1].Value8) ? "I" : "N";
                feinfo.ANAMNEZIS_TESTVER_HALOTT = (props[2].Value8) ? "I" : "N";
                feinfo.anamn_megj = props[0].AnamnMegj;
                feinfo.ANAMNEZIS_CSALAD = AnamnOssze(props[3]);
                feinfo.ANAMNEZIS_CSALAD_HALOTT = (props[3].Value8) ? "I" : "N";
                try
                {
                    As.DbLog("FE_MUNKAVALLALO|" + feinfo.ID_MUNKAVALLALO.ToString(), "save", JsonConvert.SerializeObject(feinfo), "SaveFeCsaladiAnamnezis");
                    Db.SaveChanges();
                }
                catch (DbUpdateException e)
                {
                    As.LogTableInsert("SaveFeCsaladiAnamnezis", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return Cc("Hiba a mentés során!");
                }
                catch (Exception e)
                {
                    As.LogTableInsert("SaveFeCsaladiAnamnezis", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return Cc("Hiba a mentés során!");
                }
                return "";
            }
            else
            {
                return As.N("Nem található a dolgozó adatai!");
            }
        }

        /// <summary>
        /// Packs Value1 through Value7, in that order, into seven characters. For example, if only
        /// Value1 and Value3 are true, the result is "ININNNN".
        /// </summary>
        private string AnamnOssze(CsaladiAnamnezisProperties e)
        {
            string s = "";
            if (e.Value1) { s += "I"; } else { s += "N"; }
            if (e.Value2) { s += "I"; } else { s += "N"; }
            if (e.Value3) { s += "I"; } else { s += "N"; }
            if (e.Value4) { s += "I"; } else { s += "N"; }
            if (e.Value5) { s += "I"; } else { s += "N"; }
            if (e.Value6) { s += "I"; } else { s += "N"; }
            if (e.Value7) { s += "I"; } else { s += "N"; }
            return s;
        }

        /// <summary>
        /// Returns all training rows of one worker, newest DATUM first. The rows are first
        /// projected anonymously, and each projection is then turned into a FeKepzettsegClass. The
        /// (DateTime) cast needs DATUM to be set. Any failure is logged and yields an empty list,
        /// which callers cannot tell apart from a worker with no training.
        /// </summary>
        public List<FeKepzettsegClass> GetKepzettsegekQ(decimal dolgozo)
        {
            try
            {
                var kepz = (from k in Db.FE_KEPZETTSEG
                            where k.FI_MUNKAVALLALO == dolgozo
                            orderby k.DATUM descending
                            select new
                            {
                               k.ID_KEPZETTSEG,
                               k.FI_MUNKAVALLALO,
                               k.JELLEG,
                               k.NEV,
                               k.DATUM
                            }).Select(t => new FeKepzettsegClass(
                                  t.ID_KEPZETTSEG,
                                  t.FI_MUNKAVALLALO,
                                  t.JELLEG,
                                  t.NEV,
                                  (DateTime)t.DATUM)).ToList();
                return kepz;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetKepzettsegekQ", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetKepzettsegekQ", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return new List<FeKepzettsegClass>();

        }

        /// <summary>
        /// Looks up a single training row by its key. Returns null both when no row matches and
        /// when the query fails; the failure is logged first.
        /// </summary>
        public FeKepzettsegClass GetKepzettsegekC(decimal id)
        {
            try
            {
                var kepz = (from k in Db.FE_KEPZETTSEG
                            where k.ID_KEPZETTSEG == id
                            orderby k.DATUM descending
                            select new
                            {
                                k.ID_KEPZETTSEG,
                                k.FI_MUNKAVALLALO,
                                k.JELLEG,
                                k.NEV,
                                k.DATUM
                            }).Select(t => new FeKepzettsegClass(
                                  t.ID_KEPZETTSEG,
                                  t.FI_MUNKAVALLALO,
                                  t.JELLEG,
                                  t.NEV,
                                  (DateTime)t.DATUM)).SingleOrDefault();
                return kepz;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetKepzettsegekC", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetKepzettsegekC", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return null;

        }

        /// <summary>
        /// Inserts or updates a training row. A positive id is looked up first. When id is zero or
        /// less, or no row has that id, a new row is created with a fresh key from GetIdOszto. So
        /// an unknown positive id is not kept as the new row's key; for example, props.id 57 with
        /// no such row produces a row with a newly issued key.
        /// </summary>
        public string FeKepzettsegSave(FeKepzettsegSave props)
        {
            FE_KEPZETTSEG feinfo = null;
            var isNewRecord = false;
            if (props.id > 0)
            {
                feinfo = Db.FE_KEPZETTSEG.Find(props.id);
            }
            if (feinfo == null)
            {
                feinfo = new FE_KEPZETTSEG();
                isNewRecord = true;
                feinfo.ID_KEPZETTSEG = As.GetIdOszto("FE_KEPZETTSEG", "ID_KEPZETTSEG");
            }

            // These four fields are overwritten on both new and existing rows, including
            // FI_MUNKAVALLALO, which can move an existing entry to another worker.
            feinfo.FI_MUNKAVALLALO = props.dolgozo;
            feinfo.JELLEG = props.jelleg;
            feinfo.NEV = props.nev;
            feinfo.DATUM = props.datum;
            // Only a new entity is added. A row loaded by Find is already tracked, so SaveChanges
            // updates it through change tracking.
            if(isNewRecord)
            {
                Db.FE_KEPZETTSEG.Add(feinfo);
            }
            try
            {
                As.DbLog("FE_KEPZETTSEG|" + feinfo.ID_KEPZETTSEG.ToString(), "save", JsonConvert.SerializeObject(feinfo), "FeKepzettsegSave");
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("FeKepzettsegSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("FeKepzettsegSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            return "";
        }

    }
}
