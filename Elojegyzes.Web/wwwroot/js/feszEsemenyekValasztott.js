// The FESZ visit workspace's panels of the visit chosen in #valasztottEsemeny (FESZ/Esemenyek/FeszEsemenyek):
// specialist opinions, eLÜKER travel-cost requests, outside files, the eye-examination form, consultations,
// confidential-record access. Partials go into #valasztottPanel.
var feszValasztott = (function (E) {
    var root = document.getElementById("feszEsemenyek");
    return {
        beteg: function () { return root.dataset.beteg; },
        egyseg: function () { return root.dataset.egyseg; },
        kezelo: function () { return root.dataset.kezelo; },
        hist: function () { return document.getElementById("valasztottEsemeny").value; },
        taj: function () { var t = document.querySelector("#dolgozoAdatok .taj"); return t ? t.textContent.trim() : ""; },
        panel: function (handler, data, hova) { return E.postPartial(handler, data || {}, hova || "#valasztottPanel"); },
        json: feszEs.json,
        // A handler of another page (same antiforgery cookie): /FESZ/Recept/Recept, /BRITERIO/Recept/GYSE.
        masik: function (url, handler, fd) {
            fd.append("__RequestVerificationToken", E.token());
            return fetch(url + "?handler=" + handler, { method: "POST", body: fd, credentials: "same-origin",
                headers: { "X-Requested-With": "XMLHttpRequest", "RequestVerificationToken": E.token() } }).then(function (r) { return r.json(); });
        },
        uzen: function (v) { var m = feszEs.ertek(v, "value"); E.showMessage(m || "Sikeres mentés."); return m; }
    };
})(Elo);

// Specialist opinions: list, kind (drug or medical aid), new.
var feszSzakv = (function (E, f) {
    var api = {
        lista: function () { return f.panel("SzakvelemenyList", { "getNumberTwoRec.Ertek1": f.beteg(), "getNumberTwoRec.Ertek2": f.hist() }); },
        fajta: function () { return f.panel("SzakvGyValaszt", {}, "#szakvFajta"); },
        letrehoz: function (fajta) {
            return f.panel("SzakvLetrehoz", { "Szakvelemeny.SzakFelvitelTipus": fajta, "getNumberTwoRec.Ertek1": f.beteg(), "getNumberTwoRec.Ertek2": f.hist() }, "#szakvFajta");
        },
        ment: function (form) {
            var fd = new FormData(form);
            fd.set("SzakvelMentes.EsemId", f.hist());
            fd.set("SzakvelMentes.BetegId", f.beteg());
            var gyse = form.dataset.fajta === "S";
            return f.masik(gyse ? "/BRITERIO/Recept/GYSE" : "/FESZ/Recept/Recept", "SaveSzakvelemeny", fd).then(function (v) {
                var m = feszEs.ertek(v, gyse ? "gyseid" : "value");
                E.showMessage(m || "A szakvélemény mentve.");
                if (!m) api.lista();
            });
        }
    };
    return api;
})(Elo, feszValasztott);

// eLÜKER travel-cost requests (NEAK): the list of a TAJ number, a new request.
var feszEluker = (function (E, f) {
    var api = {
        nyit: function () {
            return f.panel("ElukerView", {}).then(function () { document.getElementById("elukerTaj").value = f.taj(); });
        },
        lista: function (form) {
            var fd = new FormData(form);
            return f.panel("ElukerList", fd).then(function () {
                var k = document.getElementById("elukerKereso");
                fd.forEach(function (v, n) { k.elements[n].value = v; });
            });
        },
        uj: function () {
            return f.panel("ElukerEdit", { "getNumberRec.Ertek": f.egyseg() }, "#elukerSzerk").then(function () { document.getElementById("elukerFormTaj").value = document.getElementById("elukerTaj").value || f.taj(); });
        },
        ment: function (form) {
            return f.json("ElukerSave", new FormData(form)).then(function (v) {
                if (!f.uzen(v)) api.lista(document.getElementById("elukerKereso"));
            });
        }
    };
    return api;
})(Elo, feszValasztott);

