// SQL Server stand-in for IxreZa's tests and tries; not SQL Server.
// One client connection: login, current database, variables and control flow, #temp tables, procedures, roles.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

sealed class Var { public string Type; public object Value; }

/// <summary>A batch, sp_executesql call or procedure call: its variables, table variables, SCOPE_IDENTITY and CATCH error.</summary>
sealed class Scope
{
    static int counter;
    public readonly Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    public readonly Dictionary<string, string> Tables = new(StringComparer.OrdinalIgnoreCase);
    public object Identity, Return;
    public SqlError Error;
    public string Proc;
    public ICollection<string> Updated;   // a trigger's UPDATE(column) is true for these (all if null)

    public Var Get(string name) => Vars.TryGetValue(name, out var v) ? v : throw new SqlError(137, $"Must declare the scalar variable \"{name}\".", 15);
    public string TableVar(string name) => Tables.TryGetValue(name, out var t) ? t : throw new SqlError(1087, $"Must declare the table variable \"{name}\".", 15);
    public string NewTableVar(string name) => Tables[name] = name + "#" + Interlocked.Increment(ref counter);
}

enum Flow { Next, Break, Continue, Return }

sealed record Arg(string Name, object Value, string OutVar);

sealed partial class Session(Server srv) : IDisposable
{
    public readonly Server Srv = srv;
    readonly SqliteConnection db = srv.Open(out _);
    readonly HashSet<string> attached = new(srv.Databases, StringComparer.OrdinalIgnoreCase);
    int version = -1;
    public string Login, User, Database, LoginDatabase;
    public bool SysAdmin;
    public Scope Scope = new();
    TokenWriter w = new();
    bool rpc, noCount;
    int procDepth, tran;
    readonly HashSet<string> firing = new(StringComparer.OrdinalIgnoreCase);   // running triggers
    long rowCount, lastError;
    object identity;

    public void Dispose() => db.Dispose();

    static TSqlScript Parse(string text)
    {
        var script = (TSqlScript)new TSql160Parser(true).Parse(new StringReader(text), out var errors);
        if (errors.Count > 0) throw new SqlError(102, errors[0].Message, 15);
        return script;
    }

    // ---- requests ----

    /// <summary>Checks login and password; on success writes the login response and returns true.</summary>
    public bool LogIn(Login7 l, TokenWriter tw)
    {
        w = tw;
        try
        {
            var row = Row("SELECT name, password, default_db, sysadmin FROM master.__logins WHERE name = @p0", l.User);
            if (row == null || (string)row[1] != Server.Hash(l.Password)) throw new SqlError(18456, $"Login failed for user '{l.User}'.", 14);
            Login = (string)row[0];
            SysAdmin = (long)row[3] != 0;
            var dbName = string.IsNullOrEmpty(l.Database) ? (string)row[2] : l.Database;
            var d = Srv.Find(dbName);
            if (d == null || UserIn(d) == null)
            {
                w.Message(true, 4060, 1, 11, $"Cannot open database \"{dbName}\" requested by the login. The login failed.", null, 1);
                throw new SqlError(18456, $"Login failed for user '{l.User}'.", 14);
            }
            Database = LoginDatabase = d;
            User = UserIn(d);
            w.EnvChange(1, d, "master");
            w.Message(false, 5701, 2, 0, $"Changed database context to '{d}'.", null, 1);
            w.EnvCollation();
            w.EnvChange(2, "us_english", "");
            w.Message(false, 5703, 1, 0, "Changed language setting to us_english.", null, 1);
            w.LoginAck();
            w.EnvChange(4, Math.Clamp(l.PacketSize, 512, 32767).ToString(), "4096");
            w.Done(0xFD, 0, 0, 0);
            return true;
        }
        catch (SqlError e)
        {
            w.Message(true, e.Number, e.State, e.Severity, e.Message, null, 1);
            w.Done(0xFD, 2, 0, 0);
            return false;
        }
    }

    /// <summary>The session as sa, for the setup script.</summary>
    public void AsSystem() { Login = "sa"; User = "dbo"; SysAdmin = true; Database = LoginDatabase = "master"; }

    public void Reset(TokenWriter tw)
    {
        if (tran > 0) { Exec("ROLLBACK"); tran = 0; }
        foreach (var t in Column("SELECT name FROM temp.sqlite_master WHERE type = 'table'")) Exec("DROP TABLE temp." + Sql.Q((string)t));
        if (Database != LoginDatabase) tw.EnvChange(1, LoginDatabase, Database);
        Database = LoginDatabase;
        User = UserIn(Database);
        noCount = false;
        identity = null;
        Scope = new Scope();
        tw.EnvChange(18, "", "");
    }

    /// <summary>Runs a SQL batch request; errors end it and go back as ERROR tokens.</summary>
    public void Batch(string text, TokenWriter tw)
    {
        w = tw; rpc = false;
        // GO splits the text into batches here, unlike SQL Server, which rejects GO as a syntax
        // error because it is only a client tool's separator.
        int status = Guard(() => RunText(text, new Scope(), true));
        w.Done(0xFD, status, 0, 0);
    }

    /// <summary>Runs a script (the setup script): each GO batch on its own; returns the error messages.</summary>
    public List<string> Script(string text)
    {
        var errors = new List<string>();
        w = new TokenWriter();
        foreach (var batch in Parse(text).Batches)
        {
            try { RunStatements(batch.Statements, new Scope()); }
            catch (SqlError e) { errors.Add(e.Message + " in: " + Sql.Text(batch)); }
            catch (SqliteException e) { errors.Add(Map(e).Message + " in: " + Sql.Text(batch)); }
        }
        return errors;
    }

