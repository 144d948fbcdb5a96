/*
 * Builds two lookup lists from the database for a service that reads through the shared Db
 * context. One list holds the FE_EXPOZICIO_KATEGORIA rows, each with a count of related
 * FE_EXPOZICIO rows. The other holds the FE_EXPOZICIO_TIPUS rows for a single category. On any
 * exception, both methods log the innermost message and return an empty list, so callers cannot
 * tell a failure from no rows.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using static Elojegyzes.Models.SzotarModel;

namespace Elojegyzes
{
    public partial class SzotarService
    {
		public List<ExpKategoriaRec> ExpKategoriaList()
		{
			try
			{
				// The count joins each FE_EXPOZICIO row to its type and keeps rows whose type has
				// this category's id. Two types used by three rows each give 6, and an unused
				// category gives 0.
				var query = Db.FE_EXPOZICIO_KATEGORIA.Select(k => new { k.ID_EXP_KAT, k.NEV, k.SSZ, k.ERVENYES, Db = Db.FE_EXPOZICIO.Join(Db.FE_EXPOZICIO_TIPUS, e => e.FI_EXP_TIPUS, t => t.ID_EXP_TIPUS, (e,t)=> new {e,t}).Where(t=>t.t.FI_EXP_KAT== k.ID_EXP_KAT).Select(e=>new { Db = e.e.ID_EXPOZICIO }).Count()}).OrderBy(o=>o.SSZ).ThenBy(o=>o.NEV).Select(m=>new ExpKategoriaRec(m.ID_EXP_KAT, m.NEV, m.SSZ, m.ERVENYES, m.Db)).ToList();
				return query;
			}
			catch (DbUpdateException ex)
			{
				As.LogTableInsert("ExpKategoriaList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());  // naplózás
				return new List<ExpKategoriaRec>();
			}
			catch (Exception ex)
			{
				As.LogTableInsert("ExpKategoriaList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());  // naplózás
				return new List<ExpKategoriaRec>();
			}
		}

		public List<ExpTipusRec> ExpTipList(decimal Fi_Exp_kat)
		{
			try
			{
				// There is no OrderBy, so rows come back in whatever order the database returns.
				var query = Db.FE_EXPOZICIO_TIPUS.Where(t => t.FI_EXP_KAT == Fi_Exp_kat).Select(t=>new {t.ID_EXP_TIPUS,t.FI_EXP_KAT,t.NEV,t.SSZ,t.ERVENYES,t.KOD }).Select(t=>new ExpTipusRec(t.ID_EXP_TIPUS,t.FI_EXP_KAT,t.NEV,t.SSZ,t.ERVENYES,t.KOD)).ToList();
				return query;
			}
			catch (DbUpdateException ex)
			{
				As.LogTableInsert("ExpTipList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());  // naplózás
				return new List<ExpTipusRec>();
			}
			catch (Exception ex)
			{
				As.LogTableInsert("ExpTipList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());  // naplózás
				return new List<ExpTipusRec>();
			}

		}
	}
}
