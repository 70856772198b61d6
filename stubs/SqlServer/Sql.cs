// SQL Server stand-in for IxreZa's tests and tries; not SQL Server.
// Rewrites one parsed T-SQL statement (ScriptDom) as SQLite SQL; variables become bound parameters.
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

sealed class Sql(Session s)
{
    public readonly Dictionary<string, object> Params = [];
    public readonly HashSet<string> Databases = new(StringComparer.OrdinalIgnoreCase);
    public List<string> Hints = [];    // declared type of each result column where the expression tells it ("*" for a star)

    public static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    public static string Lit(string v) => v == null ? "NULL" : "'" + v.Replace("'", "''") + "'";

    public static SqlError Unsupported(TSqlFragment f) =>
        new(102, $"The SQL Server stand-in does not support '{Text(f)}' ({f.GetType().Name}).", 15);

    public static string Text(TSqlFragment f)
    {
        if (f.ScriptTokenStream == null || f.FirstTokenIndex < 0) return f.GetType().Name;
        var t = string.Concat(f.ScriptTokenStream.Skip(f.FirstTokenIndex).Take(f.LastTokenIndex - f.FirstTokenIndex + 1).Select(x => x.Text));
        return t.Length > 200 ? t[..200] + "..." : t;
    }

    string Param(object value)
    {
        var name = "@p" + Params.Count;
        Params[name] = value;
        return name;
    }

    // ---- names ----

    /// <summary>A table name as SQLite's schema-qualified name; #temp tables live in SQLite's temp schema.</summary>
    public string Table(SchemaObjectName n, out string db)
    {
        string name = n.BaseIdentifier.Value;
        db = null;
        if (name.StartsWith('#')) return "temp." + Q(name);
        if (n.Count == 1 && s.Scope.Tables.TryGetValue(name, out var pseudo)) return "temp." + Q(pseudo);   // a trigger's "inserted"
        // Schemas other than sys and information_schema are dropped, so dbo.T and any other
        // schema's T name the same table here, unlike SQL Server, where each schema holds its own
        // objects.
        string schema = n.SchemaIdentifier?.Value?.ToLowerInvariant();
        db = s.Srv.Find(n.DatabaseIdentifier?.Value ?? s.Database)
            ?? throw new SqlError(208, $"Invalid object name '{Text(n)}'.");
        Databases.Add(db);
        if (schema is "sys" or "information_schema") return "(" + SystemView(db, schema + "." + name.ToLowerInvariant(), n) + ")";
        return Q(db) + "." + Q(name);
    }

    public string TableVar(string name) => "temp." + Q(s.Scope.TableVar(name));

    string SystemView(string db, string view, SchemaObjectName n)
    {
        string d = Q(db), hidden = "substr(name, 1, 2) <> '__' AND name NOT LIKE 'sqlite%'";
        // These views report every object in schema dbo (schema_id 1), and sys.databases gives
        // each database is_read_only 0 and state ONLINE, whereas SQL Server reports each object's
        // and database's actual values.
        return view switch
        {
            "information_schema.tables" => $"SELECT {Lit(db)} AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM {d}.sqlite_master WHERE type IN ('table', 'view') AND {hidden}",
            "information_schema.columns" => $"SELECT {Lit(db)} AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION, " +
                $"CASE WHEN instr(p.type, '(') > 0 THEN lower(substr(p.type, 1, instr(p.type, '(') - 1)) WHEN p.type = 'INTEGER' THEN 'int' ELSE lower(p.type) END AS DATA_TYPE, CASE p.\"notnull\" WHEN 0 THEN 'YES' ELSE 'NO' END AS IS_NULLABLE " +
                $"FROM {d}.sqlite_master m, pragma_table_info(m.name, {Lit(db)}) p WHERE m.type = 'table' AND substr(m.name, 1, 2) <> '__' AND m.name NOT LIKE 'sqlite%'",
            "sys.tables" => $"SELECT rowid AS object_id, name, 'U' AS type, 'USER_TABLE' AS type_desc, 1 AS schema_id FROM {d}.sqlite_master WHERE type = 'table' AND {hidden}",
            "sys.database_principals" => $"SELECT principal_id, name, type, CASE type WHEN 'R' THEN 'DATABASE_ROLE' WHEN 'U' THEN 'WINDOWS_USER' ELSE 'SQL_USER' END AS type_desc, " +
                $"CASE WHEN type = 'R' THEN NULL ELSE 'dbo' END AS default_schema_name, CASE WHEN principal_id >= 16384 OR principal_id = 0 THEN 1 ELSE 0 END AS is_fixed_role, login AS login_name FROM {d}.__principals",
            "sys.database_role_members" => $"SELECT role_id AS role_principal_id, member_id AS member_principal_id FROM {d}.__role_members",
            "sys.server_principals" or "sys.sql_logins" => "SELECT principal_id, name, 'S' AS type, 'SQL_LOGIN' AS type_desc, default_db AS default_database_name, 0 AS is_disabled FROM master.__logins" +
                (view == "sys.server_principals" ? " UNION ALL SELECT 3, 'sysadmin', 'R', 'SERVER_ROLE', NULL, 0" : ""),
            "sys.databases" => string.Join(" UNION ALL ", s.Srv.Databases.Select((x, i) => $"SELECT {Lit(x)} AS name, {i + 1} AS database_id, 0 AS is_read_only, 'ONLINE' AS state_desc")),
            _ => throw new SqlError(208, $"Invalid object name '{Text(n)}'."),
        };
    }