    /// <summary>Runs RPC requests (sp_executesql or a procedure by name).</summary>
    public void Rpc(byte[] data, TokenWriter tw)
    {
        w = tw; rpc = true;
        var r = new PayloadReader(data);
        r.Pos = r.I32();
        while (!r.End)
        {
            int len = r.U16();
            // Only procedure id 10 (sp_executesql) is known here. SQL Server also runs the other
            // well-known ids, such as sp_prepare, sp_execute and sp_prepexec, but here they become
            // sp_procidN names that are not found.
            string name = len == 0xFFFF ? r.U16() switch { 10 => "sp_executesql", var id => "sp_procid" + id } : r.Chars(len);
            r.U16();
            var args = new List<Arg>();
            while (!r.End && data[r.Pos] is not (0x80 or 0xFF or 0xFE))
            {
                var pname = r.BVarChar();
                r.U8();
                args.Add(new Arg(pname == "" ? null : pname, r.TypedValue().Value, null));
            }
            var parts = name.Split('.').Select(x => x.Trim('[', ']')).ToArray();
            object rc = 0;
            int status = Guard(() => rc = Call(parts[^1], parts.Length > 2 && parts[^3] != "" ? parts[^3] : null, args));
            w.ReturnStatus(Convert.ToInt32(rc ?? 0));
            w.Done(0xFE, status | (r.End ? 0 : 1), 0, 0);
            if (!r.End) r.U8();
        }
    }

    /// <summary>Transaction manager requests (SqlConnection.BeginTransaction and its commit and rollback).</summary>
    public void Transaction(byte[] data, TokenWriter tw)
    {
        w = tw;
        var r = new PayloadReader(data);
        r.Pos = r.I32();
        int type = r.U16();
        byte[] id = BitConverter.GetBytes(1L);
        int status = Guard(() =>
        {
            // This stub sends the same descriptor, 1, for every transaction, where SQL Server
            // gives each one its own. Request types other than begin, commit and rollback are
            // accepted and do nothing.
            if (type == 5) { if (tran++ == 0) Exec("BEGIN"); w.EnvBytes(8, id, []); }
            else if (type == 7) { if (tran > 0) { tran = 0; Exec("COMMIT"); } w.EnvBytes(9, [], id); }
            else if (type == 8) { if (tran > 0) { tran = 0; Exec("ROLLBACK"); } w.EnvBytes(10, [], id); }
        });
        w.Done(0xFD, status, 0, 0);
    }

    int Guard(Action a)
    {
        try { Sync(); a(); return 0; }
        catch (Exception ex)
        {
            var e = ex as SqlError ?? (ex is SqliteException se ? Map(se) : new SqlError(50000, ex.Message));
            if (ex is not SqlError and not SqliteException) Console.Error.WriteLine($"[{Login}] {ex}");
            else if (Environment.GetEnvironmentVariable("STANDIN_LOG") != null) Console.Error.WriteLine($"[{Login}] error {e.Number}: {e.Message}");
            // Any error ends the whole batch here. In SQL Server, most severity-16 errors end only
            // the statement and the batch goes on, unless XACT_ABORT is on.
            w.Message(true, e.Number, e.State, e.Severity, e.Message, Scope.Proc, 1);
            w.Done(Done, 2 | 1, 0, 0);
            lastError = e.Number;
            return 2;
        }
    }

    void Sync()
    {
        if (Srv.Version == version) return;
        foreach (var d in Srv.Databases.Where(attached.Add)) Srv.Attach(db, d);
        version = Srv.Version;
    }

    byte Done => rpc || procDepth > 0 ? (byte)0xFF : (byte)0xFD;

    void Count(long n, int cmd) { rowCount = n; if (!noCount) w.Done(Done, 0x11, cmd, n); }

    void RunText(string text, Scope scope, bool allowGo = false)
    {
        var script = Parse(text);
        if (script.Batches.Count > 1 && !allowGo) throw new SqlError(102, "Incorrect syntax near 'GO'.", 15);
        foreach (var b in script.Batches) RunStatements(b.Statements, scope);
    }

    void RunStatements(IList<TSqlStatement> statements, Scope scope)
    {
        var saved = Scope;
        Scope = scope;
        try { foreach (var st in statements) if (Exec(st) == Flow.Return) break; }
        finally
        {
            foreach (var t in scope.Tables.Values) Exec("DROP TABLE IF EXISTS temp." + Sql.Q(t));
            Scope = saved;
        }
    }

    Flow List(StatementList l)
    {
        foreach (var st in l?.Statements ?? [])
        {
            var f = Exec(st);
            if (f != Flow.Next) return f;
        }
        return Flow.Next;
    }

    // ---- statements ----

    Flow Exec(TSqlStatement st)
    {
        try
        {
            var f = Run(st);
            if (st is not (IfStatement or WhileStatement or BeginEndBlockStatement or TryCatchStatement)) lastError = 0;
            return f;
        }
        catch (SqliteException e) { throw Map(e); }
    }

