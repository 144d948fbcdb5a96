// The EESZT helper console (Pages/Admin/EesztSeged): posts to EesztSegedModel's handlers; ids go
// encrypted (Elo.encrypt), the other fields as they are.
(function (w, d) {
    "use strict";

    function val(id) { var el = d.getElementById(id); return el ? el.value : ""; }
    function show(id, text) { var el = d.getElementById(id); if (el) el.textContent = text; }
    function answer(j) { return j && typeof j === "object" ? (j.value !== undefined ? j.value : JSON.stringify(j)) : j; }
    var kezelo = function () { return val("eesztKezelo"); };
    var eszig = {};

    w.EesztSeged = {
        login: function () { return Elo.postPartial("EesztLogin", {}, "#eesztLoginView"); },

        // User name and password (without a token code), or with the hardware token's code.
        tokenLogin: function (withToken) {
            var data = { "eesztLoginRec.User": val("eesztUser"), "eesztLoginRec.Pwd": val("eesztPwd") };
            if (withToken) data["eesztLoginRec.Token"] = val("eesztToken");
            show("eesztLoginValasz", "...");
            return Elo.postJson("EesztTokenLogin", data).then(function (j) {
                var v = answer(j);
                show("eesztLoginValasz", v === "" || v === "I" ? "Sikeres belépés." : v);
                return v;
            });
        },
        mobilLogin: function () {
            var data = { "eesztLoginRec.User": val("eesztUser"), "eesztLoginRec.Pwd": val("eesztPwd"), "eesztLoginRec.Token": val("eesztToken") };
            show("eesztLoginValasz", "...");
            return Elo.postJson("EesztMobilTokenLogin", data).then(function (j) {
                var v = answer(j);
                show("eesztLoginValasz", v === "" || v === "I" ? "Sikeres belépés." : v);
                return v;
            });
        },

        // eID card: the request (nonce and uid), its state, and the card's answer.
        eszigStart: function () {
            eszig = {
                user: val("eszigUser"),
                nonce: "NONCE_" + kezelo() + "_" + new Date().toISOString().replace("T", " ").substring(0, 19),
                uid: (w.crypto && w.crypto.randomUUID ? w.crypto.randomUUID() : String(Math.random()).substring(2)).replace(/-/g, "")
            };
            return Elo.encrypt([kezelo()]).then(function (e) {
                return Elo.postJson("EesztEszigStart", { "eesztEszigStartH.kezelo": e[0], "eesztEszigStartH.user": eszig.user, "eesztEszigStartH.Nonce": eszig.nonce, "eesztEszigStartH.Uid": eszig.uid });
            }).then(function (j) { show("eszigAllapot", answer(j) || "Elindítva: " + eszig.nonce); return j; });
        },
        eszigSelect: function () {
            return Elo.encrypt([kezelo()]).then(function (e) {
                return Elo.postJson("EesztEszigSelect", { "eesztEszigStartH.kezelo": e[0], "eesztEszigStartH.user": eszig.user, "eesztEszigStartH.Nonce": eszig.nonce, "eesztEszigStartH.Uid": eszig.uid });
            }).then(function (j) { show("eszigAllapot", JSON.stringify(j)); return j; });
        },
        eszigSuccess: function () {
            return Elo.postJson("EesztEszigSuccess", { "eesztEszigStart.Nonce": eszig.nonce, "eesztEszigStart.Uid": eszig.uid })
                .then(function (j) { show("eszigAllapot", answer(j) || "A kártya válasza elküldve."); return j; });
        },

        // EHR documents: the query form, the break-the-glass reasons, the query and the table.
        ehrDocs: function () { return Elo.postPartial("EHRDocsLeker", {}, "#eesztEhrDocsView"); },
        ehrSos: function () { return Elo.postPartial("EHRDocsSOS", {}, "#eesztEhrSosView"); },
        ehrLeker: function () {
            var sos = d.querySelector('input[name="ehrSos"]:checked');
            return w.EesztSeged.send("EHR", "getDocumentList", "", val("ehrBeteg"), "", sos ? sos.value : "", false)
                .then(function (v) { show("ehrValasz", v === "" ? "A lekérdezés kész." : v); return v; });
        },
        ehrTable: function () {
            return Elo.encrypt([val("ehrBeteg"), kezelo()]).then(function (e) {
                return Elo.postPartial("EHRDocsLekerTable", { "GNNH.Ertek1": e[0], "GNNH.Ertek2": e[1] }, "#eesztEhrDocsTableView");
            });
        },

        // A request through the EESZT queue (EesztProcess); returns "" or the service's answer.
        send: function (modul, fuggveny, history, beteg, vizsker, param, close) {
            return Elo.encrypt([kezelo(), history, vizsker, val("eesztEgyseg"), beteg]).then(function (e) {
                return Elo.postJson("EesztProcess", {
                    "processH.Il_kezelo": e[0], "processH.Modul": modul, "processH.Fuggveny": fuggveny, "processH.Il_history": e[1],
                    "processH.ExtraParam": param, "processH.Il_vizsker": e[2], "processH.Il_egyseg": e[3], "processH.Close": close ? "true" : "false",
                    "processH.Il_beteg": e[4]
                });
            }).then(answer);
        },
        process: function () {
            show("procValasz", "...");
            return w.EesztSeged.send(val("procModul"), val("procFuggveny"), val("procHistory"), val("procBeteg"), val("procVizsker"), val("procParam"),
                d.getElementById("procClose").checked).then(function (v) { show("procValasz", v === "" ? "OK" : v); return v; });
        },

        // A fetched e-prescription's data, and its cancellation.
        recept: function () {
            return Elo.encrypt([val("receptListaId")]).then(function (e) {
                return Elo.postPartial("EesztReceptAdatok", { "idClassH.Id": e[0] }, "#eesztReceptView");
            });
        },
        receptDel: function (receptId) {
            show("receptValasz", "...");
            return Elo.encrypt([val("receptHistory"), val("receptListaId")]).then(function (e) {
                return Elo.postJson("EesztReceptDel", { "GetNNSRecH.Ertek1": e[0], "GetNNSRecH.Ertek2": e[1], "GetNNSRecH.Ertek3": receptId });
            }).then(function (j) { var v = answer(j); show("receptValasz", v === "" ? "Törölve." : v); return v; });
        }
    };
})(window, document);
