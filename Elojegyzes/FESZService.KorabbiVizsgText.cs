/*
 * Data-access helpers of FESZService, all working through the shared Db context. They fetch and
 * consume a stored EHR PDF, store an encrypted licence record, list a worker's earlier
 * examinations and load one examination's texts and measurements, resolve which form ID applies to
 * a tech code, and link a procedure to a unit. The earlier-examination list supplies the IDs that
 * GetKorabbiVizsgText then loads. Writing methods add the entity, pass its JSON to As.DbLog, then
 * call SaveChanges. GetPdfEhr and BeavStar catch failures and pass them to As.LogTableInsert
 * instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Beteg;
using Elojegyzes.Models.Fesz;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace Elojegyzes
{
	public partial class FESZService
	{

		public byte[] GetPdfEhr(string id)
		{
			try
			{
				// Only the newest document for this ID is read, by Date descending.
				var base64EncodedBytes = Db.EESZT_EHR.Where(p => p.EESZTID == id).OrderByDescending(p => p.Date).Select(p => p.DOC).FirstOrDefault();
				// ExecuteDelete runs at once as its own statement. It removes every row for this
				// ID, not just the one read, and it runs before decoding, so a document can be
				// fetched only once.
				Db.EESZT_EHR.Where(p => p.EESZTID == id).ExecuteDelete();
				// When no row matched, the value is null and FromBase64String throws, so the catch
				// below turns that into a null return.
				return Convert.FromBase64String(base64EncodedBytes);
			}
			catch (Exception ex)
			{
				// The inner exception's message is logged when there is one, since it usually
				// carries the database error.
				As.LogTableInsert("GetPdf", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());

				return null;
			}
		}



		public void saveLicence()
        {
			var f = @"[{""Licence"":[{""Id"":2,""AppSzolgaltatoId"":7,""Kezd"":""2020-01-01T00:00:00"",""Vege"":""2025-12-31T00:00:00"",""Tipus"":""V"",""Fehasznaloszam"":0,""FehasznaloszamTiltas"":0,""NapTiltas"":0}]";

			// Each call makes a fresh GUID key, so repeated calls add separate licence rows. The
			// JSON text is turned into code page 1250 bytes before encryption.
			var entity = new LICENCE
			{
				LICENCE_KEY=Guid.NewGuid().ToString(),
				LICENCE_FILE = ADVAPI32.Encrypt(Encoding.GetEncoding(1250).GetBytes(f), "<LICENCE_ENCRYPTION_KEY>")
			};
			Db.LICENCE.Add(entity);
			As.DbLog("LICENCE|" + entity.LICENCE_KEY, "save", JsonConvert.SerializeObject(entity), "SaveLicence");

			Db.SaveChanges();
		}





		/// <summary>
		/// The earlier examinations (FE_VIZSGALAT) of worker s.Ertek1 other than s.Ertek2 (the open
		/// visit's examination), newest first: the date, the kind (FE_V_JELLEG) and the visit's
		/// examination type (FE_V_JELLEG_TIP), whose texts GetKorabbiVizsgText reads. (The first
		/// commit's body read other tables into other shapes than KorabbiVizsgTRec names.)
		/// </summary>
		public async Task<List<KorabbiVizsgTRec>> GetKorabbiVizsgTextList(GetNNSRec s)
		{
			decimal? dolgozo = s.Ertek1;
			// A null Ertek2 becomes 0, so nothing is excluded unless an examination has ID 0.
			decimal kiveve = s.Ertek2 ?? 0;
			// The left joins keep examinations that lack a history, kind or type row. The date
			// falls back to the history's arrival time when DATUM_E is empty.
			return await (from v in Db.FE_VIZSGALAT
						  join h in Db.HISTORY on v.FI_HISTORY equals (decimal?)h.ID_HISTORY into hs
						  from h in hs.DefaultIfEmpty()
						  join j in Db.FE_V_JELLEG on v.JELLEG_KOD equals j.JELLEG_KOD into js
						  from j in js.DefaultIfEmpty()
						  join t in Db.FE_V_JELLEG_TIP on h.FI_FE_V_JELLEG_TIPKOD equals t.KOD into ts
						  from t in ts.DefaultIfEmpty()
						  where v.FI_MUNKAVALLALO == dolgozo && v.ID_VIZSGALAT != kiveve
						  orderby v.DATUM_E descending, v.ID_VIZSGALAT descending
						  select new KorabbiVizsgTRec(v.ID_VIZSGALAT, v.DATUM_E ?? (DateTime?)h.ERKEZESIDO, j.NEV, t.NEV))
				.ToListAsync();
		}



		/// <summary>
		/// The texts and measurements of examination Id_Vizsg (FE_VIZSGALAT_TEXT and FE_VIZSGALAT) in the
		/// order of KorabbiVizsgText, or null; the sheet copies them into the open visit. (The first
		/// commit's body read another table than KorabbiVizsgText names.)
		/// </summary>
		public async Task<KorabbiVizsgText> GetKorabbiVizsgText(decimal Id_Vizsg)
		{
			// The left join still yields a record for an examination without a text row, with its
			// text fields null. The result is null only when no examination has this ID.
			return await (from v in Db.FE_VIZSGALAT
						  join t in Db.FE_VIZSGALAT_TEXT on v.ID_VIZSGALAT equals t.IF_VIZSGALAT into ts
						  from t in ts.DefaultIfEmpty()
						  where v.ID_VIZSGALAT == Id_Vizsg
						  select new KorabbiVizsgText(t.PANASZ, t.BOR, t.MIRIGY, t.CSONT, t.SZAJ, t.FOGAZAT, t.TUDO, t.SZIV, t.ERRENDSZER, t.HAS,
							  t.IDEG, t.KIEG, v.VIZUS, v.HALLAS, v.VIZELET, v.LENCSEVEL_BAL_TAVOL, v.LENCSEVEL_JOBB_TAVOL, v.SZ_BAL_TAVOL,
							  v.SZ_JOBB_TAVOL, v.SZ_BAL_NELKUL_TAVOL, v.SZ_JOBB_NEKLUL_TAVOL, v.BAL_DIOPTRIA, v.LENCSEVEL_BAL, v.LENCSEVEL_JOBB,
							  v.SZ_BAL, v.SZ_JOBB, v.SZ_BAL_NELKUL, v.SZ_JOBB_NEKLUL, v.JOBB_DIOPTRIA, v.FEV1_SZ, v.PEF, v.FEV1, v.FVC,
							  v.VERCUKOR, v.LEGZESFUNKCIO, v.SULY, v.TESTMAG, v.JVER2, v.JVER1, v.BVER2, v.BVER1, v.PULZUS))
				.FirstOrDefaultAsync();
		}

		public async Task<int> GetFormsTech(string tech)
		{
			// Returns 0 when no form has this tech code.
			return await Db.Forms.Where(f => f.TECH == tech).Select(f => f.ID_FORMS).FirstOrDefaultAsync();
		}

		public async Task<int> GetFormsTech(string tech, decimal egyseg)
		{
			


			// A unit-specific default mapping wins over every other rule, and its template row
			// supplies the form ID.
			var b = await Db.A_FESZ_FORMOK_DEFAULT.Where(p => p.Tech == tech && p.Id_Egyseg == egyseg).FirstOrDefaultAsync();
			if (b != null) {
				var m = await Db.A_FESZ_FORMOK.Where(p => p.ID == b.Id_formssablon).FirstOrDefaultAsync();
				return m.ID_FORMS;
			}
			else { 
			// Fallback order: unit row with Hataly 1, then a unit-less row with Hataly 1, then the
			// highest-ID unit row with Hataly 0, then the highest-ID unit-less row with Hataly 0,
			// then the highest-ID unit-less row of any Hataly.
			var h = await Db.A_FESZ_FORMOK.Where(p => p.TECH == tech && p.ID_EGYSEG == egyseg && p.Hataly == 1).FirstOrDefaultAsync();
			if (h == null)
			{
				h = await Db.A_FESZ_FORMOK.Where(p => p.TECH == tech && p.ID_EGYSEG == null && p.Hataly == 1).FirstOrDefaultAsync();
				if (h == null)
				{
					h = Db.A_FESZ_FORMOK.Where(p => p.TECH == tech && p.ID_EGYSEG == egyseg && p.Hataly == 0).OrderByDescending(p => p.ID).FirstOrDefault();
					if (h == null)
					{
						h = Db.A_FESZ_FORMOK.Where(p => p.TECH == tech && p.ID_EGYSEG == null && p.Hataly == 0).OrderByDescending(p => p.ID).FirstOrDefault();
						if (h == null)
						{
							h = Db.A_FESZ_FORMOK.Where(p => p.TECH == tech && p.ID_EGYSEG == null).OrderByDescending(p => p.ID).FirstOrDefault();
						}
					}
				}
			}
			// When every step finds nothing, 0 is returned.
			int n = h?.ID_FORMS ?? 0;
			return n;
			}
		}

		public async Task<string> BeavStar(decimal egyseg, decimal id)
		{
			try
			{
				var h = await Db.EGYSBEAV.Where(e => e.IF_EGYSEG == egyseg && e.IF_BEAV == id).FirstOrDefaultAsync();
				// A row is inserted only when the unit–procedure pair is missing, so repeated
				// calls add no duplicates and still return the empty string.
				if (h == null)
				{
					var entity = new EGYSBEAV
					{
						IF_BEAV = id,
						IF_EGYSEG = egyseg
					};
					Db.EGYSBEAV.Add(entity);
					As.DbLog("EGYSBEAV|" + id.ToString(), "save", JsonConvert.SerializeObject(entity), "BeavStar");
					Db.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				As.LogTableInsert("BeavStar", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				// On failure the result of Cc("*") is returned instead of the empty string.
				return Cc("*");
			}
			return "";
		}

	}
}
