/*
 * Reads access data for a user: the permission groups (id and name) that an operator holds in one
 * unit, and the menu records under one parent in a unit, ordered by VOLN and each with a count of
 * its own children. Both methods query the shared context db and log any exception through
 * As.LogTableInsertAsync with the current operator. On failure the first returns an empty list and
 * the second returns null.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Elojegyzes
{
	public partial class UserService
	{

		public async Task<List<GetKezeloSzerepkor>?> GetKezSzerepkorAsync(int kezelo, int egyseg)
		{

            try
            {
				
					// This is an inner join, so a role row whose FI_JOGCSOPORT has no matching
					// group is dropped, and duplicate role rows give duplicate entries.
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
                // The inner exception's message is logged when there is one, otherwise the outer
                // message.
                await As.LogTableInsertAsync("GetKezSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return new List<GetKezeloSzerepkor>();
            }
            catch (Exception ex)
            {
                await As.LogTableInsertAsync("GetKezSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
				return new List<GetKezeloSzerepkor>();
            }


        }


        public async Task<List<MenuRec>?> GetHaveMenu(string? parentid, int egyseg)
        {

            try
            {
				List<MenuRec> menu = await db.SMENURECORD
										.Where(s => s.PARENT == parentid && s.FI_EGYSEG == egyseg)
										.OrderBy(o => o.VOLN)
										.Select(s => new MenuRec(s.UNID, s.PARENT, s.LEIRAS, "", "", s.LINK_, Convert.ToInt32(s.VOLN), "", "", egyseg, null)
										{
											Gyerekek = db.SMENURECORD.Count(x => x.PARENT == s.UNID && x.FI_EGYSEG == egyseg)
										}).ToListAsync();

				
				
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
                // A null result means the query failed, while an empty list means the parent has
                // no items.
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
