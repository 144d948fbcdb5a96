// Script of /Proforma/Proforma: invoice templates (előszámla) with their items and currency amounts,
// a visit's pro-formas (header, items by hand or from a template, save) and sending the patient to
// Dorlenix as a partner. Posts to the page's handlers through site.js (Elo.*).
(function (w, d) {
    "use strict";
    var E = w.Elo;

    function val(id) { var el = d.getElementById(id); return el ? el.value : ""; }
    function num(v) { return v === "" || v === null || v === undefined ? null : Number(v); }
    function str(v) { return v === "" ? null : v; }

    // A handler's JSON answer: HandlerResult<string> ("" = saved), or the no-right marker.
    function saved(j, ok, okText) {
        if (j === "a1s2d3") { w.location.href = "/"; return; }
        var v = j && (j.value !== undefined ? j.value : j.Value);
        if (v === "") { E.showMessage(okText || "Mentve."); if (ok) ok(); }
        else E.showMessage(!v || v === "*" ? "Nem sikerült a mentés!" : v);
    }

    // Posts a JSON body (for the [FromBody] handlers) and returns the response.
    function postBody(handler, obj) {
        return fetch(w.location.pathname + "?handler=" + handler, {
            method: "POST",
            body: JSON.stringify(obj),
            headers: { "Content-Type": "application/json", "RequestVerificationToken": E.token(), "X-Requested-With": "XMLHttpRequest" },
            credentials: "same-origin"
        });
    }

    function into(selector, html) { var el = d.querySelector(selector); if (el) el.innerHTML = html; }

    // ---- templates ----
    w.GetEloszlak = function () {
        return E.postPartial("GetEloszla", { "getNNRec.Ertek1": "0", "getNNRec.Ertek2": val("eloszlaEgyseg") || "0" }, "#eloszlak");
    };
    w.GetEloszlaC = function (id) {
        return E.postPartial("GetEloszlakC", { "getNRec.Ertek": id }, "#eloszlaEdit");
    };
    w.GetEloszlakCSave = function () {
        return E.post("GetEloszlakCSave", new FormData(d.getElementById("eloszlaCForm")))
            .then(function (r) { return r.json(); })
            .then(function (j) { saved(j, function () { w.ModelRemove("#eloszlaCForm"); w.GetEloszlak(); }); });
    };
    w.GetEloszlaTetel = function (id) {
        return E.post("GetEloszlaTetel", { "getNRec.Ertek": id }).then(function (r) { return r.text(); })
            .then(function (html) { into("#eloszlaTetelek", '<div class="GetEloszlakTetelView">' + html + "</div>"); });
    };
    // Called by _GetEloszlakTetel: the item editor (bsrsz 0 = new item).
    w.GetEloszlaTetelNew = function (eloszla, bsrsz) {
        return E.postPartial("GetEloszlaTetelC", { "getNNRec.Ertek1": eloszla, "getNNRec.Ertek2": bsrsz }, ".GetEloszlakTetelCView");
    };
    function devizak() {
        return Array.prototype.map.call(d.querySelectorAll("#eloszlaDevizak tr.devizaSor"), function (tr) {
            var o = {};
            tr.querySelectorAll("[data-field]").forEach(function (i) { o[i.dataset.field] = i.value; });
            return { Id: num(o.Id) || 0, Fi_eloszla: num(o.Fi_eloszla) || 0, Fi_deviza: o.Fi_deviza, Osszeg: num(o.Osszeg),
                     Devizanev: str(o.Devizanev), Fi_bsrsz: num(o.Fi_bsrsz) || 0, TetelId: num(o.TetelId) };
        });
    }
    w.EloszlaTetelDevizaUj = function () {
        return postBody("EloszlaTetelDevizaMentes", devizak()).then(function (r) { return r.text(); })
            .then(function (html) { into("#eloszlaDevizak", html); });
    };
    w.EloszlaTetelCMentes = function () {
        var o = {};
        d.querySelectorAll("#eloszlaTetelCForm > [data-field], #eloszlaTetelCForm > label > [data-field]").forEach(function (i) { o[i.dataset.field] = i.value; });
        var tetel = { Id_bsrsz: num(o.Id_bsrsz), If_eloszla: num(o.If_eloszla), Afa: str(o.Afa), Erv_tol: str(o.Erv_tol), Erv_ig: str(o.Erv_ig),
                      Megnev: str(o.Megnev), Fszla: str(o.Fszla), Kontir: str(o.Kontir), Fi_beav: num(o.Fi_beav), Fi_testid: num(o.Fi_testid),
                      Megnev_nav: str(o.Megnev_nav), TetelId: num(o.TetelId) };
        var temp = { tetel: JSON.stringify(tetel), devizak: JSON.stringify(devizak()) };
        return postBody("EloszlaTetelCMentes", JSON.stringify(temp)).then(function (r) { return r.json(); })
            .then(function (j) { saved(j, function () { w.GetEloszlaTetel(tetel.If_eloszla); }); });
    };

    // ---- a visit's pro-formas ----
    w.BetegProformaLista = function () {
        return E.postPartial("BetegProformaLista", { "getNRec.Ertek": val("historyId") }, "#proformaLista");
    };
    w.BetegProformaFejNew = function () {
        return E.postPartial("BetegProformaFejNew", { "getNRec.Ertek": val("historyId") }, "#proformaFej").then(function () { return w.ProfTetelNew(); });
    };
    w.BetegProformaFejEdit = function (id) {
        return E.postPartial("BetegProformaFejEdit", { "getNRec.Ertek": id }, "#proformaFej")
            .then(function () { return E.postPartial("ProfTetel", { "getNRec.Ertek": id }, "#profTetelek"); });
    };
    // The item rows on screen, named under the given prefix (SablonRequest. or Proforma.).
    function rows(prefix, fd) {
        fd = fd || new FormData();
        d.querySelectorAll("#profTetelek [name]").forEach(function (i) { fd.append(prefix + i.name, i.value); });
        return fd;
    }
    w.ProfTetelNew = function () {
        return E.postPartial("ProfTetelNew", rows("SablonRequest."), "#profTetelek");
    };
    w.GetEloszlakSearchSimple = function () {
        return E.post("GetEloszlakSearchSimple", { "GetNS.Ertek1": val("profEgyseg") || "0", "GetNS.Ertek2": val("profDeviza") })
            .then(function (r) { return r.text(); })
            .then(function (html) {
                into("#sablonKereso", '<div id="_GetEloszlakSearchSimple">' + html + "</div>");
                var f = d.getElementById("eloszlasearchSimpleInput");
                if (f) f.addEventListener("input", function () {
                    d.querySelectorAll("#getEloszlakTablSimple tbody tr").forEach(function (tr) {
                        tr.style.display = tr.textContent.toLowerCase().indexOf(f.value.toLowerCase()) >= 0 ? "" : "none";
                    });
                });
            });
    };
    // Called by _GetEloszlakSearchSimple: the chosen template's items join the rows on screen.
    w.GetEloszlaTetelKival = function (id) {
        var fd = rows("SablonRequest.");
        fd.append("SablonRequest.Ertek1", id);
        fd.append("SablonRequest.Ertek2", val("profDeviza"));
        return E.postPartial("ProfTetelNewSablon", fd, "#profTetelek").then(function () { w.ModelRemove("#_GetEloszlakSearchSimple"); });
    };
    function proformaForm() {
        var fd = new FormData();
        d.querySelectorAll('#proformaForm [name^="Proforma."]').forEach(function (i) { fd.append(i.name, i.value); });
        return rows("Proforma.", fd);
    }
    w.ProformaSave = function () {
        return E.post("ProformaSave", proformaForm()).then(function (r) { return r.json(); })
            .then(function (j) { saved(j, function () { w.ModelRemove("#proformaForm"); w.BetegProformaLista(); }); });
    };
    w.ImxToProforma = function () {
        return E.post("ImxToProforma", proformaForm()).then(function (r) { return r.json(); })
            .then(function (j) { saved(j, null, "A partner a Dorlenixben van."); });
    };
})(window, document);
