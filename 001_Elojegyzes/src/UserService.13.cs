using Elojegyzes.Data;
using Elojegyzes.Data.Services;
using Elojegyzes.Extensions;
using Elojegyzes.Models;
using Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.DataProtection.AuthenticatedEncryption.ConfigurationModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using static Elojegyzes.UserService;
using School = Elojegyzes.Data.School;
using Vizsga = Elojegyzes.Data.School1;

namespace Elojegyzes
{
    public partial class UserService
    {
        /// <summary>
        /// Jogtétellel rendelkező elemek kigyűjtése a KEZELOJOGADD tábla alapján
        /// </summary>
        public async Task<List<GetJogtetelAct>> GetJogtetelAdd(int kezelo, int egyseg)
        {
            try 
            {
                // The inner join drops any KEZELOJOGADD row whose IF_JOGPAR has no matching
                // _JOGPAR entry. No rows for this operator and unit give an empty list.
                var result = await (from j in db.KEZELOJOGADD
                                    join h in db._JOGPAR on j.IF_JOGPAR equals h.ID_JOGPAR
                                        where j.FI_KEZELO == kezelo && j.FI_EGYSEG == egyseg
                            select new GetJogtetelAct
                            {
                                // IF_JOG true with TIPUS "A" marks a granted item. The withheld
                                // query uses false and "K", so merged lists keep their source.
                                ID_JOGPAR = h.ID_JOGPAR,
                                JOGPARNEV = h.JOGPARNEV,
                                IF_MODUL = h.IF_MODUL,
                                IF_JOG = true,
                                TIPUS = "A"
                            }).ToListAsync();

                return result;
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                // The inner exception's message is preferred because it usually carries the
                // database's own error text. The entry is logged under the operator from
                // GetKezelo, not the kezelo argument.
                await this.As.LogTableInsertAsync("GetJogtetelAdd", "select", (ex.InnerException?.Message ?? ex.Message), this.As.GetKezelo());
                // Failure also yields an empty list, so callers cannot tell a database error from
                // an operator with no grants.
                return new List<GetJogtetelAct>();
            }
            catch (System.Exception ex)
            {
                await this.As.LogTableInsertAsync("GetJogtetelAdd", "select", (ex.InnerException?.Message ?? ex.Message), this.As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
        }

        /// <summary>
        /// Jogtétellel nem rendelkező elemek kigyűjtése a KEZELOJOGKIVETEL tábla alapján
        /// </summary>
        public async Task<List<GetJogtetelAct>> GetJogtetelKivetel(int kezelo, int egyseg)
        {
            try
            {
                // Reads withheld items from KEZELOJOGKIVETEL, with the same join filtering as
                // GetJogtetelAdd.
                var result = await (from j in db.KEZELOJOGKIVETEL
                                    join h in db._JOGPAR on j.IF_JOGPAR equals h.ID_JOGPAR
                                    where j.FI_KEZELO == kezelo && j.FI_EGYSEG == egyseg
                                    select new GetJogtetelAct
                                    {
                                        ID_JOGPAR = h.ID_JOGPAR,
                                        JOGPARNEV = h.JOGPARNEV,
                                        IF_MODUL = h.IF_MODUL,
                                        IF_JOG = false,
                                        TIPUS = "K"
                                    }).ToListAsync();

                return result;
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                await this.As.LogTableInsertAsync("GetJogtetelKivetel", "select", (ex.InnerException?.Message ?? ex.Message), this.As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
            catch (System.Exception ex)
            {
                await this.As.LogTableInsertAsync("GetJogtetelKivetel", "select", (ex.InnerException?.Message ?? ex.Message), this.As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
        }
    }
}
