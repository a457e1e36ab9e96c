// Part of the SQL Server stand-in: runs translated statements on one in-memory SQLite database
// and gives each result column the SQL Server type of its declared column.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>
/// Runs SQL text on one shared in-memory SQLite connection and returns each result set with columns
/// typed as SQL Server types and values converted to match. Execute passes the text through
/// Translator.Translate, binds the parameters under lower-cased names, reads every result set, then
/// types each column and converts its values. Transaction holds the connection's monitor from BEGIN
/// until COMMIT or ROLLBACK, so Execute calls from other sessions wait; SQL Server would run those
/// sessions side by side.
/// </summary>
public enum ColumnType { Int, Bit, Decimal, DateTime, String, Binary }

public sealed class Column
{
    public string Name;
    public ColumnType Type;
    public int Size;   // bytes of an Int
    public byte Scale; // of a Decimal
}

public sealed class Result
{
    public List<Column> Columns;   // null for a statement without a result set
    public List<object[]> Rows = new();
    public int RowsAffected;
}

public sealed class Database
{
    private readonly SqliteConnection connection = new("Data Source=:memory:");
    private static readonly Regex DateText = new(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$");

    public Database() => connection.Open();

    // Runs a script of statements separated by ';' at the end of a line.
    public void RunScript(string path)
    {
        foreach (var statement in Regex.Split(File.ReadAllText(path), @";\s*(?:\r?\n|$)"))
            if (statement.Trim().Length > 0) Execute(statement, new Dictionary<string, object>());
    }

    // BEGIN, COMMIT or ROLLBACK of a session's transaction: from BEGIN to its end the session has the database to itself.
    public void Transaction(string command)
    {
        if (command == "BEGIN") Monitor.Enter(connection);
        using (var sqlite = connection.CreateCommand())
        {
            sqlite.CommandText = command;
            sqlite.ExecuteNonQuery();
        }
        if (command != "BEGIN") Monitor.Exit(connection);
    }

    public List<Result> Execute(string sql, Dictionary<string, object> parameters)
    {
        lock (connection)
        {
            using var command = connection.CreateCommand();
            command.CommandText = Translator.Translate(sql);
            foreach (var p in parameters)
                command.Parameters.AddWithValue(p.Key.ToLowerInvariant(), Translator.Parameter(p.Value) ?? DBNull.Value);
            var results = new List<Result>();
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0) continue;
                var declared = Enumerable.Range(0, reader.FieldCount).Select(reader.GetDataTypeName).ToArray();
                var result = new Result();
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
                    result.Rows.Add(row);
                }
                result.Columns = Enumerable.Range(0, reader.FieldCount).Select(i => Type(reader.GetName(i), declared[i], result.Rows, i)).ToList();
                foreach (var row in result.Rows)
                    for (int i = 0; i < row.Length; i++) row[i] = Convert(row[i], result.Columns[i]);
                results.Add(result);
            } while (reader.NextResult());
            if (results.Count == 0) results.Add(new Result { RowsAffected = reader.RecordsAffected });
            return results;
        }
    }

    private static Column Type(string name, string declared, List<object[]> rows, int i)
    {
        var column = new Column { Name = name, Type = ColumnType.String, Size = 4 };
        string t = declared.ToLowerInvariant();
        if (declared is "INTEGER" or "REAL" or "TEXT" or "BLOB")
        {
            var values = rows.Select(r => r[i]).Where(v => v is not DBNull).ToList();
            if (values.Count == 0) return column;
            if (values.All(v => v is byte[])) column.Type = ColumnType.Binary;
            else if (values.All(v => v is string s && DateText.IsMatch(s))) column.Type = ColumnType.DateTime;
            else if (values.All(v => v is long)) { column.Type = ColumnType.Int; column.Size = values.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? 4 : 8; }
            else if (values.All(v => v is long or double))
            {
                column.Type = ColumnType.Decimal;
                column.Scale = (byte)Math.Clamp(values.Max(v => Scale(System.Convert.ToDecimal(v))), 2, 6);
            }
            return column;
        }
        if (t.StartsWith("real_decimal_")) { column.Type = ColumnType.Decimal; column.Scale = byte.Parse(t.Split('_')[3]); }
        else if (t == "bit") column.Type = ColumnType.Bit;
        else if (t.Contains("int")) { column.Type = ColumnType.Int; column.Size = t switch { "tinyint" => 1, "smallint" => 2, "bigint" => 8, _ => 4 }; }
        else if (t.Contains("date")) column.Type = ColumnType.DateTime;
        else if (t.Contains("binary")) column.Type = ColumnType.Binary;
        return column;
    }

    private static int Scale(decimal value)
    {
        value = Math.Round(value, 6) / 1.000000000000000000000000000000000m;
        return (decimal.GetBits(value)[3] >> 16) & 0xFF;
    }

    // A stored value as the client expects the column's type; a value the type cannot hold reads as NULL.
    private static object Convert(object value, Column column)
    {
        if (value is DBNull) return value;
        if (column.Type == ColumnType.Int && value is "") value = 0L;   // SQL Server reads '' as 0 in an int column
        try
        {
            return column.Type switch
            {
                ColumnType.Int => column.Size switch
                {
                    1 => System.Convert.ToByte(value, CultureInfo.InvariantCulture),
                    2 => System.Convert.ToInt16(value, CultureInfo.InvariantCulture),
                    4 => System.Convert.ToInt32(value, CultureInfo.InvariantCulture),
                    _ => System.Convert.ToInt64(value, CultureInfo.InvariantCulture),
                },
                ColumnType.Bit => System.Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0,
                ColumnType.Decimal => Math.Round(System.Convert.ToDecimal(value, CultureInfo.InvariantCulture), column.Scale),
                ColumnType.DateTime => DateTime.Parse((string)value, CultureInfo.InvariantCulture),
                ColumnType.Binary => (byte[])value,
                _ => value is byte[] ? value : System.Convert.ToString(value, CultureInfo.InvariantCulture),
            };
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
        {
            // A value the column's type cannot hold becomes NULL here, where SQL Server would
            // raise a conversion error.
            return DBNull.Value;
        }
    }
}
