/*
 * Saves and reads sites, service providers and the links between providers and units through Db,
 * and issues sequential identifiers. Each save method stages its insert, update or delete and
 * calls SaveChanges once. It then returns an empty string, "T"/"H" or the new identifier. If
 * SaveChanges throws, it logs the inner or outer message through As.LogTableInsert and returns the
 * As.Cc text instead. New keys for inserts come from As.GetIdOszto, given the table and key column
 * names. GetEgysegek and SaveSzolgEgysegek work as a pair: the first flags which active units a
 * provider is linked to, and the second toggles one such link.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Elojegyzes
{
    public partial class SzotarService
    {
        /// <summary>
        /// An Id_telephely above zero edits the row that Find loaded. Zero or less inserts a new
        /// row keyed from As.GetIdOszto.
        /// </summary>
        public string SaveTelep(SzotarModel.MunkaadoTelepRecord e)
        {
            // Find runs even for a new record, but its result is used only in the update branch.
            FE_TELEPHELY th = Db.FE_TELEPHELY.Find(e.Id_telephely);
            if (e.Id_telephely> 0)
            {
                // FI_MUNKAADO is written only on insert, so an edit keeps the stored value.
                th.ID_TELEPHELY= e.Id_telephely;
                th.NEV = e.Nev;
                th.FI_IRSZ = e.Fi_irsz;
                th.VAROS = e.Varos;
                th.UTCA = e.Utca;
                th.JELLEG = e.Jelleg;
                th.ervenyes_e = e.Szerzodes_e;
                th.ervenyes_v = e.Szerzodes_v;
                // Update marks the loaded entity as modified, so SaveChanges writes all of its
                // columns.
                Db.FE_TELEPHELY.Update(th);
            }
            else
            {
                FE_TELEPHELY uths=new FE_TELEPHELY();
                // The key for the new row is taken before Add, so it is set when SaveChanges
                // inserts.
                uths.ID_TELEPHELY = (decimal)As.GetIdOszto("FE_TELEPHELY", "ID_TELEPHELY");
                uths.FI_MUNKAADO = e.Fi_munkaado;
                uths.NEV = e.Nev;
                uths.FI_IRSZ = e.Fi_irsz;
                uths.VAROS = e.Varos;
                uths.UTCA = e.Utca;
                uths.JELLEG = e.Jelleg;
                uths.ervenyes_e = e.Szerzodes_e;
                uths.ervenyes_v = e.Szerzodes_v;
                Db.FE_TELEPHELY.Add(uths);

            }
            try
            {
                Db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                // The inner exception message is logged when there is one, since it usually
                // carries the database error text.
                As.LogTableInsert("SaveTelep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveTelep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }

        }

        /// <summary>
        /// Advances the counter stored in FE_AZONOSITO by one and returns it as "*FE" plus the
        /// value padded to seven digits. For example, a stored 41 becomes 42 and returns
        /// "*FE0000042". An empty table starts at 1. On save failure the As.Cc text comes back
        /// instead, so a caller must tell the two kinds of result apart.
        /// </summary>
        public string SetFeAzonosito()
        {
            // This counts rows. The projection does not change the count.
            int keres = Db.FE_AZONOSITO.Select(a => (decimal)a.AZONOSITO).Count();
            if (keres==0)
            {
                FE_AZONOSITO fea = new FE_AZONOSITO();
                fea.AZONOSITO = 1;
                Db.FE_AZONOSITO.Add(fea);
                try
                {
                    Db.SaveChanges();
                    return ("*FE0000001");
                }
                catch (DbUpdateException e)
                {
                    As.LogTableInsert("SetFeAzonosito", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return As.Cc("Nem sikerült a mentés.");
                }
                catch (Exception e)
                {
                    As.LogTableInsert("SetFeAzonosito", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return As.Cc("Nem sikerült a mentés.");
                }
            }
            else
            {
                // The cast to int drops any fraction of the stored decimal. FirstOrDefault has no
                // ordering, so if several rows exist, any one of them may be read.
                keres = (int)(Db.FE_AZONOSITO.Select(a => (decimal)a.AZONOSITO).FirstOrDefault());
                keres = keres + 1;
                FE_AZONOSITO fea = new FE_AZONOSITO();
                fea.AZONOSITO = (decimal)keres;
                // The counter row is its key: the old row goes and the new value takes its place.
                Db.FE_AZONOSITO.RemoveRange(Db.FE_AZONOSITO.ToList());
                // The remove and the add go to the database in the same SaveChanges call. If that
                // call fails, the stored counter is left as it was.
                Db.FE_AZONOSITO.Add(fea);
                try
                {
                    Db.SaveChanges();
                    // PadLeft only pads and never truncates, so values over seven digits come out
                    // longer: 12345678 gives "*FE12345678".
                    return ("*FE"+keres.ToString().PadLeft(7, '0'));
                }
                catch (DbUpdateException e)
                {
                    As.LogTableInsert("SetFeAzonosito", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return As.Cc("Nem sikerült a mentés.");
                }
                catch (Exception e)
                {
                    As.LogTableInsert("SetFeAzonosito", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return As.Cc("Nem sikerült a mentés.");
                }
            }
        }

        /// <summary>
        /// Takes a unit id, not a provider id. It first finds the provider linked to that unit in
        /// EGYSEG_FESZ, then loads that provider from FE_FESZ. Returns null when nothing matches or
        /// a query throws.
        /// </summary>
        public SzotarModel.SzolgaltatoRec GetSzolgaltatoById(decimal Id_Egyseg)
        {
            try
            {
                // With no link, FirstOrDefault yields 0, and the second query then looks for ID 0.
                // If a unit is linked to several providers, whichever link is returned first is
                // used.
                decimal Id_Szolg =  (from fe in Db.EGYSEG_FESZ where fe.IF_EGYSEG == Id_Egyseg select fe.IF_FESZ).FirstOrDefault();
                return (from fe in Db.FE_FESZ
                        where fe.ID == Id_Szolg
                        select new SzotarModel.SzolgaltatoRec(fe.ID, fe.NEV, fe.VAROS, fe.CIM1, fe.CIM2,
                        fe.FOALLASU, fe.RESZALLASU, fe.APOLO, fe.EGYEB, fe.Vezeto_orvos, fe.titulus,
                        fe.TEL1, fe.TEL2, fe.EMAIL, fe.WEB, fe.IRSZ, fe.MEGYE, fe.HAZSZAM, fe.ADOS,
                        fe.JOGOSULT_SZEMELY,fe.JOGOSULT_TEL,fe.KITOLTO, fe.KITOLTO_TEL, fe.KITOLTO_EMAIL,
                        fe.ORVOS_1_3, fe.ORVOS_1_4, fe.ORVOS_1_7, fe.ORVOS_1_8)).FirstOrDefault();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetSzolgaltatoById", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetSzolgaltatoById", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// A found row is changed in place and saved through change tracking, without an Update
        /// call. An Id of 0 inserts a new row keyed from As.GetIdOszto.
        /// </summary>
        public string SaveSzolgaltato(SzotarModel.SzolgaltatoRec s)
        {
            FE_FESZ fs = new FE_FESZ();
                fs = Db.FE_FESZ.Find(s.Id);
            if (fs== null)
            {
                fs = new FE_FESZ();
            }
            // Only the fields below are copied. ADOS, JOGOSULT_SZEMELY, JOGOSULT_TEL and the
            // KITOLTO fields, which GetSzolgaltatoById reads, are left as stored.
            fs.NEV=s.Nev;
            fs.VAROS=s.Varos;
            fs.CIM1=s.Cim1;
            fs.CIM2=s.Cim2;
            fs.FOALLASU=s.Foallasu;
            fs.RESZALLASU=s.Reszallasu;
            fs.APOLO=s.Apolo;
            fs.EGYEB=s.Egyeb;
            fs.Vezeto_orvos = s.Vezeto_orvos;
            fs.titulus = s.Titulus;
            fs.TEL1=s.Tel1;
            fs.TEL2=s.Tel2;
            fs.EMAIL=s.Email1;
            fs.WEB=s.Web;
            fs.IRSZ=s.Irsz;
            fs.MEGYE=s.Megye;
            fs.HAZSZAM=s.HAZSZAM;
            fs.ORVOS_1_3 = s.ORVOS_1_3;
            fs.ORVOS_1_4 = s.ORVOS_1_4;
            fs.ORVOS_1_7 = s.ORVOS_1_7;
            fs.ORVOS_1_8 = s.ORVOS_1_8;
            // The key is assigned only for Id 0, after the fields are filled and just before Add.
            if (s.Id == 0)
            {
                fs.ID = (decimal)As.GetIdOszto("FE_FESZ", "ID");
                Db.FE_FESZ.Add(fs);
            }
                try
                {
                    Db.SaveChanges();
                    return "";
                }
                catch (DbUpdateException e)
                {
                    As.LogTableInsert("SaveSzolgaltato", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return As.Cc("Nem sikerült a mentés.");
                }
                catch (Exception e)
                {
                    As.LogTableInsert("SaveSzolgaltato", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return As.Cc("Nem sikerült a mentés.");
                }
        }

        /// <summary>
        /// Returns every unit with RENDSZERTIPUS "E" and AKTIVEGYSEG "I", each flagged for whether
        /// it is linked to provider Fi_Szolg. Linked units that fail this filter are not returned.
        /// For example, units 5, 7 and 9 with only 7 linked give the flags false, true, false.
        /// </summary>
        public List< SzotarModel.SzolgaltatoEgysegRec> GetEgysegek(decimal Fi_Szolg)
        {
            try
            {
                List<SzotarModel.SzolgaltatoEgysegRec> rec = new List<SzotarModel.SzolgaltatoEgysegRec>();

                var egysegek = Db.EGYSEG
                .Where(e => e.RENDSZERTIPUS == "E" && e.AKTIVEGYSEG == "I")
                .Select(e => new { Id = e.ID_EGYSEG, Belsokod = e.BELSOKOD, Nev = e.EGYSEGNEV })
                .ToList();
                // The provider's linked unit ids are loaded once and then checked in memory for
                // each unit.
                List<decimal> fesz = Db.EGYSEG_FESZ.Where(w =>  w.IF_FESZ == Fi_Szolg)
                    .Select(s => s.IF_EGYSEG).ToList();
                foreach (var egys in egysegek)
                {
                    if (fesz.Contains(egys.Id))
                        rec.Add(new SzotarModel.SzolgaltatoEgysegRec(egys.Id, egys.Belsokod, egys.Nev, true));
                    else
                        rec.Add(new SzotarModel.SzolgaltatoEgysegRec(egys.Id, egys.Belsokod, egys.Nev, false));
                }
                return rec;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetEgysegek", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                // On failure an empty list is returned, which looks the same as having no units.
                return new List<SzotarModel.SzolgaltatoEgysegRec>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetEgysegek", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<SzotarModel.SzolgaltatoEgysegRec>();
            }
        }

        /// <summary>
        /// Toggles the link between provider Fi_Szolg and unit Fi_Egys. An existing link is removed
        /// and "T" returned; a missing one is added and "H" returned. GetEgysegek then shows the
        /// new flag.
        /// </summary>
        public string SaveSzolgEgysegek(decimal Fi_Szolg, decimal Fi_Egys)

        {
            bool Torles = false;
            EGYSEG_FESZ ef = new EGYSEG_FESZ();
            /* ismétlődések ellenőrzése */
            ef = Db.EGYSEG_FESZ.Where(w => w.IF_FESZ == Fi_Szolg && w.IF_EGYSEG == Fi_Egys).FirstOrDefault();
            // A row matching both ids means the link exists, so this call deletes it rather than
            // adding a duplicate.
            if (ef != null)
            {
                Db.EGYSEG_FESZ.Remove(ef);
                Torles = true;
            }
            else
            {
                ef = new EGYSEG_FESZ();
                ef.IF_FESZ = Fi_Szolg;
                ef.IF_EGYSEG = Fi_Egys;
                Db.EGYSEG_FESZ.Add(ef);
            }
            try
            {
                Db.SaveChanges();
                // Torles records which branch was staged, so the returned code matches the change
                // that was just saved.
                if (Torles)
                {
                    return "T";
                }   
                else return "H";
                }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SaveSzolgEgysegek", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            catch (Exception e)
            {
                As.LogTableInsert("SaveSzolgEgysegek", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
        }
    }
}
