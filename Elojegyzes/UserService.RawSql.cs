/*
 * Runs caller-supplied SQL text on the connection behind db and reduces the reader's outcome to a
 * single value, and separately issues yearly per-unit log numbers through EF entity sets. The four
 * SQL helpers follow the same path: clear As.AltMessage, create a command on db.Database's
 * connection, open it, read at most the first column of the first row, close the reader, and map
 * the result onto sentinel codes. Any exception is passed to As.LogTableInsert and the method
 * returns a fixed failure code. Sentinels share the return type with real results, so callers must
 * know which codes each method uses. GetNaploszam ensures a counter row exists for the unit and
 * year, then increments it until no outpatient record of that year already holds the number, and
 * finally prefixes the unit's KOTET value.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;
using Newtonsoft.Json;
using System.Data.Common;
using System.Net.NetworkInformation;

namespace Elojegyzes
{
    public partial class UserService
    {
        /// <summary>
        /// Returns the first column of the first row converted with Convert.ToInt32 and widened to
        /// long. With no rows it returns -100 when RecordsAffected is -1 and -111 otherwise. Any
        /// exception yields -999, including a failed conversion such as a DBNull or non-numeric
        /// value.
        /// </summary>
        public long GetSQLInt(string sql)
        {

            As.AltMessage = "";
            try
            {
                DbCommand command;
                DbDataReader dr;

                using (command = db.Database.GetDbConnection().CreateCommand())
                {
                    command.CommandText = sql;
                    db.Database.OpenConnection();

                    dr = command.ExecuteReader();
                    if (dr.HasRows == true)
                    {
                        // The loop body returns on its first pass, so only the first row is read
                        // and any later rows are ignored.
                        while (dr.Read() == true)
                        {
                            // Eredmény:
                            int x;
                            try
                            {
                                x = Convert.ToInt32(dr[0]);
                            }
                            catch
                            {
                                // The reader is closed before rethrowing, so it is not left open
                                // when the outer catch logs the error and returns -999.
                                dr.Close();
                                throw;
                            }
                            dr.Close();
                            return x;
                        }
                    }
                    else
                    {
                        // A rowless reader is split only by RecordsAffected: -1 gives -100, and
                        // any other count, including 0, gives -111.
                        if (dr.RecordsAffected == -1)
                        {
                            // Nem volt SELECT, hanem update!
                            dr.Close();
                            return -100;
                        }
                        else
                        {
                            // Ebben az esetben, ha a selecttel nem hoztunk elő semmit, akkor -111-el jelezzük!
                            dr.Close();
                            return -111;
                        }
                    }

                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetSQLInt", "select/update", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetSQLInt", "select/update", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            // Reached only after an exception has been logged; -999 is kept apart from the no-row
            // codes -100 and -111.
            return -999;

        }

        /// <summary>
        /// Returns the first column of the first row as a string via Convert.ToString. With no rows
        /// it returns "-1", and on any exception it returns "-9".
        /// </summary>
        public string GetSQLString(string sql)
        {

            As.AltMessage = "";
            try
            {
                DbCommand command;
                DbDataReader dr;

                using (command = db.Database.GetDbConnection().CreateCommand())
                {
                    command.CommandText = sql;
                    db.Database.OpenConnection();

                    dr = command.ExecuteReader();
                    if (dr.HasRows == true)
                    {
                        while (dr.Read() == true)
                        {
                            // Eredmény:
                            var x = Convert.ToString(dr[0]);
                            dr.Close();
                            return x;
                        }
                    }
                    else
                    {
                        // Ebben az esetben, ha a selecttel nem hoztunk elő semmit, akkor -1-el jelezzük!
                        dr.Close();
                        // A query whose first value really is -1 returns the same "-1" text, so
                        // the caller cannot tell it from an empty result.
                        return "-1";
                    }

                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetSQLString", "select/update", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetSQLString", "select/update", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return "-9";
        }

        /// <summary>
        /// Returns the first value of the first row formatted as year.month.day hour:minute, using
        /// dots between date parts and a 24-hour clock. Rowless outcomes and errors are reported as
        /// string codes.
        /// </summary>
        public string GetSQLDt(string sql)
        {

            As.AltMessage = "";
            try
            {
                DbCommand command;
                DbDataReader dr;

                using (command = db.Database.GetDbConnection().CreateCommand())
                {
                    command.CommandText = sql;
                    db.Database.OpenConnection();

                    dr = command.ExecuteReader();
                    if (dr.HasRows == true)
                    {
                        while (dr.Read() == true)
                        {
                            // Eredmény:
                            var x = String.Format("{0:yyyy.MM.dd HH:mm}", dr[0]);
                            dr.Close();
                            return x;
                        }
                    }
                    else
                    {
                        // Rowless results are mapped by RecordsAffected: 0 gives "-1", -1 gives
                        // "-100", and any other count gives "-9".
                        if (dr.RecordsAffected == 0)
                        {
                            // Nem volt rekord:
                            dr.Close();
                            return "-1";
                        }
                        else if (dr.RecordsAffected == -1)
                        {
                            // Nem volt SELECT, hanem update!
                            dr.Close();
                            return "-100";
                        }
                        else
                        {
                            // Ebben az esetben, ha a selecttel nem hoztunk elő semmit, akkor -9-el jelezzük!
                            dr.Close();
                            // This "-9" is the same text the method returns after an exception, so
                            // callers cannot separate the two cases.
                            return "-9";
                        }
                    }

                }

            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetSQLDt", "select/update", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetSQLDt", "select/update", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return "-9";
        }

        /// <summary>
        /// Executes a statement and reports its effect. It returns "0" when rows come back, the
        /// affected count when rows changed, "-1" when none changed, "-5" for a negative count, and
        /// "-9" on error.
        /// </summary>
        public string InsertSQL(string sql)
        {

            As.AltMessage = "";
            try
            {
                DbCommand command;
                DbDataReader dr;

                using (command = db.Database.GetDbConnection().CreateCommand())
                {
                    command.CommandText = sql;
                    db.Database.OpenConnection();

                    dr = command.ExecuteReader();
                    if (dr.HasRows == true)
                    {
                        while (dr.Read() == true)
                        {
                            // Eredmény:
                            dr.Close();
                            // Any returned row gives "0" regardless of its contents; the row
                            // itself is never read.
                            return "0";
                        }
                    }
                    else
                    {
                        if (dr.RecordsAffected == 0)
                        {
                            // Nem volt rekord:
                            dr.Close();
                            return "-1";
                        }
                        else if (dr.RecordsAffected > 0)
                        {
                            //Volt insert!
                            dr.Close();
                            // RecordsAffected is read after Close and returned as text. For
                            // example, three inserted rows return "3".
                            return dr.RecordsAffected.ToString();
                        }
                        else
                        {
                            // Ebben az esetben, ha a selecttel nem hoztunk elő semmit, akkor -5-el jelezzük!
                            dr.Close();
                            return "-5";
                        }
                    }

                }

            }
            catch (DbUpdateException e)
            {
                // This branch logs under the name "InsertSql", while other exceptions are logged
                // as "InsertSQL", which matters when searching the log by method name.
                As.LogTableInsert("InsertSql", "select/update", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("InsertSQL", "select/update", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return "-9";

        }

        /// <summary>
        /// Issues the next free log number for a unit and year when as_tipus is J, D or E. The
        /// result is the unit's KOTET value followed by the number zero-padded to six digits. It
        /// returns "" for other types or after a logged error.
        /// </summary>
        public string GetNaploszam(int egyseg, DateTime adt_date, string as_tipus, decimal kezelo)
        {
            // The search window runs from January 1 at 00:00 to December 31 at 23:59:00 of the
            // date's year, both ends inclusive.
            var a = new
            {
                egyseg,
                evszam = adt_date.Year,
                ldt_kezd = new DateTime(adt_date.Year, 1, 1, 0, 0, 0),
                ldt_vege = new DateTime(adt_date.Year, 12, 31, 23, 59,0)
            };

            long ll_naplo = 0;
            long ll_jarobeteg;
            // Yields the unit id when a counter row exists for this unit and year, otherwise the
            // default 0.
            var ll_egyseg = db.EGYSEG_NAPLOSZAM.Where(x => x.IF_EGYSEG == a.egyseg && x.EVSZAM == a.evszam).Select(x => x.IF_EGYSEG).FirstOrDefault();
            string s = "0";
            if (ll_egyseg <= 0)
            {
                // Ebben az esetben, ha még nincs rekord, hát rögtön beilj8k


                EGYSEG_NAPLOSZAM _record = new EGYSEG_NAPLOSZAM() { IF_EGYSEG = a.egyseg, EVSZAM = a.evszam, NAPLO = 1, TEMASZAM = 1};
                // The new row starts at NAPLO 1, and the loop below increments before first use,
                // so the first number issued in a new year is 2.
                db.EGYSEG_NAPLOSZAM.Add(_record);
                As.DbLog("EGYSEG_NAPLOSZAM|" + _record.IF_EGYSEG, "INSERT", JsonConvert.SerializeObject(_record), "GetNaploszam");
                db.SaveChanges();
            }

            if (int.Parse(s) != 1)
            {
                // Any other type skips numbering entirely and falls through to the final "".
                if (as_tipus == "J" || as_tipus == "D"|| as_tipus == "E")
                {
                    // The loop ends only through the break when a number is unused, or through a
                    // return after a logged error.
                    while (true)
                    {
                        try
                        {
                            var f = db.EGYSEG_NAPLOSZAM.Where(x => x.IF_EGYSEG == a.egyseg && x.EVSZAM == a.evszam).FirstOrDefault();
                            if (f != null)
                            {
                                // The increment is saved before the clash check, so a number
                                // already in use is consumed and passed over on the next pass.
                                f.NAPLO += 1;
                                db.SaveChanges();
                                s = f.NAPLO.ToString();
                            }

                        }
                        catch (Exception e)
                        {
                            As.LogTableInsert("GetNaploszam", "update",
                                $"{(e.InnerException == null ? e.Message : e.InnerException.Message)}", kezelo);
                            return "";
                        }

                        if (int.Parse(s) > 0)
                        {
                            // Megpróbáljuk a hozzárendelni a JO-khoz. Ehhez mindenekelőtt lekérjük a kiadott számot

                            try
                            {
                                // NAPLO is read again from the database, and that stored value is
                                // the one checked and returned.
                                ll_naplo = (long)db.EGYSEG_NAPLOSZAM.Where(x =>
                                        (x.IF_EGYSEG == a.egyseg && x.EVSZAM == a.evszam))
                                    .Select(x => x.NAPLO).FirstOrDefault();
                            }
                            catch (Exception e)
                            {
                                As.LogTableInsert("GetNaploszam", "select",
                                    $"{(e.InnerException == null ? e.Message : e.InnerException.Message)}", kezelo);
                                return "";
                            }

                            if (ll_naplo > 0)
                            {
                                try
                                {
                                    // Joins outpatient rows to history by IF_JAROBETEG =
                                    // ID_HISTORY and looks for an arrival within the year, with
                                    // the same number and unit. FirstOrDefault gives 0 when no
                                    // such row exists.
                                    ll_jarobeteg = (long)db.JAROBETEG.Join(
                                        db.HISTORY,
                                        j => j.IF_JAROBETEG,
                                        h => h.ID_HISTORY,
                                        (j, h) => new { j, h }
                                    ).Where(x => x.h.ERKEZESIDO >= a.ldt_kezd
                                                 && x.h.ERKEZESIDO <= a.ldt_vege
                                                 && x.j.NAPLOSZAM == ll_naplo
                                                 && x.h.FI_EGYSEG == ll_egyseg).Select(x => x.j.IF_JAROBETEG).FirstOrDefault();
                                }
                                catch (Exception e)
                                {
                                    As.LogTableInsert("GetNaploszam", "select",
                                        $"{(e.InnerException == null ? e.Message : e.InnerException.Message)}", kezelo);
                                    return "";
                                }

                                // Worked case: the counter moves from 5 to 6. If a visit this year
                                // already holds 6, the loop runs again and tries 7, continuing
                                // until it reaches an unused number.
                                if (ll_jarobeteg == 0) break;
                            }
                        }
                    }

                    // Eddigre rendelkezésünkre áll a naplószám!
                    // Ahhoz, hogy teljes legyen a műtári sorszám szükgünk van még az Egyseg kodjára is!

                    string? s1;
                    try
                    {
                        // KOTET falls back to "00" when it is null. A missing EGYSEG row makes s1
                        // null, which string.Format renders as nothing.
                        s1 = (db.EGYSEG.Where(x => x.ID_EGYSEG == a.egyseg)
                            .Select(x => x.KOTET ?? "00").FirstOrDefault());
                    }
                    catch (Exception e)
                    {
                        As.LogTableInsert("GetNaploszam", "select 2",
                            $"{(e.InnerException == null ? e.Message : e.InnerException.Message)}", kezelo);
                        return "";
                    }

                    // For example, KOTET "00" with number 42 gives "00000042". PadLeft never
                    // shortens, so numbers over six digits keep every digit.
                    s = string.Format("{0}{1}", s1, ll_naplo.ToString().PadLeft(6, '0'));
                    return s;
                }
            }
            // Reached only when as_tipus is not J, D or E.
            return "";
        }
    }
}
