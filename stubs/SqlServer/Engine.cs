// SQL Server stand-in for IxreZa's tests and tries; not SQL Server.
// The databases (one SQLite file each in the data folder) and the T-SQL functions and collation that SQLite runs.
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>The data folder: master.db holds the logins, every other NAME.db is the database NAME.</summary>
sealed class Server
{
    public readonly string Folder;
    readonly object gate = new();
    readonly List<string> databases = [];
    public int Version;   // grows with every new database, so sessions attach it

    public Server(string folder)
    {
        Folder = Path.GetFullPath(folder);
        Directory.CreateDirectory(Folder);
        foreach (var f in Directory.GetFiles(Folder, "*.db").Order()) databases.Add(Path.GetFileNameWithoutExtension(f));
    }

    public bool IsNew => !databases.Contains("master");

    public List<string> Databases { get { lock (gate) return [.. databases]; } }

    public string Find(string name) => Databases.FirstOrDefault(d => d.Equals(name?.Trim('[', ']'), StringComparison.OrdinalIgnoreCase));

    public string FileOf(string db) => Path.Combine(Folder, db + ".db");

    public static string Hash(string password) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password ?? "")));

    public SqliteConnection Open(out int version)
    {
        var c = new SqliteConnection("Data Source=:memory:;Pooling=False");
        c.Open();
        Functions.Register(c);
        Exec(c, "PRAGMA busy_timeout = 30000");
        SQLitePCL.raw.sqlite3_db_config(c.Handle, SQLitePCL.raw.SQLITE_DBCONFIG_DQS_DML, 0, out _);   // "x" is a name, never a string
        lock (gate)
        {
            foreach (var db in databases) Attach(c, db);
            version = Version;
        }
        return c;
    }

    public void Attach(SqliteConnection c, string db)
    {
        using var cmd = c.CreateCommand();
        cmd.CommandText = $"ATTACH DATABASE @f AS {Sql.Q(db)}";
        cmd.Parameters.AddWithValue("@f", FileOf(db));
        cmd.ExecuteNonQuery();
    }

    /// <summary>Creates a database file with its catalog tables (principals, role members, procedures).</summary>
    public void Create(SqliteConnection c, string name)
    {
        lock (gate)
        {
            if (Find(name) != null) throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
            if (!Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*$")) throw new SqlError(102, $"Incorrect syntax near '{name}'.");
            Attach(c, name);
            var q = Sql.Q(name);
            Exec(c, $"PRAGMA {q}.journal_mode = WAL");
            if (name == "master")
            {
                Exec(c, $"CREATE TABLE {q}.__logins(principal_id INTEGER PRIMARY KEY, name TEXT COLLATE TSQL NOT NULL UNIQUE, password TEXT, default_db TEXT, sysadmin int NOT NULL DEFAULT 0)");
                Exec(c, $"INSERT INTO {q}.__logins(principal_id, name, password, default_db, sysadmin) VALUES (1, 'sa', '{Hash(Program.SaPassword)}', 'master', 1)");
            }
            Exec(c, $"CREATE TABLE {q}.__principals(principal_id INTEGER PRIMARY KEY, name TEXT COLLATE TSQL NOT NULL UNIQUE, type TEXT NOT NULL, login TEXT COLLATE TSQL)");
            Exec(c, $"CREATE TABLE {q}.__role_members(role_id int NOT NULL, member_id int NOT NULL, PRIMARY KEY(role_id, member_id))");
            Exec(c, $"CREATE TABLE {q}.__procs(name TEXT COLLATE TSQL PRIMARY KEY, definition TEXT NOT NULL)");
            Exec(c, $"INSERT INTO {q}.__principals VALUES (0,'public','R',NULL),(1,'dbo','S','sa'),(2,'guest','S',NULL),(16384,'db_owner','R',NULL)," +
                "(16385,'db_accessadmin','R',NULL),(16386,'db_securityadmin','R',NULL),(16387,'db_ddladmin','R',NULL),(16390,'db_datareader','R',NULL),(16391,'db_datawriter','R',NULL)");
            Exec(c, $"INSERT INTO {q}.__role_members VALUES (16384, 1)");
            databases.Add(name);
            Version++;
        }
    }

    public static void Exec(SqliteConnection c, string sql)
    {
        using var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }
}