    string Col(ColumnReferenceExpression c)
    {
        if (c.ColumnType == ColumnType.Wildcard) return c.MultiPartIdentifier == null ? "*" : Q(c.MultiPartIdentifier.Identifiers[^1].Value) + ".*";
        var ids = c.MultiPartIdentifier?.Identifiers ?? throw Unsupported(c);
        var col = ids[^1].Value.Equals("rowid", StringComparison.OrdinalIgnoreCase) ? ids[^1].Value : Q(ids[^1].Value);
        return ids.Count == 1 ? col : Q(ids[^2].Value) + "." + col;
    }

    // ---- queries ----

    /// <summary>A SELECT at the top of a statement: also collects the names and type hints of its columns.</summary>
    public string Select(SelectStatement st)
    {
        var q = Query(st.QueryExpression, true);
        var ctes = st.WithCtesAndXmlNamespaces?.CommonTableExpressions;
        if (ctes == null || ctes.Count == 0) return q;
        return "WITH RECURSIVE " + string.Join(", ", ctes.Select(c => Q(c.ExpressionName.Value) +
            (c.Columns.Count > 0 ? "(" + string.Join(", ", c.Columns.Select(x => Q(x.Value))) + ")" : "") + " AS (" + Query(c.QueryExpression) + ")")) + " " + q;
    }

    public string Query(QueryExpression q, bool top = false)
    {
        switch (q)
        {
            case QuerySpecification qs: return Spec(qs, top);
            case QueryParenthesisExpression p:
                var inner = Query(p.QueryExpression, top);
                return p.OrderByClause == null && p.OffsetClause == null ? inner : "SELECT * FROM (" + inner + ")" + OrderBy(p.OrderByClause) + Limit(null, p.OffsetClause);
            case BinaryQueryExpression b:
                var op = b.BinaryQueryExpressionType switch
                {
                    BinaryQueryExpressionType.Union => b.All ? "UNION ALL" : "UNION",
                    BinaryQueryExpressionType.Except => "EXCEPT",
                    _ => "INTERSECT",
                };
                var first = Member(b.FirstQueryExpression, top);
                var hints = Hints;
                var second = Member(b.SecondQueryExpression, false);
                Hints = hints;
                return first + " " + op + " " + second + OrderBy(b.OrderByClause) + Limit(null, b.OffsetClause);
            default: throw Unsupported(q);
        }
    }

    string Member(QueryExpression q, bool top)
    {
        var sql = Query(q, top);
        bool wrap = q is QueryParenthesisExpression || q.OrderByClause != null || q is QuerySpecification { TopRowFilter: not null };
        return wrap ? "SELECT * FROM (" + sql + ")" : sql;
    }