    Flow Run(TSqlStatement st)
    {
        switch (st)
        {
            case DeclareVariableStatement d:
                foreach (var x in d.Declarations)
                {
                    var type = Sql.TypeName(x.DataType);
                    // A second DECLARE of a variable that already exists is skipped, or its value
                    // is replaced. SQL Server rejects it with error 134 instead.
                    if (Scope.Vars.ContainsKey(x.VariableName.Value) && x.Value == null) continue;
                    Scope.Vars[x.VariableName.Value] = new Var { Type = type, Value = x.Value == null ? null : Types.Convert(Eval(x.Value), type, 0, 1) };
                }
                break;
            case DeclareTableVariableStatement d:
                CreateTable("temp." + Sql.Q(Scope.NewTableVar(d.Body.VariableName.Value)), d.Body.Definition);
                break;
            case SetVariableStatement s:
                {
                    var v = Scope.Get(s.Variable.Name);
                    ScalarExpression e = s.AssignmentKind == AssignmentKind.Equals ? s.Expression : new BinaryExpression
                    {
                        FirstExpression = s.Variable, SecondExpression = s.Expression,
                        BinaryExpressionType = s.AssignmentKind switch
                        {
                            AssignmentKind.AddEquals => BinaryExpressionType.Add, AssignmentKind.SubtractEquals => BinaryExpressionType.Subtract,
                            AssignmentKind.MultiplyEquals => BinaryExpressionType.Multiply, _ => BinaryExpressionType.Divide,
                        },
                    };
                    v.Value = Types.Convert(Eval(e), v.Type, 0, 1);
                    break;
                }
            case SelectStatement s: Select(s); break;
            case InsertStatement i: Insert(i.InsertSpecification); break;
            case UpdateStatement u: Update(u.UpdateSpecification); break;
            case DeleteStatement d: Delete(d.DeleteSpecification); break;
            case IfStatement i:
                if (Test(i.Predicate)) return Exec(i.ThenStatement);
                return i.ElseStatement == null ? Flow.Next : Exec(i.ElseStatement);
            case WhileStatement wh:
                while (Test(wh.Predicate))
                {
                    var f = Exec(wh.Statement);
                    if (f == Flow.Break) break;
                    if (f == Flow.Return) return f;
                }
                break;
            case BeginEndBlockStatement b: return List(b.StatementList);
            case TryCatchStatement tc:
                try { return List(tc.TryStatements); }
                catch (Exception ex) when (ex is SqlError or SqliteException)
                {
                    var e = ex as SqlError ?? Map((SqliteException)ex);
                    if (e.Severity >= 20) throw;
                    var prev = Scope.Error;
                    Scope.Error = e;
                    lastError = e.Number;
                    try { return List(tc.CatchStatements); }
                    finally { Scope.Error = prev; }
                }
            case BreakStatement: return Flow.Break;
            case ContinueStatement: return Flow.Continue;
            case ReturnStatement r:
                Scope.Return = r.Expression == null ? 0L : Eval(r.Expression);
                return Flow.Return;
            case UseStatement u: Use(u.DatabaseName.Value); break;
            case ExecuteStatement e: Execute(e.ExecuteSpecification); break;
            case CreateTableStatement c:
                {
                    var target = new Sql(this).Table(c.SchemaObjectName, out var d);
                    if (d != null) Need(CanDdl(d), "CREATE TABLE", d);
                    CreateTable(target, c.Definition);
                    break;
                }
            case DropTableStatement d:
                foreach (var n in d.Objects)
                {
                    var target = new Sql(this).Table(n, out var dbn);
                    if (dbn != null) Need(CanDdl(dbn), "DROP TABLE", dbn);
                    if (!d.IsIfExists && ObjectId(Sql.Text(n)) == null)
                        throw new SqlError(3701, $"Cannot drop the table '{n.BaseIdentifier.Value}', because it does not exist or you do not have permission.", 11);
                    Exec("DROP TABLE IF EXISTS " + target);
                }
                break;
            case CreateIndexStatement ci:
                {
                    var t = new Sql(this);
                    var target = t.Table(ci.OnName, out var d);
                    if (d != null) Need(CanDdl(d), "CREATE INDEX", d);
                    int dot = target.IndexOf('.');
                    Exec($"CREATE {(ci.Unique ? "UNIQUE " : "")}INDEX {target[..dot]}.{Sql.Q(ci.OnName.BaseIdentifier.Value + "$" + ci.Name.Value)} ON {target[(dot + 1)..]} (" +
                        string.Join(", ", ci.Columns.Select(c => Sql.Q(c.Column.MultiPartIdentifier.Identifiers[^1].Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : ""))) + ")");
                    break;
                }
            case TruncateTableStatement tt:
                {
                    var target = new Sql(this).Table(tt.TableName, out var d);
                    if (d != null) Need(CanWrite(d), "DELETE", d);
                    // TRUNCATE runs as a plain DELETE, so the identity counter keeps its value.
                    // SQL Server's TRUNCATE TABLE resets it to the seed.
                    Exec("DELETE FROM " + target);
                    break;
                }
            case ProcedureStatementBody p: DefineProcedure(p.ProcedureReference.Name, p, p is CreateProcedureStatement, p is AlterProcedureStatement); break;
            case TriggerStatementBody tr:
                // Only AFTER INSERT and AFTER UPDATE triggers are accepted here. SQL Server also
                // has INSTEAD OF and DELETE triggers and fills a "deleted" table, which this stub
                // never creates.
                if (tr.TriggerType == TriggerType.InsteadOf || tr.TriggerActions.Any(a => a.TriggerActionType is not (TriggerActionType.Insert or TriggerActionType.Update)))
                    throw Sql.Unsupported(tr);
                if (ObjectId(Sql.Text(tr.TriggerObject.Name)) == null) throw new SqlError(8197, $"The object '{Sql.Text(tr.TriggerObject.Name)}' does not exist or is invalid for this operation.");
                DefineProcedure(tr.Name, tr, tr is CreateTriggerStatement, tr is AlterTriggerStatement);
                break;
            case DropProcedureStatement or DropTriggerStatement:
                foreach (var n in ((DropObjectsStatement)st).Objects)
                {
                    var d = Srv.Find(n.DatabaseIdentifier?.Value ?? Database);
                    Need(CanDdl(d), "DROP PROCEDURE", d);
                    // A procedure or trigger that does not exist is dropped without error. SQL
                    // Server raises error 3701 unless IF EXISTS is given.
                    Exec($"DELETE FROM {Sql.Q(d)}.__procs WHERE name = @p0", n.BaseIdentifier.Value);
                }
                break;
            case CreateDatabaseStatement cd:
                Need(SysAdmin, "CREATE DATABASE", "master");
                Srv.Create(db, cd.DatabaseName.Value);
                attached.Add(cd.DatabaseName.Value);
                version = Srv.Version;
                break;
            case PrintStatement p: w.Message(false, 0, 1, 0, Types.Text(Eval(p.Expression)) ?? "", Scope.Proc, 1); break;
            case RaiseErrorStatement r:
                {
                    var args = r.OptionalParameters.Select(Eval).ToList();
                    int i = 0;
                    // Only %s, %d and %i are replaced, with no width, precision or flags, while
                    // SQL Server's RAISERROR supports the full printf-style format.
                    var msg = Regex.Replace(Types.Text(Eval(r.FirstParameter)) ?? "", "%[sdi]", m => Types.Text(i < args.Count ? args[i++] : null) ?? "(null)");
                    int severity = Convert.ToInt32(Eval(r.SecondParameter));
                    if (severity <= 10) { w.Message(false, 50000, 1, (byte)severity, msg, Scope.Proc, 1); break; }
                    throw new SqlError(50000, msg, (byte)Math.Min(severity, 25), (byte)Convert.ToInt32(Eval(r.ThirdParameter)));
                }
            case ThrowStatement t:
                if (t.ErrorNumber == null) throw Scope.Error ?? new SqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.", 15);
                throw new SqlError(Convert.ToInt32(Eval(t.ErrorNumber)), Types.Text(Eval(t.Message)), 16, (byte)Convert.ToInt32(Eval(t.State)));
            case BeginTransactionStatement: if (tran++ == 0) Exec("BEGIN"); break;
            case CommitTransactionStatement: if (tran > 0 && --tran == 0) Exec("COMMIT"); break;
            case RollbackTransactionStatement: if (tran > 0) { tran = 0; Exec("ROLLBACK"); } break;
            case PredicateSetStatement ps:
                // NOCOUNT is the only SET option that has an effect here. Others, such as
                // XACT_ABORT or ANSI_NULLS, are parsed and ignored, unlike SQL Server, where they
                // change behaviour.
                if (ps.Options.HasFlag(SetOptions.NoCount)) noCount = ps.IsOn;
                break;
            // IDENTITY_INSERT, ROWCOUNT, isolation level, GRANT, DENY, REVOKE and ALTER
            // AUTHORIZATION are accepted and have no effect here, unlike SQL Server, which applies
            // each one.
            case SetCommandStatement or SetIdentityInsertStatement or SetRowCountStatement or SetTransactionIsolationLevelStatement
                or GrantStatement or DenyStatement or RevokeStatement or AlterAuthorizationStatement:
                break;
            default:
                if (Security(st)) break;
                throw Sql.Unsupported(st);
        }
        return Flow.Next;
    }

