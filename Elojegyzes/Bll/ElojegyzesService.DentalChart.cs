/*
 * Reads and writes dental chart data: tooth status charts (FOGTERKEP rows), screening records
 * (FOG_SZURES rows) and the MEGJ note of FOG_BEAVATK rows. The three readers filter by id, project
 * entity columns into record types, and return null when nothing matches or when any exception
 * occurs, after passing the failure message to As.LogTableInsert. The chart and screening writers
 * share one pattern: an id of zero means a new entity, and any other id loads the existing row
 * with Find. Fields are then copied from the incoming record, a new entity is added, and one
 * SaveChanges call persists it. Save failures are logged and swallowed, so callers get no signal
 * that a write failed.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using LinqToDB.Mapping;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Returns the chart row whose ID_FOGTERKEP equals Id, or null when there is none or the
        /// query fails. SingleOrDefault throws if more than one row matches; that exception is
        /// caught and logged too, so null also covers duplicates. The upper, lower, quadrant and
        /// tooth columns (f11 to f48, each with its _jel pair) pass through unchanged. The s*_jel
        /// columns are turned from null into empty strings, so readers of those fields never see
        /// null.
        /// </summary>
        public FogStatuszRec? GetFogStatusz(int Id)
        {
            try
            {
                // DATUM is formatted to minute precision and parsed back, which drops seconds and
                // fractions: a stored time of 14:37:52.3 comes back as 14:37:00.
                return Db.FOGTERKEP.Where(t => t.ID_FOGTERKEP == Id)
                    .Select(t => new FogStatuszRec
                    (
                        t.felso,
                        t.felso_jel,
                        t.quad1,
                        t.quad1_jel,
                        t.quad2,
                        t.quad2_jel,
                        t.quad3,
                        t.quad3_jel,
                        t.quad4,
                        t.quad4_jel,
                        t.f11,
                        t.f11_jel,
                        t.f12,
                        t.f12_jel,
                        t.f13,
                        t.f13_jel,
                        t.f14,
                        t.f14_jel,
                        t.f15,
                        t.f15_jel,
                        t.f16,
                        t.f16_jel,
                        t.f17,
                        t.f17_jel,
                        t.f18,
                        t.f18_jel,
                        t.f21,
                        t.f21_jel,
                        t.f22,
                        t.f22_jel,
                        t.f23,
                        t.f23_jel,
                        t.f24,
                        t.f24_jel,
                        t.f25,
                        t.f25_jel,
                        t.f26,
                        t.f26_jel,
                        t.f27,
                        t.f27_jel,
                        t.f28,
                        t.f28_jel,
                        t.f31,
                        t.f31_jel,
                        t.f32,
                        t.f32_jel,
                        t.f33,
                        t.f33_jel,
                        t.f34,
                        t.f34_jel,
                        t.f35,
                        t.f35_jel,
                        t.f36,
                        t.f36_jel,
                        t.f37,
                        t.f37_jel,
                        t.f38,
                        t.f38_jel,
                        t.f41,
                        t.f41_jel,
                        t.f42,
                        t.f42_jel,
                        t.f43,
                        t.f43_jel,
                        t.f44,
                        t.f44_jel,
                        t.f45,
                        t.f45_jel,
                        t.f46,
                        t.f46_jel,
                        t.f47,
                        t.f47_jel,
                        t.f48,
                        t.f48_jel,
                        t.also,
                        t.also_jel,
                        t.ID_FOGTERKEP,
                        DateTime.Parse(t.DATUM.ToString("yyyy.MM.dd HH:mm")),
                        t.FI_KEZELO,
                        t.FI_HISTORY,
                        t.FI_FOGERZEKENYSEG,
                        t.FI_FOGSZIN,
                        t.s11_jel != null ? t.s11_jel : "",
                        t.s12_jel != null ? t.s12_jel : "",
                        t.s13_jel != null ? t.s13_jel : "",
                        t.s14_jel != null ? t.s14_jel : "",
                        t.s15_jel != null ? t.s15_jel : "",
                        t.s16_jel != null ? t.s16_jel : "",
                        t.s17_jel != null ? t.s17_jel : "",
                        t.s18_jel != null ? t.s18_jel : "",
                        t.s21_jel != null ? t.s21_jel : "",
                        t.s22_jel != null ? t.s22_jel : "",
                        t.s23_jel != null ? t.s23_jel : "",
                        t.s24_jel != null ? t.s24_jel : "",
                        t.s25_jel != null ? t.s25_jel : "",
                        t.s26_jel != null ? t.s26_jel : "",
                        t.s27_jel != null ? t.s27_jel : "",
                        t.s28_jel != null ? t.s28_jel : "",
                        t.s31_jel != null ? t.s31_jel : "",
                        t.s32_jel != null ? t.s32_jel : "",
                        t.s33_jel != null ? t.s33_jel : "",
                        t.s34_jel != null ? t.s34_jel : "",
                        t.s35_jel != null ? t.s35_jel : "",
                        t.s36_jel != null ? t.s36_jel : "",
                        t.s37_jel != null ? t.s37_jel : "",
                        t.s38_jel != null ? t.s38_jel : "",
                        t.s41_jel != null ? t.s41_jel : "",
                        t.s42_jel != null ? t.s42_jel : "",
                        t.s43_jel != null ? t.s43_jel : "",
                        t.s44_jel != null ? t.s44_jel : "",
                        t.s45_jel != null ? t.s45_jel : "",
                        t.s46_jel != null ? t.s46_jel : "",
                        t.s47_jel != null ? t.s47_jel : "",
                        t.s48_jel != null ? t.s48_jel : ""
                    ))
                    .SingleOrDefault();
            }
            catch (DbUpdateException e)
            {
                // DbUpdateException has its own handler but passes the same values as the general
                // one: the method name, the label "select", the inner exception's message when
                // there is one (otherwise the outer message), and the result of As.GetKezelo().
                As.LogTableInsert(nameof(GetFogStatusz), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                // Any other exception is handled the same way, and none is rethrown.
                As.LogTableInsert(nameof(GetFogStatusz), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }

            // Reached only after a caught exception; a missing row has already returned null from
            // SingleOrDefault.
            return null;
        }
        /// <summary>
        /// Uses the same lookup pattern as GetFogStatusz to fetch a single screening record by a
        /// decimal id. Every column is copied as is, with no null replacement or date rounding.
        /// </summary>
        public FogSzuresRec? GetFogSzures(decimal Id)
        {
            try
            {
                return Db.FOG_SZURES.Where(t => t.ID_FOG_SZURES == Id)
                    .Select(t => new FogSzuresRec
                    (
                        t.ID_FOG_SZURES,
                        t.FI_HISTORY,
                        t.FI_KEZELO,
                        t.DATUM,
                        t.REGISTER,
                        t.STO,
                        t.PARA,
                        t.CARI,
                        t.HIANY,
                        t.RENDELL,
                        t.EGYEB,
                        t.KEZELES,
                        t.SZAJ,
                        t.PARADON,
                        t.POTLAS,
                        t.SZABALYOZAS,
                        t.SZAJ_TEXT,
                        t.PARADON_TEXT,
                        t.POTLAS_TEXT,
                        t.SZABALYOZAS_TEXT,
                        t.MODDATUM,
                        t.FEJLODES
                    ))
                    .SingleOrDefault();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert(nameof(GetFogSzures), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert(nameof(GetFogSzures), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }

            // Null here means the query threw; a missing id yields null from SingleOrDefault
            // instead.
            return null;
        }
        /// <summary>
        /// Lists the screening records of one history id (FI_HISTORY), each with the KEZELONEV of
        /// the KEZELO row whose ID_KEZELO matches its FI_KEZELO. The join is inner, so a screening
        /// whose FI_KEZELO has no KEZELO row is left out. No ordering is applied, so the list comes
        /// back in whatever order the database returns. An id with no records gives an empty list;
        /// null is returned only after an exception.
        /// </summary>
        public List<FogSzuresListRec>? GetListSzures(int Id)
        {
            try
            {
                // The first Select narrows each joined pair to the six listed columns before they
                // are mapped to FogSzuresListRec, so detail columns such as STO or KEZELES are not
                // fetched.
                return Db.FOG_SZURES
                    .Join(Db.KEZELO,
                          f => f.FI_KEZELO,
                          k => k.ID_KEZELO,
                          (f, k) => new { f, k })
                    .Where(t => t.f.FI_HISTORY == Id)
                    .Select(t => new
                    {
                        t.f.ID_FOG_SZURES,
                        t.f.FI_HISTORY,
                        t.f.FI_KEZELO,
                        t.f.DATUM,
                        t.f.REGISTER,
                        t.k.KEZELONEV
                    })
                    .Select(t => new FogSzuresListRec
                    (
                        t.ID_FOG_SZURES,
                        t.FI_HISTORY,
                        t.FI_KEZELO,
                        t.DATUM,
                        t.REGISTER,
                        t.KEZELONEV
                    ))
                    .ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert(nameof(GetListSzures), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert(nameof(GetListSzures), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }

            return null;
        }
        /// <summary>
        /// Inserts a screening record when saveRecord.ID_FOG_SZURES is 0; otherwise it loads the
        /// existing row by that key and overwrites its fields. The history link comes from idhist,
        /// not from saveRecord.FI_HISTORY, so the caller decides which history the record belongs
        /// to.
        /// </summary>
        public void SzuresAddOrUpd(FogSzuresRec saveRecord, decimal idhist)
        {
            decimal chebekId = saveRecord.ID_FOG_SZURES;
            FOG_SZURES chebekUpd = new FOG_SZURES();
            // For a nonzero id, Find returns a tracked entity, so the assignments below are
            // detected as changes and written by SaveChanges without an explicit Update call.
            if (saveRecord.ID_FOG_SZURES != 0)
            {
                chebekUpd = Db.FOG_SZURES.Find(chebekId);
            }

            chebekUpd.FI_HISTORY = idhist;
            chebekUpd.FI_KEZELO = saveRecord.FI_KEZELO;
            chebekUpd.DATUM = saveRecord.DATUM;
            // A null REGISTER is stored as an empty string; the other fields, including the *_TEXT
            // columns, are copied with their nulls.
            chebekUpd.REGISTER = saveRecord.REGISTER != null ? saveRecord.REGISTER : "";
            chebekUpd.STO = saveRecord.STO;
            chebekUpd.PARA = saveRecord.PARA;
            chebekUpd.CARI = saveRecord.CARI;
            chebekUpd.HIANY = saveRecord.HIANY;
            chebekUpd.RENDELL = saveRecord.RENDELL;
            chebekUpd.EGYEB = saveRecord.EGYEB;
            chebekUpd.KEZELES = saveRecord.KEZELES;
            chebekUpd.SZAJ = saveRecord.SZAJ;
            chebekUpd.PARADON = saveRecord.PARADON;
            chebekUpd.POTLAS = saveRecord.POTLAS;
            chebekUpd.SZABALYOZAS = saveRecord.SZABALYOZAS;
            chebekUpd.SZAJ_TEXT = saveRecord.SZAJ_TEXT;
            chebekUpd.EGYEB = saveRecord.EGYEB;
            chebekUpd.PARADON_TEXT = saveRecord.PARADON_TEXT;
            chebekUpd.POTLAS_TEXT = saveRecord.POTLAS_TEXT;
            chebekUpd.SZABALYOZAS_TEXT = saveRecord.SZABALYOZAS_TEXT;
            // MODDATUM always takes the local time of this save, whatever the record carried,
            // while DATUM keeps the caller's value.
            chebekUpd.MODDATUM = DateTime.Now;
            chebekUpd.FEJLODES = saveRecord.FEJLODES;
            // Only the new entity needs Add; without it SaveChanges would not insert the row.
            if (saveRecord.ID_FOG_SZURES == 0)
            {
                Db.FOG_SZURES.Add(chebekUpd);
            }
            // Only SaveChanges is guarded here; a failure is logged and the method returns
            // normally.
            try
            {
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert(nameof(SzuresAddOrUpd), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert(nameof(SzuresAddOrUpd), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
        }
        /// <summary>
        /// Inserts a tooth chart when idstat is 0; otherwise it loads the FOGTERKEP row with that
        /// key and overwrites its columns from save. Every chart column is copied from save, so the
        /// caller must pass the full chart, not just the changed teeth.
        /// </summary>
        public void StatuszAddOrUpd(int id, decimal idstat, string? szin, string? kod, DateTime datum, FogStatuszRec save)
        {
            FOGTERKEP statusz = new FOGTERKEP();
            if (idstat != 0)
            {
                // The entity returned by Find is tracked, so the assignments that follow are saved
                // by SaveChanges as an update.
                statusz = Db.FOGTERKEP.Find(idstat);
            }
            statusz.felso = save.felso;
            statusz.felso_jel = save.felso_jel;
            statusz.quad1 = save.quad1;
            statusz.quad1_jel = save.quad1_jel;
            statusz.quad2 = save.quad2;
            statusz.quad2_jel = save.quad2_jel;
            statusz.quad3 = save.quad3;
            statusz.quad3_jel = save.quad3_jel;
            statusz.quad4 = save.quad4;
            statusz.quad4_jel = save.quad4_jel;
            statusz.f11 = save.f11;
            statusz.f11_jel = save.f11_jel;
            statusz.f12 = save.f12;
            statusz.f12_jel = save.f12_jel;
            statusz.f13 = save.f13;
            statusz.f13_jel = save.f13_jel;
            statusz.f14 = save.f14;
            statusz.f14_jel = save.f14_jel;
            statusz.f15 = save.f15;
            statusz.f15_jel = save.f15_jel;
            statusz.f16 = save.f16;
            statusz.f16_jel = save.f16_jel;
            statusz.f17 = save.f17;
            statusz.f17_jel = save.f17_jel;
            statusz.f18 = save.f18;
            statusz.f18_jel = save.f18_jel;
            statusz.f21 = save.f21;
            statusz.f21_jel = save.f21_jel;
            statusz.f22 = save.f22;
            statusz.f22_jel = save.f22_jel;
            statusz.f23 = save.f23;
            statusz.f23_jel = save.f23_jel;
            statusz.f24 = save.f24;
            statusz.f24_jel = save.f24_jel;
            statusz.f25 = save.f25;
            statusz.f25_jel = save.f25_jel;
            statusz.f26 = save.f26;
            statusz.f26_jel = save.f26_jel;
            statusz.f27 = save.f27;
            statusz.f27_jel = save.f27_jel;
            statusz.f28 = save.f28;
            statusz.f28_jel = save.f28_jel;
            statusz.f31 = save.f31;
            statusz.f31_jel = save.f31_jel;
            statusz.f32 = save.f32;
            statusz.f32_jel = save.f32_jel;
            statusz.f33 = save.f33;
            statusz.f33_jel = save.f33_jel;
            statusz.f34 = save.f34;
            statusz.f34_jel = save.f34_jel;
            statusz.f35 = save.f35;
            statusz.f35_jel = save.f35_jel;
            statusz.f36 = save.f36;
            statusz.f36_jel = save.f36_jel;
            statusz.f37 = save.f37;
            statusz.f37_jel = save.f37_jel;
            statusz.f38 = save.f38;
            statusz.f38_jel = save.f38_jel;
            statusz.f41 = save.f41;
            statusz.f41_jel = save.f41_jel;
            statusz.f42 = save.f42;
            statusz.f42_jel = save.f42_jel;
            statusz.f43 = save.f43;
            statusz.f43_jel = save.f43_jel;
            statusz.f44 = save.f44;
            statusz.f44_jel = save.f44_jel;
            statusz.f45 = save.f45;
            statusz.f45_jel = save.f45_jel;
            statusz.f46 = save.f46;
            statusz.f46_jel = save.f46_jel;
            statusz.f47 = save.f47;
            statusz.f47_jel = save.f47_jel;
            statusz.f48 = save.f48;
            statusz.f48_jel = save.f48_jel;
            statusz.also = save.also;
            statusz.also_jel = save.also_jel;
            // ID_FOGTERKEP is taken from save, not from idstat, for both the inserted and the
            // updated entity.
            statusz.ID_FOGTERKEP = save.ID_FOGTERKEP;
            // DATUM uses the current time for a new chart and the datum argument for an existing
            // one; no date from save is used.
            if (idstat == 0)
            {
                statusz.DATUM = DateTime.Now;
            }
            else
            {
                statusz.DATUM = datum;
            }
            statusz.FI_KEZELO = save.FI_KEZELO;
            statusz.FI_HISTORY = save.FI_HISTORY;
            statusz.FI_FOGERZEKENYSEG = save.FI_FOGERZEKENYSEG;
            statusz.FI_FOGSZIN = save.FI_FOGSZIN;
            // The s*_jel values are stored as given, nulls included; GetFogStatusz turns those
            // nulls into empty strings when it reads them back.
            statusz.s11_jel = save.s11_jel;
            statusz.s12_jel = save.s12_jel;
            statusz.s13_jel = save.s13_jel;
            statusz.s14_jel = save.s14_jel;
            statusz.s15_jel = save.s15_jel;
            statusz.s16_jel = save.s16_jel;
            statusz.s17_jel = save.s17_jel;
            statusz.s18_jel = save.s18_jel;
            statusz.s21_jel = save.s21_jel;
            statusz.s22_jel = save.s22_jel;
            statusz.s23_jel = save.s23_jel;
            statusz.s24_jel = save.s24_jel;
            statusz.s25_jel = save.s25_jel;
            statusz.s26_jel = save.s26_jel;
            statusz.s27_jel = save.s27_jel;
            statusz.s28_jel = save.s28_jel;
            statusz.s31_jel = save.s31_jel;
            statusz.s32_jel = save.s32_jel;
            statusz.s33_jel = save.s33_jel;
            statusz.s34_jel = save.s34_jel;
            statusz.s35_jel = save.s35_jel;
            statusz.s36_jel = save.s36_jel;
            statusz.s37_jel = save.s37_jel;
            statusz.s38_jel = save.s38_jel;
            statusz.s41_jel = save.s41_jel;
            statusz.s42_jel = save.s42_jel;
            statusz.s43_jel = save.s43_jel;
            statusz.s44_jel = save.s44_jel;
            statusz.s45_jel = save.s45_jel;
            statusz.s46_jel = save.s46_jel;
            statusz.s47_jel = save.s47_jel;
            statusz.s48_jel = save.s48_jel;
            // Add is called only for the new entity, because the loaded one is already tracked.
            if (idstat == 0)
            {
                Db.FOGTERKEP.Add(statusz);
            }
            // As in SzuresAddOrUpd, a failed save is logged under this method's name and is not
            // rethrown.
            try
            {
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert(nameof(StatuszAddOrUpd), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert(nameof(StatuszAddOrUpd), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
        }
        /// <summary>
        /// Sets the MEGJ text of the FOG_BEAVATK row with key id and saves it, logging and
        /// swallowing any failure.
        /// </summary>
        public void SaveFogMegj(decimal id, string megj)
        {
            FOG_BEAVATK fog = new FOG_BEAVATK();
            if (id != 0)
            {
                // Find returns the tracked row, so the MEGJ assignment is picked up by
                // SaveChanges.
                fog = Db.FOG_BEAVATK.Find(id);
            }
            fog.MEGJ = megj;
            try
            {
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert(nameof(SaveFogMegj), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert(nameof(SaveFogMegj), "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
        }
    }
}