    string Spec(QuerySpecification q, bool top)
    {
        var cols = new List<string>();
        if (top) Hints = [];
        int i = 0;
        foreach (var e in q.SelectElements)
        {
            i++;
            switch (e)
            {
                case SelectStarExpression star:
                    cols.Add(star.Qualifier == null ? "*" : Q(star.Qualifier.Identifiers[^1].Value) + ".*");
                    if (top) Hints.Add("*");
                    break;
                case SelectScalarExpression se:
                    var name = se.ColumnName?.Value ?? (se.Expression as ColumnReferenceExpression)?.MultiPartIdentifier?.Identifiers[^1].Value;
                    cols.Add(Expr(se.Expression) + " AS " + Q(name ?? "__c" + i));
                    if (top) Hints.Add(Hint(se.Expression));
                    break;
                case SelectSetVariable sv:
                    cols.Add(Expr(sv.Expression) + " AS " + Q("__v" + i));
                    break;
                default: throw Unsupported(e);
            }
        }
        var sql = "SELECT " + (q.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + string.Join(", ", cols);
        if (q.FromClause != null) sql += " FROM " + string.Join(", ", q.FromClause.TableReferences.Select(From));
        if (q.WhereClause?.SearchCondition != null) sql += " WHERE " + Bool(q.WhereClause.SearchCondition);
        // Only plain expressions can be grouped; ROLLUP, CUBE, GROUPING SETS and the empty
        // grouping throw Unsupported here, though SQL Server accepts them.
        if (q.GroupByClause != null)
            sql += " GROUP BY " + string.Join(", ", q.GroupByClause.GroupingSpecifications.Select(g =>
                g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) : throw Unsupported(g)));
        if (q.HavingClause != null) sql += " HAVING " + Bool(q.HavingClause.SearchCondition);
        return sql + OrderBy(q.OrderByClause) + Limit(q.TopRowFilter, q.OffsetClause);
    }

    string OrderBy(OrderByClause o) => o == null ? "" : " ORDER BY " + string.Join(", ", o.OrderByElements.Select(x =>
        Expr(x.Expression) + (x.SortOrder == SortOrder.Descending ? " DESC" : "")));

    string Limit(TopRowFilter top, OffsetClause off)
    {
        // TOP n WITH TIES is cut to exactly n rows because WithTies is not read, whereas SQL
        // Server also returns the rows tied with the last one; TOP n PERCENT throws, though SQL
        // Server returns that share of the rows.
        if (top != null)
        {
            if (top.Percent) throw Unsupported(top);
            return " LIMIT " + Expr(top.Expression);
        }
        if (off != null) return " LIMIT " + (off.FetchExpression == null ? "-1" : Expr(off.FetchExpression)) + " OFFSET " + Expr(off.OffsetExpression);
        return "";
    }

    public string From(TableReference t) => t switch
    {
        NamedTableReference n => Table(n.SchemaObject, out _) + " AS " + Q(n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value),
        VariableTableReference v => TableVar(v.Variable.Name) + " AS " + Q(v.Alias?.Value ?? v.Variable.Name),
        QueryDerivedTable d => "(" + Query(d.QueryExpression) + ") AS " + Q(d.Alias.Value),
        QualifiedJoin j => From(j.FirstTableReference) + j.QualifiedJoinType switch
        {
            QualifiedJoinType.Inner => " INNER JOIN ",
            QualifiedJoinType.LeftOuter => " LEFT OUTER JOIN ",
            QualifiedJoinType.RightOuter => " RIGHT OUTER JOIN ",
            _ => " FULL OUTER JOIN ",
        } + From(j.SecondTableReference) + " ON " + Bool(j.SearchCondition),
        UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin => From(u.FirstTableReference) + " CROSS JOIN " + From(u.SecondTableReference),
        JoinParenthesisTableReference p => "(" + From(p.Join) + ")",
        _ => throw Unsupported(t),
    };

    // ---- expressions ----

