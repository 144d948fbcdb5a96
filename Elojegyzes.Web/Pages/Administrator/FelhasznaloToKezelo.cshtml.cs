/*
 * Manages Felhasznalo-to-Kezelo links and the Administrators role. GET lists the links for the
 * session user idkezelo. ActiveUser and ActiveUserDel set or remove a link and return a
 * FelhesznaloKezeloRec as JSON, which is filled in only on success. The UserAdmin handlers query,
 * add or remove the Administrators role for idClass.Id and turn the service reply into a message.
 */
using Elojegyzes.Bll;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages.Administrator;
[BindProperties]
public class FelhasznaloToKezeloModel : PageModel
{
    private readonly ElojegyzesService es;
    private readonly UserService us;
    private readonly FESZService fe;
    public List<FelhesznaloKezeloRec> GetFelhesznaloKezelo { get; set; }
    public IdClass idClass { get; set; }
    public GetNumberTwoRec getNumberTwo { get; set; }
    public FelhasznaloToKezeloModel(ElojegyzesService es, UserService us, FESZService fe)
    {
        this.es = es;
        this.us = us;
        this.fe = fe;
    }
    public IActionResult OnGet(String ok)
    {
        // The firstlogin flag is read and then cleared, so the R bypass of the FelhToKez check
        // lasts one request; for example, a first visit with R passes, but a reload needs the
        // right.
        String fl = HttpContext.Session.GetString("firstlogin") ?? "";
        HttpContext.Session.SetString("firstlogin", "");
        if (fl != "R" && !fe.As.GetJogok("FelhToKez")) return RedirectToPage("/Index");
        // GetValueOrDefault gives 0 when idkezelo is missing instead of throwing.
        Int32 ID_USER = HttpContext.Session.GetInt32("idkezelo").GetValueOrDefault();
        GetFelhesznaloKezelo = es.GetFelhasznloToKezelo(ID_USER);
        return Page();
    }
    public JsonResult OnPostActiveUser()
    {
        // The client gets this default record of zeros and empty strings whenever the service
        // returns a non-empty error.
        FelhesznaloKezeloRec GetFelhesznaloKezelo = new FelhesznaloKezeloRec(0, "", "", 0, "");
        String er = es.SetFelhasznaloToKezelo(getNumberTwo.Ertek1.Value, getNumberTwo.Ertek2.Value, HttpContext);
        if (er == "")
        {
            KezeloFullRec kz = us.GetKezelo(getNumberTwo.Ertek1.Value);
            // If GetKezelo finds nothing, the default record is still returned even though the
            // link call succeeded.
            if (kz != null)
            {
                GetFelhesznaloKezelo = new FelhesznaloKezeloRec(0, "", "", getNumberTwo.Ertek1.Value, kz.BELEPOKOD, kz.KEZELONEV, kz.AKTIVKEZELO, 0);
            }
        }
        return new JsonResult(GetFelhesznaloKezelo);
    }
    public JsonResult OnPostActiveUserDel()
    {
        FelhesznaloKezeloRec GetFelhesznaloKezelo = new FelhesznaloKezeloRec(0, "", "", 0, "");
        // Only Ertek2 is used for deletion; on success the returned record carries "T" as its last
        // value.
        String er = es.DelFelhasznaloToKezelo(getNumberTwo.Ertek2.Value, HttpContext);
        if (er == "")
        {
            GetFelhesznaloKezelo = new FelhesznaloKezeloRec(0, "", "", 0, "", "T");
        }
        return new JsonResult(GetFelhesznaloKezelo);
    }
    public async Task<JsonResult> OnPostUserAdmin()
    {
        String er;
        // The role query reply is passed to the client unchanged.
        er = await us.GetUserRole((int)idClass.Id, "Administrators");
        return new JsonResult(new RoleMaintenanceResult<string>(er));
    }
    public async Task<JsonResult> OnPostUserAdminAdd()
    {
        String er;
        // Either FelhToKez or GetJogokRoot allows the change; with neither, the failure message is
        // returned and the service is never called.
        if (!fe.As.GetJogok("FelhToKez") && !fe.As.GetJogokRoot()) return new JsonResult(new RoleMaintenanceResult<string>("Nem sikerült a szerepkör hozzáadása!"));
        er = await us.UserRoleAdd((int)idClass.Id, "Administrators");
        // Only "I" counts as success, and any other reply becomes the failure message.
        if (er == "I")
        {
            er = "Sikerült a szerepkör hozzáadása!";
        }
        else
        {
            er = "Nem sikerült a szerepkör hozzáadása!";
        }
        return new JsonResult(new RoleMaintenanceResult<string>(er));
    }
    public async Task<JsonResult> OnPostUserAdminDel()
    {
        String er;
        if (!fe.As.GetJogok("FelhToKez") && !fe.As.GetJogokRoot()) return new JsonResult(new RoleMaintenanceResult<string>("Nem sikerült a szerepkör törlése!"));
        er = await us.UserRoleDel((int)idClass.Id, "Administrators");
        if (er == "I")
        {
            er = "Sikerült a szerepkör törlése!";
        }
        else
        {
            er = "Nem sikerült a szerepkör törlése!";
        }
        return new JsonResult(new RoleMaintenanceResult<string>(er));
    }
}
