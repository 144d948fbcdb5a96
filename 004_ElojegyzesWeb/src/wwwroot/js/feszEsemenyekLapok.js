// Issue #22: the FESZ visit workspace's panels of the open visit (FESZ/Esemenyek/FeszEsemenyek):
// work restrictions. The visit is the one whose examination sheet is open (#vizsgalatForm's data-hist);
// its examination (ID_VIZSGALAT) is read by the page's Statusz handler.
var feszKorl = (function (E) {
    var allapot = { dolgozo: null, vizsg: null };
    function json(handler, data) { return E.post(handler, data).then(function (r) { return r.json(); }); }
    function uzen(v) { var m = feszEs.ertek(v, "value"); E.showMessage(m || "Nincs változás."); }
    var api = {
        nyit: function () {
            var f = document.getElementById("vizsgalatForm"), hist = f && f.dataset.hist;
            if (!hist) { E.showMessage("Előbb nyissa meg egy esemény vizsgálati lapját."); return Promise.resolve(); }
            return json("Statusz", { "idClass.Id": hist }).then(function (v) {
                allapot.dolgozo = document.getElementById("feszEsemenyek").dataset.dolgozo;
                allapot.vizsg = feszEs.ertek(v, "ID_VIZSGALAT");
                if (!allapot.vizsg) { E.showMessage("Az eseménynek nincs vizsgálata."); return; }
                return api.frissit();
            });
        },
        frissit: function () {
            return E.postPartial("Korlatozasstart", { "getNumberTwoRec.Ertek1": allapot.dolgozo, "getNumberTwoRec.Ertek2": allapot.vizsg }, "#korlPanel");
        },
        segito: function () { return E.postPartial("Korlatozashelper", {}, "#korlSegito"); },
        tipusok: function (kat) { return E.postPartial("Korlatozashelperrows", { "GetString.Ertek": kat }, "#korlSegitoSorok"); },
        felvesz: function (tipus) {
            return json("Korlatozasnew", { "getNumberTwoRec.Ertek1": tipus, "getNumberTwoRec.Ertek2": allapot.vizsg })
                .then(function (v) { uzen(v); return api.frissit(); });
        },
        torol: function (id) {
            return json("Korlatozasdel", { "getNumberTwoRec.Ertek1": id, "getNumberTwoRec.Ertek2": allapot.vizsg })
                .then(function (v) { uzen(v); return api.frissit(); });
        }
    };
    return api;
})(Elo);
