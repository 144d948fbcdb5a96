/*
 * Maintains operator (KEZELO) records through the shared db context: it builds a dropdown of
 * non-archived operator types, inserts or updates an operator from a KezeloKarbCRec, reads and
 * writes its EESZT credentials, and lists or replaces its care-category links. Each save writes a
 * DbLog entry before calling SaveChanges, with password fields masked by MaskedKezeloJson. Saves
 * return an empty string on success, or a localized error message after logging the exception
 * through LogTableInsert. Reads return null on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Elojegyzes
{
	public partial class AdminService
	{
		public List<SelectListItem> DD_KezeloTip()
		{
			List<SelectListItem> list = new List<SelectListItem>();
			// Only types with ARCHIV == "N" are offered.
			List<Elojegyzes.Data.Entities.KEZELOTIP> list2 = db.KEZELOTIP.Where((Elojegyzes.Data.Entities.KEZELOTIP k) => k.ARCHIV == "N").ToList();
			for (int i = 0; i < list2.Count; i++)
			{
				list.Add(new SelectListItem
				{
					Value = list2[i].KOD.ToString().Replace(",", "."),
					Text = list2[i].MEGNEV
				});
			}

			// The blank choice is inserted after the loop at index 0, so it always comes first and
			// has an empty Value.
			list.Insert(0, new SelectListItem
			{
				Value = "",
				Text = N("ures_adat")
			});
			return list;
		}

		public string KezeloSave(ref KezeloKarbCRec s, bool isNewKezelo)
		{
			Elojegyzes.Data.Entities.KEZELO kEZELO = new Elojegyzes.Data.Entities.KEZELO();
			// Find returns the row for this key, or null when there is none; in that case a fresh
			// entity is created below.
			kEZELO = db.KEZELO.Find(s.ID_KEZELO);
			if (kEZELO != null)
			{
				kEZELO.ID_KEZELO = s.ID_KEZELO;
			}
			else
			{
				kEZELO = new Elojegyzes.Data.Entities.KEZELO();
			}

			kEZELO.ID_KEZELO = s.ID_KEZELO;
			kEZELO.BELEPOKOD = s.BELEPOKOD;
			kEZELO.KEZELONEV = s.KEZELONEV;
			kEZELO.PWD = s.PWD;
			kEZELO.AKTIVKEZELO = s.AKTIVKEZELO;
			kEZELO.KEZELOTIP = s.KEZELOTIP;
			kEZELO.KEZELOBEOSZT = s.KEZELOBEOSZT;
			kEZELO.KEZELOBEOSZT_EN = s.KEZELOBEOSZT_EN;
			kEZELO.MODDATUM = DateTime.Now;
			kEZELO.PWD_KELL = s.PWD_KELL;
			kEZELO.ANTSZ = s.ANTSZ;
			kEZELO.BEKULDO_ORVOS = s.BEKULDO_ORVOS;
			kEZELO.EMAIL = s.EMAIL;
			kEZELO.SZAKTERULET = s.SZAKTERULET;
			kEZELO.sm_user = s.SM_USER;
			kEZELO.sm_pwd = s.SM_PWD;
			kEZELO.sap_kod = s.SAP_KOD;
			kEZELO.SZLATIP = s.SZLATIP;
			kEZELO.SSO_ID = s.SSO_ID;
			// A null SSO_ADMIN is stored as "N".
			if (s.SSO_ADMIN != null)
			{
				kEZELO.SSO_ADMIN = s.SSO_ADMIN;
			}
			else
			{
				kEZELO.SSO_ADMIN = "N";
			}

			kEZELO.AGAZAT = s.agazat;
			kEZELO.ELOJEGYZES_SMS = s.ELOJEGYZES_SMS;
			kEZELO.ELOJEGYZES_EMAIL = s.ELOJEGYZES_EMAIL;
			kEZELO.OJOTE_USER = s.OJOTE_USER;
			kEZELO.OJOTE_PASSW = s.OJOTE_PASSW;
			kEZELO.orvos_azon_tip = s.orvos_azon_tip;
			// This overwrites the PWD copied from s above, so the stored PWD always ends up empty.
			kEZELO.PWD = "";
			kEZELO.ELOJEGYZES = s.ELOJEGYZES;
			kEZELO.NOTIFICATION = s.NOTIFICATION;
			// An ID of 0 marks a new operator; only then is the entity added for insert, otherwise
			// it is expected to be tracked from Find.
			if (kEZELO.ID_KEZELO == 0m)
			{
				db.KEZELO.Add(kEZELO);
			}

			Elojegyzes.Data.Entities.KEZELO entity = kEZELO;
			try
			{
				// The log key uses the incoming ID, which is 0 for a new operator, and the JSON
				// has password fields masked.
				DbLog("KEZELO|" + s.ID_KEZELO, "SAVE", MaskedKezeloJson(entity), "KezeloSave");
				db.SaveChanges();
				// The caller's record is rebuilt through ref. Only the ID comes from the saved
				// entity; every other field, MODDATUM included, is copied back unchanged from s.
				s = new KezeloKarbCRec(kEZELO.ID_KEZELO, s.BELEPOKOD, s.KEZELONEV, s.PWD, s.AKTIVKEZELO, s.KEZELOTIP, s.KEZELOBEOSZT, s.KEZELOBEOSZT_EN, s.MODDATUM, s.AVBJOG, s.AVBKOD, s.AVBJELSZO, s.AVBJOGCIM, s.PWD_KELL, s.ANTSZ, s.BEKULDO_ORVOS, s.EMAIL, s.SZAKTERULET, s.SM_USER, s.SM_PWD, s.SAP_KOD, s.SZLATIP, s.SSO_ID, s.SSO_ADMIN, s.agazat, s.ELOJEGYZES_SMS, s.ELOJEGYZES_EMAIL, s.OJOTE_USER, s.OJOTE_PASSW, s.orvos_azon_tip, s.ELOJEGYZES, s.NOTIFICATION);
				return "";
			}
			catch (DbUpdateException ex)
			{
				LogTableInsert("KezeloSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
				return Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex2)
			{
				LogTableInsert("KezeloSave", "select", ex2.InnerException?.Message ?? ex2.Message, GetKezelo());
				return Cc("Nem sikerült a mentés.");
			}
		}

		/// <summary>
		/// Visszaadja a kezelő EESZT hitelesítési adatait id alapján
		/// </summary>
		public KezeloKarbEesztRec GetKezeloEesztById(decimal Id_Kezelo)
		{
			try
			{
				// FirstOrDefault yields null when no operator has this ID.
				return (from k in db.KEZELO
				        where k.ID_KEZELO == Id_Kezelo
				        select new
				        {
					        ID_KEZELO = k.ID_KEZELO,
					        EESZT_USER = k.EESZT_USER,
					        EESZT_PASS = k.EESZT_PASS,
					        EESZT_PASS_MENT = k.EESZT_PASS_MENT,
					        EESZT_TOKEN_ID = k.EESZT_TOKEN_ID
				        } into s
				        select new KezeloKarbEesztRec(s.ID_KEZELO, s.EESZT_USER, s.EESZT_PASS, s.EESZT_PASS_MENT, s.EESZT_TOKEN_ID)).FirstOrDefault();
			}
			catch (DbUpdateException ex)
			{
				LogTableInsert("GetKezeloEesztById", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
			}
			catch (Exception ex2)
			{
				LogTableInsert("GetKezeloEesztById", "select", ex2.InnerException?.Message ?? ex2.Message, GetKezelo());
			}

			return null;
		}

		public string KezeloEesztSave(KezeloKarbEesztRec s)
		{
			// Only an existing operator is updated; an unknown ID returns a message and nothing is
			// saved.
			var kz = db.KEZELO.Find(s.ID_KEZELO);
			if (kz != null)
			{
				kz.EESZT_USER = s.EESZT_USER;
				kz.EESZT_PASS = s.EESZT_PASS;
				kz.EESZT_PASS_MENT = s.EESZT_PASS_MENT;
				kz.EESZT_TOKEN_ID = s.EESZT_TOKEN_ID;
			}
			else
			{
				return N("Nem található a kezelő!");
			}

			var entity = kz;
			try
			{
				// MaskedKezeloJson also replaces EESZT_PASS with "***" in this log entry.
				DbLog("KEZELO|" + s.ID_KEZELO, "SAVE", MaskedKezeloJson(entity), "KezeloEesztSave");
				db.SaveChanges();
				return "";
			}
			catch (DbUpdateException ex)
			{
				LogTableInsert("KezeloEesztSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
				return Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex2)
			{
				LogTableInsert("KezeloEesztSave", "select", ex2.InnerException?.Message ?? ex2.Message, GetKezelo());
				return Cc("Nem sikerült a mentés.");
			}
		}

		/// <summary>
		/// Visszaadja a kezelő apolási kategóriáit
		/// </summary>
		public List<ApolasKategRec> ApKategList(decimal Id_Kezelo)
		{
			try
			{
				// Every category is listed. HasKategoria is true when a KEZELO_AP_KAT row links it
				// to this operator, so the caller can render the full set as checkboxes.
				return db.APOLASI_KATEGORIA.Select(a => new
				{
					ID_KAT = a.ID_KAT,
					MEGNEV = a.MEGNEV,
					HasKategoria = db.KEZELO_AP_KAT.Where(k => k.if_kat == a.ID_KAT && k.if_kezelo == Id_Kezelo).Select(k => k.if_kat).Count() > 0
				}).Select(s => new ApolasKategRec(s.ID_KAT, s.MEGNEV, s.HasKategoria)).ToList();
			}
			catch (DbUpdateException ex)
			{
				LogTableInsert("ApKategList", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
			}
			catch (Exception ex2)
			{
				LogTableInsert("ApKategList", "select", ex2.InnerException?.Message ?? ex2.Message, GetKezelo());
			}

			return null;
		}

		public string ApKategSave(int[] idsToSave, decimal Id_Kezelo)
		{
			// All existing links for the operator are removed and committed in a first save. The
			// new set is added in a second save, so a failure there returns an error after the old
			// links are already deleted.
			List<Elojegyzes.Data.Entities.KEZELO_AP_KAT> list = db.KEZELO_AP_KAT.Where((Elojegyzes.Data.Entities.KEZELO_AP_KAT k) => k.if_kezelo == Id_Kezelo).ToList();
			db.KEZELO_AP_KAT.RemoveRange(list);
			try
			{
				DbLog("KEZELO|" + Id_Kezelo, "DEL", JsonConvert.SerializeObject(idsToSave), "ApKategSave");
				db.SaveChanges();
				// An empty idsToSave leaves the operator with no categories. Each id is stored as
				// its string form in if_kat.
				foreach (int num in idsToSave)
				{
					Elojegyzes.Data.Entities.KEZELO_AP_KAT entity = new Elojegyzes.Data.Entities.KEZELO_AP_KAT
					{
						if_kezelo = Id_Kezelo,
						if_kat = num.ToString()
					};
					db.KEZELO_AP_KAT.Add(entity);
				}

				try
				{
					DbLog("KEZELO|" + Id_Kezelo, "SAVE", JsonConvert.SerializeObject(idsToSave), "ApKategSave");
					db.SaveChanges();
				}
				catch (DbUpdateException ex)
				{
					LogTableInsert("ApKategSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
					return Cc("Nem sikerült a mentés.");
				}
				catch (Exception ex2)
				{
					LogTableInsert("ApKategSave", "select", ex2.InnerException?.Message ?? ex2.Message, GetKezelo());
					return Cc("Nem sikerült a mentés.");
				}
			}
			catch (DbUpdateException ex3)
			{
				LogTableInsert("ApKategSave", "del", ex3.InnerException?.Message ?? ex3.Message, GetKezelo());
				return Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex4)
			{
				LogTableInsert("ApKategSave", "del", ex4.InnerException?.Message ?? ex4.Message, GetKezelo());
				return Cc("Nem sikerült a mentés.");
			}

			// Reached only when both saves succeeded.
			return "";
		}

		private static string MaskedKezeloJson(Elojegyzes.Data.Entities.KEZELO kezelo)
		{
			// Properties are matched by exact JSON name. Only string values are replaced with
			// "***", so a null password still appears as null.
			JObject json = JObject.FromObject(kezelo);
			foreach (string name in new[] { "PWD", "sm_pwd", "OJOTE_PASSW", "EESZT_PASS" })
			{
				if (json[name] is JValue { Type: JTokenType.String })
				{
					json[name] = "***";
				}
			}

			return json.ToString(Formatting.None);
		}
	}
}
