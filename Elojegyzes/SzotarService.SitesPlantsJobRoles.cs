/*
 * Read-only lookups that turn rows of FE_TELEPHELY, FE_UZEM, FE_MUNKAKOR and FE_MERES into record
 * types, filtered either by a parent key or by a row id. List methods return all matches, and some
 * of them sort by Nev after loading; single-row methods return the first match or null. Every
 * method catches any exception and hands the method name, the label "select", the message and
 * As.GetKezelo() to As.LogTableInsert. It then returns an empty list or null, so a caller sees the
 * same result for a failure as for no matching rows. The methods share only Db and As and need no
 * call order.
 */
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data;
using static Elojegyzes.Models.SzotarModel;
using Elojegyzes.Data.Entities;

namespace Elojegyzes
{
    public partial class SzotarService
    {
        /// <summary>
        /// Returns the sites whose FI_MUNKAADO equals the given key. The record is built from
        /// positional arguments, so their order must follow the MunkaadoTelepRecord constructor
        /// exactly: several columns (KAT_A..KAT_D, DIJ_A..DIJ_D) sit next to each other, and if two
        /// neighbours of the same type are swapped the code still compiles but fills the wrong
        /// properties.
        /// </summary>
        public List<MunkaadoTelepRecord> GetMunkTelep(decimal Id_munkaado)
        {
            try
            {
                // The first ToList runs the query, so OrderBy sorts in memory with the default
                // string comparer, which puts a null Nev first. A second ToList then turns the
                // sorted sequence back into the List the method returns.
                return Db.FE_TELEPHELY.Where(w => w.FI_MUNKAADO == Id_munkaado).Select(t => new MunkaadoTelepRecord
                (
                    t.ID_TELEPHELY,
                    t.FI_MUNKAADO,
                    t.FI_IRSZ,
                    t.VAROS,
                    t.UTCA,
                    t.JELLEG,
                    t.NEV,
                    t.szerzodes_e,
                    t.szerzodes_v,
                    t.ervenyes_e,
                    t.ervenyes_v,
                    t.sap_kostl,
                    t.FI_KEZELO,
                    t.MODDATUM,
                    t.KAT_A,
                    t.KAT_B,
                    t.KAT_C,
                    t.KAT_D,
                    t.DIJ_A,
                    t.DIJ_B,
                    t.DIJ_C,
                    t.DIJ_D,
                    t.LEZAR,
                    t.IDEGEN_KOD
                )).ToList()
                .OrderBy(t => t.Nev).ToList();
            }
            catch (DbUpdateException dbexc)
            {
                // Only InnerException's own message is used when present; deeper nested exceptions
                // are not reported.
                As.LogTableInsert("GetMunkTelep", "select", dbexc.InnerException?.Message ?? dbexc.Message, As.GetKezelo());
                // An empty list, not null, so callers can enumerate the result without a null
                // check.
                return new();
            }
            catch (Exception exc)
            {
                As.LogTableInsert("GetMunkTelep", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                return new();
            }
        }
        /// <summary>
        /// Looks up one site by ID_TELEPHELY and returns null both when no row matches and when the
        /// query throws.
        /// </summary>
        public MunkaadoTelepRecord? GetMunkTelepOne(decimal Id_telep)
        {
            try
            {
                // FirstOrDefault ends the query and yields null if nothing matches; the
                // constructor argument order is the same as in GetMunkTelep.
                return Db.FE_TELEPHELY.Where(w => w.ID_TELEPHELY == Id_telep).Select(t => new MunkaadoTelepRecord
                (
                    t.ID_TELEPHELY,
                    t.FI_MUNKAADO,
                    t.FI_IRSZ,
                    t.VAROS,
                    t.UTCA,
                    t.JELLEG,
                    t.NEV,
                    t.szerzodes_e,
                    t.szerzodes_v,
                    t.ervenyes_e,
                    t.ervenyes_v,
                    t.sap_kostl,
                    t.FI_KEZELO,
                    t.MODDATUM,
                    t.KAT_A,
                    t.KAT_B,
                    t.KAT_C,
                    t.KAT_D,
                    t.DIJ_A,
                    t.DIJ_B,
                    t.DIJ_C,
                    t.DIJ_D,
                    t.LEZAR,
                    t.IDEGEN_KOD
                )).FirstOrDefault();
            }
            catch (DbUpdateException DbExc)
            {
                As.LogTableInsert("GetMunkTelepOne", "select", DbExc.InnerException?.Message ?? DbExc.Message, As.GetKezelo());
                return null;
            }
            catch (Exception exc)
            {
                As.LogTableInsert("GetMunkTelepOne", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// Returns the plants whose FI_TELEPHELY equals the given site id, sorted by Nev.
        /// </summary>
        public List<TelepUzemRec> GetTelepUzemek(decimal Id_telep)
        {
            try
            {
                // The collection expression spreads the in-memory ordered sequence into the
                // List<TelepUzemRec> the method returns, doing the same job as the trailing ToList
                // in the other list methods.
                return [.. Db.FE_UZEM.Where(w => w.FI_TELEPHELY == Id_telep).Select(t => new TelepUzemRec
                (
                    t.ID_UZEM,
                    t.FI_TELEPHELY,
                    t.FI_KOD,
                    t.ervenyes_e,
                    t.ervenyes_v,
                    t.NEV
                )).ToList()
				.OrderBy(t => t.Nev)];
            }
            catch (DbUpdateException dbexc)
            {
                As.LogTableInsert("GetTelepUzemek", "select", dbexc.InnerException?.Message ?? dbexc.Message, As.GetKezelo());
                return new();
            }
            catch (Exception exc)
            {
                As.LogTableInsert("GetTelepUzemek", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                return new();
            }
		}
		/// <summary>
		/// Returns job roles that match both the employer and the plant; a row that matches only
		/// one of the two keys is left out. The result is sorted by Nev in memory.
		/// </summary>
		public List<TelepMunkakorRec> GetTelepMunkakorok(decimal Id_munkaado, decimal Fi_uzem)
        {
            try
            {
                return Db.FE_MUNKAKOR.Where(w => w.FI_MUNKAADO == Id_munkaado && w.FI_UZEM == Fi_uzem).Select(t => new TelepMunkakorRec
                (
                    t.ID_MUNKAKOR,
                    t.FI_FEOR,
                    t.FI_MUNKAADO,
                    t.NEV,
                    t.ERVENYES_E,
                    t.ERVENYES_V,
                    t.FEU_OSZTALY,
                    t.TEAOR,
                    t.ALKALMASSAG,
                    t.FI_UZEM
                )).ToList()
                .OrderBy(t => t.Nev).ToList();
            }
            catch (DbUpdateException dbexc)
            {
                As.LogTableInsert("GetTelepMunkakorok", "select", dbexc.InnerException?.Message ?? dbexc.Message, As.GetKezelo());
                return new();
            }
            catch (Exception exc)
            {
                As.LogTableInsert("GetTelepMunkakorok", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                return new();
            }
        }
        /// <summary>
        /// Single job role by ID_MUNKAKOR, or null when none matches or the query fails.
        /// </summary>
        public TelepMunkakorRec? GetTelepMunkakor(decimal Id_mkkor)
        {
            try
            {
                // The arguments follow the TelepMunkakorRec constructor order; ERVENYES_E and
                // ERVENYES_V are adjacent, so swapping them would compile unnoticed.
                return Db.FE_MUNKAKOR.Where(w => w.ID_MUNKAKOR == Id_mkkor).Select(t => new TelepMunkakorRec
                (
                    t.ID_MUNKAKOR,
                    t.FI_FEOR,
                    t.FI_MUNKAADO,
                    t.NEV,
                    t.ERVENYES_E,
                    t.ERVENYES_V,
                    t.FEU_OSZTALY,
                    t.TEAOR,
                    t.ALKALMASSAG,
                    t.FI_UZEM
                )).FirstOrDefault();
            }
            catch (DbUpdateException DbExc)
            {
                As.LogTableInsert("GetTelepMunkakor", "select", DbExc.InnerException?.Message ?? DbExc.Message, As.GetKezelo());
                return null;
            }
            catch (Exception exc)
            {
                As.LogTableInsert("GetTelepMunkakor", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// Returns every measurement of a plant. There is no OrderBy, so the list comes in whatever
        /// order the database returns it.
        /// </summary>
        public List<MeresRec> GetUzemMeresekByFi_Uzem(decimal Fi_uzem)
        {
            try
            {
                // The MeresRec argument order is shared by all four measurement methods, so a
                // change to the record must be repeated in each of them.
                return Db.FE_MERES.Where(w => w.FI_UZEM == Fi_uzem).Select(t => new MeresRec
                (
                    t.ID_MERES,
                    t.FI_UZEM,
                    t.FI_MUNKAKOR,
                    t.NEV,
                    t.ERTEK_NUM,
                    t.ERTEK_SZOV,
                    t.ME,
                    t.SCAN,
                    t.DATUM,
                    t.FAJL,
                    t.FAJL_PATH
                )).ToList();
            }
            catch (DbUpdateException dbexc)
            {
                As.LogTableInsert("GetUzemMeresekByFi_Uzem", "select", dbexc.InnerException?.Message ?? dbexc.Message, As.GetKezelo());
                return new();
            }
            catch (Exception exc)
            {
                As.LogTableInsert("GetUzemMeresekByFi_Uzem", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                return new();
            }
        }
        /// <summary>
        /// Filters on the same column as GetUzemMeresekByFi_Uzem but keeps only one row. Because
        /// nothing orders the query, which row comes back is not fixed when a plant has several
        /// measurements.
        /// </summary>
        public MeresRec? GetUzemMeresByFi_Uzem(decimal Fi_uzem)
        {
            try
            {
                // FirstOrDefault gives null for a plant with no measurements.
                return Db.FE_MERES.Where(w => w.FI_UZEM == Fi_uzem).Select(t => new MeresRec
                (
                    t.ID_MERES,
                    t.FI_UZEM,
                    t.FI_MUNKAKOR,
                    t.NEV,
                    t.ERTEK_NUM,
                    t.ERTEK_SZOV,
                    t.ME,
                    t.SCAN,
                    t.DATUM,
                    t.FAJL,
                    t.FAJL_PATH
                )).FirstOrDefault();
            }
            catch (DbUpdateException DbExc)
            {
                As.LogTableInsert("GetUzemMeresByFi_Uzem", "select", DbExc.InnerException?.Message ?? DbExc.Message, As.GetKezelo());
                return null;
            }
            catch (Exception exc)
            {
                As.LogTableInsert("GetUzemMeresByFi_Uzem", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// Returns the measurements linked to a job role through FI_MUNKAKOR, unordered.
        /// </summary>
        public List<MeresRec> GetMeresekByFi_Munkakor(decimal Fi_munkakor)
        {
            try
            {
                return Db.FE_MERES.Where(w => w.FI_MUNKAKOR == Fi_munkakor).Select(t => new MeresRec
                (
                    t.ID_MERES,
                    t.FI_UZEM,
                    t.FI_MUNKAKOR,
                    t.NEV,
                    t.ERTEK_NUM,
                    t.ERTEK_SZOV,
                    t.ME,
                    t.SCAN,
                    t.DATUM,
                    t.FAJL,
                    t.FAJL_PATH
                )).ToList();
            }
            catch (DbUpdateException dbexc)
            {
                As.LogTableInsert("GetMeresekByFi_Munkakor", "select", dbexc.InnerException?.Message ?? dbexc.Message, As.GetKezelo());
                return new();
            }
            catch (Exception exc)
            {
                As.LogTableInsert("GetMeresekByFi_Munkakor", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                return new();
            }
        }
        /// <summary>
        /// Despite its name, this method filters by the measurement's own ID_MERES, and the
        /// parameter is named to match; callers must pass a measurement id, not a job-role id.
        /// </summary>
        public MeresRec? GetMeresByFi_Munkakor(decimal Id_meres)
        {
            try
            {
                // The filter is on the key column, so at most one matching row is expected;
                // FirstOrDefault returns it or null.
                return Db.FE_MERES.Where(w => w.ID_MERES == Id_meres).Select(t => new MeresRec
                (
                    t.ID_MERES,
                    t.FI_UZEM,
                    t.FI_MUNKAKOR,
                    t.NEV,
                    t.ERTEK_NUM,
                    t.ERTEK_SZOV,
                    t.ME,
                    t.SCAN,
                    t.DATUM,
                    t.FAJL,
                    t.FAJL_PATH
                )).FirstOrDefault();
            }
            catch (DbUpdateException DbExc)
            {
                // The same method name is passed here as in the method header, so reported entries
                // can be traced back to this lookup.
                As.LogTableInsert("GetMeresByFi_Munkakor", "select", DbExc.InnerException?.Message ?? DbExc.Message, As.GetKezelo());
                return null;
            }
            catch (Exception exc)
            {
                As.LogTableInsert("GetMeresByFi_Munkakor", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                return null;
            }
        }
    }
}
