// The FESZ visit workspace's panels (FESZ/Esemenyek/FeszEsemenyek): the insurer (OEP) codes of the
// open visit with its referrers and recall, the worker's EESZT referrals, earlier prescriptions and medical
// aids, and EESZT prescriptions. The visit is the one whose examination sheet is open (#vizsgalatForm's
// data-hist), as for the work restrictions (feszEsemenyekLapok.js).
var feszLapokOep = (function (E) {
    var root = function () { return document.getElementById("feszEsemenyek").dataset; };
    return {
        json: feszEs.json,
        uzen: function (v, ok) { var m = feszEs.ertek(v, "value"); E.showMessage(m || ok || "Sikeres mentés."); return m; },
        hist: feszNyitottEsemeny,
        beteg: function () { return root().beteg; },
        kezelo: function () { return root().kezelo; }
    };
})(Elo);

var feszOep = (function (E, L) {
    var allapot = { hist: null };
    function nev(handler, id, hova) {
        if (!id) { document.getElementById(hova).textContent = ""; return Promise.resolve(); }
        return L.json(handler, { "getNumberRec.Ertek": id }).then(function (v) { document.getElementById(hova).textContent = feszEs.ertek(v, "value") || ""; });
    }
    // A search with a code and a name: both given → the code prefix AND the name part (...List1), else one field
    // matches the code prefix OR the name part.
    function keres(handler, kod, nevResz, hova) {
        kod = document.getElementById(kod).value.trim(); nevResz = document.getElementById(nevResz).value.trim();
        if (kod && nevResz)
            return E.postPartial(handler + "1", { "getStringTwoRec.Ertek1": kod, "getStringTwoRec.Ertek2": nevResz }, hova);
        return E.postPartial(handler, { "Getstring.Ertek": kod || nevResz }, hova);
    }
    var api = {
        nyit: function (hist) {
            hist = hist || L.hist();
            if (!hist) return Promise.resolve();
            allapot.hist = hist;
            return E.postPartial("OEPPontStart", { "getNumberRec.Ertek": hist }, "#oepPanel").then(api.elonevek);
        },
        // The names of the referrers already on the visit.
        elonevek: function () {
            return Promise.all([
                nev("BekorvPreLoad", (document.getElementById("oepBekorvKod") || {}).value, "oepBekorvNev"),
                nev("BekuldIntPreLoad", (document.getElementById("oepBekKod") || {}).value, "oepBekNev")
            ]);
        },
        orvosok: function () { return keres("BekuldoOrvosokList", "oepBekorvKod_", "oepBekorvNev_", "#oepBekorvLista"); },
        intezmenyek: function () { return keres("BekuldoIntezmList", "oepBekKod_", "oepBekNev_", "#oepBekLista"); },
        orvosValaszt: function (id, n) {
            document.getElementById("oepBekorvKod").value = id; document.getElementById("oepBekorvNev").textContent = n;
            document.getElementById("oepBekorvLista").innerHTML = "";
        },
        intezmenyValaszt: function (id, n) {
            document.getElementById("oepBekKod").value = id; document.getElementById("oepBekNev").textContent = n;
            document.getElementById("oepBekLista").innerHTML = "";
        },
        ment: function (form) {
            return L.json("SaveOepPontok", new FormData(form)).then(function (v) { L.uzen(v); return api.nyit(allapot.hist); });
        },
        visszarendel: function () {
            var ido = document.getElementById("oepVisszrendIdo").value;
            return L.json("SaveOepVisszrendido", { "GISDSRec.Ertek1": allapot.hist, "GISDSRec.Ertek3": ido })
                .then(function (v) { L.uzen(v); return api.nyit(allapot.hist); });
        },
        // The recall is the patient's card entry (KARTONOZO) at the recall time in the visit's unit.
        visszarendelesTorol: function (ido) {
            var f = document.getElementById("oepForm");
            return L.json("VisszarendelesDel", { "GISDSRec.Ertek1": f.dataset.egyseg, "GISDSRec.Ertek2": L.beteg(), "GISDSRec.Ertek3": ido, "GISDSRec.Ertek4": allapot.hist })
                .then(function (v) { L.uzen(v, "A visszarendelés törölve."); return api.nyit(allapot.hist); });
        }
    };
    return api;
})(Elo, feszLapokOep);