/// <summary>SQLite functions and the collation that give T-SQL's semantics (named t_*).</summary>
static class Functions
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly ConcurrentDictionary<(string, string), Regex> likes = new();

    /// <summary>Case-insensitive and blind to trailing spaces, like SQL Server's default collation.</summary>
    public static int Compare(string a, string b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase);

    static object N(object v) => v is DBNull ? null : v;
    static object Out(object v) => v ?? DBNull.Value;
    static string S(object v) => Types.Text(N(v));

    public static void Register(SqliteConnection c)
    {
        // The collation compares upper-cased code points, so punctuation and accented letters can
        // sort differently from SQL Server's linguistic default collation, though case and
        // trailing spaces are ignored in both.
        c.CreateCollation("TSQL", Compare);
        c.CreateFunction<object, object, object>("t_add", (a, b) => Out(Add(N(a), N(b))));
        c.CreateFunction<object, object, long, object>("t_div", (a, b, mod) => Out(Divide(N(a), N(b), mod != 0)));
        c.CreateFunction<object, string, long, long, long, object>("t_cast", (v, t, style, len, tr) => Out(Types.Convert(N(v), t, (int)style, (int)len, tr != 0)));
        c.CreateFunction<object, object>("t_len", v => Out(N(v) == null ? null : S(v).TrimEnd(' ').Length));
        c.CreateFunction("t_getdate", () => Types.Format(DateTime.Now, "datetime"));
        c.CreateFunction("t_getutcdate", () => Types.Format(DateTime.UtcNow, "datetime"));
        c.CreateFunction("t_newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
        c.CreateFunction<string, object, object>("t_datepart", (p, d) => Out(Types.TryDate(N(d), out var x) ? DatePart(p, x) : null));
        c.CreateFunction<string, object, object, object>("t_dateadd", (p, n, d) => Out(Types.TryDate(N(d), out var x) && N(n) != null ? Types.Format(DateAdd(p, Convert.ToInt32(n, Inv), x), "datetime") : null));
        c.CreateFunction<string, object, object, object>("t_datediff", (p, a, b) => Out(Types.TryDate(N(a), out var x) && Types.TryDate(N(b), out var y) ? DateDiff(p, x, y) : null));
        c.CreateFunction<object, object, object>("t_right", (s, n) => Out(N(s) == null || N(n) == null ? null : Right(S(s), Convert.ToInt32(n, Inv))));
        c.CreateFunction<object, object>("t_upper", s => Out(S(s)?.ToUpperInvariant()));
        c.CreateFunction<object, object>("t_lower", s => Out(S(s)?.ToLowerInvariant()));
        c.CreateFunction<object, object, object, object>("t_replace", (s, a, b) => Out(N(s) == null || N(a) == null || N(b) == null ? null : S(a) == "" ? S(s) : S(s).Replace(S(a), S(b), StringComparison.OrdinalIgnoreCase)));
        c.CreateFunction<object, object, object>("t_charindex", (f, s) => Out(CharIndex(N(f), N(s), 1)));
        c.CreateFunction<object, object, object, object>("t_charindex", (f, s, st) => Out(CharIndex(N(f), N(s), N(st) == null ? 1 : Convert.ToInt32(st, Inv))));
        c.CreateFunction<object, object, object>("t_round", (x, n) => Out(Round(N(x), N(n), 0)));
        c.CreateFunction<object, object, object, object>("t_round", (x, n, f) => Out(Round(N(x), N(n), N(f) == null ? 0 : Convert.ToInt64(f, Inv))));
        c.CreateFunction("t_concat", (object[] a) => string.Concat(a.Select(S)));
        c.CreateFunction<object, object, object>("like", (p, v) => Out(Like(N(p), N(v), null)));
        c.CreateFunction<object, object, object, object>("like", (p, v, e) => Out(Like(N(p), N(v), S(e))));
    }

    /// <summary>T-SQL's "+": concatenation when both sides are strings, else addition (a string side is converted to a number).</summary>
    static object Add(object a, object b)
    {
        if (a == null || b == null) return null;
        if (a is string x && b is string y) return x + y;
        if (a is byte[] || b is byte[]) return (a as byte[] ?? []).Concat(b as byte[] ?? []).ToArray();
        a = Num(a); b = Num(b);
        if (a is long l && b is long m)
        {
            // Overflow is checked on 64-bit long values, while SQL Server checks int at 32 bits:
            // 2147483647 + 1 raises error 8115 there but gives 2147483648 here.
            try { return checked(l + m); }
            catch (OverflowException) { throw new SqlError(8115, "Arithmetic overflow error converting expression to data type int."); }
        }
        return Convert.ToDouble(a, Inv) + Convert.ToDouble(b, Inv);
    }

    /// <summary>T-SQL's "/" and "%": integer division on integers, an error on zero.</summary>
    static object Divide(object a, object b, bool mod)
    {
        if (a == null || b == null) return null;
        a = Num(a); b = Num(b);
        if (Convert.ToDouble(b, Inv) == 0) throw new SqlError(8134, "Divide by zero error encountered.");
        if (a is long l && b is long m) return mod ? l % m : l / m;
        double x = Convert.ToDouble(a, Inv), y = Convert.ToDouble(b, Inv);
        return mod ? x % y : x / y;
    }

    /// <summary>
    /// A string that holds a decimal becomes a double here, so 1 + '1.5' gives 2.5, while SQL
    /// Server converts the string to int and fails with error 245.
    /// </summary>
    static object Num(object v) => v is string s
        ? long.TryParse(s.Trim(), NumberStyles.AllowLeadingSign, Inv, out var l) ? l
        : double.TryParse(s.Trim(), NumberStyles.Float, Inv, out var d) ? d
        : throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{s}' to data type int.")
        : v;

    static object Round(object x, object n, long f)
    {
        if (x == null || n == null) return null;
        int digits = Convert.ToInt32(n, Inv);
        if (x is string) x = Num(x);
        if (x is long l)
        {
            if (digits >= 0) return l;
            long p = (long)Math.Pow(10, -digits);
            return f != 0 ? l / p * p : (long)Math.Round((double)l / p, MidpointRounding.AwayFromZero) * p;
        }
        double d = Convert.ToDouble(x, Inv), scale = Math.Pow(10, digits);
        return f != 0 ? Math.Truncate(d * scale) / scale : digits >= 0 ? Math.Round(d, Math.Min(digits, 15), MidpointRounding.AwayFromZero) : Math.Round(d * scale, MidpointRounding.AwayFromZero) / scale;
    }

    static object CharIndex(object f, object s, int start)
    {
        if (f == null || s == null) return null;
        string str = Types.Text(s), find = Types.Text(f);
        start = Math.Max(start, 1);
        if (start > str.Length + 1) return 0L;
        // An empty search string matches at the start position here, so CHARINDEX('', 'abc') gives
        // 1, while SQL Server returns 0.
        return (long)(str.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
    }

    static string Right(string s, int n) => n < 0 ? throw new SqlError(536, "Invalid length parameter passed to the right function.") : n >= s.Length ? s : s[^n..];

    static string Part(string p) => p.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
        "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond",
        var x => throw new SqlError(155, $"'{x}' is not a recognized datepart option."),
    };

    static long DatePart(string p, DateTime d) => Part(p) switch
    {
        "year" => d.Year, "quarter" => (d.Month + 2) / 3, "month" => d.Month, "dayofyear" => d.DayOfYear, "day" => d.Day,
        "week" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1, "weekday" => (int)d.DayOfWeek + 1,
        "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, _ => d.Millisecond,
    };

    static DateTime DateAdd(string p, int n, DateTime d) => Part(p) switch
    {
        "year" => d.AddYears(n), "quarter" => d.AddMonths(3 * n), "month" => d.AddMonths(n), "week" => d.AddDays(7 * n),
        "hour" => d.AddHours(n), "minute" => d.AddMinutes(n), "second" => d.AddSeconds(n), "millisecond" => d.AddMilliseconds(n),
        _ => d.AddDays(n),
    };

    /// <summary>
    /// Hour, minute, second and millisecond count whole elapsed units, while SQL Server counts
    /// boundaries crossed: from 10:59 to 11:01 DATEDIFF(hour) is 0 here and 1 in SQL Server.
    /// </summary>
    static long DateDiff(string p, DateTime a, DateTime b) => Part(p) switch
    {
        "year" => b.Year - a.Year, "quarter" => (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3,
        "month" => (b.Year - a.Year) * 12 + b.Month - a.Month, "week" => ((long)(b.Date - a.Date).TotalDays + (int)a.DayOfWeek - (int)b.DayOfWeek) / 7,
        "hour" => (long)(b - a).TotalHours, "minute" => (long)(b - a).TotalMinutes, "second" => (long)(b - a).TotalSeconds,
        "millisecond" => (long)(b - a).TotalMilliseconds, _ => (long)(b.Date - a.Date).TotalDays,
    };

    /// <summary>T-SQL LIKE: % _ [set] [^set], case-insensitive, optional escape character.</summary>
    static object Like(object pattern, object value, string escape)
    {
        if (pattern == null || value == null) return null;
        string p = Types.Text(pattern);
        var re = likes.GetOrAdd((p, escape), k =>
        {
            var sb = new StringBuilder("^");
            for (int i = 0; i < p.Length; i++)
            {
                char ch = p[i];
                if (escape?.Length == 1 && ch == escape[0] && i + 1 < p.Length) sb.Append(Regex.Escape(p[++i].ToString()));
                else if (ch == '%') sb.Append(".*");
                else if (ch == '_') sb.Append('.');
                else if (ch == '[' && p.IndexOf(']', i + 1) is var end && end > i)
                {
                    var set = p[(i + 1)..end];
                    bool not = set.StartsWith('^');
                    if (not) set = set[1..];
                    sb.Append(not ? "[^" : "[").Append(set.Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                    i = end;
                }
                else sb.Append(Regex.Escape(ch.ToString()));
            }
            return new Regex(sb.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        });
        return re.IsMatch(Types.Text(value)) ? 1L : 0L;
    }
}
