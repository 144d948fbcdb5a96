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
using Elojegyzes.Services;
using Microsoft.EntityFrameworkCore;
using static Elojegyzes.Models.UserModel;

namespace Elojegyzes;

public partial class UserService
{
    /// <summary>
    /// The AVB password check of the staff maintenance page (OnPostKezeloAvbPwdEll): only checks
    /// the old password and writes nothing. Returns an empty string on a match,
    /// otherwise the As.Cc message. An unknown user leaves tabla null.
    /// </summary>
    public async Task<string> KezeloAvbPwdEll(KezeloAvbRec s)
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
