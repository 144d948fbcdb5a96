// Issue #24: the FESZ visit workspace's panels (FESZ/Esemenyek/FeszEsemenyek): the insurer (OEP) codes of the
// open visit with its referrers and recall, the worker's EESZT referrals, earlier prescriptions and medical
// aids, and EESZT prescriptions. The visit is the one whose examination sheet is open (#vizsgalatForm's
// data-hist), as for the work restrictions (feszEsemenyekLapok.js).
var feszLapok24 = (function (E) {
    var root = function () { return document.getElementById("feszEsemenyek").dataset; };
    return {
        json: function (handler, data) { return E.post(handler, data).then(function (r) { return r.json(); }); },
        uzen: function (v, ok) { var m = feszEs.ertek(v, "value"); E.showMessage(m || ok || "Sikeres mentés."); return m; },
        hist: function () {
            var f = document.getElementById("vizsgalatForm"), h = f && f.dataset.hist;
            if (!h) E.showMessage("Előbb nyissa meg egy esemény vizsgálati lapját.");
            return h;
        },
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
})(Elo, feszLapok24);
