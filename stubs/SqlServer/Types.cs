// SQL Server stand-in for IxreZa's tests and tries; not SQL Server.
// T-SQL data types on top of SQLite's values: conversions (CAST/CONVERT, assignment), result columns, errors.
using System.Globalization;
using System.Text;

namespace SqlServerStandIn;

/// <summary>An error that goes back to the client as an ERROR token (and so as a SqlException).</summary>
sealed class SqlError : Exception
{
    [ThreadStatic] public static SqlError Last;   // lets an error raised inside a SQLite function keep its number
    public int Number;
    public byte Severity, State;

    public SqlError(int number, string message, byte severity = 16, byte state = 1) : base(message)
    {
        Number = number; Severity = severity; State = state;
        Last = this;
    }
}

static class Types
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly string[] DateFormats =
    [
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
        "yyyy-MM-ddTHH:mm:ss", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "dd.MM.yyyy", "dd.MM.yyyy HH:mm:ss", "yyyy/MM/dd", "MM/dd/yyyy",
    ];

    /// <summary>Splits "nvarchar(255)" into its base name and sizes; "max" is -1, an absent size 0.</summary>
    public static (string Base, int Len, int Scale) Parse(string type)
    {
        type = (type ?? "").Trim().ToLowerInvariant();
        int p = type.IndexOf('(');
        if (p < 0) return (type, 0, 0);
        var args = type[(p + 1)..].TrimEnd(')').Split(',');
        int Num(string s) => s.Trim() == "max" ? -1 : int.Parse(s.Trim(), Inv);
        return (type[..p].Trim(), Num(args[0]), args.Length > 1 ? Num(args[1]) : 0);
    }

    public static bool IsString(string b) => b is "char" or "varchar" or "nchar" or "nvarchar" or "text" or "ntext" or "sysname" or "xml" or "uniqueidentifier";
    public static bool IsInt(string b) => b is "int" or "bigint" or "smallint" or "tinyint" or "integer";
    public static bool IsDate(string b) => b is "datetime" or "smalldatetime" or "datetime2" or "date" or "datetimeoffset";

    public static string Format(DateTime d, string type) => type == "date" ? d.ToString("yyyy-MM-dd", Inv) : d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

    public static bool TryDate(object v, out DateTime d)
    {
        d = default;
        // Only these fixed formats are read, so a string that SQL Server takes, such as one with a
        // month name ('Jan 1 2020'), fails here.
        if (v is string s) return DateTime.TryParseExact(s.Trim(), DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
        if (v is long or double) { d = new DateTime(1900, 1, 1).AddDays(System.Convert.ToDouble(v, Inv)); return true; }
        return false;
    }

    static string TypeWord(object v) => v is string ? "nvarchar" : v is double ? "float" : "int";

    static SqlError Fail(object v, string to) =>
        new(245, $"Conversion failed when converting the {TypeWord(v)} value '{Text(v)}' to data type {to}.");

    /// <summary>The text of a value as CAST(... AS nvarchar) gives it; style applies to dates as CONVERT does.</summary>
    public static string Text(object v, int style = 0)
    {
        switch (v)
        {
            case null: return null;
            case string s:
                if (style != 0 && TryDate(s, out var d)) return DateText(d, style);
                return s;
            case long l: return l.ToString(Inv);
            // SQL Server's CAST of a float to nvarchar keeps at most six digits by default; the
            // round-trip "R" form used here keeps all of them.
            case double x: return x.ToString("R", Inv);
            // Binary becomes 0x-prefixed hex here whatever the style; SQL Server's CAST with style
            // 0 turns the bytes into characters instead.
            case byte[] b: return "0x" + System.Convert.ToHexString(b);
            default: return System.Convert.ToString(v, Inv);
        }
    }

    static string DateText(DateTime d, int style) => style switch
    {
        23 => d.ToString("yyyy-MM-dd", Inv),
        20 or 120 => d.ToString("yyyy-MM-dd HH:mm:ss", Inv),
        21 or 121 => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv),
        126 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv),
        104 => d.ToString("dd.MM.yyyy", Inv),
        4 => d.ToString("dd.MM.yy", Inv),
        103 => d.ToString("dd/MM/yyyy", Inv),
        101 => d.ToString("MM/dd/yyyy", Inv),
        112 => d.ToString("yyyyMMdd", Inv),
        108 or 8 => d.ToString("HH:mm:ss", Inv),
        _ => d.ToString("MMM dd yyyy h:mmtt", Inv),
    };

    /// <summary>Converts a SQLite value to a T-SQL type, as CAST/CONVERT or an assignment does.</summary>
    /// <param name="defaultLen">length of a string type written without one (30 for CAST, 1 for DECLARE)</param>
    public static object Convert(object v, string type, int style = 0, int defaultLen = 30, bool tryOnly = false)
    {
        if (v is DBNull) v = null;
        if (v == null) return null;
        var (b, len, scale) = Parse(type);
        try
        {
            if (IsInt(b))
            {
                long r = v switch
                {
                    long l => l,
                    double x => (long)Math.Truncate(x),
                    string s when long.TryParse(s.Trim(), NumberStyles.AllowLeadingSign, Inv, out var l) => l,
                    string s when s.Trim() == "" => 0,
                    _ => throw Fail(v, b),
                };
                bool ok = b switch { "tinyint" => r is >= 0 and <= 255, "smallint" => r is >= short.MinValue and <= short.MaxValue, "int" => r is >= int.MinValue and <= int.MaxValue, _ => true };
                if (!ok) throw new SqlError(220, $"Arithmetic overflow error for data type {b}, value = {r}.");
                return r;
            }
            switch (b)
            {
                case "bit":
                    return v switch
                    {
                        long l => l != 0 ? 1L : 0L,
                        double x => x != 0 ? 1L : 0L,
                        string s when s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) => 1L,
                        string s when s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) => 0L,
                        string s when double.TryParse(s, NumberStyles.Float, Inv, out var x) => x != 0 ? 1L : 0L,
                        _ => throw Fail(v, b),
                    };
                case "float": case "real":
                    return v switch
                    {
                        long l => (double)l,
                        double x => x,
                        string s when double.TryParse(s, NumberStyles.Float, Inv, out var x) => x,
                        _ => throw new SqlError(8114, $"Error converting data type {TypeWord(v)} to float."),
                    };
                case "decimal": case "numeric": case "money": case "smallmoney":
                    {
                        int sc = b.EndsWith("money") ? 4 : len == 0 ? 0 : scale;
                        double x = v switch
                        {
                            long l => l,
                            double d => d,
                            string s when double.TryParse(s, NumberStyles.Float, Inv, out var d) => d,
                            _ => throw new SqlError(8114, $"Error converting data type {TypeWord(v)} to {b}."),
                        };
                        // Precision is not checked and the value passes through double, so a
                        // number too large for decimal(p,s) gives no overflow error 8115 as in SQL
                        // Server, and digits beyond double's precision are lost.
                        x = Math.Round(x, sc, MidpointRounding.AwayFromZero);
                        return sc == 0 && Math.Abs(x) < 9e18 ? (long)x : x;
                    }
            }
            if (IsDate(b))
            {
                if (!TryDate(v, out var d)) throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
                // The value is not rounded to datetime's 1/300-second steps or to smalldatetime's
                // minutes, as SQL Server rounds them.
                return Format(d, b);
            }
            // A time value is passed through as text with no check.
            if (b == "time") return Text(v);
            if (IsString(b))
            {
                var s = Text(v, style);
                if (b == "uniqueidentifier") return s.ToUpperInvariant();
                int n = len == 0 ? defaultLen : len;
                if (b is "text" or "ntext" or "xml") n = -1;
                if (n > 0 && s.Length > n) s = s[..n];
                if (n > 0 && b is "char" or "nchar" && s.Length < n) s = s.PadRight(n);
                return s;
            }
            if (b is "varbinary" or "binary" or "image")
                return v is byte[] ? v : v is string s ? Encoding.Unicode.GetBytes(s) : BitConverter.GetBytes(System.Convert.ToInt64(v, Inv));
            return v;
        }
        catch (SqlError) when (tryOnly) { return null; }
    }

    /// <summary>Picks the TDS column type from a declared type (lower case), else from the values.</summary>
    public static Column ColumnFor(string name, string declared, List<object[]> rows, int i)
    {
        var c = new Column { Name = name };
        var (b, len, scale) = Parse(declared);
        if (declared == null || declared.Any(char.IsUpper) || b == "") b = Infer(rows, i, out len);
        if (b == "integer") b = rows.All(r => r[i] is not long l || l is >= int.MinValue and <= int.MaxValue) ? "int" : "bigint";
        // Here date, datetime2 and datetimeoffset go out as datetime, money as decimal(19,4), real
        // as 8-byte float, and every string type and uniqueidentifier as nvarchar; SQL Server
        // sends each in its own TDS type.
        switch (b)
        {
            case "tinyint": c.Type = ColType.Int; c.Size = 1; break;
            case "smallint": c.Type = ColType.Int; c.Size = 2; break;
            case "int": c.Type = ColType.Int; c.Size = 4; break;
            case "bigint": c.Type = ColType.Int; c.Size = 8; break;
            case "bit": c.Type = ColType.Bit; break;
            case "float": case "real": c.Type = ColType.Float; break;
            case "decimal": case "numeric": c.Type = ColType.Decimal; c.Precision = (byte)(len <= 0 ? 18 : len); c.Scale = (byte)scale; break;
            case "money": case "smallmoney": c.Type = ColType.Decimal; c.Precision = 19; c.Scale = 4; break;
            case "datetime": case "smalldatetime": case "datetime2": case "date": case "datetimeoffset": c.Type = ColType.DateTime; break;
            case "varbinary": case "binary": case "image": c.Type = ColType.VarBinary; c.Size = len <= 0 || len > 8000 ? -1 : len; break;
            default:
                c.Type = ColType.NVarChar;
                int longest = rows.Select(r => r[i] == null ? 0 : Text(r[i]).Length).DefaultIfEmpty(0).Max();
                c.Size = len < 0 || b is "text" or "ntext" or "xml" || longest > 4000 ? -1 : Math.Max(Math.Max(len, longest), 1);
                break;
        }
        if (c.Type == ColType.Int && c.Size < 8 && rows.Any(r => r[i] is long l && (l > int.MaxValue || l < int.MinValue))) c.Size = 8;
        return c;
    }

    static string Infer(List<object[]> rows, int i, out int len)
    {
        len = 0;
        var vals = rows.Select(r => r[i]).Where(v => v != null).ToList();
        if (vals.Any(v => v is string)) return "nvarchar";
        if (vals.Any(v => v is byte[])) return "varbinary";
        if (vals.Any(v => v is double)) return "float";
        return vals.Any(v => v is long l && (l > int.MaxValue || l < int.MinValue)) ? "bigint" : "int";
    }

    /// <summary>A SQLite value as the CLR value that the row writer sends for the column.</summary>
    public static object ForColumn(Column c, object v)
    {
        if (v == null || v is DBNull) return null;
        try
        {
            switch (c.Type)
            {
                case ColType.Int: case ColType.Bit:
                    return v is string s ? (long)Convert(s, "bigint") : v is double x ? (long)x : System.Convert.ToInt64(v, Inv);
                case ColType.Float: return v is string fs ? (double)Convert(fs, "float") : System.Convert.ToDouble(v, Inv);
                case ColType.Decimal: return v is string ds ? decimal.Parse(ds, NumberStyles.Float, Inv) : System.Convert.ToDecimal(v, Inv);
                case ColType.DateTime: return TryDate(v, out var d) ? d : null;
                case ColType.VarBinary: return v is byte[] ? v : Encoding.Unicode.GetBytes(Text(v));
                default: return Text(v);
            }
        }
        catch (Exception e) when (e is SqlError or FormatException or OverflowException) { return null; }
    }

    /// <summary>A parameter value from the client (or a C# value) as a SQLite value.</summary>
    public static object ToSqlite(object v) => v switch
    {
        null or DBNull => null,
        bool x => x ? 1L : 0L,
        int or short or byte or long => System.Convert.ToInt64(v, Inv),
        float or double or decimal => System.Convert.ToDouble(v, Inv),
        DateTime d => Format(d, "datetime"),
        _ => v,
    };
}
