// Script of /BRITERIO/Recept/GYSE: medical aids of a worker on the PUPHAX tables: search, the aid's
// data, its form (size, side, body region, wear time, use), a list of several aids kept here until
// saved (the save queues the EESZT e-prescription), the specialist opinion and the errors list.
// Posts to the page's handlers through site.js (Elo.*).
(function (w, d) {
    "use strict";
    var E = w.Elo;

    function val(id) { var el = d.getElementById(id); return el ? el.value : ""; }
    function into(selector, html) { var el = d.querySelector(selector); if (el) el.innerHTML = html; }
    function beteg() { return val("Id_Beteg"); }
    function esemeny() { return val("Id_Esem"); }
    function partial(handler, data, selector) { return E.postPartial(handler, data, selector); }
    function jog(j) { if (j === "a1s2d3") { w.location.href = "/"; return false; } return true; }

    // The aids of the order, as GYSESaveRecord objects.
    var tetelek = [];
    function joined() { return tetelek.map(function (t) { return JSON.stringify(t); }).join(","); }
    function lista() {
        if (tetelek.length === 0) { into("#gyseTermekek", ""); return Promise.resolve(); }
        return partial("TobbTermRecepthez", { "getString.Ertek": joined() }, "#gyseTermekek");
    }
    function valasztott(ttt) {
        return { "GyValasztSzakv.DrugTTT": ttt, "GyValasztSzakv.BetegId": beteg(), "GyValasztSzakv.EsemId": esemeny(),
                 "GyValasztSzakv.Adagol": "", "GyValasztSzakv.BNO": val("gyseBno"), "gyValaszt.DrugTTT": ttt };
    }

    // ---- patient card, search ----
    w.BetegInformacio = function () { return partial("BetegInformacio", { "GyValasztSzakv.BetegId": beteg() }, "#betegInfo"); };
    w.GyseKereses = function () { return partial("Kereso", {}, "#gyseKereso"); };
    // The search form (_GyogyszKereso) calls GyogyszLista.
    w.GyogyszLista = function () {
        return partial("GyogyszLista", new FormData(d.getElementById("gyogyszKeresoForm")), "#gyseLista");
    };
    w.GyseInfo = function (ttt) { return partial("KivalasztottGyogyszerInfo", { "gyInfoPop.DrugTTT": ttt, "gyInfoPop.popup": "false" }, "#gyseInfo"); };
    w.GyseValaszt = function (ttt) { into("#gyseHibak", ""); return partial("KivalasztottGyogyszer", valasztott(ttt), "#gyseAdagol"); };

    // ---- the aid's form ----
    function urlap() {
        var o = {};
        d.querySelectorAll("#gyseForm [data-field]").forEach(function (el) {
            var k = el.getAttribute("data-field");
            if (el.type === "checkbox") o[k] = el.checked;
            else if (el.hasAttribute("data-num")) o[k] = el.value === "" ? null : Number(el.value);
            else if (el.type === "date") o[k] = el.value === "" ? null : el.value;
            else o[k] = el.value;
        });
        ["Gyakorisag1", "Gyakorisag2", "KihordIdo", "KolcsIdo"].forEach(function (k) { if (o[k] === null) o[k] = 0; });
        return o;
    }
    // What the aid's subsidy categories and ISO class (GetLifeSpanByTTT) allow for this patient.
    function hibak(o) {
        var h = [], kat = [];
        try { kat = JSON.parse(val("gyseLifespan") || "[]") || []; } catch (e) { kat = []; }
        var szul = val("gyseBetegSzuldat"), neme = val("gyseBetegNeme");
        if (!(o.FelirtMennyiseg > 0)) h.push("A mennyiség legalább 1 legyen!");
        if (kat.length > 0) {
            if (szul) {
                var sz = new Date(szul), ma = new Date(), kor = ma.getFullYear() - sz.getFullYear();
                if (ma.getMonth() < sz.getMonth() || (ma.getMonth() === sz.getMonth() && ma.getDate() < sz.getDate())) kor--;
                var jo = kat.some(function (k) { return (k.Min_Age == null || kor >= k.Min_Age) && (k.Max_Age == null || kor <= k.Max_Age); });
                if (!jo) h.push("A beteg életkora (" + kor + " év) egyik támogatási kategóriának sem felel meg!");
            }
            if (neme && kat.every(function (k) { return k.Nem != null && k.Nem !== 0 && String(k.Nem) !== neme; }))
                h.push("A segédeszköz a beteg nemének nem rendelhető!");
            if (kat[0].Oldalisag === 1 && !o.Oldalisag) h.push("Az oldaliságot meg kell adni!");
        }
        return h;
    }
    w.GyseListahoz = function () {
        var o = urlap(), h = hibak(o);
        if (h.length > 0) {
            var data = {};
            h.forEach(function (t, i) { data["ReceptHibak[" + i + "]"] = t; });
            return partial("ReceptHibak", data, "#gyseHibak");
        }
        into("#gyseHibak", "");
        tetelek.push(o);
        into("#gyseAdagol", "");
        return lista();
    };
    // A row's button of _GYSEtermlista takes the aid back into the form.
    d.addEventListener("click", function (e) {
        var b = e.target.closest && e.target.closest(".selectTermBack");
        if (!b) return;
        var item = b.getAttribute("data-item");
        var i = Array.prototype.indexOf.call(d.querySelectorAll("#gyseTermekek .selectTermBack"), b);
        if (i > -1) tetelek.splice(i, 1);
        partial("ListabolAdag", { "getString.Ertek": item, "GyValasztSzakv.BetegId": beteg(), "GyValasztSzakv.EsemId": esemeny() }, "#gyseAdagol")
            .then(lista);
    });
    w.BigSzovegInp = function (id) {
        return partial("BigSzovegInp", { "gombText.btnText": id, "gombText.szoveg": val(id) }, "#szovegNagy");
    };
    w.SzovegNagyVissza = function (id) {
        var el = d.getElementById(id); if (el) el.value = val("szovegNagyText");
        into("#szovegNagy", "");
    };

    // ---- save: the order and its EESZT e-prescription ----
    w.SaveGYSE = function () {
        return E.post("SaveGYSE", { "getString.Ertek": joined() }).then(function (r) { return r.json(); }).then(function (j) {
            if (!jog(j)) return;
            if (j.gyseid === "") {
                tetelek = []; lista();
                E.showMessage("A rendelés mentve, az e-recept az EESZT-nek elküldve.");
            } else E.showMessage(j.gyseid || "Nem sikerült a mentés.");
        });
    };

    // ---- specialist opinion ----
    w.SzakvLetrehoz = function () { return partial("SzakvLetrehoz", valasztott(val("gyseTTT")), "#szakvelemeny"); };
    w.BnoSzakvhoz = function () { return partial("BnoSzakvhoz", valasztott(val("szakvTTT")), "#szakvBnoLista"); };
    w.SzakvBnoValaszt = function (code) { var el = d.getElementById("szakvBno"); if (el) el.value = code; into("#szakvBnoLista", ""); };
    w.SaveSzakvelemeny = function () {
        var fd = new FormData(d.getElementById("szakvForm"));
        fd.set("SzakvelMentes.EsemId", esemeny());
        fd.set("SzakvelMentes.BetegId", beteg());
        return E.post("SaveSzakvelemeny", fd).then(function (r) { return r.json(); }).then(function (j) {
            if (!jog(j)) return;
            if (j.gyseid === "") { E.showMessage("A szakvélemény mentve."); d.getElementById("szakvMentesBtn").disabled = true; }
            else E.showMessage(j.gyseid || "Nem sikerült a mentés.");
        });
    };

    if (d.getElementById("gysePage") && Number(beteg()) > 0) w.BetegInformacio();
})(window, document);
