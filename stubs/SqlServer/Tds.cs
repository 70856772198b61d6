// SQL Server stand-in for IxreZa's tests and tries; not SQL Server.
// TDS 7.4 as Mono's System.Data.SqlClient speaks it: packets, pre-login, login7, tokens, RPC parameters.
using System.Buffers.Binary;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

enum ColType { Int, Bit, Float, DateTime, Decimal, NVarChar, VarBinary }

sealed class Column
{
    public string Name;
    public ColType Type;
    public int Size;          // Int: 1/2/4/8 bytes; NVarChar/VarBinary: max chars/bytes, -1 = max
    public byte Precision, Scale;
}

sealed class TdsMessage { public byte Type, Status; public byte[] Data; }

/// <summary>Reads and writes whole TDS messages (one or more packets) on a socket stream.</summary>
sealed class TdsChannel(Stream stream)
{
    public int PacketSize = 4096;

    public TdsMessage Read()
    {
        var data = new MemoryStream();
        var head = new byte[8];
        byte type = 0, status = 0;
        bool first = true;
        while (true)
        {
            if (!Fill(head)) return null;
            if (first) { type = head[0]; status = head[1]; first = false; }
            int len = BinaryPrimitives.ReadUInt16BigEndian(head.AsSpan(2));
            var body = new byte[len - 8];
            if (!Fill(body)) return null;
            data.Write(body);
            if ((head[1] & 1) != 0) return new TdsMessage { Type = type, Status = status, Data = data.ToArray() };
        }
    }

    bool Fill(byte[] b)
    {
        for (int n = 0; n < b.Length;)
        {
            int r = stream.Read(b, n, b.Length - n);
            if (r <= 0) return false;
            n += r;
        }
        return true;
    }

    public void Send(byte type, byte[] data)
    {
        int chunk = PacketSize - 8, id = 1, off = 0;
        do
        {
            int n = Math.Min(chunk, data.Length - off);
            var head = new byte[8];
            head[0] = type;
            head[1] = (byte)(off + n >= data.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(head.AsSpan(2), (ushort)(n + 8));
            // Bytes 4–5 of the header (the SPID) stay zero here, while SQL Server puts the
            // session's SPID into every packet it sends.
            head[6] = (byte)id++;
            stream.Write(head);
            stream.Write(data, off, n);
            off += n;
        } while (off < data.Length);
        stream.Flush();
    }
}

/// <summary>Builds a token stream for one response.</summary>
sealed class TokenWriter
{
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34]; // SQL_Latin1_General_CP1_CI_AS
    readonly MemoryStream m = new();
    public byte[] ToArray() => m.ToArray();

