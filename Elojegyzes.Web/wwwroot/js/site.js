// Shared script of the pages: posts to a page handler (?handler=X) with the antiforgery token,
// puts a returned partial into its place, shows a JSON message, keeps the session alive.
(function (w, d) {
    "use strict";

    function token() {
        var t = d.querySelector('input[name="__RequestVerificationToken"]');
        return t ? t.value : "";
    }

    // Posts form fields (object or FormData) to ?handler=name of the current page.
    // Returns the fetch promise of the response.
    function post(handler, data) {
        var body = data instanceof FormData ? data : new URLSearchParams(data || {});
        if (!(body instanceof FormData)) body.append("__RequestVerificationToken", token());
        else if (!body.has("__RequestVerificationToken")) body.append("__RequestVerificationToken", token());
        return fetch(w.location.pathname + "?handler=" + encodeURIComponent(handler), {
            method: "POST",
            body: body,
            headers: { "X-Requested-With": "XMLHttpRequest", "RequestVerificationToken": token() },
            credentials: "same-origin"
        }).then(function (r) {
            popCookie();
            if (r.status === 401) {
                return r.json().then(function (j) { w.location.href = j.redirectUrl || "/Identity/Account/Login"; throw new Error(j.message); });
            }
            return r;
        });
    }

    // Posts and puts the returned HTML into the element of the selector.
    function postPartial(handler, data, selector) {
        return post(handler, data).then(function (r) { return r.text(); }).then(function (html) {
            var el = d.querySelector(selector);
            if (el) el.innerHTML = html;
            return html;
        });
    }

    // Posts and returns the parsed JSON; a "Szoveg" / "message" field is shown.
    function postJson(handler, data) {
        return post(handler, data).then(function (r) { return r.json(); }).then(function (j) {
            var m = j && (j.Szoveg || j.szoveg || j.message);
            if (m) showMessage(m);
            return j;
        });
    }

    function showMessage(text, title) {
        var box = d.createElement("div");
        box.className = "popup";
        box.setAttribute("role", "dialog");
        var s = d.createElement("strong"); s.textContent = title || "Üzenet!";
        var p = d.createElement("span"); p.className = "popup-szoveg"; p.textContent = text;
        var b = d.createElement("button"); b.type = "button"; b.textContent = "OK";
        b.onclick = function () { box.remove(); };
        box.appendChild(s); box.appendChild(p); box.appendChild(b);
        d.body.appendChild(box);
    }

    // The message a service left in the "popmessage" cookie (AdminService.SetPop): shown once, then cleared.
    function popCookie() {
        var m = d.cookie.match(/(?:^|; )popmessage=([^;]*)/);
        if (!m) return;
        d.cookie = "popmessage=; path=/; max-age=0";
        if (m[1]) showMessage(decodeURIComponent(m[1]));
    }
    popCookie();

    // Functions that the views' modal headers call.
    w.ModelRemove = function (selector) { var el = d.querySelector(selector); if (el) el.remove(); };
    w.ModelHide = function (selector) { var el = d.querySelector(selector); if (el) el.style.display = "none"; };

    // Session keep-alive: the KeepAlive page extends the signed-in session while the page is open.
    function keepAlive() {
        fetch("/KeepAlive", {
            method: "POST",
            headers: { "Content-Type": "application/json", "RequestVerificationToken": token(), "X-Requested-With": "XMLHttpRequest" },
            body: JSON.stringify({ context: w.location.pathname }),
            credentials: "same-origin"
        }).catch(function () { });
    }
    if (d.getElementById("logout") && token()) w.setInterval(keepAlive, 5 * 60 * 1000);

    // Delete icon of a lookup-table row (Pages/Szotarak/Szotarak/_{TABLE}.cshtml): deletes the row by
    // its key ("id|modul" for _JOGPAR) and puts the table, read again, into #szotar. A failed delete
    // (e.g. a row never saved) leaves the table as it is and shows the handler's { value } message.
    w.Menudel = function (kulcs, tabla) {
        return post("SzotarDel", { "getISRec.Ertek1": kulcs, "getISRec.Ertek2": tabla }).then(function (r) {
            return r.text().then(function (html) {
                if (!r.ok) { showMessage("Nem sikerült a törlés."); return; }
                if ((r.headers.get("Content-Type") || "").indexOf("json") >= 0) { showMessage(JSON.parse(html).value); return; }
                d.querySelector("#szotar").innerHTML = html;
            });
        });
    };

    // A form with data-target="selector" posts through fetch; the returned partial goes into that element
    // (also for forms inside partials loaded this way).
    d.addEventListener("submit", function (e) {
        var f = e.target, sel = f.getAttribute && f.getAttribute("data-target");
        if (!sel) return;
        e.preventDefault();
        fetch(f.action, { method: "POST", body: new FormData(f), headers: { "X-Requested-With": "XMLHttpRequest" }, credentials: "same-origin" })
            .then(function (r) { popCookie(); return r.text(); })
            .then(function (html) { var el = d.querySelector(sel); if (el) el.innerHTML = html; });
    });

    // Encrypts ids for a handler that reads them with AdminService.GetValue: gets the one-time key
    // (/IdKey), encrypts each value with CryptoJS AES (~/lib/crypto-js/crypto-js.js on the page) and
    // returns the URL-safe base64 texts; an empty value is sent as 0.
    function encrypt(values) {
        return fetch("/IdKey", {
            method: "POST",
            headers: { "X-Requested-With": "XMLHttpRequest", "RequestVerificationToken": token() },
            credentials: "same-origin"
        }).then(function (r) { return r.json(); }).then(function (j) {
            return values.map(function (v) {
                var text = v === null || v === undefined || String(v).trim() === "" ? "0" : String(v).trim();
                return w.CryptoJS.AES.encrypt(text, j.value).toString().replace(/\+/g, "-").replace(/\//g, "_");
            });
        });
    }

    w.Elo = { post: post, postPartial: postPartial, postJson: postJson, showMessage: showMessage, token: token, encrypt: encrypt };
})(window, document);
