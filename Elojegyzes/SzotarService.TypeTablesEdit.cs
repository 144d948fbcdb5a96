/*
 * Adds maintenance operations for several lookup tables through the shared Db context: exposure
 * types and categories, protective equipment types, restriction types and licence types. Each save
 * is an upsert. It finds the row by key; if none exists, it creates a new entity with an id from
 * As.GetIdOszto and adds it, otherwise it overwrites the fields of the tracked entity. Then it
 * calls SaveChanges. Save and delete methods return "" on success or the As.Cc-wrapped failure
 * text, logging the innermost message with As.GetKezelo(). List reads return an empty list when
 * they fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Models;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using static Elojegyzes.Models.SzotarModel;

namespace Elojegyzes
{
	public partial class SzotarService
	{
		/// <summary>
		/// Upsert keyed by s.Id_Exp_Tip. Find returns an entity the context already tracks, so the
		/// field assignments in the else branch are written by SaveChanges without an explicit
		/// Update. Fi_Exp_Kat and Ssz are nullable and read with .Value.
		/// </summary>
		public string ExpTipSave(ExpTipusRec s)
		{
			FE_EXPOZICIO_TIPUS E = new FE_EXPOZICIO_TIPUS();
			E = Db.FE_EXPOZICIO_TIPUS.Find(s.Id_Exp_Tip);
			if (E == null)
			{
				E = new FE_EXPOZICIO_TIPUS();
				// The key comes from As.GetIdOszto, given the table and column names, not from the
				// database. It is set before Add, so the entity is tracked with its final key.
				E.ID_EXP_TIPUS = As.GetIdOszto("FE_EXPOZICIO_TIPUS", "ID_EXP_TIPUS");
				E.FI_EXP_KAT = s.Fi_Exp_Kat.Value;
				E.NEV = s.Nev;
				E.SSZ = s.Ssz.Value;
				E.ERVENYES = s.Ervenyes;
				E.KOD = s.Kod;
				Db.FE_EXPOZICIO_TIPUS.Add(E);
			}
			else
			{
				E.FI_EXP_KAT = s.Fi_Exp_Kat.Value;
				E.NEV = s.Nev;
				E.SSZ = s.Ssz.Value;
				E.ERVENYES = s.Ervenyes;
				E.KOD = s.Kod;
			}
			// DbUpdateException is caught before the general Exception it derives from. Both
			// handlers log the inner exception's message when there is one, otherwise the outer
			// message. Both return the same text to the caller.
			try
			{
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("ExpTipSave", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("ExpTipSave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}
		/// <summary>
		/// Same upsert pattern as ExpTipSave, but only NEV, SSZ and ERVENYES are copied, and Ssz is
		/// read with .Value.
		/// </summary>
		public string ExpKatSave(ExpKategoriaRec s)
		{
			FE_EXPOZICIO_KATEGORIA E = new FE_EXPOZICIO_KATEGORIA();
			E = Db.FE_EXPOZICIO_KATEGORIA.Find(s.Id_Exp_Kat);
			if (E == null)
			{
				E = new FE_EXPOZICIO_KATEGORIA();
				E.ID_EXP_KAT = As.GetIdOszto("FE_EXPOZICIO_KATEGORIA", "ID_EXP_KAT");
				E.NEV = s.Nev;
				E.SSZ = s.Ssz.Value;
				E.ERVENYES = s.Ervenyes;
				Db.FE_EXPOZICIO_KATEGORIA.Add(E);
			}
			else
			{
				E.NEV = s.Nev;
				E.SSZ = s.Ssz.Value;
				E.ERVENYES = s.Ervenyes;
			}
			try
			{
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("ExpKatSave", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("ExpKatSave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}
		/// <summary>
		/// Remove only marks the found entity as deleted. The DELETE statement runs in SaveChanges,
		/// so a database rejection surfaces inside the try and becomes the failure text.
		/// </summary>
		public string ExpKatDel(decimal Id_Exp_Kat)
		{
			FE_EXPOZICIO_KATEGORIA E = Db.FE_EXPOZICIO_KATEGORIA.Find(Id_Exp_Kat);
			Db.FE_EXPOZICIO_KATEGORIA.Remove(E);
			try
			{
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("ExpKatDel", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("ExpKatDel", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}
		/// <summary>
		/// Same delete pattern as ExpKatDel, applied to the exposure type table.
		/// </summary>
		public string ExpTipDel(decimal Id_Exp_Tip)
		{
			FE_EXPOZICIO_TIPUS E = Db.FE_EXPOZICIO_TIPUS.Find(Id_Exp_Tip);
			Db.FE_EXPOZICIO_TIPUS.Remove(E);
			try
			{
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("ExpTipDel", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("ExpTipDel", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}

		/// <summary>
		/// The projection into VedofelszerelesClass is translated into the query and executed by
		/// ToList. There is no filter on ERVENYES, so rows of either validity are returned.
		/// </summary>
		public List<VedofelszerelesClass> GetVedofelszTipusok()
		{

			try
			{
				var result = Db.FE_VEDOFELSZ_TIPUS.Select(t => new VedofelszerelesClass(t.ID_VED_FELSZ_TIP, t.NEV, t.ERVENYES))
						.ToList();
				return result;
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("GetVedofelszTipusok", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return new List<VedofelszerelesClass>();
			}
			catch (Exception ex)
			{
				As.LogTableInsert("GetVedofelszTipusok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return new List<VedofelszerelesClass>();
			}
		}
		/// <summary>
		/// Unlike ExpTipSave, the Find call sits inside the try, so lookup failures are also logged
		/// and reported as failure text. Only NEV and ERVENYES are copied.
		/// </summary>
		public string SaveVedofelszTipus(VedofelszerelesClass e)
		{
			try
			{
				FE_VEDOFELSZ_TIPUS E = new FE_VEDOFELSZ_TIPUS();
				E = Db.FE_VEDOFELSZ_TIPUS.Find(e.Id_Ved_Felsz_Tip);
				if (E == null)
				{
					E = new FE_VEDOFELSZ_TIPUS();
					E.ID_VED_FELSZ_TIP = As.GetIdOszto("FE_VEDOFELSZ_TIPUS", "ID_VED_FELSZ_TIP");
					E.NEV = e.Nev;
					E.ERVENYES = e.Ervenyes;
					Db.FE_VEDOFELSZ_TIPUS.Add(E);
				}
				else
				{
					E.NEV = e.Nev;
					E.ERVENYES = e.Ervenyes;
				}
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("SaveVedofelszTipus", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("SaveVedofelszTipus", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}
		/// <summary>
		/// Same delete pattern as ExpKatDel, for protective equipment types.
		/// </summary>
		public string DelVedofelszTipus(decimal Id_Ved_Felsz_Tip)
		{
			FE_VEDOFELSZ_TIPUS E = Db.FE_VEDOFELSZ_TIPUS.Find(Id_Ved_Felsz_Tip);
			Db.FE_VEDOFELSZ_TIPUS.Remove(E);
			try
			{
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("DelVedofelszTipus", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("DelVedofelszTipus", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}
		/// <summary>
		/// Inner join on KAT, so a restriction type whose KAT has no row in FE_KORLATOZAS_TIPUS_KAT
		/// is left out of the result. The first ToList runs the query into anonymous objects. Trim
		/// and the KorlatozasTipRec constructor then run in memory. A null NEV would make Trim
		/// throw, which the catch turns into an empty list.
		/// </summary>
		public List<KorlatozasTipRec> KorlatozasList()
		{
			try
			{
				var result = (from t in Db.FE_KORLATOZAS_TIPUS
							  join k in Db.FE_KORLATOZAS_TIPUS_KAT on t.KAT equals k.KAT
							  select new
							  {
								  // Kat_Nev carries the joined category's NEV, so each record
								  // shows its category name next to the KAT code.
								  t.ID_KORL_TIPUS,
								  t.KOD,
								  t.NEV,
								  t.ERVENYES,
								  t.KAT,
								  Kat_Nev = k.NEV
							  })
							  .ToList()
							  .Select(t => new KorlatozasTipRec(
								  t.ID_KORL_TIPUS,
								  t.KOD,
								  t.NEV.Trim(),
								  t.ERVENYES,
								  t.KAT,
								  t.Kat_Nev
							  ))
							  .ToList();

				return result;
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("KorlatozasList", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return new List<KorlatozasTipRec>();
			}
			catch (Exception ex)
			{
				As.LogTableInsert("KorlatozasList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return new List<KorlatozasTipRec>();
			}
		}
		/// <summary>
		/// Upsert of KOD, NEV, ERVENYES and KAT. NEV is stored as given, without the Trim applied
		/// when it is read back.
		/// </summary>
		public string SaveKorlatozas(KorlatozasTipRec e)
		{
			try
			{
				FE_KORLATOZAS_TIPUS E = new FE_KORLATOZAS_TIPUS();
				E = Db.FE_KORLATOZAS_TIPUS.Find(e.Id_Korl_Tip);
				if (E == null)
				{
					E = new FE_KORLATOZAS_TIPUS();
					E.ID_KORL_TIPUS = As.GetIdOszto("FE_KORLATOZAS_TIPUS", "ID_KORL_TIPUS");
					E.KOD = e.Kod;
					E.NEV = e.Nev;
					E.ERVENYES = e.Ervenyes;
					E.KAT = e.Kat;
					Db.FE_KORLATOZAS_TIPUS.Add(E);
				}
				else
				{
					E.KOD = e.Kod;
					E.NEV = e.Nev;
					E.ERVENYES = e.Ervenyes;
					E.KAT = e.Kat;
				}
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("SaveKorlatozas", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("SaveKorlatozas", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}
		/// <summary>
		/// Same delete pattern as ExpKatDel, for restriction types.
		/// </summary>
		public string DelKorlatozas(decimal Id_Korl_Tip)
		{
			FE_KORLATOZAS_TIPUS E = Db.FE_KORLATOZAS_TIPUS.Find(Id_Korl_Tip);
			Db.FE_KORLATOZAS_TIPUS.Remove(E);
			try
			{
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("DelKorlatozas", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("DelKorlatozas", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}
		/// <summary>
		/// Returns null both for an unknown id and for any error, so callers cannot tell the two
		/// apart.
		/// </summary>
		public KorlatozasTipRec GetKorlatozas(decimal Id_Korl_Tip)
		{
			try
			{
				FE_KORLATOZAS_TIPUS E = Db.FE_KORLATOZAS_TIPUS.Find(Id_Korl_Tip);
				if (E != null)
				{
					// No join happens here, so the category name argument is "". NEV is trimmed
					// the same way as in KorlatozasList.
					return new KorlatozasTipRec(E.ID_KORL_TIPUS, E.KOD, E.NEV.Trim(), E.ERVENYES, E.KAT, "");
				}
				else
					return null;

			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("DelKorlatozas", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return null;
			}
			catch (Exception ex)
			{
				As.LogTableInsert("DelKorlatozas", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return null;
			}
		}

		/// <summary>
		/// Returns every licence type row. The constructor receives id, NEV, ERVENYES, KOD in that
		/// order.
		/// </summary>
		public List<JogsiTipusClass> JogsiTipusList()
		{
			try
			{
				var result = Db.FE_JOGSI_TIPUS.Select(t => new JogsiTipusClass(t.ID_JTIPUS, t.NEV, t.ERVENYES, t.KOD))
							.ToList();
				return result;
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("JogsiTipusList", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return new List<JogsiTipusClass>();
			}
			catch (Exception ex)
			{
				As.LogTableInsert("JogsiTipusList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return new List<JogsiTipusClass>();
			}
		}
		/// <summary>
		/// Here Find and Remove sit inside the try together with SaveChanges. Any exception from
		/// the lookup or the delete is therefore logged and returned as failure text.
		/// </summary>
		public string DelJogsiTipus(decimal Id_Jtipus)
		{
			try
			{
				FE_JOGSI_TIPUS E = Db.FE_JOGSI_TIPUS.Find(Id_Jtipus);
				Db.FE_JOGSI_TIPUS.Remove(E);
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("DelJogsiTipus", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("DelJogsiTipus", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}
		/// <summary>
		/// The record's Id_Jogsi_Tip is looked up against the ID_JTIPUS key. A new row gets its key
		/// from As.GetIdOszto like the other saves.
		/// </summary>
		public string SaveJogsiTipus(JogsiTipusClass e)
		{
			try
			{
				FE_JOGSI_TIPUS E = new FE_JOGSI_TIPUS();
				E = Db.FE_JOGSI_TIPUS.Find(e.Id_Jogsi_Tip);
				if (E == null)
				{
					E = new FE_JOGSI_TIPUS();
					E.ID_JTIPUS = As.GetIdOszto("FE_JOGSI_TIPUS", "ID_JTIPUS");
					E.NEV = e.Nev;
					E.ERVENYES = e.Ervenyes;
					E.KOD = e.Kod;
					Db.FE_JOGSI_TIPUS.Add(E);
				}
				else
				{
					E.NEV = e.Nev;
					E.ERVENYES = e.Ervenyes;
					E.KOD = e.Kod;
				}
				Db.SaveChanges();
				return "";
			}
			catch (DbUpdateException dex)
			{
				As.LogTableInsert("SaveJogsiTipus", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
			catch (Exception ex)
			{
				As.LogTableInsert("SaveJogsiTipus", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return As.Cc("Nem sikerült a mentés.");
			}
		}
		/// <summary>
		/// Generic read of a whole lookup table chosen by name. The name is compared upper-cased,
		/// so "fe_jogsi_tipus" matches the FE_JOGSI_TIPUS case. An unrecognised name returns null,
		/// while a failure returns an empty list.
		/// </summary>
		public List<T> GetSzotar<T>(string table)
		{
			try
			{
				switch (table.ToUpperInvariant())
				{
					case "FE_LEGZESFUNKCIO":
						// Cast<T> only succeeds when each entity is a T. Otherwise the cast fails
						// while ToList enumerates, and the catch returns an empty list.
						return Db.FE_LEGZESFUNKCIO.Cast<T>().ToList();
					case "FE_SZUROVIZSGALAT":
						return Db.FE_SZUROVIZSGALAT.Cast<T>().ToList();
					case "FE_JOGSI_TIPUS":
						return Db.FE_JOGSI_TIPUS.Cast<T>().ToList();
					default:
						return null;
				}
			}
			catch (DbUpdateException dex)
			{
				// A null table name throws at ToUpperInvariant before the switch. It lands in the
				// general catch below and yields an empty list, not null.
				As.LogTableInsert("GetSzotar", "select", dex.InnerException?.Message ?? dex.Message, As.GetKezelo());
				return new List<T>();
			}
			catch (Exception ex)
			{
				As.LogTableInsert("GetSzotar", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return new List<T>();
			}
		}
	}
}
