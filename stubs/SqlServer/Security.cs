// SQL Server stand-in for IxreZa's tests and tries; not SQL Server.
// Logins (master.__logins), users and roles (__principals, __role_members in each database) and their checks.
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

sealed partial class Session
{
    /// <summary>The user name of the login in a database (dbo for sa), or null without access.</summary>
    public string UserIn(string d) =>
        SysAdmin ? "dbo" : Scalar(null, $"SELECT name FROM {Sql.Q(d)}.__principals WHERE login = @p0 AND type <> 'R'", Login) as string;

    public object Principal(string d, string name) => Scalar(null, $"SELECT principal_id FROM {Sql.Q(d)}.__principals WHERE name = @p0", name);

    /// <summary>Whether the current user is in one of the roles of a database, directly or through other roles.</summary>
    bool InRole(string d, params string[] roles)
    {
        if (SysAdmin) return true;
        var q = Sql.Q(d);
        return Scalar(null, $"WITH RECURSIVE r(id) AS (SELECT principal_id FROM {q}.__principals WHERE login = @p0 AND type <> 'R' " +
            $"UNION SELECT m.role_id FROM {q}.__role_members m JOIN r ON m.member_id = r.id) " +
            $"SELECT 1 FROM r JOIN {q}.__principals p ON p.principal_id = r.id WHERE p.name IN ({string.Join(", ", roles.Select(Sql.Lit))})", Login) != null;
    }

    bool CanWrite(string d) => procDepth > 0 || InRole(d, "db_owner", "db_datawriter");
    bool CanDdl(string d) => procDepth > 0 || InRole(d, "db_owner", "db_ddladmin");
    bool CanSecure(string d) => InRole(d, "db_owner", "db_securityadmin", "db_accessadmin");
    void Secure(bool ok = false) { if (!ok && !CanSecure(Database)) throw new SqlError(15247, "User does not have permission to perform this action."); }

    public object Global(string name) => name.ToUpperInvariant() switch
    {
        "@@ROWCOUNT" => rowCount,
        "@@IDENTITY" => identity,
        "@@ERROR" => lastError,
        "@@TRANCOUNT" => (long)tran,
        "@@VERSION" => "Microsoft SQL Server stand-in for IxreZa (SQLite " + db.ServerVersion + ")",
        "@@SERVERNAME" => "IXREZA-STANDIN",
        "@@SPID" => 51L,
        "@@LANGUAGE" => "us_english",
        _ => throw new SqlError(137, $"Must declare the scalar variable \"{name}\".", 15),
    };

    /// <summary>OBJECT_ID: a table, view or procedure of a database, or a #temp table ('tempdb..#t').</summary>
    public object ObjectId(string name)
    {
        var parts = name.Split('.').Select(x => x.Trim('[', ']', ' ')).ToArray();
        var baseName = parts[^1];
        if (baseName.StartsWith('#')) return Scalar(null, "SELECT rowid FROM temp.sqlite_master WHERE type = 'table' AND name = @p0", baseName);
        var d = Srv.Find(parts.Length >= 3 && parts[^3] != "" ? parts[^3] : Database);
        if (d == null) return null;
        // The ids are SQLite rowids, with procedures offset by 1000000, so the same id can occur
        // in different databases, unlike SQL Server object ids; table names match
        // case-insensitively through NOCASE.
        return Scalar(null, $"SELECT rowid FROM {Sql.Q(d)}.sqlite_master WHERE type IN ('table', 'view') AND name = @p0 COLLATE NOCASE " +
            $"UNION ALL SELECT 1000000 + rowid FROM {Sql.Q(d)}.__procs WHERE name = @p0", baseName);
    }