    public string Bool(BooleanExpression b) => b switch
    {
        BooleanComparisonExpression c => Expr(c.FirstExpression) + c.ComparisonType switch
        {
            BooleanComparisonType.Equals => " = ",
            BooleanComparisonType.NotEqualToBrackets or BooleanComparisonType.NotEqualToExclamation => " <> ",
            BooleanComparisonType.GreaterThan => " > ",
            BooleanComparisonType.LessThan => " < ",
            BooleanComparisonType.GreaterThanOrEqualTo or BooleanComparisonType.NotLessThan => " >= ",
            BooleanComparisonType.LessThanOrEqualTo or BooleanComparisonType.NotGreaterThan => " <= ",
            _ => throw Unsupported(c),
        } + Expr(c.SecondExpression) + " COLLATE TSQL",
        BooleanBinaryExpression x => "(" + Bool(x.FirstExpression) + (x.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(x.SecondExpression) + ")",
        BooleanNotExpression n => "NOT (" + Bool(n.Expression) + ")",
        BooleanParenthesisExpression p => "(" + Bool(p.Expression) + ")",
        BooleanIsNullExpression n => Expr(n.Expression) + (n.IsNot ? " IS NOT NULL" : " IS NULL"),
        InPredicate i => Expr(i.Expression) + (i.NotDefined ? " NOT IN (" : " IN (") +
            (i.Subquery != null ? Query(i.Subquery.QueryExpression) : string.Join(", ", i.Values.Select(Expr))) + ")",
        LikePredicate l => Expr(l.FirstExpression) + (l.NotDefined ? " NOT LIKE " : " LIKE ") + Expr(l.SecondExpression) +
            (l.EscapeExpression != null ? " ESCAPE " + Expr(l.EscapeExpression) : ""),
        ExistsPredicate e => "EXISTS (" + Query(e.Subquery.QueryExpression) + ")",
        UpdateCall u => s.Scope.Updated == null || s.Scope.Updated.Contains(u.Identifier.Value) ? "1" : "0",
        BooleanTernaryExpression t => Expr(t.FirstExpression) + (t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ") +
            Expr(t.SecondExpression) + " AND " + Expr(t.ThirdExpression),
        _ => throw Unsupported(b),
    };

    public string Expr(ScalarExpression e) => e switch
    {
        ColumnReferenceExpression c => Col(c),
        IntegerLiteral l => l.Value,
        NumericLiteral l => l.Value.StartsWith('.') ? "0" + l.Value : l.Value,
        RealLiteral l => l.Value,
        MoneyLiteral l => l.Value.TrimStart('$'),
        StringLiteral l => Lit(l.Value),
        NullLiteral => "NULL",
        BinaryLiteral l => "X'" + l.Value[2..] + (l.Value.Length % 2 == 1 ? "0" : "") + "'",
        VariableReference v => Param(s.Scope.Get(v.Name).Value),
        GlobalVariableExpression g => Param(s.Global(g.Name)),
        ParenthesisExpression p => "(" + Expr(p.Expression) + ")",
        UnaryExpression u => (u.UnaryExpressionType switch { UnaryExpressionType.Negative => "-", UnaryExpressionType.Positive => "+", _ => "~" }) + Expr(u.Expression),
        BinaryExpression b => b.BinaryExpressionType switch
        {
            BinaryExpressionType.Add => "t_add(" + Expr(b.FirstExpression) + ", " + Expr(b.SecondExpression) + ")",
            BinaryExpressionType.Divide => "t_div(" + Expr(b.FirstExpression) + ", " + Expr(b.SecondExpression) + ", 0)",
            BinaryExpressionType.Modulo => "t_div(" + Expr(b.FirstExpression) + ", " + Expr(b.SecondExpression) + ", 1)",
            _ => "(" + Expr(b.FirstExpression) + b.BinaryExpressionType switch
            {
                BinaryExpressionType.Subtract => " - ", BinaryExpressionType.Multiply => " * ",
                BinaryExpressionType.BitwiseAnd => " & ", BinaryExpressionType.BitwiseOr => " | ", _ => throw Unsupported(b),
            } + Expr(b.SecondExpression) + ")",
        },
        CastCall c => Cast(c.DataType, c.Parameter, null, false),
        TryCastCall c => Cast(c.DataType, c.Parameter, null, true),
        ConvertCall c => Cast(c.DataType, c.Parameter, c.Style, false),
        TryConvertCall c => Cast(c.DataType, c.Parameter, c.Style, true),
        SearchedCaseExpression c => "CASE" + string.Concat(c.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression))) +
            (c.ElseExpression != null ? " ELSE " + Expr(c.ElseExpression) : "") + " END",
        SimpleCaseExpression c => "CASE " + Expr(c.InputExpression) + string.Concat(c.WhenClauses.Select(w => " WHEN " + Expr(w.WhenExpression) + " THEN " + Expr(w.ThenExpression))) +
            (c.ElseExpression != null ? " ELSE " + Expr(c.ElseExpression) : "") + " END",
        CoalesceExpression c => c.Expressions.Count == 1 ? Expr(c.Expressions[0]) : "coalesce(" + string.Join(", ", c.Expressions.Select(Expr)) + ")",
        NullIfExpression n => "nullif(" + Expr(n.FirstExpression) + ", " + Expr(n.SecondExpression) + ")",
        IIfCall i => "CASE WHEN " + Bool(i.Predicate) + " THEN " + Expr(i.ThenExpression) + " ELSE " + Expr(i.ElseExpression) + " END",
        ScalarSubquery q => "(" + Query(q.QueryExpression) + ")",
        LeftFunctionCall f => "substr(" + Expr(f.Parameters[0]) + ", 1, " + Expr(f.Parameters[1]) + ")",
        RightFunctionCall f => "t_right(" + Expr(f.Parameters[0]) + ", " + Expr(f.Parameters[1]) + ")",
        ParameterlessCall p => p.ParameterlessCallType switch
        {
            ParameterlessCallType.CurrentTimestamp => "t_getdate()",
            ParameterlessCallType.SystemUser => Lit(s.Login),
            _ => Lit(s.User),
        },
        FunctionCall f => Function(f),
        _ => throw Unsupported(e),
    };

