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
				// When several rows share the id, the one with the latest Date is served.
				var base64EncodedBytes = Db.EESZT_EHR.Where(p => p.EESZTID == id).OrderByDescending(p => p.Date).Select(p => p.DOC).FirstOrDefault();
				// Deletes every row with this id, not just the newest one read above, so a second
				// call for the same id finds nothing and ends in the catch, returning null.
				Db.EESZT_EHR.Where(p => p.EESZTID == id).ExecuteDelete();
				return Convert.FromBase64String(base64EncodedBytes);
			}
			catch (Exception ex)
			{
				As.LogTableInsert("GetPdf", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());

				return null;
			}
		}



		public void saveLicence()
        {
			var f = @"[{""Licence"":[{""Id"":2,""AppSzolgaltatoId"":7,""Kezd"":""2020-01-01T00:00:00"",""Vege"":""2025-12-31T00:00:00"",""Tipus"":""V"",""Fehasznaloszam"":0,""FehasznaloszamTiltas"":0,""NapTiltas"":0}]";

			var entity = new LICENCE
			{
				LICENCE_KEY=Guid.NewGuid().ToString(),
				LICENCE_FILE = ADVAPI32.Encrypt(Encoding.GetEncoding(1250).GetBytes(f), "<LICENCE_ENCRYPTION_KEY>")
			};
			Db.LICENCE.Add(entity);
			As.DbLog("LICENCE|" + entity.LICENCE_KEY, "save", JsonConvert.SerializeObject(entity), "SaveLicence");

			Db.SaveChanges();
		}





		public async Task<List<KorabbiVizsgTRec>> GetKorabbiVizsgTextList(GetNNSRec s)
		{
			decimal? beteg = null;
			decimal? diagnozis = null;

			// METARS_PO pages carry a diagnosis id in page_param; every other page type carries a
			// patient id. The unused filter falls back to the row's own column below.
			if (s.page_tipus == pageTipus.METARS_PO)
				diagnozis = s.page_param;
			else
				beteg = s.page_param;




			var f = Db.FE_MUNKAVALLALO.Where(p => p.ID_MINFORM == 98);
			// Stays a query and is applied as a subquery through Contains, not loaded into memory.
			var gysbk = Db.EGYSBNO.Where(p => p.IF_DIAGNOZIS == (diagnozis ?? p.IF_DIAGNOZIS) && p.IF_FESZBOKOTVIZSGALAT != null && p.IF_FESZFORM != null && p.IF_EGYSEG == s.egyseg && p.IF_BETEG == (beteg ?? p.IF_BETEG) && p.NOTDELETED == 1).Select(p => p.IF_FESZFORM);

			// Left join: every employee with ID_MINFORM 98 appears at least once, once per
			// matching FE_FESZ row. HRSZ falls back to that row's HRSZ_NEM_ISMERET.
			var h = await f
		   .GroupJoin(Db.FE_FESZ.Where(p => p.MUNKAVEGZESB_SORAN == 0 && p.MUNKAKEZ_ALKALMASSA_NYIL == 1 && p.IF_EGYSEG == s.egyseg && (beteg == null || p.IF_BETEG == beteg) && gysbk.Contains(p.ID_FE)),
				a => a.ID_MUNKAVALLALO,
				b => b.IF_MUNKAVALLALO,
				(a, b) => new { a, b })
			.SelectMany(
				w => w.b.DefaultIfEmpty(),
				(x, y) => new
				{
					x.a.NEV,
					x.a.MUNKAHELY,
					x.a.ID_MUNKAVALLALO,
					x.a.MUNKAHELY_TIPUS,
					x.a.HRSZ,
					y.HRSZ_NEM_ISMERET,
					x.a.IRSZ,
					x.a.VAROS,
					x.a.TERUL_KARTONOZ,

				})
			.Select(p => new KorabbiVizsgTRec(p.ID_MUNKAVALLALO, p.NEV, p.MUNKAHELY, p.MUNKAHELY_TIPUS, p.HRSZ ?? p.HRSZ_NEM_ISMERET, p.IRSZ, p.VAROS, p.TERUL_KARTONOZ.Trim('\'')))
		   .ToListAsync()
		   ;
			return h;
		}



		public async Task<KorabbiVizsgText> GetKorabbiVizsgText(decimal Id_Vizsg)
		{
			var f = Db.EGYSBNO.Where(p => p.Id == Id_Vizsg && p.NOTDELETED == 1);




			var h = await f
				.Select(p => new KorabbiVizsgText(p.IF_BETEG, p.IF_DIAGNOZIS, p.FELH_BEJELENT))
				.FirstOrDefaultAsync()
			   ;
			return h;
		}

		public async Task<int> GetFormsTech(string tech)
		{
			// Yields 0 when no form has this tech.
			return await Db.Forms.Where(f => f.TECH == tech).Select(f => f.ID_FORMS).FirstOrDefaultAsync();
		}

		public async Task<int> GetFormsTech(string tech, decimal egyseg)
		{
			


			// A unit's explicit default wins. Otherwise the order is: active unit form, active
			// shared form, then the newest inactive unit form, the newest inactive shared form,
			// and finally the newest shared form of any Hataly value.
			var b = await Db.A_FESZ_FORMOK_DEFAULT.Where(p => p.Tech == tech && p.Id_Egyseg == egyseg).FirstOrDefaultAsync();
			if (b != null) {
				var m = await Db.A_FESZ_FORMOK.Where(p => p.ID == b.Id_formssablon).FirstOrDefaultAsync();
				return m.ID_FORMS;
			}
			else { 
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
			int n = h.ID_FORMS;
			return n;
			}
		}

		public async Task<string> BeavStar(decimal egyseg, decimal id)
		{
			try
			{
				// Inserts only when this unit and procedure pair is missing, so repeated calls add
				// no duplicate.
				var h = await Db.EGYSBEAV.Where(e => e.IF_EGYSEG == egyseg && e.IF_BEAV == id).FirstOrDefaultAsync();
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
				// An empty string means success or an existing pair.
				return Cc("*");
			}
			return "";
		}

	}
}
