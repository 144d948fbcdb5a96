using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Elojegyzes
{
	public partial class UserService
	{

		/// <summary>
		/// Unlike the other methods, failures yield an empty list rather than null.
		/// </summary>
		public async Task<List<GetKezeloSzerepkor>?> GetKezSzerepkorAsync(int kezelo, int egyseg)
		{

            try
            {
				
					List<GetKezeloSzerepkor> joglista = await db.KEZELOSZEREPKOROK
														.Join(db.JOGCSOPORT,
														s => s.FI_JOGCSOPORT,
														j => j.ID_JOGCSOPORT,
														(s, j) => new { s, j })
														.Where(s => s.s.FI_KEZELO == kezelo && s.s.FI_EGYSEG == egyseg)
														.Select(s => new GetKezeloSzerepkor(s.j.ID_JOGCSOPORT, s.j.MEGNEV))
														.ToListAsync();

					return joglista;

            }
            catch (DbUpdateException ex)
            {
                // The inner message is logged when present because it usually carries the
                // database's own error text.
                await As.LogTableInsertAsync("GetKezSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return new List<GetKezeloSzerepkor>();
            }
            catch (Exception ex)
            {
                await As.LogTableInsertAsync("GetKezSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return new List<GetKezeloSzerepkor>();
            }


        }

        /// <summary>
        /// Returns null both for an unknown or inactive operator and on any error.
        /// </summary>
        public async Task<KezeloFullRec?> GetKezeloAsync(decimal Id)
        {

            try
            {
                // SingleOrDefaultAsync throws if more than one active row has this Id; the catch
                // below turns that into a logged null.
                KezeloFullRec kezelo = await db.KEZELO
	                .Where(k => k.ID_KEZELO == Id && k.AKTIVKEZELO == "I")
	                .Select(k => new KezeloFullRec(k.ID_KEZELO,k.BELEPOKOD, k.KEZELONEV, k.PWD, k.AKTIVKEZELO, k.KEZELOTIP, k.KEZELOBEOSZT, k.MODDATUM, k.AVBJOG, k.AVBKOD, k.AVBJELSZO, k.AVBJOGCIM, k.PWD_KELL, k.ANTSZ, k.IKIR_HASH,
                                                            k.BEKULDO_ORVOS, k.OLD_ID, k.IDEGEN_KOD, k.ALIAS_, k.EESZT_USER, k.EESZT_PASS, k.EESZT_PASS_MENT, k.EESZT_TOKEN_ID, k.VALID_TIME, k.OBR, k.EMAIL, k.SZAKTERULET, k.sm_user, k.sm_pwd,
                                                            k.sap_kod, k.SZLATIP, k.SZLA_PWD, k.SZLA_PWD_KELL,k.SSO_ID, k.SSO_ADMIN, k.KEZELOBEOSZT_EN, k.AGAZAT, k.ELOJEGYZES_SMS, k.ELOJEGYZES_EMAIL, k.OJOTE_USER, k.OJOTE_PASSW,
                                                            k.IDOTARTAM, k.ELOJEGYZES, k.orvos_azon_tip))
	                .SingleOrDefaultAsync();

                return kezelo;
                
            }
            catch (DbUpdateException ex)
            {
                await As.LogTableInsertAsync("GetKezelo", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                await As.LogTableInsertAsync("GetKezelo", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }

        }

        /// <summary>
        /// Returns null when the query fails and an empty list when the level has no items, so
        /// callers can tell the two apart.
        /// </summary>
        public async Task<List<MenuRec>?> GetHaveMenu(string? parentid, int egyseg)
        {

            try
            {
				// Each item carries the number of rows in the same unit whose PARENT is its UNID,
				// computed in the same query, so a zero count marks a leaf.
				List<MenuRec> menu = await db.SMENURECORD
										.Where(s => s.PARENT == parentid && s.FI_EGYSEG == egyseg)
										.OrderBy(o => o.VOLN)
										.Select(s => new MenuRec(s.UNID, s.PARENT, s.LEIRAS, s.LINK_, s.VOLN,
											db.SMENURECORD.Count(x => x.PARENT == s.UNID && x.FI_EGYSEG == egyseg))).ToListAsync();

				
				
                if (menu.Count == 0)
				{
					menu = new List<MenuRec>();
					return menu;
				}

				return menu;

            }
            catch (DbUpdateException ex)
            {
                await As.LogTableInsertAsync("GetHaveMenu", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                await As.LogTableInsertAsync("GetHaveMenu", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }
    }
}