    void B(byte b) => m.WriteByte(b);
    void U16(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, (ushort)v); m.Write(s); }
    void I32(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); m.Write(s); }
    void I64(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); m.Write(s); }
    void Chars(string s) => m.Write(Encoding.Unicode.GetBytes(s));
    void BVarChar(string s) { s ??= ""; B((byte)s.Length); Chars(s); }
    void UsVarChar(string s) { s ??= ""; U16(s.Length); Chars(s); }

    // A token with a 2-byte length: writes the body to a scratch writer first.
    void Sized(byte token, Action<TokenWriter> body)
    {
        var t = new TokenWriter();
        body(t);
        var bytes = t.ToArray();
        B(token); U16(bytes.Length); m.Write(bytes);
    }

    public void EnvChange(byte type, string now, string before) => Sized(0xE3, t => { t.B(type); t.BVarChar(now); t.BVarChar(before); });

    public void EnvBytes(byte type, byte[] now, byte[] before) => Sized(0xE3, t => { t.B(type); t.B((byte)now.Length); t.m.Write(now); t.B((byte)before.Length); t.m.Write(before); });

    public void EnvCollation() => Sized(0xE3, t => { t.B(7); t.B(5); t.m.Write(Collation); t.B(0); });

    public void Message(bool error, int number, byte state, byte cls, string text, string proc, int line) =>
        Sized(error ? (byte)0xAA : (byte)0xAB, t =>
        {
            t.I32(number); t.B(state); t.B(cls); t.UsVarChar(text);
            // The server name is a fixed string here; SQL Server sends the name of its own
            // instance.
            t.BVarChar("IXREZA-STANDIN"); t.BVarChar(proc ?? ""); t.I32(line);
        });

    public void LoginAck() => Sized(0xAD, t =>
    {
        // The TDS version and the product version bytes are fixed values here; SQL Server reports
        // its own build.
        t.B(1); t.m.Write([0x74, 0x00, 0x00, 0x04]);
        t.BVarChar("Microsoft SQL Server"); t.m.Write([16, 0, 0x10, 0x00]);
    });

    public void Done(byte token, int status, int curCmd, long count) { B(token); U16(status); U16(curCmd); I64(count); }

    public void ReturnStatus(int v) { B(0x79); I32(v); }

    public void ColMetadata(IList<Column> cols)
    {
        B(0x81); U16(cols.Count);
        foreach (var c in cols)
        {
            I32(0); U16(0x0001 | 0x0008);
            switch (c.Type)
            {
                case ColType.Int: B(0x26); B((byte)c.Size); break;
                case ColType.Bit: B(0x68); B(1); break;
                case ColType.Float: B(0x6D); B(8); break;
                case ColType.DateTime: B(0x6F); B(8); break;
                // Decimal values always take the 17-byte form here; SQL Server sizes them as 5, 9,
                // 13 or 17 bytes according to precision.
                case ColType.Decimal: B(0x6A); B(17); B(c.Precision); B(c.Scale); break;
                case ColType.NVarChar: B(0xE7); U16(c.Size < 0 ? 0xFFFF : c.Size * 2); m.Write(Collation); break;
                case ColType.VarBinary: B(0xA5); U16(c.Size < 0 ? 0xFFFF : c.Size); break;
            }
            BVarChar(c.Name);
        }
    }

    public void Row(IList<Column> cols, object[] values)
    {
        B(0xD1);
        for (int i = 0; i < cols.Count; i++) Value(cols[i], values[i]);
    }

    void Value(Column c, object v)
    {
        if (v == null)
        {
            if (c.Size < 0 && c.Type is ColType.NVarChar or ColType.VarBinary) I64(-1);
            else if (c.Type is ColType.NVarChar or ColType.VarBinary) U16(0xFFFF);
            else B(0);
            return;
        }
        switch (c.Type)
        {
            case ColType.Int:
                B((byte)c.Size);
                long l = (long)v;
                for (int i = 0; i < c.Size; i++) B((byte)(l >> (8 * i)));
                break;
            case ColType.Bit: B(1); B((byte)((long)v != 0 ? 1 : 0)); break;
            case ColType.Float: B(8); I64(BitConverter.DoubleToInt64Bits((double)v)); break;
            case ColType.DateTime:
                var d = (DateTime)v;
                int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 25920000) { days++; ticks = 0; }
                B(8); I32(days); I32((int)ticks);
                break;
            case ColType.Decimal:
                var dec = Math.Round((decimal)v, c.Scale, MidpointRounding.AwayFromZero);
                var big = new BigInteger(Math.Abs(dec) * (decimal)Math.Pow(10, c.Scale));
                var mag = new byte[16];
                big.TryWriteBytes(mag, out _, isUnsigned: true);
                B(17); B((byte)(dec < 0 ? 0 : 1)); m.Write(mag);
                break;
            case ColType.NVarChar: Bytes(c, Encoding.Unicode.GetBytes((string)v)); break;
            case ColType.VarBinary: Bytes(c, (byte[])v); break;
        }
    }

    void Bytes(Column c, byte[] b)
    {
        if (c.Size >= 0) { U16(b.Length); m.Write(b); return; }
        I64(b.Length);
        if (b.Length > 0) { I32(b.Length); m.Write(b); }
        I32(0);
    }
}