// Outside files of the patient: list, upload into the chosen visit.
var feszKulso = (function (E, f) {
    var api = {
        lista: function () { return f.panel("KulsoAllomanyok", { "getNumberRec.Ertek": f.beteg() }); },
        feltolt: function (form) {
            var fd = new FormData(form), file = form.elements["UploadedFile"].files[0];
            fd.set("esem", f.hist()); fd.set("beteg", f.beteg()); fd.set("kezelo", f.kezelo()); fd.set("egyseg", f.egyseg());
            fd.set("filename", file ? file.name : ""); fd.set("mime", file ? file.type : "");
            return f.json("FormsImport", fd).then(function (v) {
                // {value: ""} saved, {value: why} not saved, {success: false, message: why} refused.
                var m = feszEs.ertek(v, "success") === false ? feszEs.ertek(v, "message") : feszEs.ertek(v, "value");
                if (!m) { E.showMessage("A fájl feltöltve."); return api.lista(); }
                E.showMessage(m);
            });
        }
    };
    return api;
})(Elo, feszValasztott);

// The eye-examination form of the chosen visit: open, save, print view, print view kept for the PDF printouts.
var feszSzem = (function (E, f) {
    var api = {
        nyit: function () { return f.panel("SzemeszetiUrlap", { "idClass.Id": f.hist() }); },
        ment: function (form) {
            return f.json("SzemeszetiUrlapSave", new FormData(form)).then(function (v) { if (!f.uzen(v)) api.nyit(); });
        },
        nyomtat: function () { return f.panel("SzemeszetiUrlapTo", { "idClass.Id": f.hist() }, "#szemeszetNezet"); },
        pdf: function () {
            return api.nyomtat().then(function (html) {
                return f.json("SzemeszetiUrlapSaveToPdf", { "getNNS.Ertek1": f.hist(), "getNNS.Ertek2": 0, "getNNS.Ertek3": html });
            }).then(function (v) { f.uzen(v); });
        }
    };
    return api;
})(Elo, feszValasztott);

// Consultations of the chosen visit: list, new or edit, save.
var feszKonz = (function (E, f) {
    var api = {
        lista: function () { return f.panel("KonziliumList", { "getNumberRec.Ertek": f.hist() }); },
        szerk: function (id) {
            return f.panel("KonziliumEdit", { "getDDDTDTBS.ErtekD1": id, "getDDDTDTBS.ErtekD2": f.hist() }, "#konzSzerk");
        },
        ment: function (form) {
            var fd = new FormData(form);
            // A new one: asked in this visit, by the signed-in doctor, from the session's unit.
            if (fd.get("konziliumRec.ID_KONZILIUM") === "0") {
                fd.set("konziliumRec.FI_HISTORY", f.hist()); fd.set("konziliumRec.FI_KERTE", f.kezelo()); fd.set("konziliumRec.FI_KEROEGYSEG", f.egyseg());
            }
            fd.set("getDDDTDTBS.ErtekD1", 0); fd.set("getDDDTDTBS.ErtekD2", f.beteg());
            return f.json("KonziliumSave", fd).then(function (v) {
                if (feszEs.ertek(v, "value") === "") { E.showMessage("Sikeres mentés."); return api.lista(); }
                E.showMessage("Nem sikerült a mentés.");
            });
        }
    };
    return api;
})(Elo, feszValasztott);

// Confidential visits: the confidentiality check of the chosen visit, the patient's open visits at the unit,
// the AVB permission (code and password of someone with an AVB code).
var feszAvb = (function (E, f) {
    var api = {
        ellenoriz: function () {
            return Promise.all([f.json("BizalmasEllen", { "getNumberTwoRec.Ertek1": f.hist(), "getNumberTwoRec.Ertek2": 0 }),
                f.json("AvbEllenorzes", { "getNumberTwoRec.Ertek1": f.egyseg(), "getNumberTwoRec.Ertek2": f.beteg() })]).then(function (r) {
                var el = document.getElementById("valasztottPanel");
                el.innerHTML = '<p id="avbNyitott"></p><p id="avbBizalmas"></p><div id="avbPanel"></div>';
                document.getElementById("avbNyitott").textContent = "Nyitott események az egységen: " + r[1];
                document.getElementById("avbBizalmas").textContent = r[0] === "N" ? "Az esemény megtekinthető." : r[0];
                if (r[0] !== "N") return f.panel("AvbEngedelyview", { "getNumberRec.Ertek": f.kezelo() }, "#avbPanel");
            });
        },
        jelszo: function (form) {
            return f.json("AvbUserPwd", new FormData(form)).then(function (v) {
                E.showMessage(v === "" ? "Engedélyezve." : v);
                if (v === "") document.getElementById("avbBizalmas").textContent = "Az esemény AVB engedéllyel megtekinthető.";
            });
        }
    };
    return api;
})(Elo, feszValasztott);