    void Need(bool allowed, string what, string dbName)
    {
        if (!allowed) throw new SqlError(262, $"{what} permission denied in database '{dbName}'.", 14);
    }

    public object Eval(ScalarExpression e)
    {
        var t = new Sql(this);
        var text = "SELECT " + t.Expr(e);
        return Scalar(t, text);
    }

    bool Test(BooleanExpression b)
    {
        var t = new Sql(this);
        var text = "SELECT CASE WHEN " + t.Bool(b) + " THEN 1 ELSE 0 END";
        return Scalar(t, text) is long l && l == 1;
    }

    void Use(string name)
    {
        var d = Srv.Find(name) ?? throw new SqlError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        var user = UserIn(d) ?? throw new SqlError(916, $"The server principal \"{Login}\" is not able to access the database \"{d}\" under the current security context.", 14);
        if (d != Database) w.EnvChange(1, d, Database);
        Database = d;
        User = user;
        w.Message(false, 5701, 2, 0, $"Changed database context to '{d}'.", null, 1);
    }

    void Select(SelectStatement st)
    {
        var t = new Sql(this);
        var text = t.Select(st);
        var elements = (st.QueryExpression as QuerySpecification)?.SelectElements;
        if (elements != null && elements.Any(e => e is SelectSetVariable))
        {
            object[] last = null;
            long n = 0;
            using (var cmd = Command(t, text))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) { last = Values(r); n++; }
            if (last != null)
                for (int i = 0; i < elements.Count; i++)
                    if (elements[i] is SelectSetVariable sv) { var v = Scope.Get(sv.Variable.Name); v.Value = Types.Convert(last[i], v.Type, 0, 1); }
            rowCount = n;
            return;
        }
        if (st.Into != null)
        {
            var target = t.Table(st.Into, out var d);
            if (d != null) Need(CanDdl(d), "CREATE TABLE", d);
            using (var cmd = Command(t, $"CREATE TABLE {target} AS {text}")) cmd.ExecuteNonQuery();
            Count((long)Scalar(null, "SELECT count(*) FROM " + target), 0xC1);
            return;
        }
        Result(t, text);
    }

    static object[] Values(SqliteDataReader r)
    {
        var row = new object[r.FieldCount];
        for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
        return row;
    }

    /// <summary>Runs a query and writes its rows as a result set, with column types from CAST/functions, declared types or the values.</summary>
    void Result(Sql t, string text)
    {
        var rows = new List<object[]>();
        Column[] cols;
        using (var cmd = Command(t, text))
        using (var r = cmd.ExecuteReader())
        {
            while (r.Read()) rows.Add(Values(r));
            cols = new Column[r.FieldCount];
            for (int i = 0; i < cols.Length; i++)
            {
                string decl = null;
                try { decl = r.GetDataTypeName(i); } catch (Exception) { }
                var name = r.GetName(i);
                if (Regex.IsMatch(name, @"^__[cv]\d+$")) name = "";
                string hint = t.Hints.Count == cols.Length && !t.Hints.Contains("*") ? t.Hints[i] : null;
                cols[i] = Types.ColumnFor(name, hint ?? decl, rows, i);
            }
        }
        w.ColMetadata(cols);
        foreach (var row in rows) w.Row(cols, row.Select((v, i) => Types.ForColumn(cols[i], v)).ToArray());
        Count(rows.Count, 0xC1);
    }

    // ---- data changes ----

    (string Sql, string Schema, string Name, string Db) Target(Sql t, TableReference r) => r switch
    {
        NamedTableReference n => (t.Table(n.SchemaObject, out var d), d == null ? "temp" : Sql.Q(d), n.SchemaObject.BaseIdentifier.Value, d),
        VariableTableReference v => (t.TableVar(v.Variable.Name), "temp", Scope.TableVar(v.Variable.Name), null),
        _ => throw Sql.Unsupported(r),
    };

    bool HasIdentity(string schema, string name) =>
        Scalar(null, $"SELECT sql FROM {schema}.sqlite_master WHERE type = 'table' AND name = @p0", name) is string s && s.Contains("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase);

    void Insert(InsertSpecification spec)
    {
        if (spec.OutputClause != null || spec.OutputIntoClause != null) throw Sql.Unsupported(spec.OutputClause);
        var t = new Sql(this);
        var (target, schema, name, d) = Target(t, spec.Target);
        if (d != null) Need(CanWrite(d), "INSERT", d);
        bool identity = HasIdentity(schema, name);
        var cols = spec.Columns.Select(c => Sql.Q(c.MultiPartIdentifier.Identifiers[^1].Value)).ToList();
        if (cols.Count == 0)
            cols = Rows($"SELECT name, pk, type FROM pragma_table_info(@p0, {Sql.Lit(schema.Trim('"'))})", name)
                .Where(c => !(identity && (long)c[1] == 1 && (string)c[2] == "INTEGER")).Select(c => Sql.Q((string)c[0])).ToList();
        string source = spec.InsertSource switch
        {
            ValuesInsertSource v when v.IsDefaultValues => "DEFAULT VALUES",
            ValuesInsertSource v => "VALUES " + string.Join(", ", v.RowValues.Select(row => "(" + string.Join(", ", row.ColumnValues.Select(t.Expr)) + ")")),
            SelectInsertSource s => t.Query(s.Select),
            _ => throw Sql.Unsupported(spec.InsertSource),
        };
        var text = $"INSERT INTO {target}" + (source == "DEFAULT VALUES" ? " " : " (" + string.Join(", ", cols) + ") ") + source;
        Count(Write(t, text, d, name, target, null, n => { if (n > 0 && identity) this.identity = Scope.Identity = Scalar(null, "SELECT last_insert_rowid()"); }), 0xC3);
    }

    static TableReference FindRef(IEnumerable<TableReference> refs, string name)
    {
        foreach (var r in refs)
        {
            var hit = r switch
            {
                NamedTableReference n when (n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value).Equals(name, StringComparison.OrdinalIgnoreCase) => r,
                VariableTableReference v when (v.Alias?.Value ?? v.Variable.Name).Equals(name, StringComparison.OrdinalIgnoreCase) => r,
                JoinTableReference j => FindRef([j.FirstTableReference, j.SecondTableReference], name),
                JoinParenthesisTableReference p => FindRef([p.Join], name),
                _ => null,
            };
            if (hit != null) return hit;
        }
        return null;
    }

    /// <summary>T-SQL "UPDATE alias SET ... FROM t alias, u WHERE": the target's rows are found through rowid.</summary>
    void Update(UpdateSpecification u)
    {
        if (u.TopRowFilter != null || u.OutputClause != null) throw Sql.Unsupported(u);
        var t = new Sql(this);
        var sets = u.SetClauses.Select(c => c is AssignmentSetClause { Column: not null, Variable: null } a ? a : throw Sql.Unsupported(c)).ToList();
        string Value(AssignmentSetClause a)
        {
            if (a.AssignmentKind == AssignmentKind.Equals) return t.Expr(a.NewValue);
            if (a.AssignmentKind == AssignmentKind.AddEquals) return $"t_add({Sql.Q(a.Column.MultiPartIdentifier.Identifiers[^1].Value)}, {t.Expr(a.NewValue)})";
            throw Sql.Unsupported(a);
        }
        var names = sets.Select(a => Sql.Q(a.Column.MultiPartIdentifier.Identifiers[^1].Value)).ToList();
        var from = u.FromClause?.TableReferences;
        var own = from == null ? null : FindRef(from, u.Target is NamedTableReference n0 && n0.SchemaObject.Count == 1 ? n0.SchemaObject.BaseIdentifier.Value : "\0");
        string text, real, table, d;
        if (own == null)
        {
            (real, _, table, d) = Target(t, u.Target);
            if (d != null) Need(CanWrite(d), "UPDATE", d);
            text = "UPDATE " + t.From(u.Target) + " SET " + string.Join(", ", sets.Select((a, i) => names[i] + " = " + Value(a))) +
                (from == null ? "" : " FROM " + string.Join(", ", from.Select(t.From))) +
                (u.WhereClause?.SearchCondition == null ? "" : " WHERE " + t.Bool(u.WhereClause.SearchCondition));
        }
        else
        {
            (real, _, table, d) = Target(t, own);
            if (d != null) Need(CanWrite(d), "UPDATE", d);
            var alias = Sql.Q(own is NamedTableReference n ? n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value : ((VariableTableReference)own).Alias?.Value ?? ((VariableTableReference)own).Variable.Name);
            string Rows() => string.Join(", ", from.Select(t.From)) + " WHERE (" + (u.WhereClause?.SearchCondition == null ? "1" : t.Bool(u.WhereClause.SearchCondition)) + ")";
            var values = string.Join(", ", sets.Select(Value));
            text = $"UPDATE {real} AS __t SET " + (names.Count == 1 ? names[0] : "(" + string.Join(", ", names) + ")") +
                $" = (SELECT {values} FROM {Rows()} AND {alias}.rowid = __t.rowid LIMIT 1) WHERE __t.rowid IN (SELECT {alias}.rowid FROM {Rows()})";
        }
        Count(Write(t, text, d, table, real, sets.Select(a => a.Column.MultiPartIdentifier.Identifiers[^1].Value).ToHashSet(StringComparer.OrdinalIgnoreCase)), 0xC5);
    }

    /// <summary>INSERT (updated null) or UPDATE, done (SCOPE_IDENTITY), then the table's triggers with the rows in "inserted".</summary>
    long Write(Sql t, string text, string d, string table, string real, ICollection<string> updated, Action<long> done = null)
    {
        var action = updated == null ? TriggerActionType.Insert : TriggerActionType.Update;
        var ids = new List<long>();
        Exec("SAVEPOINT w");
        try
        {
            using (var cmd = Command(t, text + " RETURNING rowid"))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) ids.Add(r.GetInt64(0));
            done?.Invoke(ids.Count);
            foreach (var x in d == null ? [] : Column($"SELECT definition FROM {Sql.Q(d)}.__procs WHERE definition LIKE '%TRIGGER%'"))
                if (Parse((string)x).Batches[0].Statements[0] is TriggerStatementBody tr && tr.TriggerActions.Any(a => a.TriggerActionType == action) &&
                    tr.TriggerObject.Name.BaseIdentifier.Value.Equals(table, StringComparison.OrdinalIgnoreCase) && firing.Add(d + "." + tr.Name.BaseIdentifier.Value))
                    try
                    {
                        var scope = new Scope { Proc = tr.Name.BaseIdentifier.Value, Updated = updated };
                        Exec($"CREATE TEMP TABLE {Sql.Q(scope.NewTableVar("inserted"))} AS SELECT * FROM {real} WHERE rowid IN ({string.Join(", ", ids)})");
                        rowCount = ids.Count;
                        RunAs(d, tr.StatementList.Statements, scope);
                    }
                    finally { firing.Remove(d + "." + tr.Name.BaseIdentifier.Value); }
            Exec("RELEASE w");
            return ids.Count;
        }
        catch (Exception)
        {
            try { Exec("ROLLBACK TO w"); Exec("RELEASE w"); } catch (SqliteException) { }
            throw;
        }
    }

    void Delete(DeleteSpecification del)
    {
        if (del.TopRowFilter != null || del.OutputClause != null) throw Sql.Unsupported(del);
        var t = new Sql(this);
        var from = del.FromClause?.TableReferences;
        var own = from == null ? null : FindRef(from, del.Target is NamedTableReference n0 && n0.SchemaObject.Count == 1 ? n0.SchemaObject.BaseIdentifier.Value : "\0");
        var (real, _, _, d) = Target(t, own ?? del.Target);
        if (d != null) Need(CanWrite(d), "DELETE", d);
        string where = del.WhereClause?.SearchCondition == null ? "1" : t.Bool(del.WhereClause.SearchCondition);
        string text;
        if (from == null) text = $"DELETE FROM {real} AS {Sql.Q(del.Target is NamedTableReference n ? n.SchemaObject.BaseIdentifier.Value : ((VariableTableReference)del.Target).Variable.Name)} WHERE {where}";
        else
        {
            if (own == null) from = [del.Target, .. from];
            var alias = Sql.Q((own ?? del.Target) switch
            {
                NamedTableReference n => n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value,
                VariableTableReference v => v.Alias?.Value ?? v.Variable.Name,
                var x => throw Sql.Unsupported(x),
            });
            text = $"DELETE FROM {real} WHERE rowid IN (SELECT {alias}.rowid FROM {string.Join(", ", from.Select(t.From))} WHERE {where})";
        }
        using var cmd = Command(t, text);
        Count(cmd.ExecuteNonQuery(), 0xC4);
    }

    /// <summary>CREATE TABLE: T-SQL types are kept as declared (lower case), strings get the T-SQL collation, IDENTITY becomes AUTOINCREMENT.</summary>
    void CreateTable(string target, TableDefinition def)
    {
        bool identity = def.ColumnDefinitions.Any(c => c.IdentityOptions != null);
        var parts = new List<string>();
        foreach (var c in def.ColumnDefinitions)
        {
            if (c.ComputedColumnExpression != null || c.DataType == null) throw Sql.Unsupported(c);
            var type = Sql.TypeName(c.DataType);
            var col = Sql.Q(c.ColumnIdentifier.Value) + " ";
            // IDENTITY ignores any seed and increment given, and always counts from 1 by 1. SQL
            // Server honours both values.
            if (c.IdentityOptions != null) { parts.Add(col + "INTEGER PRIMARY KEY AUTOINCREMENT"); continue; }
            col += type.Replace("(max)", "(-1)") + (Types.IsString(Types.Parse(type).Base) ? " COLLATE TSQL" : "");
            // Only NOT NULL, PRIMARY KEY and UNIQUE are kept. CHECK and FOREIGN KEY constraints
            // are dropped, so they are not enforced as they are in SQL Server.
            foreach (var k in c.Constraints)
                col += k switch
                {
                    NullableConstraintDefinition { Nullable: false } => " NOT NULL",
                    UniqueConstraintDefinition q => q.IsPrimaryKey && !identity ? " PRIMARY KEY" : " UNIQUE",
                    _ => "",
                };
            if (c.DefaultConstraint != null)
            {
                var t = new Sql(this);
                var e = t.Expr(c.DefaultConstraint.Expression);
                foreach (var (k, v) in t.Params) e = e.Replace(k, v is string s ? Sql.Lit(s) : Types.Text(v) ?? "NULL");
                col += " DEFAULT (" + e + ")";
            }
            parts.Add(col);
        }
        foreach (var k in def.TableConstraints.OfType<UniqueConstraintDefinition>())
            parts.Add((k.IsPrimaryKey && !identity ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", k.Columns.Select(x => Sql.Q(x.Column.MultiPartIdentifier.Identifiers[^1].Value))) + ")");
        Exec($"CREATE TABLE {target} ({string.Join(", ", parts)})");
    }

    // ---- procedures ----

    /// <summary>CREATE/ALTER PROCEDURE/TRIGGER: the text goes to __procs.</summary>
    void DefineProcedure(SchemaObjectName n, TSqlStatement p, bool create, bool alter)
    {
        var d = Srv.Find(n.DatabaseIdentifier?.Value ?? Database) ?? throw new SqlError(911, $"Database '{n.DatabaseIdentifier.Value}' does not exist.");
        Need(CanDdl(d), "CREATE PROCEDURE", d);
        var text = string.Concat(p.ScriptTokenStream.Skip(p.FirstTokenIndex).Take(p.LastTokenIndex - p.FirstTokenIndex + 1).Select(x => x.Text));
        var name = n.BaseIdentifier.Value;
        bool exists = Scalar(null, $"SELECT 1 FROM {Sql.Q(d)}.__procs WHERE name = @p0", name) != null;
        if (create && exists) throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
        if (alter && !exists) throw new SqlError(208, $"Invalid object name '{name}'.");
        Exec($"INSERT OR REPLACE INTO {Sql.Q(d)}.__procs(name, definition) VALUES (@p0, @p1)", name, text);
    }

    void Execute(ExecuteSpecification spec)
    {
        switch (spec.ExecutableEntity)
        {
            case ExecutableProcedureReference p when p.ProcedureReference?.ProcedureReference != null:
                {
                    var n = p.ProcedureReference.ProcedureReference.Name;
                    var args = p.Parameters.Where(x => x.ParameterValue is not DefaultLiteral).Select(x => new Arg(x.Variable?.Name, Eval(x.ParameterValue),
                        x.IsOutput && x.ParameterValue is VariableReference vr ? vr.Name : null)).ToList();
                    var rc = Call(n.BaseIdentifier.Value, n.DatabaseIdentifier?.Value, args);
                    if (spec.Variable != null) Scope.Get(spec.Variable.Name).Value = rc;
                    break;
                }
            case ExecutableStringList l:
                {
                    string savedDb = Database, savedUser = User;
                    try { RunText(string.Concat(l.Strings.Select(x => Types.Text(Eval(x)))), new Scope()); }
                    finally { Database = savedDb; User = savedUser; }
                    break;
                }
            default: throw Sql.Unsupported(spec);
        }
    }

    /// <summary>Calls sp_executesql, a role procedure, or a stored procedure from the catalog table __procs.</summary>
    object Call(string name, string dbName, List<Arg> args)
    {
        switch (name.ToLowerInvariant())
        {
            case "sp_executesql":
                {
                    var scope = new Scope();
                    var decl = args.Count > 1 ? args[1].Value as string : null;
                    if (!string.IsNullOrWhiteSpace(decl))
                    {
                        var ds = (DeclareVariableStatement)Parse("DECLARE " + Regex.Replace(decl, @"\s+(OUTPUT|OUT)\b", "", RegexOptions.IgnoreCase)).Batches[0].Statements[0];
                        for (int i = 0; i < ds.Declarations.Count; i++)
                        {
                            var x = ds.Declarations[i];
                            var type = Sql.TypeName(x.DataType);
                            var a = args.Skip(2).FirstOrDefault(y => x.VariableName.Value.Equals(y.Name, StringComparison.OrdinalIgnoreCase)) ?? (args.Count > i + 2 && args[i + 2].Name == null ? args[i + 2] : null);
                            scope.Vars[x.VariableName.Value] = new Var { Type = type, Value = Types.Convert(a?.Value, type, 0, 1) };
                        }
                    }
                    RunText(args.Count > 0 ? args[0].Value as string ?? "" : "", scope);
                    return 0;
                }
            case "sp_reset_connection":
                Reset(w);
                return 0;
            case "sp_addrolemember" or "sp_droprolemember":
                RoleMember(args[0].Value as string, args[1].Value as string, name.Equals("sp_addrolemember", StringComparison.OrdinalIgnoreCase));
                return 0;
        }
        var d = Srv.Find(dbName ?? Database) ?? throw new SqlError(911, $"Database '{dbName}' does not exist.");
        if (UserIn(d) == null) throw new SqlError(916, $"The server principal \"{Login}\" is not able to access the database \"{d}\" under the current security context.", 14);
        var text = Scalar(null, $"SELECT definition FROM {Sql.Q(d)}.__procs WHERE name = @p0", name) as string
            ?? throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
        var body = Parse(text).Batches[0].Statements[0] as ProcedureStatementBody ?? throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
        var ps = new Scope { Proc = name };
        int pos = 0;
        foreach (var p in body.Parameters)
        {
            var type = Sql.TypeName(p.DataType);
            var a = args.FirstOrDefault(x => p.VariableName.Value.Equals(x.Name, StringComparison.OrdinalIgnoreCase)) ?? (pos < args.Count && args[pos].Name == null ? args[pos] : null);
            pos++;
            if (a == null && p.Value == null) throw new SqlError(201, $"Procedure or function '{name}' expects parameter '{p.VariableName.Value}', which was not supplied.");
            ps.Vars[p.VariableName.Value] = new Var { Type = type, Value = Types.Convert(a != null ? a.Value : Eval(p.Value), type, 0, 1) };
        }
        var caller = Scope;
        RunAs(d, body.StatementList.Statements, ps);
        // Output values go back only for arguments passed by name. SQL Server also returns OUTPUT
        // values for arguments passed by position.
        foreach (var a in args.Where(x => x.OutVar != null && x.Name != null && ps.Vars.ContainsKey(x.Name)))
            caller.Get(a.OutVar).Value = ps.Vars[a.Name].Value;
        return ps.Return ?? 0L;
    }

    /// <summary>Runs the statements of a procedure or trigger in its database; writes are allowed there (ownership chaining).</summary>
    void RunAs(string d, IList<TSqlStatement> statements, Scope scope)
    {
        string savedDb = Database, savedUser = User;
        bool savedNoCount = noCount;
        Database = d;
        User = UserIn(d);
        procDepth++;
        try { RunStatements(statements, scope); }
        finally { Database = savedDb; User = savedUser; noCount = savedNoCount; procDepth--; }
    }

    // ---- SQLite access ----

    SqliteCommand Command(Sql t, string text)
    {
        if (t != null)
            foreach (var d in t.Databases)
                if (UserIn(d) == null && procDepth == 0) throw new SqlError(916, $"The server principal \"{Login}\" is not able to access the database \"{d}\" under the current security context.", 14);
        var cmd = db.CreateCommand();
        cmd.CommandText = text;
        if (t != null) foreach (var (k, v) in t.Params) cmd.Parameters.AddWithValue(k, Types.ToSqlite(v) ?? DBNull.Value);
        return cmd;
    }

    SqliteCommand Command(string text, object[] args)
    {
        var cmd = db.CreateCommand();
        cmd.CommandText = text;
        for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, Types.ToSqlite(args[i]) ?? DBNull.Value);
        return cmd;
    }

    object Scalar(Sql t, string text, params object[] args)
    {
        using var cmd = t != null ? Command(t, text) : Command(text, args);
        using var r = cmd.ExecuteReader();
        return r.Read() && !r.IsDBNull(0) ? r.GetValue(0) : null;
    }

    void Exec(string text, params object[] args)
    {
        using var cmd = Command(text, args);
        cmd.ExecuteNonQuery();
    }

    List<object[]> Rows(string text, params object[] args)
    {
        using var cmd = Command(text, args);
        using var r = cmd.ExecuteReader();
        var rows = new List<object[]>();
        while (r.Read()) rows.Add(Values(r));
        return rows;
    }

    object[] Row(string text, params object[] args) => Rows(text, args).FirstOrDefault();
    IEnumerable<object> Column(string text, params object[] args) => Rows(text, args).Select(r => r[0]);

    /// <summary>SQLite's error messages as SQL Server's errors.</summary>
    static SqlError Map(SqliteException e)
    {
        if (SqlError.Last is { } last && e.Message.Contains(last.Message)) return last;
        var m = Regex.Match(e.Message, @"^SQLite Error \d+: '(.*)'\.?$", RegexOptions.Singleline) is { Success: true } x ? x.Groups[1].Value : e.Message;
        string Last(string s) => s[(s.LastIndexOf('.') + 1)..].Trim('"');
        if (m.StartsWith("no such table: ")) return new SqlError(208, $"Invalid object name '{Last(m[15..])}'.");
        if (m.StartsWith("no such column: ")) return new SqlError(207, $"Invalid column name '{Last(m[16..].Split(" - ")[0])}'.");
        if (m.StartsWith("UNIQUE constraint failed: "))
        {
            var table = m[26..].Split('.')[0];
            // Every UNIQUE failure is reported as a primary key violation named PK_ and the table
            // name, in schema dbo. SQL Server names the real constraint and uses error 2601 for
            // unique indexes.
            return new SqlError(2627, $"Violation of PRIMARY KEY constraint 'PK_{table}'. Cannot insert duplicate key in object 'dbo.{table}'.", 14);
        }
        if (m.StartsWith("NOT NULL constraint failed: "))
        {
            var p = m[28..].Split('.');
            return new SqlError(515, $"Cannot insert the value NULL into column '{p[^1]}', table '{p[0]}'; column does not allow nulls. INSERT fails.");
        }
        if (Regex.Match(m, @"^(table|index) (.*) already exists$") is { Success: true } a)
            return a.Groups[1].Value == "table" ? new SqlError(2714, $"There is already an object named '{a.Groups[2].Value.Trim('"')}' in the database.")
                : new SqlError(1913, $"The operation failed because an index or statistics with name '{a.Groups[2].Value.Trim('"').Split('$')[^1]}' already exists.");
        // SQLite errors that have no mapping come back as error 50000, which SQL Server keeps for
        // user-defined messages.
        return new SqlError(50000, m);
    }
}