// Earlier prescriptions (_KorabbiReceptekTabla) and medical aids (_KorabbiGYSEkTabla) of the patient for the open
// visit, and his EESZT prescriptions (_EesztReceptekLista). A new prescription or aid, or one written again, is
// written on the prescription page (/FESZ/Recept/Recept) or the aid page (/BRITERIO/Recept/GYSE) of the visit.
var feszRecept = (function (E, L) {
    function mutat(sel) { var el = document.querySelector(sel); el.style.display = ""; return sel; }
    function lap(utvonal) {
        var h = document.getElementById("Id_history_korabbireceptekhez"), b = document.getElementById("Id_beteg_korabbireceptekhez");
        location.href = utvonal + "?beteg=" + encodeURIComponent(b.value) + "&esemeny=" + encodeURIComponent(h.value);
    }
    var api = {
        receptek: function () {
            var hist = L.hist();
            if (!hist) return Promise.resolve();
            return E.postPartial("Receptek", { "getNumberTwoRec.Ertek1": hist, "getNumberTwoRec.Ertek2": L.beteg() }, mutat("#receptekview"));
        },
        gysek: function () {
            var hist = L.hist();
            if (!hist) return Promise.resolve();
            return E.postPartial("GYSEk", { "getNumberTwoRec.Ertek1": hist, "getNumberTwoRec.Ertek2": L.beteg() }, mutat("#GYSEkview"));
        },
        eeszt: function () {
            return E.postPartial("EesztReceptek", { "getNumberTwoRec.Ertek1": L.beteg(), "getNumberTwoRec.Ertek2": L.kezelo() }, "#eesztReceptekview");
        },
        eesztKeres: function (form) {
            var d = new FormData(form);
            d.append("getNumberTwoRec.Ertek1", L.beteg()); d.append("getNumberTwoRec.Ertek2", L.kezelo());
            return E.postPartial("EesztReceptekKereses", d, "#eesztReceptekview");
        },
        ujRecept: function () { lap("/FESZ/Recept/Recept"); },
        ujGyse: function () { lap("/BRITERIO/Recept/GYSE"); }
    };
    return api;
})(Elo, feszLapokOep);
// The names the earlier-prescription tables call.
function receptKereses() { feszRecept.ujRecept(); }
function KorabbiReceptUjra() { feszRecept.ujRecept(); }
function BackToEsemeny() { ModelHide("#receptekview"); }
function NewGyse() { feszRecept.ujGyse(); }

// The patient's EESZT referrals: the ones written here (_EesztBeutaloList), new / edit (_EesztBeutaloEdit) and
// save, the ones found in the EESZT (_EesztBeutaloKeresesList). A saved referral is sent to the EESZT agent
// (BEU addReferral, KERES = its id) through the EESZT helper console's queue handler (/Admin/EesztSeged,
// EesztProcess; right EESZTsegedPage, the staff member signed in to the EESZT there), ids encrypted as it reads them.
var feszBeutalo = (function (E, L) {
    var api = {
        lista: function () { return E.postPartial("EesztBeutaloList", { "getNumberRec.Ertek": L.beteg() }, "#beutaloPanel"); },
        kereses: function () { return E.postPartial("EesztBeutaloKeresesList", { "getNumberRec.Ertek": L.beteg() }, "#beutaloKeresesPanel"); },
        uj: function () {
            var hist = L.hist();
            if (!hist) return Promise.resolve();
            return E.postPartial("EesztBeutaloCreate", { "Get4N.Ertek1": 0, "Get4N.Ertek2": hist, "Get4N.Ertek3": L.beteg(), "Get4N.Ertek4": L.kezelo() }, "#beutaloEditPanel");
        },
        szerk: function (id, hist) {
            return E.postPartial("EesztBeutaloEdit", { "Get4N.Ertek1": id, "Get4N.Ertek2": L.beteg(), "Get4N.Ertek3": hist, "Get4N.Ertek4": L.kezelo() }, "#beutaloEditPanel");
        },
        ment: function (form) {
            return L.json("EesztBeutaloSave", new FormData(form)).then(function (v) {
                var m = feszEs.ertek(v, "value") || "";
                if (m.charAt(0) === "*") { E.showMessage("Sikeres mentés."); document.getElementById("beutaloEditPanel").innerHTML = ""; return api.lista(); }
                E.showMessage(m);
            });
        },
        kuld: function (id, hist) {
            return E.encrypt([L.kezelo(), hist, 0, document.getElementById("feszEsemenyek").dataset.egyseg, L.beteg()]).then(function (e) {
                var d = new URLSearchParams({
                    "processH.Il_kezelo": e[0], "processH.Modul": "BEU", "processH.Fuggveny": "addReferral", "processH.Il_history": e[1],
                    "processH.ExtraParam": id, "processH.Il_vizsker": e[2], "processH.Il_egyseg": e[3], "processH.Close": "false", "processH.Il_beteg": e[4],
                    "__RequestVerificationToken": E.token()
                });
                return fetch("/Admin/EesztSeged?handler=EesztProcess", { method: "POST", body: d, credentials: "same-origin", headers: { "X-Requested-With": "XMLHttpRequest" } });
            }).then(function (r) { return r.json(); }).then(function (v) {
                var m = feszEs.ertek(v, "value");
                E.showMessage(m || (v === "a1s2d3" ? "Nincs joga az EESZT küldéshez." : "A beutaló az EESZT-nek elküldve; az állapota a lista frissítésekor látszik."));
            });
        }
    };
    return api;
})(Elo, feszLapokOep);
