/*
 * Builds the option lists for a unit-maintenance form and writes an edited unit back through the
 * EF Core context db. The database lists project rows of _PAVILON, _HISTMINTA and MENUTIP into
 * SelectListItems whose Value is the row's ID or code as a string. The fixed lists pair short
 * letter codes with display text. EgysegSave loads the EGYSEG row matching the posted
 * EgysegKarbRecord or starts a new entity, copies the form fields onto it and commits, returning
 * an empty string on success or a message on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text.Json;
using System.Web;

using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;


namespace Elojegyzes
{
	public partial class AdminService
	{
		/// <summary>
		/// Two passes: the table is read into PavilonRec records, then each becomes an option whose
		/// Value is the ID and whose Text is the name.
		/// </summary>
		public List<SelectListItem> DD_Pavilon()    // Legördülő lista
		{
			List<SelectListItem> lsi = new();
			List<PavilonRec> a = db._PAVILON
				.Select(p => new PavilonRec(
					p.ID_PAVILON,
					p.PAVILONNEV
				))
				.ToList();

			for(int i = 0; i < a.Count; i++)
			{
				lsi.Add(new SelectListItem()
				{
					Value = a[i].ID_PAVILON.ToString(),
					Text = a[i].PAVILONNEV
				});
			}
			// The blank option is inserted only after the loop, so it ends up first no matter how
			// many rows were read; an empty table still yields this one blank entry.
			lsi.Insert(0, new SelectListItem()  // 0. legyen az üres
			{
				Value = "",
				Text = ""
			});
			return lsi;
		}
		/// <summary>
		/// Same pattern as DD_Pavilon; MINTATIPUS is read into the record but only the ID and
		/// MINTANEV reach the option.
		/// </summary>
		public List<SelectListItem> DD_Histminta()    // Legördülő lista
		{
			List<SelectListItem> lsi = new();
			List<HistMintaRec> a = db._HISTMINTA
				.Select(h => new HistMintaRec(
					h.ID_HISTMINTA,
					h.MINTATIPUS,
					h.MINTANEV
				))
				.ToList();

			for(int i = 0; i < a.Count; i++)
			{
				lsi.Add(new SelectListItem()
				{
					Value = a[i].ID_HISTMINTA.ToString(),
					Text = a[i].MINTANEV
				});
			}
			lsi.Insert(0, new SelectListItem()  // 0. legyen az üres
			{
				Value = "",
				Text = ""
			});
			return lsi;
		}
		/// <summary>
		/// Unlike the two lists above, no blank entry is added, so the first MENUTIP row is the
		/// first choice.
		/// </summary>
		public List<SelectListItem> DD_MenuTip()    // Legördülő lista
		{
			List<SelectListItem> lsi = [];
			List<MenuTipRec> a = db.MENUTIP
				.Select(m => new MenuTipRec(
					m.KOD,
					m.MEGNEV
				))
				.ToList();

			for(int i = 0; i < a.Count; i++)
			{
				lsi.Add(new SelectListItem()
				{
					Value = a[i].KOD.ToString(),
					Text = a[i].MEGNEV
				});
			}
			return lsi;
		}
		public List<SelectListItem> DD_EgysKarbOtip()    // Legördülő lista
		{
			List<SelectListItem> oTip = [
				new SelectListItem() {Value="A", Text=N("Aktív fekvőbeteg") },
				new SelectListItem() {Value="K", Text=N("Krónikus ellátás") },
				new SelectListItem() {Value="U", Text=N("Utókezelő") },
				new SelectListItem() {Value="J", Text=N("Jaróbeteg ellátás") },
				new SelectListItem() {Value="D", Text=N("Diagnosztikák") },
				new SelectListItem() {Value="G", Text=N("Gondozók") },
				new SelectListItem() {Value="E", Text=N("Foglalkozás egészségügy") },
				];
			return oTip;
		}
		public List<SelectListItem> DD_EgysKarbJelentAlap()    // Legördülő lista
		{
			List<SelectListItem> jAlap = [
				new SelectListItem() {Value="T", Text=N("Távozás ideje") },
				new SelectListItem() {Value="E", Text=N("Érkezés ideje") },
				new SelectListItem() {Value="P", Text=N("Mintavétel dátuma") }
				];
			return jAlap;
		}
		/// <summary>
		/// Several codes share one display text (L, R and U; K and E), so the options can only be
		/// told apart by Value.
		/// </summary>
		public List<SelectListItem> DD_EgysKarbJelentTipNew()    // Legördülő lista
		{
			List<SelectListItem> jTipNew = [
				new SelectListItem() {Value="F", Text=N("Fekvő") },
				new SelectListItem() {Value="J", Text=N("Járó") },
				new SelectListItem() {Value="L", Text=N("Diagnosztika") },
				new SelectListItem() {Value="R", Text=N("Diagnosztika") },
				new SelectListItem() {Value="U", Text=N("Diagnosztika") },
				new SelectListItem() {Value="CT", Text=N("CT / MR") },
				new SelectListItem() {Value="K", Text=N("Egyéb") },
				new SelectListItem() {Value="E", Text=N("Egyéb") }
				];
			return jTipNew;
		}
		/// <summary>
		/// These texts are literal and are not passed through N, unlike the other fixed lists.
		/// </summary>
		public List<SelectListItem> DD_SpTip()    // Legördülő lista
		{
			List<SelectListItem> spTip = [
				new SelectListItem() {Value="N", Text="Norm" },
				new SelectListItem() {Value="L", Text="Liquor" },
				new SelectListItem() {Value="P", Text="Pathol" },
				new SelectListItem() {Value="I", Text="Biopszia" },
				new SelectListItem() {Value="F", Text="Farmako" },
				new SelectListItem() {Value="S", Text="Szövett" },
				new SelectListItem() {Value="M", Text="Mikrobiol" },
				new SelectListItem() {Value="B", Text="Bakter" },
				new SelectListItem() {Value="G", Text="Genetika" }
		];
			return spTip;
		}
		public string EgysegSave(EgysegKarbRecord s, HttpContext httpContext)
		{
			EGYSEG e = new();
			// Find returns null when no row has this key, which is the case for ID 0 on a new
			// record.
			e = db.EGYSEG.Find(s.ID_EGYSEG);        // Existing record
			if(e != null)
			{
				e.ID_EGYSEG = s.ID_EGYSEG;
			}
			else
			{
				// Only reached when Find returned null; the new entity is not yet tracked by the
				// context.
				e = new EGYSEG();   // New record
			}
			// Every form field is copied, so a value left empty on the form overwrites the stored
			// one.
			e.FI_EGYSEGTIP = s.FI_EGYSEGTIP;
			e.FI_PAVILON = s.FI_PAVILON;
			e.FI_HISTMINTA = s.FI_HISTMINTA;
			e.BELSOKOD = s.BELSOKOD;
			e.EGYSEGNEV = s.EGYSEGNEV;
			e.AKTIVEGYSEG = s.AKTIVEGYSEG;
			e.RENDSZERTIPUS = s.RENDSZERTIPUS;
			e.JELENTHETO = s.JELENTHETO;
			e.MENU_TIP = s.MENU_TIP;
			e.JELENTOKOD = s.JELENTOKOD;
			e.KOTET = s.KOTET;
			e.OTIP = s.OTIP;
			e.DISZPECSER = s.DISZPECSER;
			e.AGYSZAM = s.AGYSZAM;
			e.FI_AP_HISTMINTA = s.FI_AP_HISTMINTA;
			e.FI_AP_HISTMINTA2 = s.FI_AP_HISTMINTA2;
			e.SP_TIP = s.SP_TIP;
			e.LEHET_KONZI = s.LEHET_KONZI;
			e.TOBB = s.TOBB;
			e.FI_JELLEG = s.FI_JELLEG;
			e.UGYELETI = s.UGYELETI;
			e.UGY_KEZD = s.UGY_KEZD;
			e.UGY_VEG = s.UGY_VEG;
			e.ALAP_JELENTO = s.ALAP_JELENTO;
			e.MAGAN_RENDELO = s.MAGAN_RENDELO;
			e.EGYNAPOS = s.EGYNAPOS;
			e.SZARNY = s.SZARNY;
			e.SZARNY_TILTAS = s.SZARNY_TILTAS;
			e.JAROLEGYUJTES_ALAPJA = s.JAROLEGYUJTES_ALAPJA;
			e.KOLTSEGHELY = s.KOLTSEGHELY;
			e.NEW_TIP = s.NEW_TIP;
			// The insert decision rests on the posted ID being 0, not on whether Find returned
			// null.
			if(s.ID_EGYSEG == 0)       // New record
			{
				db.EGYSEG.Add(e);
			}
			try
			{
				// The log call runs before SaveChanges, so an entry is written even when the
				// commit then fails; for a new record the logged ID is still 0.
				DbLog("EGYSEG|" + s.ID_EGYSEG.ToString(), "SAVE", JsonConvert.SerializeObject(e), "EgysegSave");
				db.SaveChanges();
				// An empty string signals success to the caller; any non-empty string is a message
				// to show.
				return "";
			}
			catch(DbUpdateException ex)
			{
				// The inner exception's message is preferred because it usually holds the database
				// error text; both catch blocks handle the failure the same way.
				LogTableInsert("EgysegSave", "save", ex.InnerException?.Message ?? ex.Message, GetKezelo());
				return Cc("Nem sikerült a mentés.");
			}
			catch(Exception ex)
			{
				LogTableInsert("EgysegSave", "save", ex.InnerException?.Message ?? ex.Message, GetKezelo());
				return Cc("Nem sikerült a mentés.");
			}
		}
	}
}
