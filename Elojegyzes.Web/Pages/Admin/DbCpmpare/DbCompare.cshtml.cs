/*
 * Compares the table and column layout of two SQL Server databases whose connection strings are
 * posted from the page form. OnPostAsync reads the base-table names of both databases through
 * GetTables and records the tables that only the first one has. For every table both share, it
 * calls GetColumns on each side and merges the two column maps into ColumnCompareResult rows,
 * which it keeps in TableColumnResults for the page to render. Each helper opens and disposes its
 * own connection, so no connection state is shared between calls. A GET handler sends
 * MissingSzotarak as a downloadable JSON file, and a private helper turns DataTable rows into
 * dictionaries with a fixed key order for Forms records.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using static Elojegyzes.Bll.AppAll;

namespace Elojegyzes.Web.Pages.Admin.DbCpmpare
{
    /// <summary>
    /// The result collections start empty, so the page can enumerate them on a GET before any
    /// comparison has run.
    /// </summary>
    public class DbCompareModel : PageModelBase
    {

        /// <summary>
        /// This is bound from the posted form. [BindProperty] without SupportsGet leaves it unbound
        /// on GET requests.
        /// </summary>
        [BindProperty]
        public string ConnectionString1 { get; set; }

        [BindProperty]
        public string ConnectionString2 { get; set; }

        /// <summary>
        /// Holds the names of base tables found in the first database but not in the second. Tables
        /// that exist only in the second database are not listed here.
        /// </summary>
        public List<string> MissingTables { get; set; } = new();
        public List<string> Tables1Created { get; set; } = new();
        public List<string> MissingColumns { get; set; } = new();
        /// <summary>
        /// Keyed by the name of each table present in both databases. Each value holds one entry
        /// per column found in either database.
        /// </summary>
        public Dictionary<string, List<ColumnCompareResult>> TableColumnResults { get; set; } = new();
        /// <summary>
        /// This is the list that OnGetDownloadMissingSzotarak serializes.
        /// </summary>
        public List<SzotarLista> MissingSzotarak { get; set; } = new();
        public List<string> MissingSzotarTétels { get; set; } = new();
        public int SzotarFelvitel { get; set; } = 0; //Ha nincs entitásbeli szótár, akkor fel lett-e véve
        /// <summary>
        /// Returns 404 when MissingSzotarak is null or empty. Otherwise it returns the list as
        /// indented JSON with camelCase property names, in a file whose name carries the local date
        /// and time to the second.
        /// </summary>
        public IActionResult OnGetDownloadMissingSzotarak()
        {
            // Ellenőrizzük, hogy vannak-e hiányzó szótárak
            if (MissingSzotarak == null || !MissingSzotarak.Any())
            {
                return NotFound();
            }
            // Any serialization or encoding exception becomes a 500 response whose body carries
            // the exception message.
            try
            {
                // JSON szerializálási beállítások
                var jsonOptions = new System.Text.Json.JsonSerializerOptions
                {
                    WriteIndented = true,
                    PropertyNamingPolicy = System.Text.Json.JsonNamingPolicy.CamelCase
                };
                // JSON string készítése
                var json = System.Text.Json.JsonSerializer.Serialize(MissingSzotarak, jsonOptions);
                // Bájtok készítése UTF-8 kódolással
                var jsonBytes = System.Text.Encoding.UTF8.GetBytes(json);
                // Fájl név generálása timestamp-pel
                var fileName = $"SzotarokTalán_{DateTime.Now:yyyyMMdd_HHmmss}.json";
                // File with a byte array sends the UTF-8 bytes as the response body and sets
                // Content-Disposition, so the browser offers the content as a download under
                // fileName.
                return File(jsonBytes, "application/json", fileName);
            }
            catch (Exception ex)
            {
                // Hibakezelés
                return StatusCode(500, $"Hiba a fájl generálásakor: {ex.Message}");
            }
        }

        /// <summary>
        /// Tables are compared by name only. Columns are compared by name and INFORMATION_SCHEMA
        /// DATA_TYPE, which carries no length or precision, so nvarchar(50) against nvarchar(100)
        /// counts as a match.
        /// </summary>
        public async Task<IActionResult> OnPostAsync(int viewType)
        {
            // A blank or whitespace-only string on either side ends the request with an exception
            // before any connection is opened.
            if (string.IsNullOrWhiteSpace(ConnectionString1) ||
                string.IsNullOrWhiteSpace(ConnectionString2))
                throw new Exception("Mindkét connection string kötelező");

            // The two listings run one after the other. A malformed connection string or an
            // unreachable server surfaces as an exception from conn.Open inside GetTables.
            var tables1 = GetTables(ConnectionString1);
            var tables2 = GetTables(ConnectionString2);

            // Except and Intersect use the default case-sensitive string comparison and drop
            // duplicates. For tables1 {A, B, C} and tables2 {B, C, D}, MissingTables becomes [A]
            // and commonTables yields B and C, while D is reported nowhere.
            MissingTables = tables1.Except(tables2).ToList();

            // Intersect is deferred, so it is evaluated only as the foreach below enumerates it.
            var commonTables = tables1.Intersect(tables2);

            foreach (var table in commonTables)
            {
                // Each common table costs two more connections. Comparing 10 common tables
                // therefore opens 22 connections in total, counting the two table listings.
                var columns1 = GetColumns(ConnectionString1, table);
                var columns2 = GetColumns(ConnectionString2, table);

                var results = new List<ColumnCompareResult>();
                // Because of the union, a column that exists on only one side still produces a
                // result row. Columns come in first-database order, followed by the columns found
                // only in the second.
                foreach (var column in columns1.Keys.Union(columns2.Keys))
                {
                    // TryGetValue leaves the out variable null when the column is absent, and that
                    // null is what the ExistsInDb flags below test.
                    columns1.TryGetValue(column, out var type1);
                    columns2.TryGetValue(column, out var type2);

                    // Since every column comes from the union, at least one of Type1 and Type2 is
                    // non-null. For a column typed int in the first database and missing from the
                    // second, Type2 is null, ExistsInDb2 is false and TypeMatches is false. String
                    // equality here is ordinal and case-sensitive.
                    results.Add(new ColumnCompareResult
                    {
                        ColumnName = column,
                        Type1 = type1,
                        Type2 = type2,
                        ExistsInDb1 = type1 != null,
                        ExistsInDb2 = type2 != null,
                        TypeMatches = type1 == type2
                    });
                }

                // Indexer assignment replaces any earlier entry for the same table name instead of
                // throwing.
                TableColumnResults[table] = results;
            }

            return Page();
        }

        /// <summary>
        /// Returns bare table names without their schema, so tables with the same name in different
        /// schemas appear as repeated entries.
        /// </summary>
        private List<string> GetTables(string connectionString)
        {
            using var conn = new SqlConnection(connectionString);
            conn.Open();

            using var cmd = new SqlCommand(
                @"SELECT TABLE_NAME 
                  FROM INFORMATION_SCHEMA.TABLES
                  WHERE TABLE_TYPE = 'BASE TABLE'", conn);

            using var reader = cmd.ExecuteReader();
            var result = new List<string>();
            while (reader.Read())
                result.Add(reader.GetString(0));

            return result;
        }

        /// <summary>
        /// Filters on TABLE_NAME only, so same-named tables in several schemas all contribute their
        /// columns to one map.
        /// </summary>
        private Dictionary<string, string> GetColumns(
            string connectionString,
            string tableName)
        {
            using var conn = new SqlConnection(connectionString);
            conn.Open();

            using var cmd = new SqlCommand(
                @"SELECT COLUMN_NAME, DATA_TYPE 
                  FROM INFORMATION_SCHEMA.COLUMNS
                  WHERE TABLE_NAME = @tableName", conn);
            // The table name reaches the server as a SQL parameter instead of being concatenated
            // into the query text.
            cmd.Parameters.AddWithValue("@tableName", tableName);

            using var reader = cmd.ExecuteReader();
            var result = new Dictionary<string, string>();
            // Through the indexer, a column name returned more than once keeps the DATA_TYPE of
            // the last row read. Keys are compared case-sensitively.
            while (reader.Read())
                result[reader.GetString(0)] = reader.GetString(1);

            // An unknown table name yields an empty map, which makes every column of the other
            // side show up as missing.
            return result;
        }

        /// <summary>
        /// Holds one row of the column comparison for a table: the DATA_TYPE read from each
        /// database, null where the column is absent, and flags that OnPostAsync derives from those
        /// two values.
        /// </summary>
        public class ColumnCompareResult
        {
            public string ColumnName { get; set; } = "";
            public string? Type1 { get; set; }
            public string? Type2 { get; set; }
            public bool ExistsInDb1 { get; set; }
            public bool ExistsInDb2 { get; set; }
            public bool TypeMatches { get; set; }
        }

        #region Formsexport

        /// <summary>
        /// Formsobject DataTable konvertálása - OPTIMALIZÁLT A FORMS ADATSZERKEZETÉRE
        /// </summary>
        private List<Dictionary<string, object?>> ConvertFormsObjectDataTableToForms(DataTable dataTable)
        {
            // Builds one dictionary per DataTable row with a fixed key order: recognised Forms
            // fields in formsFieldOrder order, then remaining Forms fields alphabetically, then
            // EntityType, then all other columns alphabetically. Values are taken as the DataRow
            // indexer returns them, so a database null arrives as DBNull.Value, not null.
            var result = new List<Dictionary<string, object?>>();

            // Forms entitás típusok azonosítása
            var formsEntityTypes = new HashSet<string>
    {
        "Formsabkq", "Formsobject", "Formsobjectdata", "FormsobjectdataAdatok", "Formsobjectdatauj",
        "Formsprint", "Formsselect", "Formsselectitem", "Formsstyle", "Formstext", "Formsuser"
    };

            // Forms mező prioritások rendezéséhez
            var formsFieldOrder = new List<string>
    {
        "Id", "Azonosito", "FormsId", "FormsName", "DataProviderId",
        "Name", "FormsobjectDataId", "FormsTip", "Forms2Id", "Forms", "Forms2",
        "Kod", "Description", "Isxml", "DataJson", "BackColor", "AlternateBackColor",
        "BorderWidth", "BorderStyle", "BorderRadius", "BorderColor", "ForeColor", "Font",
        "Size", "TextAlign", "ImageAlign", "Language", "PrintAuto", "SettingsJson",
        "FormAssembly", "FormClass", "UseAsParent", "DataFormatting", "DataFormattingAppendData",
        "DataTable", "MergeJson", "DefaultPrinterId", "Sortorder", "Status", "Datestart", "Dateend",
        "Statustext", "Timestart", "Timeend", "Printerid", "Target", "Authority",
        "FormId", "ObjectId", "Label", "Text", "TabIndex", "Editable", "Mandatory", "Cssclass", "Innerhtml",
        "X", "Y", "Width", "Height", "Minwidth", "Minheight", "Maxwidth", "Maxheight", "Display", "Visible",
        "Tooltip", "Hint", "Placeholder", "Maxlength", "Cols", "Rows", "Datatype", "Checkedvalue", "Imgalt", "Imgsrc",
        "Target", "Oncreate", "Onactivate", "Ondeactivate", "Onclose", "Onclosequery", "Onvalidate",
        "Onbeforesave", "Onaftersave", "Onbeforesaveandopennew", "Onbeforesaveandclose", "Onaftersaveandnew", "Onaftersaveandclose",
        "Onchange", "Onkeyup", "Onkeydown", "Onkeypress", "Onclick", "Ondblclick", "Oninput", "Onselect", "Onchecked", "Onpaste",
        "Onfocus", "Onblur", "Onmouseover", "Onmouseout", "Onmouseenter", "Onmouseleave", "Onmousedown", "Onmouseup", "Onmousemove",
        "Ondataloaded", "Onsynchronized", "Onsynchronizing", "Ondataproviderrefresh", "Ondataproviderafterupdate",
        "Ondataprovideroperationsuccess", "Ondataproviderbeforeupdate", "Ondataproviderdataloaded", "Ondataproviderseek",
        "Onbeforedelete", "Onafterdelete", "Onbeforeupdate", "Onafterupdate", "Onbeforeinsert", "Onafterinsert", "Onbeforefocus", "Onafterfocus",
        "Onpageactivate", "Onpagedeactivate", "Oncommand", "Tripleclicks", "Visited",
        "CreatedAt", "ModifiedAt", "CreatedBy", "ModifiedBy", "IsDeleted", "LockVersion"
    };

            // An empty DataTable produces an empty list. Output rows keep the DataTable row order.
            foreach (DataRow row in dataTable.Rows)
            {
                var rowData = new Dictionary<string, object?>();

                // Ha van EntityType oszlop, automatikus típusfelismerés
                if (dataTable.Columns.Contains("EntityType"))
                {
                    // A database null in EntityType becomes an empty string through
                    // DBNull.ToString, so the whitespace check below skips it.
                    var entityType = row["EntityType"]?.ToString();
                    if (!string.IsNullOrWhiteSpace(entityType))
                    {
                        rowData["EntityType"] = entityType; // NE alakítjuk kisbetűsre!
                    }
                }

                // Forms mezők rendezése a prioritási sorrend szerint
                var formsFields = new Dictionary<string, object?>();
                // formsFields and otherFields split every column except EntityType between them,
                // and each column lands in exactly one of the two.
                var otherFields = new Dictionary<string, object?>();

                foreach (DataColumn column in dataTable.Columns)
                {
                    // EntityType is handled separately, so it can be placed between the Forms
                    // fields and the other fields.
                    if (column.ColumnName == "EntityType") continue;

                    var fieldValue = row[column.ColumnName];
                    var fieldName = column.ColumnName;

                    // Forms mezők felismerése
                    var isFormsField = formsFieldOrder.Contains(fieldName) ||
                                     fieldName.StartsWith("On") ||
                                     fieldName.Contains("Field", StringComparison.OrdinalIgnoreCase) ||
                                     fieldName.Contains("Data", StringComparison.OrdinalIgnoreCase);

                    // A column counts as a Forms field when it is in formsFieldOrder (a
                    // case-sensitive list lookup), starts with On, or contains Field or Data in
                    // any case. For example, OnlyAccessOwnRecords and UpdatedDataAt qualify, while
                    // a lowercase id matches none of these and goes to otherFields.
                    if (isFormsField)
                        formsFields[fieldName] = fieldValue;
                    else
                        otherFields[fieldName] = fieldValue;
                }

                // Forms mezők rendezése a prioritás szerint
                var sortedFormsFields = new Dictionary<string, object?>();
                // Each priority field is moved out of formsFields, so only the unlisted ones
                // remain for the alphabetical pass. Target appears twice in the list but is placed
                // once, because the first match removes it.
                foreach (var priorityField in formsFieldOrder)
                {
                    if (formsFields.ContainsKey(priorityField))
                    {
                        sortedFormsFields[priorityField] = formsFields[priorityField];
                        formsFields.Remove(priorityField);
                    }
                }

                // Maradék Forms mezők betöltése
                foreach (var kvp in formsFields.OrderBy(kvp => kvp.Key))
                    sortedFormsFields[kvp.Key] = kvp.Value;

                // Rowdata összeállítása: Forms mezők, EntityType, egyéb mezők
                var finalRowData = new Dictionary<string, object?>();

                // 1. Forms mezők
                foreach (var kvp in sortedFormsFields)
                    finalRowData[kvp.Key] = kvp.Value;

                // EntityType
                foreach (var kvp in rowData)
                    finalRowData[kvp.Key] = kvp.Value;

                // 2. Egyéb mezők
                foreach (var kvp in otherFields.OrderBy(kvp => kvp.Key))
                    finalRowData[kvp.Key] = kvp.Value;

                // The three groups were written into finalRowData in the order above, and no key
                // can occur in two groups, because EntityType was excluded from the column loop.
                result.Add(finalRowData);
            }

            return result;
        }
        #endregion






        #region DTO-k Forms specifikus 
        /// <summary>
        /// FormsObject segéd osztály
        /// </summary>
        public class FormsObjectRecord
        {
            /// <summary>
            /// Defaults to an empty string, unlike the other members. The nullable members below
            /// let a missing value be told apart from 0, false or DateTime.MinValue.
            /// </summary>
            public string EntityType { get; set; } = "";

            // Formsobject specifikus mezők
            public int? Id { get; set; }
            public string? Azonosito { get; set; }
            public int? FormsobjectdataId { get; set; }
            public string? FormsName { get; set; }
            public string? DataProvider { get; set; }
            public string? Name { get; set; }

            // Forms mezők (FIGYELEM: Mindig PascalCase a Formsban!)
            public int? FormId { get; set; }
            /// <summary>
            /// Several member names here are cased differently from formsFieldOrder, such as
            /// Tabindex against TabIndex and Backcolor against BackColor, and that list is matched
            /// case-sensitively.
            /// </summary>
            public string? ObjectId { get; set; }
            public string? Label { get; set; }
            public string? Text { get; set; }
            public int? Tabindex { get; set; }
            public bool? Editable { get; set; }
            public bool? Mandatory { get; set; }
            public string? Cssclass { get; set; }
            public string? Innerhtml { get; set; }

            // Dimenziók (FORMATORIGINALE)
            public double? X { get; set; }
            public double? Y { get; set; }
            public double? Width { get; set; }
            public double? Height { get; set; }
            public double? Minwidth { get; set; }
            public double? Minheight { get; set; }
            public double? Maxwidth { get; set; }
            public double? Maxheight { get; set; }
            public string? Display { get; set; }
            public bool? Visible { get; set; }

            // Event handlerek (Formsbeli elnevezések)
            public string? Oncreate { get; set; }
            public string? Onactivate { get; set; }
            public string? Ondeactivate { get; set; }
            public string? Onclose { get; set; }
            public string? Onclosequery { get; set; }
            public string? Onvalidate { get; set; }
            public string? Onbeforesave { get; set; }
            public string? Onaftersave { get; set; }
            public string? Onbeforesaveandopennew { get; set; }
            public string? Onbeforesaveandclose { get; set; }
            public string? Onaftersaveandnew { get; set; }
            public string? Onaftersaveandclose { get; set; }
            public string? Onchange { get; set; }
            public string? Onkeyup { get; set; }
            public string? Onkeydown { get; set; }
            public string? Onkeypress { get; set; }
            public string? Onclick { get; set; }
            public string? Ondblclick { get; set; }
            public string? Oninput { get; set; }
            public string? Onselect { get; set; }
            public string? Onchecked { get; set; }
            public string? Onpaste { get; set; }
            public string? Onfocus { get; set; }
            public string? Onblur { get; set; }
            public string? Onmouseover { get; set; }
            public string? Onmouseout { get; set; }
            public string? Onmouseenter { get; set; }
            public string? Onmouseleave { get; set; }
            public string? Onmousedown { get; set; }
            public string? Onmouseup { get; set; }
            public string? Onmousemove { get; set; }
            public string? Ondataloaded { get; set; }
            public string? Onsynchronized { get; set; }
            public string? Onsynchronizing { get; set; }
            public string? Ondataproviderrefresh { get; set; }
            public string? Ondataproviderafterupdate { get; set; }
            public string? Ondataprovideroperationsuccess { get; set; }
            public string? Ondataproviderbeforeupdate { get; set; }
            public string? Ondataproviderdataloaded { get; set; }
            public string? Ondataproviderseek { get; set; }
            public string? Onbeforedelete { get; set; }
            public string? Onafterdelete { get; set; }
            public string? Onbeforeupdate { get; set; }
            public string? Onafterupdate { get; set; }
            public string? Onbeforeinsert { get; set; }
            public string? Onafterinsert { get; set; }
            public string? Onbeforefocus { get; set; }
            public string? Onafterfocus { get; set; }
            public string? Onpageactivate { get; set; }
            public string? Onpagedeactivate { get; set; }
            public string? Oncommand { get; set; }

            // Stílus mezők
            public string? Backcolor { get; set; }
            public string? Alternatebackcolor { get; set; }
            public int? Borderwidth { get; set; }
            public string? Borderstyle { get; set; }
            public int? Borderradius { get; set; }
            public string? Bordercolor { get; set; }
            public string? Forecolor { get; set; }
            public string? Font { get; set; }
            public string? Size { get; set; }
            public string? Textalign { get; set; }
            public string? Imagealign { get; set; }

            // SpinEdit/NumericUpDown mezők
            public int? Maxlength { get; set; }
            public int? Cols { get; set; }
            public int? Rows { get; set; }
            public DateTime? Datestart { get; set; }
            public DateTime? Dateend { get; set; }
            public int? Statustext { get; set; }
            public string? Timestart { get; set; }
            public string? Timeend { get; set; }

            // CheckBox mezők
            public string? OnlyAccessOwnRecords { get; set; }

            public string? Checkedvalue { get; set; }

            // MaskedTextBox
            public string? Inputmask { get; set; }

            // Admin mezők
            public DateTime? CreatedAt { get; set; }
            public DateTime? ModifiedAt { get; set; }
            public string? CreatedBy { get; set; }
            public string? ModifiedBy { get; set; }
            public bool? IsDeleted { get; set; }
            public bool? Visited { get; set; }
        }

        /// <summary>
        /// All three members are declared non-nullable but start as null through null!, so each
        /// must be assigned before it is read.
        /// </summary>
        public class QueryPair
        {
            public string Query { get; set; } = null!;
            public string EntityType { get; set; } = null!;
            public string BackupTable { get; set; } = null!;
        }

        #endregion
    }
}
