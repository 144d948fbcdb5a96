/*
 * Reads rows of FE_VEDOFELSZERELES, inner-joins each to its FE_VEDOFELSZ_TIPUS row to pick up the
 * type's NEV, and maps the pair into SzotarModel.VedofelszRec. One lookup returns a single record
 * by ID_VEDOFELSZ and FI_UZEM; the other returns every record with a given FI_MUNKAKOR. On any
 * exception, both log the method name, "select", the inner exception's message (or the outer one
 * if there is none) and As.GetKezelo() through As.LogTableInsert, then return null or an empty
 * list instead of throwing.
 */
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel;
using System.Text.Json;
using System.Web;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;


namespace Elojegyzes
{
    public partial class SzotarService
    {
        public SzotarModel.VedofelszRec GetVedofelszByFi_Uzem(decimal Id_vedfelsz, decimal Fi_uzem)
        {
            try
            {
                // Because this is an inner join, a row whose FI_VED_FELSZ_TIP has no matching type
                // row is dropped, so this method returns null for it just as for a missing id.
                var q = from w in Db.FE_VEDOFELSZERELES
                        where (w.ID_VEDOFELSZ == Id_vedfelsz && w.FI_UZEM == Fi_uzem)
                        join t in Db.FE_VEDOFELSZ_TIPUS on w.FI_VED_FELSZ_TIP equals t.ID_VED_FELSZ_TIP
                        select new { f = w, t.NEV };
                // The query runs only at FirstOrDefault, inside the try, so database errors land
                // in the catch blocks. With no match it returns null; the ! only silences the
                // nullability warning.
                return q.Select(ft => new SzotarModel.VedofelszRec(
                    ft.f.ID_VEDOFELSZ,
                    ft.f.FI_VED_FELSZ_TIP,
                    ft.f.FI_UZEM,
                    ft.f.FI_MUNKAKOR,
                    ft.f.KOTELEZO,
                    ft.f.idoszak_e,
                    ft.f.idoszak_v,
                    ft.NEV
                )).FirstOrDefault()!;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetVedofelszByFi_Uzem", "select", (e.InnerException?.Message ?? e.Message), As.GetKezelo());
                // Callers must check for null, since a failure and a missing record both give null
                // here.
                return null!;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetVedofelszByFi_Uzem", "select", (e.InnerException?.Message ?? e.Message), As.GetKezelo());
                return null!;
            }
        }

        public List<SzotarModel.VedofelszRec> GetVedofelszekByFi_munkakor(decimal Fi_munkakor)
        {
            try
            {
                var q = from w in Db.FE_VEDOFELSZERELES
                        where (w.FI_MUNKAKOR == Fi_munkakor)
                        join t in Db.FE_VEDOFELSZ_TIPUS on w.FI_VED_FELSZ_TIP equals t.ID_VED_FELSZ_TIP
                        select new { f = w, t.NEV };
                // No OrderBy is applied, so the list order is whatever the database returns.
                // ToList runs the query inside the try.
                return q.Select(ft => new SzotarModel.VedofelszRec(
                    ft.f.ID_VEDOFELSZ,
                    ft.f.FI_VED_FELSZ_TIP,
                    ft.f.FI_UZEM,
                    ft.f.FI_MUNKAKOR,
                    ft.f.KOTELEZO,
                    ft.f.idoszak_e,
                    ft.f.idoszak_v,
                    ft.NEV
                )).ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetVedofelszekByFi_munkakor", "select", (e.InnerException?.Message ?? e.Message), As.GetKezelo());
                // Returning an empty list means callers cannot tell a failed query from a
                // FI_MUNKAKOR with no records.
                return new List<SzotarModel.VedofelszRec> ();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetVedofelszekByFi_munkakor", "select", (e.InnerException?.Message ?? e.Message), As.GetKezelo());
                return new List<SzotarModel.VedofelszRec>();
            }
        }

 
    }
}
