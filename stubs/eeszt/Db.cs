// Stand-in for the EESZT agent: small helpers over one database of the program (Npgsql, the
// PostgreSQL stand-in's lower-case table and column names).
using Npgsql;

namespace Elojegyzes.EesztStandIn;

/// <summary>One row read from the program's database: column name (lower case) → value (null for DBNull).</summary>
public sealed class Row : Dictionary<string, object>
{
    public string S(string column) => TryGetValue(column, out var v) && v != null ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : null;
    public decimal? D(string column) => TryGetValue(column, out var v) && v != null ? Convert.ToDecimal(v) : null;
    public DateTime? T(string column) => TryGetValue(column, out var v) && v is DateTime d ? d : null;
}

public sealed class Db(NpgsqlDataSource source, string name)
{
    public string Name { get; } = name;

    static NpgsqlCommand Command(NpgsqlConnection c, string sql, object[] args)
    {
        var cmd = new NpgsqlCommand(sql, c);
        for (int i = 0; i < args.Length; i++)
            cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
        return cmd;
    }

    /// <summary>Runs a statement; parameters are @p0, @p1, ... in order. Returns the rows changed.</summary>
    public int Exec(string sql, params object[] args)
    {
        using var c = source.OpenConnection();
        using var cmd = Command(c, sql, args);
        return cmd.ExecuteNonQuery();
    }

    public List<Row> Query(string sql, params object[] args)
    {
        using var c = source.OpenConnection();
        using var cmd = Command(c, sql, args);
        using var r = cmd.ExecuteReader();
        var rows = new List<Row>();
        while (r.Read())
        {
            var row = new Row();
            for (int i = 0; i < r.FieldCount; i++)
                row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
            rows.Add(row);
        }
        return rows;
    }

    public Row One(string sql, params object[] args) => Query(sql, args).FirstOrDefault();

    /// <summary>Columns of a table: name → (data type, nullable, has default).</summary>
    public Dictionary<string, (string Type, bool Nullable, bool HasDefault)> Columns(string table) =>
        Query("SELECT column_name, data_type, is_nullable, column_default FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = @p0", table.ToLowerInvariant())
            .ToDictionary(r => r.S("column_name"), r => (r.S("data_type"), r.S("is_nullable") == "YES", r.S("column_default") != null));

    /// <summary>
    /// Inserts a row given by column name (any case) → value; NOT NULL text columns left out get '',
    /// columns with a default (the keys the stand-in numbers) are left to it.
    /// </summary>
    public void Insert(string table, IDictionary<string, object> values)
    {
        var columns = Columns(table);
        var given = values.ToDictionary(kv => kv.Key.ToLowerInvariant(), kv => kv.Value);
        var names = new List<string>();
        var args = new List<object>();
        foreach (var (column, info) in columns)
        {
            object value;
            if (given.TryGetValue(column, out var v) && v != null)
                value = info.Type is "numeric" or "integer" or "bigint" && v is string s
                    ? decimal.Parse(s, System.Globalization.CultureInfo.InvariantCulture)
                    : v;
            else if (!info.Nullable && !info.HasDefault && info.Type == "text")
                value = "";
            else
                continue;
            names.Add(column);
            args.Add(value);
        }
        Exec($"INSERT INTO {table.ToLowerInvariant()} ({string.Join(", ", names)}) VALUES ({string.Join(", ", names.Select((_, i) => "@p" + i))})", args.ToArray());
    }
}
