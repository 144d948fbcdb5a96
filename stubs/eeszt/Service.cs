// Stand-in for the EESZT agent: the sign-in queues. A row is taken once (VALASZ_DATUM or
// EESZT_RESP_DATUM is set when it is answered) and answered as the service would:
//  - EESZT_USERPASS: user name and password; EESZT_TOKEN: and the hardware token's code (OTP);
//    EESZT_MOBILTOKEN: user name and the mobile token's code (MOTP). Accepted: SAML_OK = 'I', the
//    staff member's KEZELO row gets EESZT_USER, EESZT_PASS (not for the mobile token) and VALID_TIME
//    (the time of sign-in, which EESZTService.EesztProcess takes as valid for 15 minutes), and the
//    user has a session here. Refused: SAML_OK stays 'N' and HIBA says why; an EESZT_USERPASS row
//    gets SAML_OK = 'I' all the same (its caller polls SAML_OK until 'I' with no limit, so the answer
//    must end that wait), with HIBA set and no session or VALID_TIME.
//  - EESZT_ESZIG (eID card): a new row (NONCE, UID) gets EESZT_RESP, the authentication request
//    that the card's client signs; when the card's answer arrives (ESZIG_RESP, written by the
//    program's EesztEszigSuccess) and matches the request's UID the sign-in is done as above,
//    else ESZIG_RESP_HIBA says why.
namespace Elojegyzes.EesztStandIn;

public sealed partial class Service(Db db, Store store)
{
    static readonly TimeSpan SessionLength = TimeSpan.FromMinutes(60);
    static DateTime Now => DateTime.Now;

    public void ServeOnce()
    {
        UserPass();
        Token("eeszt_token", "otp", mobile: false);
        Token("eeszt_mobiltoken", "motp", mobile: true);
        Eszig();
        Requests();
        Certificates();
    }

    /// <summary>Takes a row for this agent: true when no other agent answered it meanwhile.</summary>
    bool Take(string table, decimal id) =>
        db.Exec($"UPDATE {table} SET valasz_datum = localtimestamp WHERE id_{table} = @p0 AND valasz_datum IS NULL", id) == 1;

    void UserPass()
    {
        foreach (var r in db.Query("SELECT * FROM eeszt_userpass WHERE valasz_datum IS NULL ORDER BY id_eeszt_userpass"))
        {
            decimal id = r.D("id_eeszt_userpass").Value;
            if (!Take("eeszt_userpass", id)) continue;
            string user = r.S("eeszt_user"), pass = r.S("eeszt_pass");
            string error = CheckPassword(user, pass);
            Answer("eeszt_userpass", id, error);
            if (error != null) db.Exec("UPDATE eeszt_userpass SET saml_ok = 'I' WHERE id_eeszt_userpass = @p0", id);
            if (error == null) SignIn(r.D("fi_kezelo").Value, user, pass);
        }
    }

    void Token(string table, string codeColumn, bool mobile)
    {
        foreach (var r in db.Query($"SELECT * FROM {table} WHERE valasz_datum IS NULL ORDER BY id_{table}"))
        {
            decimal id = r.D("id_" + table).Value;
            if (!Take(table, id)) continue;
            string user = r.S("eeszt_user"), pass = mobile ? null : r.S("eeszt_pass");
            string error = mobile ? (store.Data.Users.ContainsKey(user ?? "") ? null : "Ismeretlen EESZT felhasználó!") : CheckPassword(user, pass);
            if (error == null)
            {
                var u = store.Data.Users[user];
                if (!Totp.Check(mobile ? u.MobileSecret : u.TokenSecret, r.S(codeColumn), DateTime.UtcNow))
                    error = mobile ? "Hibás mobiltoken kód!" : "Hibás token kód!";
            }
            Answer(table, id, error);
            if (error == null) SignIn(r.D("fi_kezelo").Value, user, pass);
        }
    }

    void Eszig()
    {
        foreach (var r in db.Query("SELECT * FROM eeszt_eszig WHERE eeszt_resp_datum IS NULL ORDER BY id_eeszt_eszig"))
        {
            decimal id = r.D("id_eeszt_eszig").Value;
            string user = r.S("eeszt_user");
            bool known = user != null && store.Data.Users.ContainsKey(user);
            string request = known ? $"ESZIG-AUTH|{r.S("nonce")}|{r.S("uid")}|{Now:yyyy-MM-ddTHH:mm:ss}" : null;
            db.Exec("UPDATE eeszt_eszig SET eeszt_resp = @p1, eeszt_resp_hiba = @p2, eeszt_resp_datum = localtimestamp, saml_ok = 'N' WHERE id_eeszt_eszig = @p0 AND eeszt_resp_datum IS NULL",
                id, request, known ? null : "Ismeretlen EESZT felhasználó!");
        }
        foreach (var r in db.Query("SELECT * FROM eeszt_eszig WHERE eszig_resp IS NOT NULL AND eszig_resp_hiba IS NULL AND coalesce(saml_ok, 'N') <> 'I' AND eeszt_resp IS NOT NULL"))
        {
            decimal id = r.D("id_eeszt_eszig").Value;
            if (r.S("eszig_resp") != r.S("uid"))
            {
                db.Exec("UPDATE eeszt_eszig SET eszig_resp_hiba = @p1 WHERE id_eeszt_eszig = @p0", id, "A kártya válasza nem ehhez a kéréshez tartozik!");
                continue;
            }
            if (db.Exec("UPDATE eeszt_eszig SET saml_ok = 'I' WHERE id_eeszt_eszig = @p0 AND coalesce(saml_ok, 'N') <> 'I'", id) == 1)
                SignIn(r.D("fi_kezelo").Value, r.S("eeszt_user"), null);
        }
    }

    string CheckPassword(string user, string pass)
    {
        if (string.IsNullOrEmpty(user) || !store.Data.Users.TryGetValue(user, out var u))
            return "Ismeretlen EESZT felhasználó!";
        return u.Password == pass ? null : "Hibás EESZT jelszó!";
    }

    void Answer(string table, decimal id, string error) =>
        db.Exec($"UPDATE {table} SET saml_ok = @p1, hiba = @p2 WHERE id_{table} = @p0", id, error == null ? "I" : "N", error);

    void SignIn(decimal kezelo, string user, string pass)
    {
        store.Data.Sessions[user] = Now + SessionLength;
        store.Save();
        if (pass != null)
            db.Exec("UPDATE kezelo SET eeszt_user = @p1, eeszt_pass = @p2, valid_time = localtimestamp WHERE id_kezelo = @p0", kezelo, user, pass);
        else
            db.Exec("UPDATE kezelo SET eeszt_user = @p1, valid_time = localtimestamp WHERE id_kezelo = @p0", kezelo, user);
    }
}
