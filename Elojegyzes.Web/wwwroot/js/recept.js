// Script of /FESZ/Recept/Recept: drug search on the PUPHAX tables, drug data, dosage and saving a
// prescription, BNO codes and EU points, the specialist opinion, printing, earlier prescriptions
// and prescribing one again, magistral formulas. Posts to the page's handlers through site.js (Elo.*).
(function (w, d) {
    "use strict";
    var E = w.Elo;

    function val(id) { var el = d.getElementById(id); return el ? el.value : ""; }
    function setVal(id, v) { var el = d.getElementById(id); if (el) el.value = v; }
    function into(selector, html) { var el = d.querySelector(selector); if (el) el.innerHTML = html; }
    function beteg() { return val("Id_Beteg"); }
    function esemeny() { return val("Id_Esem"); }
    function egyseg() { return val("Id_egyseg"); }

    // The no-right answer of the JSON handlers.
    function jog(j) { if (j === "a1s2d3") { w.location.href = "/"; return false; } return true; }
    function value(j) { return j && (j.value !== undefined ? j.value : j.Value); }
    function json(handler, data) { return E.post(handler, data).then(function (r) { return r.json(); }); }
    function partial(handler, data, selector) { return E.postPartial(handler, data, selector); }

    // The chosen drug (its TTT), as the opinion and the BNO lists need it.
    var aktTTT = "";

    // The drug's data as GyogyszerAdatok answers them (by TTT, or by its id when given).
    function drug(ttt, id) {
        return json("GyogyszerAdatok", { "gyInfoPop.DrugTTT": ttt, "gyInfoPop.DrugId": id || "", "gyInfoPop.popup": "false" })
            .then(function (j) {
                if (!jog(j)) return null;
                if (!j) E.showMessage("A gyógyszer nem található!");
                return j;
            });
    }
    // The drug as SelectedDrug.* form fields (model binding ignores the names' case).
    function drugFields(o, data) {
        Object.keys(o).forEach(function (k) {
            if (o[k] !== null && o[k] !== undefined && typeof o[k] !== "object") data["SelectedDrug." + k] = o[k];
        });
        return data;
    }

    // ---- search ----
    w.receptKereses = function () { return partial("Kereso", {}, "#gyogyszKereso"); };
    w.GyogyszLista = function () {
        return partial("GyogyszLista", new FormData(d.getElementById("gyogyszKeresoForm")), "#gyogyszLista");
    };
    w.GyogyszInfo = function (ttt, id) {
        return drug(ttt, id).then(function (o) {
            if (o) return partial("KivalasztottGyogyszerInfo", drugFields(o, { "gyInfoPop.DrugTTT": ttt, "gyInfoPop.popup": "false" }), "#gyogyszInfo");
        });
    };
    w.GetHelyettesith = function (egyenid, btn) {
        var nev = btn.getAttribute("data-nev");
        return partial("GetHelyettesith", { "GetStringThreeRec.Ertek1": egyenid, "GetStringThreeRec.Ertek2": nev, "GetStringThreeRec.Ertek3": "",
            "HelyettesithList.ValasztottGyNeve": nev, "gyInfoPop.popup": "false" }, "#gyogyszCsoport");
    };
    w.GetTamCsoport = function (fixid, kategoria, btn) {
        var nev = btn.getAttribute("data-nev");
        return partial("GetTamCsoport", { "GetStringThreeRec.Ertek1": fixid, "GetStringThreeRec.Ertek2": kategoria, "GetStringThreeRec.Ertek3": nev,
            "TamcsoportList.ValasztottGyNeve": nev, "gyInfoPop.popup": "false" }, "#gyogyszCsoport");
    };

    // ---- prescription ----
    function adagolFields(ttt) {
        return { "GyValasztSzakv.DrugTTT": ttt, "GyValasztSzakv.BetegId": beteg(), "GyValasztSzakv.EsemId": esemeny(),
                 "GyValasztSzakv.Adagol": val("receptAdagolas"), "GyValasztSzakv.BNO": val("receptBno"), "gyValaszt.DrugTTT": ttt };
    }
    w.GyogyszValaszt = function (ttt, id) {
        return drug(ttt, id).then(function (o) {
            if (!o) return;
            aktTTT = o.oeP_TTT || ttt;
            into("#szakvelemeny", ""); into("#printView", ""); into("#gyogyszBno", "");
            return partial("KivalasztottGyogyszer", drugFields(o, adagolFields(aktTTT)), "#gyogyszAdagol");
        });
    };
    w.GyogyszBno = function () { return partial("GyogyszBno", { "gyValaszt.DrugTTT": val("receptTTT") }, "#gyogyszBno"); };
    w.GyogyszEupontok = function () { return partial("GyogyszEupontok", { "gyValaszt.DrugTTT": val("receptTTT") }, "#gyogyszBno"); };
    w.BnoValaszt = function (code) { setVal("receptBno", code); into("#gyogyszBno", ""); };
    w.SaveRecept = function () {
        var fd = new FormData(d.getElementById("receptForm"));
        // A prescription (also one written again from an earlier one) belongs to the visit of the page.
        if (Number(esemeny()) > 0) fd.set("saveRecord.Id_Esem", esemeny());
        return E.post("SaveRecept", fd).then(function (r) { return r.json(); }).then(function (j) {
            if (!jog(j)) return;
            var v = value(j);
            if (v && v.charAt(0) === "*") {
                setVal("receptGyfelId", v.substring(1));
                d.getElementById("receptNyomtatasBtn").disabled = false;
                d.getElementById("receptMentesBtn").disabled = true;
                E.showMessage("A recept mentve.");
            } else E.showMessage(v || "Nem sikerült a mentés!");
        });
    };
    w.RecNyomtatas = function () {
        return partial("RecNyomtatas", { "recNyomtRec.beteg": beteg(), "recNyomtRec.egyseg": egyseg(), "recNyomtRec.gyfelid": val("receptGyfelId") }, "#printView");
    };

    // ---- specialist opinion ----
    w.SzakvLetrehoz = function () {
        var ttt = val("receptTTT");
        return partial("SzakvLetrehoz", adagolFields(ttt), "#szakvelemeny");
    };
    w.BnoSzakvhoz = function () { return partial("BnoSzakvhoz", adagolFields(val("szakvTTT")), "#szakvBnoLista"); };
    w.SzakvBnoValaszt = function (code) { setVal("szakvBno", code); into("#szakvBnoLista", ""); };
    w.EuIndSelectSzakv = function () { return partial("EuIndSelectSzakv", { "gyValaszt.DrugTTT": val("szakvTTT") }, "#szakvIndikacio"); };
    w.SzakvOrvosPecset = function () {
        return json("SzakvOrvosPecset", { "Szoveg.Ertek": val("szakvOrvos") }).then(function (j) {
            if (!jog(j)) return;
            var v = value(j);
            if (v) setVal("szakvPecset", v); else E.showMessage("Nincs ilyen nevű aktív orvos!");
        });
    };
    w.SaveSzakvelemeny = function () {
        var fd = new FormData(d.getElementById("szakvForm"));
        fd.set("SzakvelMentes.EsemId", esemeny());
        fd.set("SzakvelMentes.BetegId", beteg());
        return E.post("SaveSzakvelemeny", fd).then(function (r) { return r.json(); }).then(function (j) {
            if (!jog(j)) return;
            var v = value(j);
            if (v === "") { E.showMessage("A szakvélemény mentve."); d.getElementById("szakvMentesBtn").disabled = true; }
            else E.showMessage(v || "Nem sikerült a mentés.");
        });
    };

    // ---- earlier prescriptions ----
    w.KorabbiReceptek = function () {
        return partial("Receptek", { "getNumberTwoRec.Ertek1": esemeny(), "getNumberTwoRec.Ertek2": beteg() }, "#korabbiReceptek");
    };
    // Called by _KorabbiReceptekTabla: the earlier prescription's form, filled from it.
    w.KorabbiReceptUjra = function (a) {
        var id = a.getAttribute("data-id"), ttt = a.getAttribute("data-ttt"), drugid = a.getAttribute("data-drugid");
        return drug(ttt, drugid).then(function (o) {
            if (!o) return;
            aktTTT = ttt;
            var data = drugFields(o, { "getNNNSRec.Ertek1": id, "getNNNSRec.Ertek2": beteg(), "getNNNSRec.Ertek3": egyseg(), "getNNNSRec.Ertek4": ttt });
            return partial("ReceptUjraFelir", data, "#gyogyszAdagol");
        });
    };
    w.BackToEsemeny = function () { into("#korabbiReceptek", ""); };

    // ---- magistral formulas ----
    w.MagiRecept = function () { return partial("MagiRecept", {}, "#magiEdit"); };
    w.MagiReceptUpd = function (id) { return partial("MagiReceptUpd", { "idClass.Id": id }, "#magiEdit"); };
    w.SaveMag = function () {
        return E.post("SaveMag", new FormData(d.getElementById("magiForm"))).then(function (r) { return r.json(); }).then(function (j) {
            if (!jog(j)) return;
            var v = value(j);
            if (v === "") { E.showMessage("A magisztrális recept mentve."); into("#magiEdit", ""); }
            else E.showMessage(v || "Nem sikerült a mentés.");
        });
    };
})(window, document);
