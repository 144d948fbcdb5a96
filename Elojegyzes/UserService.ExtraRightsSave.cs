/*
 * Keeps operator records in the database context db in step with edits from the user-maintenance
 * and scheduling screens. Changes go through As.DbLog before they are saved, and failures go
 * through As.LogTableInsert. ExtrajogSave replaces an operator's extra-right keys for one unit,
 * KezeloAvbSave and KezeloAvbEll store and check the AVB code and password, and the last two
 * methods find a group leader and remove an assignee. String results are empty on success and a
 * message otherwise.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using HtmlAgilityPack;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Elojegyzes
{
	public partial class UserService
	{
        #region FELHASZNÁLÓ MÓDOSÍTÁSA, ÚJ FELHASZNÁLÓ FELVÉTEL

		/// <summary>
		/// Deletes every KEZELOJOGKIVETEL row (tipus "k") or KEZELOJOGADD row (any other tipus) for
		/// the kezelo/egyseg pair, then inserts one row per key in kulcs with id_kezelo as
		/// modifier. Each SaveChanges commits on its own, so rows saved before an exception stay
		/// saved when the error message is returned.
		/// </summary>
		public string ExtrajogSave(int kezelo, int egyseg, string kulcs, string tipus, int id_kezelo)
		{
			string[] tombke;
			if (tipus == "k")
			{
				try
				{
                    var _ = db.KEZELOJOGKIVETEL.Where(x => x.FI_KEZELO == kezelo && x.FI_EGYSEG == egyseg);
                    List<KEZELOJOGKIVETEL> lista = _.ToList();

					if (lista.Any())
					{
						db.KEZELOJOGKIVETEL.RemoveRange(lista);
                        // DbLog is called before SaveChanges, so it runs even when the save then
                        // throws.
                        As.DbLog($"KEZELOJOGKIVETEL|{kezelo}", "DELETE", JsonConvert.SerializeObject(lista), "ExtrajogSave");
                        db.SaveChanges();
					}
				}
				catch (Exception e)
				{
					As.LogTableInsert("ExtrajogSave", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, id_kezelo);
					return As.N("Nem sikerült a mentés!");
				}
			}
			else
			{
				try
				{
                    var _ = db.KEZELOJOGADD.Where(x => x.FI_KEZELO == kezelo && x.FI_EGYSEG == egyseg);
                    List<KEZELOJOGADD> lista = _.ToList();

					if (lista.Any())
					{
						db.KEZELOJOGADD.RemoveRange(lista);
                        As.DbLog($"KEZELOJOGADD|{kezelo}", "DELETE", JsonConvert.SerializeObject(lista), "ExtrajogSave");
                        db.SaveChanges();
					}
				}
				catch (Exception e)
				{
					As.LogTableInsert("ExtrajogSave", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, id_kezelo);
					return As.N("Nem sikerült a mentés!");
				}
			}
			// A null kulcs stops after the deletion and leaves the pair with no rows. An empty
			// string has the same result, because its split yields no entries.
			if (kulcs == null) return "";
			// Empty entries are dropped, but values are neither trimmed nor deduplicated: "A,,B,
			// B,A" gives "A", "B", " B" and "A", which makes four rows.
			tombke = kulcs.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			if (tipus == "k")
			{
				for (int i = 0; i < tombke.Count(); i++)
				{
					try
					{
						KEZELOJOGKIVETEL r = new()
						{
							FI_KEZELO = kezelo,
							FI_EGYSEG = egyseg,
							FI_MODOSITO = id_kezelo,
							IF_MODUL = "H",
							IF_JOGPAR = tombke[i],
							DATUM = DateTime.Now
                        };
						db.KEZELOJOGKIVETEL.Add(r);
                        As.DbLog($"KEZELOJOGKIVETEL|{kezelo}", "INSERT", JsonConvert.SerializeObject(r), "ExtrajogSave");
                        // The first key whose save fails ends the loop, so later keys are not
                        // inserted.
                        db.SaveChanges();
					}
					catch (Exception e)
					{
						As.LogTableInsert("ExtrajogSave", "insert", e.InnerException == null ? e.Message : e.InnerException.Message, id_kezelo);
						return As.N("Nem sikerült a mentés!");
					}
				}
			}
			else
			{
				for (int i = 0; i < tombke.Count(); i++)
				{
					try
					{
						KEZELOJOGADD r = new()
						{
							FI_KEZELO = kezelo,
							FI_EGYSEG = egyseg,
							FI_MODOSITO = id_kezelo,
							IF_MODUL = "H",
							IF_JOGPAR = tombke[i],
							DATUM = DateTime.Now
						};
						db.KEZELOJOGADD.Add(r);
                        As.DbLog($"KEZELOJOGADD|{kezelo}", "INSERT", JsonConvert.SerializeObject(r), "ExtrajogSave");
                        db.SaveChanges();
					}
					catch (Exception e)
					{
						As.LogTableInsert("ExtrajogSave", "insert 1", e.InnerException == null ? e.Message : e.InnerException.Message, id_kezelo);
						return As.N("Nem sikerült a mentés!");
					}
				}
			}
			return "";
		}
        #endregion FELHASZNÁLÓ MÓDOSÍTÁSA, ÚJ FELHASZNÁLÓ FELVÉTEL

        #region AVB Webext

        /// <summary>
        /// The row lookup and the field copies run before the try, so the handlers cover only the
        /// logging and the save.
        /// </summary>
        public async Task<string> KezeloAvbSave(KezeloAvbRec s)
        {
            KEZELO k = new();
            k = db.KEZELO.Find(s.Id_kezelo);

            k.AVBJOG = s.AVBJOG;
            k.AVBKOD = s.AVBKOD;
            // The password comes from s.AVBJELSZO only while none is stored. After that it changes
            // only when s.Repwd is exactly "**999**", and then s.Newpwd is used.
            if (k.AVBJELSZO == null)
                k.AVBJELSZO = SetAvbPwd(s.AVBJELSZO);
            else if (s.Repwd == "**999**")
                k.AVBJELSZO = SetAvbPwd(s.Newpwd);
            k.AVBJOGCIM = s.AVBJOGCIM;
            try
            {
                As.DbLog("KEZELO|" + s.Id_kezelo.ToString(), "UPDATE", JsonConvert.SerializeObject(k), "KezeloAvbSave");

                await db.SaveChangesAsync();
                return "";
            }
            catch (DbUpdateException e)
            {
                await As.LogTableInsertAsync("KezeloWebextSave", "save", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            catch (Exception e)
            {
                await As.LogTableInsertAsync("KezeloWebextSave", "save", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
        }

        /// <summary>
        /// Succeeds when SetAvbPwd(pwd) equals the AVBJELSZO of the first active operator
        /// (AKTIVKEZELO "I") whose AVB code is kod. A mismatch returns a message.
        /// </summary>
        public async Task<string> KezeloAvbEll(string kod, string pwd)
        {
            string? s = await db.KEZELO.Where(k => k.AVBKOD == kod && k.AKTIVKEZELO == "I").Select(k => k.AVBJELSZO).FirstOrDefaultAsync();
            if (SetAvbPwd(pwd) == s)
                return "";
            return As.Cc("A felhasználóhoz / jelszó nem megfelelő!");
        }

        #endregion AVB Webext

        #region WEBBEOSZTÁS

        /// <summary>
        /// Returns 0 when the operator has no FE_CSOPVEZ row, because that is the int default of
        /// FirstOrDefault, and -1 when the query throws, so callers can tell the two cases apart.
        /// </summary>
        public int GetCsopVezIdByKezeloId(decimal KezeloId)
        {
            try
            {
                return db.FE_CSOPVEZ
                    .Where(w => w.FI_KEZELO == KezeloId)
                    .Select(s => s.Id)
                    .FirstOrDefault();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetCsopVezIdByKezeloId", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return -1;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetCsopVezIdByKezeloId", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return -1;
            }
        }

        /// <summary>
        /// Removes the row linking group leader CsopVezID to worker BetegID. A missing row returns
        /// a message without saving, and Id_Kezelo is only written to the logs.
        /// </summary>
        public string BeosztottDel(int CsopVezID, decimal BetegID, decimal Id_Kezelo)
        {
            FE_BEOSZTOTTAK? b = db.FE_BEOSZTOTTAK
                .FirstOrDefault(x => x.FI_CSOPVEZ == CsopVezID && x.FI_DOLGOZO == BetegID);

            if (b == null)
            {
                return "Nincs ilyen beosztott.";
            }
            db.FE_BEOSZTOTTAK.Remove(b);

            try
            {
                As.DbLog($"FE_BEOSZTOTTAK|{Id_Kezelo}", "DELETE", JsonConvert.SerializeObject(b), "BeosztottDel");

                db.SaveChanges();
                return "";
            }
            catch (Exception e)
            {
                As.LogTableInsert("ExtrajogSave", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, Id_Kezelo);
                return As.N("Nem sikerült a mentés!");
            }
        }

        #endregion WEBBEOSZTÁS
    }
}