/// <summary>Reads the little-endian fields of a request payload.</summary>
sealed class PayloadReader(byte[] d, int pos = 0)
{
    public int Pos = pos;
    public bool End => Pos >= d.Length;
    public byte U8() => d[Pos++];
    public int U16() { int v = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(Pos)); Pos += 2; return v; }
    public int I32() { int v = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(Pos)); Pos += 4; return v; }
    public long I64() { long v = BinaryPrimitives.ReadInt64LittleEndian(d.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Take(int n) { var b = d.AsSpan(Pos, n).ToArray(); Pos += n; return b; }
    public string Chars(int n) { var s = Encoding.Unicode.GetString(d, Pos, n * 2); Pos += n * 2; return s; }
    public string BVarChar() => Chars(U8());
    public string UsVarChar() => Chars(U16());

    public long Signed(int n)
    {
        long v = 0;
        for (int i = 0; i < n; i++) v |= (long)d[Pos + i] << (8 * i);
        Pos += n;
        return n < 8 ? v << (64 - 8 * n) >> (64 - 8 * n) : v;
    }

    /// <summary>Reads TYPE_INFO and the value of one RPC parameter; returns the value as a SQLite-ready object and its T-SQL type.</summary>
    public (object Value, string Type) TypedValue()
    {
        byte t = U8();
        switch (t)
        {
            case 0x30: return (Signed(1) & 0xFF, "tinyint");
            case 0x34: return (Signed(2), "smallint");
            case 0x38: return (Signed(4), "int");
            case 0x7F: return (Signed(8), "bigint");
            case 0x32: return ((long)U8(), "bit");
            case 0x3E: return (BitConverter.Int64BitsToDouble(I64()), "float");
            case 0x3D: return (DateTimeValue(8), "datetime");
            case 0x26: { int max = U8(), n = U8(); var type = max switch { 1 => "tinyint", 2 => "smallint", 4 => "int", _ => "bigint" }; return (n == 0 ? null : n == 1 ? Signed(1) & 0xFF : Signed(n), type); }
            case 0x68: { U8(); int n = U8(); return (n == 0 ? null : (long)(U8() != 0 ? 1 : 0), "bit"); }
            case 0x6D: { U8(); int n = U8(); return (n == 0 ? null : n == 4 ? (double)BitConverter.Int32BitsToSingle(I32()) : BitConverter.Int64BitsToDouble(I64()), "float"); }
            case 0x6F: { U8(); int n = U8(); return (n == 0 ? null : DateTimeValue(n), "datetime"); }
            case 0x6E: { U8(); int n = U8(); if (n == 0) return (null, "money"); long raw = n == 4 ? I32() : ((long)I32() << 32) | (uint)I32(); return ((double)(raw / 10000m), "money"); }
            case 0x6A: case 0x6C:
                {
                    U8(); byte p = U8(), s = U8(); int n = U8();
                    string type = $"decimal({p},{s})";
                    if (n == 0) return (null, type);
                    bool pos = U8() == 1;
                    var mag = new BigInteger(Take(n - 1), isUnsigned: true);
                    var v = (decimal)mag / (decimal)Math.Pow(10, s);
                    v = pos ? v : -v;
                    return (s == 0 && Math.Abs(v) < long.MaxValue ? (object)(long)v : (double)v, type);
                }
            case 0x24: { U8(); int n = U8(); return (n == 0 ? null : new Guid(Take(16)).ToString().ToUpperInvariant(), "uniqueidentifier"); }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                {
                    int max = U16(); Take(5);
                    bool unicode = t is 0xE7 or 0xEF;
                    string type = (unicode ? "nvarchar" : "varchar") + (max == 0xFFFF ? "(max)" : $"({(unicode ? max / 2 : max)})");
                    var b = max == 0xFFFF ? Plp() : Short();
                    return (b == null ? null : unicode ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b), type);
                }
            case 0xA5: case 0xAD:
                {
                    int max = U16();
                    return (max == 0xFFFF ? Plp() : Short(), "varbinary(" + (max == 0xFFFF ? "max" : max.ToString()) + ")");
                }
            case 0x63: case 0x23: case 0x22:
                {
                    I32(); if (t != 0x22) Take(5);
                    int n = I32();
                    var b = n < 0 ? null : Take(n);
                    return (b == null ? null : t == 0x63 ? Encoding.Unicode.GetString(b) : t == 0x23 ? Encoding.Latin1.GetString(b) : b,
                        t == 0x63 ? "nvarchar(max)" : t == 0x23 ? "varchar(max)" : "varbinary(max)");
                }
            // Parameter types not listed here, such as date (0x28) or datetime2 (0x2A), fail with
            // 8009, while SQL Server accepts them.
            default: throw new SqlError(8009, $"The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Type 0x{t:X2} is not supported.");
        }
    }

    object DateTimeValue(int n)
    {
        DateTime d = n == 4
            ? new DateTime(1900, 1, 1).AddDays(U16()).AddMinutes(U16())
            : new DateTime(1900, 1, 1).AddDays(I32()).AddMilliseconds(Math.Round((uint)I32() / 0.3));
        return Types.Format(d, "datetime");
    }

    byte[] Short() { int n = U16(); return n == 0xFFFF ? null : Take(n); }

    byte[] Plp()
    {
        long total = I64();
        if (total == -1) return null;
        var b = new MemoryStream();
        for (int n; (n = I32()) != 0;) b.Write(Take(n));
        return b.ToArray();
    }
}

/// <summary>The fields of a LOGIN7 message that the stand-in uses.</summary>
sealed class Login7
{
    public string User, Password, Database, App;
    public int PacketSize;

    public static Login7 Parse(byte[] d)
    {
        var r = new PayloadReader(d);
        string Field(int at)
        {
            r.Pos = at;
            int off = r.U16(), len = r.U16();
            r.Pos = off;
            return r.Chars(len);
        }
        var l = new Login7 { PacketSize = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(8)) };
        l.User = Field(40);
        r.Pos = 44;
        int poff = r.U16(), plen = r.U16();
        var pw = new byte[plen * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            byte b = (byte)(d[poff + i] ^ 0xA5);
            pw[i] = (byte)((b << 4) | (b >> 4));
        }
        l.Password = Encoding.Unicode.GetString(pw);
        l.App = Field(48);
        l.Database = Field(68);
        return l;
    }
}
