// The patient's family medical history (EESZT coded) in its popup
// (Pages/EESZT/EHR/FoglEuEHR/_ECsaladiAnam.cshtml, handlers of Pages/EESZT/EHR/eCsaladiAnam/FoglEuEHR):
// eCsaladiAnamOpen loads the popup for a patient, DynamicTable holds its rows as inputs,
// eCsaladiAnamSave posts them (new rows are added, stored ones updated) and loads them again.
(function (w, d) {
    "use strict";
    var url = "/EESZT/EHR/eCsaladiAnam/FoglEuEHR?handler=";
    var fields = [["RokonsagiFok", "rokonsagiFok"], ["EletkorTart", "eletkorTart"], ["BetegsegKod", "betegsegKod"], ["BnoKod", "bnoKod"]];

    function post(handler, data) {
        var body = new URLSearchParams(data);
        body.append("__RequestVerificationToken", Elo.token());
        return fetch(url + handler, { method: "POST", body: body, credentials: "same-origin",
            headers: { "X-Requested-With": "XMLHttpRequest", "RequestVerificationToken": Elo.token() } });
    }

    // Puts HTML into the element and runs its scripts (innerHTML alone does not run them).
    function place(el, html) {
        el.innerHTML = html;
        el.querySelectorAll("script").forEach(function (old) {
            var s = d.createElement("script");
            if (old.src) s.src = old.getAttribute("src"); else s.textContent = old.textContent;
            old.replaceWith(s);
        });
    }

    var DynamicTable = w.DynamicTable || {
        beteg: null,
        rows: [],
        setData: function (data) {
            this.rows = (data || []).map(function (x) {
                var r = { id: x.ID_CSALADIANAMNEZIS || x.iD_CSALADIANAMNEZIS || x.id_CSALADIANAMNEZIS || 0 };
                fields.forEach(function (f) { r[f[0]] = x[f[0]] !== undefined ? x[f[0]] : (x[f[1]] || ""); });
                return r;
            });
            this.render();
        },
        addRow: function () { this.read(); this.rows.push({ id: 0, RokonsagiFok: "", EletkorTart: "", BetegsegKod: "", BnoKod: "" }); this.render(); },
        removeRow: function (i) { this.read(); this.rows.splice(i, 1); this.render(); },
        // Takes what the user typed back into the rows.
        read: function () {
            var body = d.getElementById("eCsaladiTableBody");
            if (!body) return;
            body.querySelectorAll("tr").forEach(function (tr, i) {
                fields.forEach(function (f) { var inp = tr.querySelector('[data-field="' + f[0] + '"]'); if (inp && DynamicTable.rows[i]) DynamicTable.rows[i][f[0]] = inp.value; });
            });
        },
        render: function () {
            var body = d.getElementById("eCsaladiTableBody");
            if (!body) return;
            body.innerHTML = "";
            this.rows.forEach(function (r, i) {
                var tr = d.createElement("tr");
                fields.forEach(function (f) {
                    var td = d.createElement("td"), inp = d.createElement("input");
                    inp.type = "text"; inp.value = r[f[0]] || ""; inp.setAttribute("data-field", f[0]); inp.name = "ecsaladi_" + f[0] + "_" + i;
                    td.appendChild(inp); tr.appendChild(td);
                });
                var last = d.createElement("td");
                if (!r.id) {
                    // Only rows not stored yet can be taken off; nothing deletes a stored row.
                    var b = d.createElement("button"); b.type = "button"; b.textContent = "×"; b.className = "ecsaladi-torol";
                    b.onclick = function () { DynamicTable.removeRow(i); };
                    last.appendChild(b);
                }
                tr.appendChild(last);
                body.appendChild(tr);
            });
            var add = d.createElement("tr"), td = d.createElement("td"), b = d.createElement("button");
            td.colSpan = 5; b.type = "button"; b.id = "eCsaladiUjSor"; b.textContent = "+"; b.onclick = function () { DynamicTable.addRow(); };
            td.appendChild(b); add.appendChild(td); body.appendChild(add);
        }
    };
    w.DynamicTable = DynamicTable;

    // Loads the patient's family history into the element (default: #EesztECsaladiview).
    w.eCsaladiAnamOpen = function (beteg, selector) {
        DynamicTable.beteg = beteg;
        var el = d.querySelector(selector || "#EesztECsaladiview");
        if (!el) { el = d.createElement("div"); el.id = "EesztECsaladiview"; d.body.appendChild(el); }
        return post("CsaladiAnamLoad", { "numberRec.Ertek": beteg }).then(function (r) { return r.text(); }).then(function (html) { place(el, html); return html; });
    };

    w.eCsaladiAnamSave = function () {
        DynamicTable.read();
        var data = {}, n = 0;
        DynamicTable.rows.forEach(function (r) {
            if (!String(r.RokonsagiFok || "").trim() && !String(r.BetegsegKod || "").trim() && !String(r.BnoKod || "").trim()) return;
            var p = "eCsaladiAnamnezis[" + n++ + "].";
            data[p + "ID_CSALADIANAMNEZIS"] = r.id || 0;
            data[p + "IF_BETEG"] = DynamicTable.beteg;
            fields.forEach(function (f) { data[p + f[0]] = r[f[0]] || ""; });
        });
        if (n === 0) { Elo.showMessage("Nincs menthető sor!"); return Promise.resolve(null); }
        return post("CsaladiAnamSave", data).then(function (r) { return r.json(); }).then(function (j) {
            if (j && j.hiba) { Elo.showMessage(j.hiba); return j; }
            Elo.showMessage("Mentve.");
            return w.eCsaladiAnamOpen(DynamicTable.beteg).then(function () { return j; });
        });
    };
})(window, document);