    /// <summary>CREATE/ALTER/DROP LOGIN, CREATE/DROP USER, CREATE ROLE, ALTER ROLE ... ADD/DROP MEMBER.</summary>
    bool Security(TSqlStatement st)
    {
        var q = Sql.Q(Database);
        switch (st)
        {
            case CreateLoginStatement c:
                {
                    Secure();
                    // Only password logins are accepted here; Windows, certificate and other login
                    // sources raise the unsupported error.
                    var src = c.Source as PasswordCreateLoginSource ?? throw Sql.Unsupported(c);
                    if (Scalar(null, "SELECT 1 FROM master.__logins WHERE name = @p0", c.Name.Value) != null)
                        throw new SqlError(15025, $"The server principal '{c.Name.Value}' already exists.");
                    var dbDefault = src.Options.OfType<IdentifierPrincipalOption>().FirstOrDefault(o => o.OptionKind == PrincipalOptionKind.DefaultDatabase)?.Identifier.Value;
                    Exec("INSERT INTO master.__logins(name, password, default_db) VALUES (@p0, @p1, @p2)", c.Name.Value, Server.Hash(src.Password.Value), Srv.Find(dbDefault) ?? "master");
                    return true;
                }
            case AlterLoginOptionsStatement a:
                foreach (var o in a.Options)
                {
                    if (o is PasswordAlterPrincipalOption p)
                    {
                        bool own = a.Name.Value.Equals(Login, StringComparison.OrdinalIgnoreCase) && p.OldPassword != null &&
                            Scalar(null, "SELECT password FROM master.__logins WHERE name = @p0", Login) as string == Server.Hash(p.OldPassword.Value);
                        Secure(own);
                        Exec("UPDATE master.__logins SET password = @p1 WHERE name = @p0", a.Name.Value, Server.Hash(p.Password.Value));
                    }
                    else if (o is IdentifierPrincipalOption { OptionKind: PrincipalOptionKind.DefaultDatabase } i)
                    {
                        Secure();
                        Exec("UPDATE master.__logins SET default_db = @p1 WHERE name = @p0", a.Name.Value, Srv.Find(i.Identifier.Value) ?? "master");
                    }
                }
                return true;
            case DropLoginStatement d:
                Secure();
                // A missing login, or one with the sysadmin flag, is skipped without any error
                // here, while SQL Server raises error 15151 for a login that does not exist.
                Exec("DELETE FROM master.__logins WHERE name = @p0 AND sysadmin = 0", d.Name.Value);
                return true;
            case CreateUserStatement c:
                {
                    Secure();
                    string login = c.UserLoginOption?.UserLoginOptionType == UserLoginOptionType.WithoutLogin ? null : c.UserLoginOption?.Identifier?.Value ?? c.Name.Value;
                    if (login != null && Scalar(null, "SELECT 1 FROM master.__logins WHERE name = @p0", login) == null)
                        throw new SqlError(15007, $"'{login}' is not a valid login or you do not have permission.");
                    AddPrincipal(c.Name.Value, "S", login);
                    return true;
                }
            case CreateRoleStatement c:
                Secure();
                AddPrincipal(c.Name.Value, "R", null);
                return true;
            case DropUserStatement d:
                {
                    Secure();
                    var id = Principal(Database, d.Name.Value);
                    if (id == null) { if (d.IsIfExists) return true; throw new SqlError(15151, $"Cannot drop the user '{d.Name.Value}', because it does not exist or you do not have permission."); }
                    if ((long)id < 5) throw new SqlError(15150, $"Cannot drop the user '{d.Name.Value}'.");
                    Exec($"DELETE FROM {q}.__role_members WHERE member_id = @p0 OR role_id = @p0", id);
                    Exec($"DELETE FROM {q}.__principals WHERE principal_id = @p0", id);
                    return true;
                }
            case AlterRoleStatement a:
                switch (a.Action)
                {
                    case AddMemberAlterRoleAction add: RoleMember(a.Name.Value, add.Member.Value, true); return true;
                    case DropMemberAlterRoleAction drop: RoleMember(a.Name.Value, drop.Member.Value, false); return true;
                }
                break;
        }
        return false;
    }

    void AddPrincipal(string name, string type, string login)
    {
        var q = Sql.Q(Database);
        if (Principal(Database, name) != null) throw new SqlError(15023, $"User, group, or role '{name}' already exists in the current database.");
        if (login != null && Scalar(null, $"SELECT 1 FROM {q}.__principals WHERE login = @p0", login) != null)
            throw new SqlError(15063, "The login already has an account under a different user name.");
        Exec($"INSERT INTO {q}.__principals(principal_id, name, type, login) SELECT max(5, coalesce(max(principal_id), 0) + 1), @p0, @p1, @p2 FROM {q}.__principals WHERE principal_id < 16384", name, type, login);
    }

    void RoleMember(string role, string member, bool add)
    {
        var q = Sql.Q(Database);
        if (!CanSecure(Database)) throw new SqlError(15151, $"Cannot alter the role '{role}', because it does not exist or you do not have permission.");
        var r = Scalar(null, $"SELECT principal_id FROM {q}.__principals WHERE name = @p0 AND type = 'R'", role)
            ?? throw new SqlError(15151, $"Cannot alter the role '{role}', because it does not exist or you do not have permission.");
        var m = Principal(Database, member)
            ?? throw new SqlError(15151, $"Cannot {(add ? "add" : "drop")} the principal '{member}', because it does not exist or you do not have permission.");
        if (add) Exec($"INSERT OR IGNORE INTO {q}.__role_members(role_id, member_id) VALUES (@p0, @p1)", r, m);
        else Exec($"DELETE FROM {q}.__role_members WHERE role_id = @p0 AND member_id = @p1", r, m);
    }
}
