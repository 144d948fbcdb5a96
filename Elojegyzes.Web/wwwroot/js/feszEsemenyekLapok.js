// The FESZ visit workspace's panels of the open visit (FESZ/Esemenyek/FeszEsemenyek):
// work restrictions, diagnoses (BNO), procedures (OENO). The visit is the one whose examination sheet is
// open (#vizsgalatForm's data-hist); its examination (ID_VIZSGALAT) is read by the page's Statusz handler.
var feszKorl = (function (E) {
    var allapot = { dolgozo: null, vizsg: null };
    var json = feszEs.json;
    function uzen(v) { var m = feszEs.ertek(v, "value"); E.showMessage(m || "Nincs változás."); }
    var api = {
        nyit: function () {
            var hist = feszNyitottEsemeny();
            if (!hist) return Promise.resolve();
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

// The open visit (its id from the examination sheet), or null with a message.
function feszNyitottEsemeny() {
    var f = document.getElementById("vizsgalatForm"), hist = f && f.dataset.hist;
    if (!hist) Elo.showMessage("Előbb nyissa meg egy esemény vizsgálati lapját.");
    return hist || null;
}
// A JSON answer of the handlers: "" done, "*" failed, a string alone = no right, else the message.
function feszValasz(v, kesz) {
    if (typeof v === "string") { Elo.showMessage("Nincs jogosultsága."); return false; }
    var m = feszEs.ertek(v, "value");
    Elo.showMessage(!m ? kesz : (m === "*" ? "Nem sikerült a mentés!" : m));
    return !m;
}

// Diagnoses of the open visit: the panel (Diagnozisstart), the visit's list (Diagnozisact), the lists to
// add from, add (Bnoinsert), delete (Bnodel), type (DiagtipMod), the unit's favourites (BnoStar, BnoStarLe).
var feszBno = (function (E) {
    var root = function () { return document.getElementById("feszEsemenyek"); };
    var hist = null;
    var json = feszEs.json;
    function lista(handler, data) { return E.postPartial(handler, data || {}, "#bnoLista"); }
    var api = {
        nyit: function () {
            hist = feszNyitottEsemeny();
            if (!hist) return Promise.resolve();
            return E.postPartial("Diagnozisstart", {}, "#bnoPanel").then(function () {
                var elso = document.getElementById("bnoSzerk").dataset.lista;
                return api.frissit().then(elso === "1" ? api.korabbi : api.egyseg);
            });
        },
        frissit: function () { return E.postPartial("Diagnozisact", { "idClass.Id": hist }, "#bnoAct"); },
        korabbi: function () {
            return lista("Diagnoziskorabbi", { "getNumberThreeRec.Ertek1": root().dataset.beteg, "getNumberThreeRec.Ertek2": hist, "getNumberThreeRec.Ertek3": 0 });
        },
        egyseg: function () { return lista("Egysbno"); },
        kereses: function () { return lista("Bnosearch"); },
        keres: function (form) { return lista("Bnosearch", new FormData(form)); },
        fa: function () {
            return lista("Bnotree").then(function () {
                var ul = document.querySelector("#bnoFa .bnoFaSorok");
                return E.postPartial("Bnotreerows", { "getNumberRec.Ertek": ul.dataset.szulo }, "#bnoFa .bnoFaSorok");
            });
        },
        faNyit: function (gomb) {
            var li = gomb.closest("li"), ul = li.querySelector(".bnoFaSorok");
            return E.post("Bnotreerows", { "getNumberRec.Ertek": li.dataset.id }).then(function (r) { return r.text(); })
                .then(function (html) { ul.innerHTML = html.trim() || "<li>–</li>"; });
        },
        felvesz: function (bno) {
            return json("Bnoinsert", { "getNumberTwoRec.Ertek1": bno, "getNumberTwoRec.Ertek2": hist })
                .then(function (v) { feszValasz(v, "A diagnózis felvéve."); return api.frissit(); });
        },
        torol: function (id) {
            return json("Bnodel", { "getNumberTwoRec.Ertek1": id })
                .then(function (v) { feszValasz(v, "A diagnózis törölve."); return api.frissit(); });
        },
        tipus: function (id, tipus) {
            return json("DiagtipMod", { "getStringTwoRec.Ertek1": tipus, "getStringTwoRec.Ertek2": id })
                .then(function (v) { feszValasz(v, "A diagnózis típusa módosítva."); return api.frissit(); });
        },
        kedvenc: function (bno) {
            return json("BnoStar", { "idClass.Id": bno }).then(function (v) { feszValasz(v, "Az egység kedvencei közé téve."); return api.frissit(); });
        },
        kedvencLe: function (bno) {
            return json("BnoStarLe", { "idClass.Id": bno }).then(function (v) {
                feszValasz(v, "Levéve az egység kedvencei közül.");
                return api.frissit().then(function () { if (document.querySelector("#bnoLista .bnoEgyseg")) return api.egyseg(); });
            });
        }
    };
    return api;
})(Elo);
// The names the shared partials (_DiagnozisAct, _DiagnozisKorabbi) call.
function diagnozisFelvesz(gomb) { return feszBno.felvesz(gomb.dataset.diagkod); }
function diagnozisTorol(gomb) { return feszBno.torol(gomb.dataset.id); }
function diagnozisTipus(sel) { return feszBno.tipus(sel.dataset.id, sel.value); }

// Procedures of the open visit: the panel (Beavatkstart), the visit's list (Beavatkact), the lists to add
// from, add (Oenoinsert, kind "V"), delete (Oenodel), kind (BeavjellegMod) and quantity (BeavMennyMod),
// the unit's list (BeavStar, BeavStarLe).
var feszBeav = (function (E) {
    var root = function () { return document.getElementById("feszEsemenyek"); };
    var hist = null;
    var json = feszEs.json;
    function lista(handler, data) { return E.postPartial(handler, data || {}, "#beavLista"); }
    var api = {
        nyit: function () {
            hist = feszNyitottEsemeny();
            if (!hist) return Promise.resolve();
            return E.postPartial("Beavatkstart", {}, "#beavPanel").then(function () {
                var elso = document.getElementById("beavSzerk").dataset.lista;
                return api.frissit().then(elso === "1" ? api.korabbi : api.egyseg);
            });
        },
        frissit: function () { return E.postPartial("Beavatkact", { "idClass.Id": hist }, "#beavAct"); },
        korabbi: function () {
            return lista("Beavatkkorabbi", { "getNumberThreeRec.Ertek1": root().dataset.beteg, "getNumberThreeRec.Ertek2": hist, "getNumberThreeRec.Ertek3": 0 });
        },
        egyseg: function () { return lista("EgysOeno"); },
        keres: function (form) { return lista("OenoSearch", new FormData(form)); },
        felvesz: function (beav) {
            return json("Oenoinsert", { "get3Number1StringRec.Ertek1": beav, "get3Number1StringRec.Ertek2": hist, "get3Number1StringRec.Ertek3": root().dataset.egyseg, "get3Number1StringRec.Ertek4": "V" })
                .then(function (v) { feszValasz(v, "A beavatkozás felvéve."); return api.frissit(); });
        },
        torol: function (id) {
            return json("Oenodel", { "getNumberTwoRec.Ertek1": id })
                .then(function (v) { feszValasz(v, "A beavatkozás törölve."); return api.frissit(); });
        },
        jelleg: function (id, jelleg) {
            return json("BeavjellegMod", { "getStringTwoRec.Ertek1": jelleg, "getStringTwoRec.Ertek2": id })
                .then(function (v) { feszValasz(v, "A beavatkozás jellege módosítva."); return api.frissit(); });
        },
        mennyiseg: function (id, menny) {
            return json("BeavMennyMod", { "getStringTwoRec.Ertek1": menny, "getStringTwoRec.Ertek2": id })
                .then(function (v) { feszValasz(v, "A mennyiség módosítva."); return api.frissit(); });
        },
        kedvenc: function (beav) {
            return json("BeavStar", { "idClass.Id": beav }).then(function (v) { feszValasz(v, "Az egység listájára téve."); return api.frissit(); });
        },
        kedvencLe: function (beav) {
            return json("BeavStarLe", { "idClass.Id": beav }).then(function (v) {
                feszValasz(v, "Levéve az egység listájáról.");
                return api.frissit().then(function () { if (document.querySelector("#beavLista .oenoEgyseg")) return api.egyseg(); });
            });
        }
    };
    return api;
})(Elo);
// The names the shared partials (_BeavatkAct and the lists above) call.
function beavatkFelvesz(gomb) { return feszBeav.felvesz(gomb.dataset.beav); }
function beavatkTorol(gomb) { return feszBeav.torol(gomb.dataset.id); }
function beavatkJelleg(sel) { return feszBeav.jelleg(sel.dataset.id, sel.value); }
function beavatkMenny(inp) { return feszBeav.mennyiseg(inp.dataset.id, inp.value); }
