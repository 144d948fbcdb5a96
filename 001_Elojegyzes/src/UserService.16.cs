#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Payment;
using Elojegyzes.Services;
using Microsoft.EntityFrameworkCore;
using static Elojegyzes.Models.UserModel;

namespace Elojegyzes;

public partial class UserService
{
    /// <summary>
    /// Only entries whose ID, minus its first character, is among the kod values are kept; e.g. ID
    /// "M12" needs kod "12". A null or empty modul selects entries whose Modul is null or empty.
    /// </summary>
    public async Task<List<MenuRec>> GetMenu(string tipus, int egyseg, string modul)
    {
        // Any exception is logged and yields an empty list, so callers see an error as an empty
        // menu. An empty ID also throws in Substring and ends here.
        try
        {
            // Engedélyezett nyomtatványkódok
            var ids = As.GetJogok()
                .Select(j => j.kod)
                .ToHashSet();

            // Szűrés + rendezés MÁR SQL-ben
            var q = db.EgysegMenuSzerk
                .Where(e =>
                    e.Tipus == tipus &&
                    e.If_egyseg == egyseg &&
                   (e.Modul == modul ||
                    (string.IsNullOrEmpty(modul) && (e.Modul == null || e.Modul == ""))))
                .OrderBy(m => m.Sorrend);

            // Csak a kellő adat lekérése DB-ből
            var list = await q
                .Select(m => new MenuRec(
                    m.If_menu ?? "",
                    m.ParentId ?? "0",
                    m.MenuName ?? "",
                    m.MenuType ?? "",
                    m.MenuIcon ?? "",
                    m.Action ?? "",
                    m.Sorrend,
                    m.Tipus ?? "",
                    m.Modul ?? "",
                    egyseg,
                    m.IF_PARAM ?? ""
                ))
                .ToListAsync();

            // Szűrés memóriában
            var filtered = list
                .Where(m => ids.Contains(m.ID?.Substring(1)))
                .ToList();

            return filtered;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetMenu", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetMenu", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
    }
    /// <summary>
    /// Only checks the old password and writes nothing. Returns an empty string on a match,
    /// otherwise the As.Cc message. An unknown user leaves tabla null.
    /// </summary>
    public async Task<string> Jelszocsere(KezeloAvbRec s)
    {
        var siker = "";
        var tabla = await db.KEZELO
            .Where(k => k.ID_KEZELO == s.Id_kezelo)
            .Select(k => k.AVBJELSZO)
            .FirstOrDefaultAsync();
        if (tabla != SetAvbPwd(s.AVBJELSZO))
        {
            siker = As.Cc("Nem megfelelő a régi jelszó!");
        }
        return siker;
    }

}