    public static string TypeName(DataTypeReference t) => t switch
    {
        SqlDataTypeReference d => d.SqlDataTypeOption.ToString().ToLowerInvariant() +
            (d.Parameters.Count == 0 ? "" : "(" + string.Join(",", d.Parameters.Select(p => p is MaxLiteral ? "max" : p.Value)) + ")"),
        UserDataTypeReference u when u.Name.BaseIdentifier.Value.Equals("sysname", StringComparison.OrdinalIgnoreCase) => "nvarchar(128)",
        _ => throw Unsupported(t),
    };

    string Cast(DataTypeReference type, ScalarExpression value, ScalarExpression style, bool tryOnly) =>
        $"t_cast({Expr(value)}, {Lit(TypeName(type))}, {(style == null ? "0" : Expr(style))}, 30, {(tryOnly ? 1 : 0)})";

    string Function(FunctionCall f)
    {
        // A call with a target, such as a schema-qualified user function, throws Unsupported here,
        // while SQL Server runs it.
        if (f.CallTarget != null) throw Unsupported(f);
        var name = f.FunctionName.Value.ToUpperInvariant();
        var p = f.Parameters;
        string A(int i) => Expr(p[i]);
        string Args() => string.Join(", ", p.Select(Expr));
        string Part() => Lit(p[0] is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers[^1].Value : ((Literal)p[0]).Value);
        string Const(int i) => p[i] is StringLiteral l ? l.Value : Convert.ToString(s.Eval(p[i]));
        // ERROR_LINE gives 1 for any caught error, where SQL Server gives the line that raised it,
        // and IS_SRVROLEMEMBER gives 0 for every role but sysadmin and public instead of checking
        // membership in SQL Server's other fixed server roles.
        string sql = name switch
        {
            "COUNT" or "COUNT_BIG" => "count(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + (p[0] is ColumnReferenceExpression { ColumnType: ColumnType.Wildcard } ? "*" : A(0)) + ")",
            "SUM" or "AVG" or "MIN" or "MAX" => name.ToLowerInvariant() + "(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + A(0) + ")",
            "ROW_NUMBER" or "RANK" or "DENSE_RANK" => name.ToLowerInvariant() + "()",
            "GETDATE" or "SYSDATETIME" or "CURRENT_TIMESTAMP" => "t_getdate()",
            "GETUTCDATE" or "SYSUTCDATETIME" => "t_getutcdate()",
            "DAY" or "MONTH" or "YEAR" => $"t_datepart({Lit(name)}, {A(0)})",
            "DATEPART" => $"t_datepart({Part()}, {A(1)})",
            "DATEADD" => $"t_dateadd({Part()}, {A(1)}, {A(2)})",
            "DATEDIFF" => $"t_datediff({Part()}, {A(1)}, {A(2)})",
            "LEN" => $"t_len({A(0)})",
            "SUBSTRING" => $"substr({A(0)}, {A(1)}, {A(2)})",
            "LTRIM" => $"ltrim({A(0)}, ' ')",
            "RTRIM" => $"rtrim({A(0)}, ' ')",
            "TRIM" => $"trim({A(0)}, ' ')",
            "UPPER" or "LOWER" or "REPLACE" or "CHARINDEX" or "ROUND" or "CONCAT" => $"t_{name.ToLowerInvariant()}({Args()})",
            "ABS" => $"abs({A(0)})",
            "CHAR" or "NCHAR" => $"char({A(0)})",
            "ASCII" or "UNICODE" => $"unicode({A(0)})",
            "ISNULL" => $"ifnull({A(0)}, {A(1)})",
            "NEWID" => "t_newid()",
            "SCOPE_IDENTITY" => Param(s.Scope.Identity),
            "IDENT_CURRENT" => IdentCurrent(Const(0)),
            "USER_NAME" or "USER_ID" when p.Count == 1 => $"(SELECT {(name == "USER_NAME" ? "name" : "principal_id")} FROM {Q(s.Database)}.__principals WHERE {(name == "USER_NAME" ? "principal_id" : "name")} = {A(0)})",
            "USER_NAME" or "CURRENT_USER" => Lit(s.User),
            "USER_ID" => Param(s.Principal(s.Database, s.User)),
            "SUSER_SNAME" or "SUSER_NAME" or "ORIGINAL_LOGIN" or "SYSTEM_USER" => Lit(s.Login),
            "DB_NAME" => p.Count == 0 ? Lit(s.Database) : Lit(s.Srv.Databases.ElementAtOrDefault(Convert.ToInt32(s.Eval(p[0])) - 1)),
            "DB_ID" => Param(p.Count == 0 ? s.Srv.Databases.IndexOf(s.Database) + 1 : s.Srv.Find(Const(0)) is { } db ? s.Srv.Databases.IndexOf(db) + 1 : null),
            "HAS_DBACCESS" => Param(s.Srv.Find(Const(0)) is { } db2 ? s.UserIn(db2) != null ? 1 : 0 : null),
            "IS_ROLEMEMBER" or "IS_MEMBER" => IsRoleMember(A(0), p.Count > 1 ? A(1) : null),
            "IS_SRVROLEMEMBER" => Param(Const(0).Equals("sysadmin", StringComparison.OrdinalIgnoreCase) ? (s.SysAdmin ? 1 : 0) : Const(0).Equals("public", StringComparison.OrdinalIgnoreCase) ? 1 : 0),
            "OBJECT_ID" => Param(s.ObjectId(Const(0))),
            "ERROR_MESSAGE" => Param(s.Scope.Error?.Message),
            "ERROR_NUMBER" => Param(s.Scope.Error?.Number),
            "ERROR_SEVERITY" => Param(s.Scope.Error?.Severity),
            "ERROR_STATE" => Param(s.Scope.Error?.State),
            "ERROR_LINE" => Param(s.Scope.Error == null ? null : 1),
            "ERROR_PROCEDURE" => Param(s.Scope.Error == null ? null : s.Scope.Proc),
            _ => throw new SqlError(195, $"'{f.FunctionName.Value}' is not a recognized built-in function name."),
        };
        if (f.OverClause == null) return sql;
        var o = f.OverClause;
        return sql + " OVER (" + (o.Partitions.Count > 0 ? "PARTITION BY " + string.Join(", ", o.Partitions.Select(Expr)) : "") + OrderBy(o.OrderByClause) + ")";
    }

    string IdentCurrent(string table)
    {
        var n = Name(table);
        Table(n, out var db);
        return db == null ? "NULL" : $"(SELECT seq FROM {Q(db)}.sqlite_sequence WHERE name = {Lit(n.BaseIdentifier.Value)})";
    }

    static SchemaObjectName Name(string text)
    {
        var parts = text.Split('.').Select(x => x.Trim('[', ']', ' ')).ToArray();
        var n = new SchemaObjectName();
        foreach (var x in parts) n.Identifiers.Add(new Identifier { Value = x });
        return n;
    }

    /// <summary>1 when the user (or the named principal) is in the role, directly or through roles; NULL for no such role.</summary>
    string IsRoleMember(string role, string member)
    {
        string d = Q(s.Database);
        if (s.SysAdmin && member == null) return $"(SELECT CASE WHEN count(*) > 0 THEN 1 END FROM {d}.__principals WHERE type = 'R' AND name = {role})";
        return $"(SELECT CASE WHEN NOT EXISTS (SELECT 1 FROM {d}.__principals WHERE type = 'R' AND name = {role}) THEN NULL " +
            $"WHEN EXISTS (WITH RECURSIVE r(id) AS (SELECT principal_id FROM {d}.__principals WHERE name = {member ?? Lit(s.User)} " +
            $"UNION SELECT m.role_id FROM {d}.__role_members m JOIN r ON m.member_id = r.id) " +
            $"SELECT 1 FROM r JOIN {d}.__principals x ON x.principal_id = r.id WHERE x.name = {role}) THEN 1 " +
            $"WHEN {role} = 'public' THEN 1 ELSE 0 END)";
    }

    /// <summary>The T-SQL type a result column has, where the expression says it (CAST, COUNT, a variable, ...).</summary>
    public string Hint(ScalarExpression e) => e switch
    {
        CastCall c => TypeName(c.DataType),
        ConvertCall c => TypeName(c.DataType),
        TryCastCall c => TypeName(c.DataType),
        TryConvertCall c => TypeName(c.DataType),
        ParenthesisExpression p => Hint(p.Expression),
        IntegerLiteral => "int",
        StringLiteral => "nvarchar",
        VariableReference v => s.Scope.Get(v.Name).Type,
        GlobalVariableExpression g => g.Name.ToUpperInvariant() == "@@IDENTITY" ? "decimal(38,0)" : g.Name.ToUpperInvariant() is "@@VERSION" or "@@SERVERNAME" ? "nvarchar" : "int",
        SearchedCaseExpression c => c.WhenClauses.Select(w => Hint(w.ThenExpression)).Append(c.ElseExpression == null ? null : Hint(c.ElseExpression)).FirstOrDefault(h => h != null),
        FunctionCall f => f.FunctionName.Value.ToUpperInvariant() switch
        {
            "COUNT" or "LEN" or "CHARINDEX" or "DAY" or "MONTH" or "YEAR" or "DATEPART" or "DATEDIFF" or "ASCII" or "UNICODE"
                or "IS_ROLEMEMBER" or "IS_MEMBER" or "IS_SRVROLEMEMBER" or "OBJECT_ID" or "ERROR_NUMBER" or "HAS_DBACCESS" or "DB_ID" or "USER_ID" => "int",
            "COUNT_BIG" or "ROW_NUMBER" or "RANK" or "DENSE_RANK" => "bigint",
            "GETDATE" or "SYSDATETIME" or "GETUTCDATE" or "DATEADD" => "datetime",
            "SCOPE_IDENTITY" or "IDENT_CURRENT" => "decimal(38,0)",
            "MIN" or "MAX" or "ISNULL" or "ROUND" or "ABS" or "SUM" => f.Parameters.Count > 0 ? Hint(f.Parameters[0]) : null,
            _ => null,
        },
        _ => null,
    };
}
