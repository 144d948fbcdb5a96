/*
 * Serves an admin page that lists units. A GET first checks the caller's right to EgysegKarbList
 * through AdminService and, only when it is granted, fills egysegList from AdminService.EgysegList
 * for the view.
 */
using System;
using System.Collections.Generic;
using Elojegyzes.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Bll;
using static Elojegyzes.Models.UserModel;
using Elojegyzes.Data.Entities;
using static System.Net.WebRequestMethods;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Elojegyzes.Web.Pages.Admin
{
    /// <summary>
    /// Binds every public property from request data on POST handlers; GET requests leave them
    /// unbound.
    /// </summary>
    [BindProperties]
    public class EgysegKarbModel : PageModel
    {
        private readonly AdminService ss;

        public EgysegKarbModel(AdminService ss)
        {
            this.ss = ss;
        }

        public List<EgysegKarbListRec> egysegList { get; set; }
        public List<GetJogtetelAct> Jogok { get; set; }

        public IActionResult OnGet()
        {
            // A false result sends the user back to the home page before any data is read.
            if (ss.GetJogok("EgysegKarbList", true) == false)
            {
                return RedirectToPage("/Index");
            }

            egysegList = ss.EgysegList();
            return Page();
        }
    }
}
