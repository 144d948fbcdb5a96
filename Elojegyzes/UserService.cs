/*
 * Reads operator records from KEZELO, the units each operator is linked to, and per-unit menu
 * entries, and turns a string into a hex digest. Each query method has the same error pattern: any
 * exception is passed to As.LogTableInsert or As.LogTableInsertAsync with a method label,
 * "select", the inner exception's message (or the exception's own message when there is none) and
 * As.GetKezelo(). The method then returns null, 0 or an empty list instead of rethrowing. Callers
 * therefore cannot tell a failed read from an empty result. Two menu readers also filter rows in
 * memory against the codes returned by As.GetJogok().
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;   
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using System.Runtime.CompilerServices;
namespace Elojegyzes;

public partial class UserService
{
    /// <summary>
    /// Database context used by every query method here.
    /// </summary>
    private readonly EloDbContext db;
    /// <summary>
    /// Its Users set is joined against KEZELO in GetIdkezeloAsync.
    /// </summary>
    private readonly UserManager<Felhasznalo> _userManager;
    /// <summary>
    /// Receives every error report and supplies EncryptDocument and GetJogok, so the As passed to
    /// the constructor must be usable before any method here runs.
    /// </summary>
    public AdminService As { get; }

    public UserService(EloDbContext Db, AdminService As, UserManager<Felhasznalo> userManager)
    {
        db = Db;
        this.As = As;
        _userManager = userManager;
    }       
    /// <summary>
    /// Finds the active operator (AKTIVKEZELO == "I") whose BELEPOKOD equals Id and projects every
    /// column into a KezeloFullRec. No match returns null. More than one match makes
    /// SingleOrDefault throw; the general catch reports it and also returns null.
    /// </summary>
    public KezeloFullRec GetKezelo(string Id)
    {
        try
        {
            return db.KEZELO.Where(k => k.BELEPOKOD == Id && k.AKTIVKEZELO=="I" ).Select(
            k => new KezeloFullRec(k.ID_KEZELO, k.BELEPOKOD, k.KEZELONEV, k.PWD, k.AKTIVKEZELO, k.KEZELOTIP, k.KEZELOBEOSZT, k.MODDATUM, k.AVBJOG, k.AVBKOD, k.AVBJELSZO, k.AVBJOGCIM, k.PWD_KELL, k.ANTSZ, k.IKIR_HASH, k.BEKULDO_ORVOS, k.OLD_ID, k.IDEGEN_KOD, k.ALIAS_, k.EESZT_USER, k.EESZT_PASS, k.EESZT_PASS_MENT, k.EESZT_TOKEN_ID, k.VALID_TIME, k.OBR, k.EMAIL, k.SZAKTERULET, k.sm_user, k.sm_pwd, k.sap_kod, k.SZLATIP, k.SZLA_PWD, k.SZLA_PWD_KELL, k.SSO_ID, k.SSO_ADMIN, k.KEZELOBEOSZT_EN, k.AGAZAT, k.ELOJEGYZES_SMS, k.ELOJEGYZES_EMAIL, k.OJOTE_USER, k.OJOTE_PASSW, k.IDOTARTAM, k.ELOJEGYZES, k.orvos_azon_tip)).SingleOrDefault();
        }
        catch (DbUpdateException e)
        {
            As.LogTableInsert("GetKezelo", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return null;
        }
        catch (Exception exc)
        {
            As.LogTableInsert("GetKezelo", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
            return null;
        }
    }
    /// <summary>
    /// Same lookup and projection as the string overload, keyed on ID_KEZELO. An inactive operator
    /// gives null, just like an unknown id.
    /// </summary>
    public KezeloFullRec GetKezelo(decimal Id)
    {
        try
        {
            return db.KEZELO.Where(k => k.ID_KEZELO == Id && k.AKTIVKEZELO == "I").Select(
            k => new KezeloFullRec(k.ID_KEZELO, k.BELEPOKOD, k.KEZELONEV, k.PWD, k.AKTIVKEZELO, k.KEZELOTIP, k.KEZELOBEOSZT, k.MODDATUM, k.AVBJOG, k.AVBKOD, k.AVBJELSZO, k.AVBJOGCIM, k.PWD_KELL, k.ANTSZ, k.IKIR_HASH, k.BEKULDO_ORVOS, k.OLD_ID, k.IDEGEN_KOD, k.ALIAS_, k.EESZT_USER, k.EESZT_PASS, k.EESZT_PASS_MENT, k.EESZT_TOKEN_ID, k.VALID_TIME, k.OBR, k.EMAIL, k.SZAKTERULET, k.sm_user, k.sm_pwd, k.sap_kod, k.SZLATIP, k.SZLA_PWD, k.SZLA_PWD_KELL, k.SSO_ID, k.SSO_ADMIN, k.KEZELOBEOSZT_EN, k.AGAZAT, k.ELOJEGYZES_SMS, k.ELOJEGYZES_EMAIL, k.OJOTE_USER, k.OJOTE_PASSW, k.IDOTARTAM, k.ELOJEGYZES, k.orvos_azon_tip)).SingleOrDefault();
        }
        catch (DbUpdateException e)
        {
            As.LogTableInsert("GetKezelo", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return null;
        }
        catch (Exception exc)
        {
            As.LogTableInsert("GetKezelo", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
            return null;
        }
    }
    /// <summary>
    /// Async twin of GetKezelo(decimal). The projection runs in the database and
    /// SingleOrDefaultAsync applies the same at-most-one rule.
    /// </summary>
    public async Task<KezeloFullRec> GetKezeloAsync(decimal Id)
    {
        try
        {
            return  await db.KEZELO.Where(k => k.ID_KEZELO == Id && k.AKTIVKEZELO == "I").Select(
            k => new KezeloFullRec(k.ID_KEZELO, k.BELEPOKOD, k.KEZELONEV, k.PWD, k.AKTIVKEZELO, k.KEZELOTIP, k.KEZELOBEOSZT, k.MODDATUM, k.AVBJOG, k.AVBKOD, k.AVBJELSZO, k.AVBJOGCIM, k.PWD_KELL, k.ANTSZ, k.IKIR_HASH, k.BEKULDO_ORVOS, k.OLD_ID, k.IDEGEN_KOD, k.ALIAS_, k.EESZT_USER, k.EESZT_PASS, k.EESZT_PASS_MENT, k.EESZT_TOKEN_ID, k.VALID_TIME, k.OBR, k.EMAIL, k.SZAKTERULET, k.sm_user, k.sm_pwd, k.sap_kod, k.SZLATIP, k.SZLA_PWD, k.SZLA_PWD_KELL, k.SSO_ID, k.SSO_ADMIN, k.KEZELOBEOSZT_EN, k.AGAZAT, k.ELOJEGYZES_SMS, k.ELOJEGYZES_EMAIL, k.OJOTE_USER, k.OJOTE_PASSW, k.IDOTARTAM, k.ELOJEGYZES, k.orvos_azon_tip)).SingleOrDefaultAsync();
        }
        catch (DbUpdateException e)
        {
            await As.LogTableInsertAsync("GetKezelo", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return null;
        }
        catch (Exception exc)
        {
           await As.LogTableInsertAsync("GetKezelo", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
            return null;
        }
    }
    /// <summary>
    /// Passes s to As.EncryptDocument, hashes the returned bytes with SHA-512 and hex-encodes the
    /// result. The 64-byte digest always becomes 128 uppercase hexadecimal characters, whatever the
    /// length of s.
    /// </summary>
    public string SetAvbPwd(string s)
    {
        return System.Convert.ToHexString((System.Security.Cryptography.SHA512.HashData(As.EncryptDocument(s))));
   }

    #region EgysKezel
    /// <summary>
    /// Lists the unit links of operator Id. The inner join on IF_EGYSEG = ID_EGYSEG drops links
    /// whose unit is missing or not active ("I"). The unit name is attached from EGYSEG.
    /// </summary>
    public List<EgysKezelRec> GetEgysKezel(decimal Id)
    {
      try
        {
            return (from k in db.EGYSKEZEL
                    join e in db.EGYSEG
                    on k.IF_EGYSEG equals e.ID_EGYSEG
                    where k.IF_KEZELO == Id && e.AKTIVEGYSEG == "I"
                    select new EgysKezelRec(k.IF_KEZELO, k.IF_EGYSEG, e.EGYSEGNEV))
                .ToList();
        }
      catch (DbUpdateException e)
      {
          As.LogTableInsert("GetEgysKezel", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
          return new List<EgysKezelRec>();
      }
      catch (Exception exc)
      {
          As.LogTableInsert("GetEgysKezel", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
          return new List<EgysKezelRec>();
      }
    }
    /// <summary>
    /// Async twin of GetEgysKezel with the same join and filter. On error it returns a new empty
    /// list, never null.
    /// </summary>
    public async Task<List<EgysKezelRec>> GetEgysKezelAsync(decimal Id)
    {
      try
        {
            return await(from k in db.EGYSKEZEL
                    join e in db.EGYSEG
                    on k.IF_EGYSEG equals e.ID_EGYSEG
                    where k.IF_KEZELO == Id && e.AKTIVEGYSEG == "I"
                    select new EgysKezelRec(k.IF_KEZELO, k.IF_EGYSEG, e.EGYSEGNEV))
                .ToListAsync();
        }
      catch (DbUpdateException e)
      {
          await As.LogTableInsertAsync("GetEgysKezel", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
          return new List<EgysKezelRec>();
      }
      catch (Exception exc)
      {
          await As.LogTableInsertAsync("GetEgysKezel", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
          return new List<EgysKezelRec>();
      }
    }
    #endregion
    /// <summary>
    /// Returns every MenuSzerk row ordered by Sorrend, with no unit or type filter. Null text
    /// columns become "", except ParentId, which becomes "0". Unit 0 and an empty param are passed
    /// for the last two record fields.
    /// </summary>
    public List<MenuRec> GetMenuSzerk()
    {
        try
        {
            return db.MenuSzerk
                     .OrderBy(m => m.Sorrend)
                     .Select(m => new MenuRec(m.Id ?? "", m.ParentId ?? "0", m.MenuName ?? "", m.MenuType ?? "", m.MenuIcon ?? "", m.Action ?? "", m.Sorrend, m.Tipus ?? "", m.Modul ?? "", 0, ""))
                     .ToList();             
        }
        catch (DbUpdateException e)
        {
            As.LogTableInsert("GetMenu", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
        catch (Exception exc)
        {
            As.LogTableInsert("GetMenu", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
    }
    /// <summary>
    /// Reads the menu rows for one unit and type ordered by Sorrend, then keeps only the rows the
    /// current rights allow.
    /// </summary>
    public  List<MenuRec> GetMenu(int egyseg, string tipus)
    {
        try
        {
            // Builds the set of right codes once, before the query. Duplicate codes collapse, and
            // a failure here is handled by the same catch blocks as the query.
            var ids =  As.GetJogok().Select(j => j.kod).ToHashSet();
            // The database does the type, unit and order filtering. ToList materializes the rows,
            // so the rights check below runs in memory on records whose null IF_PARAM has already
            // become "". For example, with rights {"A","B"}, rows with param "", "A" and "C" yield
            // "" and "A", still in Sorrend order.
            return  db.EgysegMenuSzerk
                .Where(m => m.Tipus == tipus && m.If_egyseg == egyseg)
                .OrderBy(m => m.Sorrend)
                .Select(m => new MenuRec(m.If_menu ?? "", m.ParentId??"", m.MenuName ?? "", m.MenuType ?? "", m.MenuIcon ?? "", m.Action ?? "", m.Sorrend, m.Tipus ?? "", m.Modul??"",egyseg, m.IF_PARAM??""))
                .ToList()
                .Where(m =>
                    string.IsNullOrEmpty(m.If_param) || ids.Contains(m.If_param)
                )
                .ToList();
        }
        catch (DbUpdateException e)
        {
            As.LogTableInsert("GetMenu", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
        catch (Exception exc)
        {
            As.LogTableInsert("GetMenu", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
    }
    /// <summary>
    /// Async version of GetMenu that also requires Modul to equal modul. Rights are read
    /// synchronously before the await, and the same empty-or-granted param filter is applied after
    /// ToListAsync.
    /// </summary>
    public async Task<List<MenuRec>> GetMenu(int egyseg, string tipus, string modul)
    {
        try
        {
            var ids = As.GetJogok().Select(j => j.kod).ToHashSet();
            return (await db.EgysegMenuSzerk
                .Where(m => m.Tipus == tipus && m.If_egyseg == egyseg && m.Modul == modul)
                .OrderBy(m => m.Sorrend)
                .Select(m => new MenuRec(m.If_menu ?? "", m.ParentId ?? "", m.MenuName ?? "", m.MenuType ?? "", m.MenuIcon ?? "", m.Action ?? "", m.Sorrend, m.Tipus ?? "", m.Modul ?? "", egyseg, m.IF_PARAM ?? ""))
                .ToListAsync())
                .Where(m =>
                    string.IsNullOrEmpty(m.If_param) || ids.Contains(m.If_param)
                )
                .ToList();
        }
        catch (DbUpdateException e)
        {
            await As.LogTableInsertAsync("GetMenu", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
        catch (Exception exc)
        {
            await As.LogTableInsertAsync("GetMenu", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
    }
    /// <summary>
    /// Resolves a login name to the ID_KEZELO of an active operator. The join requires the name to
    /// exist both as an Identity UserName and as a KEZELO BELEPOKOD.
    /// </summary>
    public async Task<decimal> GetIdkezeloAsync(string username)
    {
        try
        {
            // No match returns 0, the default decimal, through SingleOrDefaultAsync. Several
            // matches throw and, like any error, also end in 0, so 0 covers not found, ambiguous
            // and failed.
            return await (
            from k in db.KEZELO
            join a in _userManager.Users
            on k.BELEPOKOD equals a.UserName
            where k.AKTIVKEZELO == "I" && a.UserName == username
            select k.ID_KEZELO
            ).SingleOrDefaultAsync();
        }
        catch (DbUpdateException e)
        {
            await As.LogTableInsertAsync("GetIdkezeloAsync", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return 0;
        }
        catch (Exception exc)
        {
            await As.LogTableInsertAsync("GetIdkezeloAsync", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());

            return 0;
        }

    }
    /// <summary>
    /// Returns the menu rows of one unit whose ParentId equals parentid, in Sorrend order, with no
    /// rights filter. It uses the nine-argument MenuRec constructor, leaving out the unit and param
    /// fields.
    /// </summary>
    public async Task<List<MenuRec>> GetMainMenu(int egyseg, string parentid)
    {
        try
        {
            return await db.EgysegMenuSzerk
                .Where(m => m.ParentId == parentid && m.If_egyseg == egyseg)
                .OrderBy(m => m.Sorrend)
                .Select(m => new MenuRec(m.If_menu ?? "", m.ParentId ?? "", m.MenuName ?? "", m.MenuType ?? "", m.MenuIcon ?? "", m.Action ?? "", m.Sorrend, m.Tipus ?? "", m.Modul ?? ""))
                .ToListAsync();
        }
        catch (DbUpdateException e)
        {
            // Reports under the label "GetMenu".
            await As.LogTableInsertAsync("GetMenu", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
        catch (Exception exc)
        {
            await As.LogTableInsertAsync("GetMenu", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
    }
    /// <summary>
    /// Selects the same rows as the async GetMenu (type, unit and module, ordered by Sorrend). It
    /// applies no GetJogok filter and leaves out the unit and param fields, so rows with a
    /// non-empty IF_PARAM are returned regardless of rights.
    /// </summary>
    public async Task<List<MenuRec>> GetMainMenu(int egyseg, string tipus, string modul)
    {
        try
        {
            return await db.EgysegMenuSzerk
                .Where(m => m.Tipus == tipus && m.If_egyseg == egyseg && m.Modul == modul)
                .OrderBy(m => m.Sorrend)
                .Select(m => new MenuRec(m.If_menu ?? "", m.ParentId ?? "",
                                         m.MenuName ?? "", m.MenuType ?? "", m.MenuIcon ?? "",
                                         m.Action ?? "", m.Sorrend, m.Tipus ?? "",
                                         m.Modul ?? ""))
                .ToListAsync();
        }
        catch (DbUpdateException e)
        {
            await As.LogTableInsertAsync("GetMainMenu", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
        catch (Exception exc)
        {
            await As.LogTableInsertAsync("GetMainMenu", "select", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
            return new List<MenuRec>();
        }
    }
}
