// Part of the SQL Server stand-in: the part of the TDS 7.4 protocol that Mono's SqlClient uses
// (PRELOGIN without encryption, LOGIN7 with SQL authentication, SQL batches, sp_executesql RPCs, local transactions).
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

/// <summary>
/// Serves one client connection. It reassembles each TDS message from its packets, handles it
/// according to its message type, and writes each reply as token bytes split into packets of the
/// negotiated size. Batches and sp_executesql RPCs go to the shared Database, and each result set
/// comes back as COLMETADATA, ROW and DONE tokens. A transaction request gives the database to this
/// session until commit or rollback, and a connection closed inside one is rolled back. Only the
/// user and password given at start can log in. The prelogin reply never offers encryption, and the
/// LOGIN7 reply accepts any database name without checking it, where SQL Server would refuse an
/// unknown one.
/// </summary>
public sealed class TdsSession
{
    private const byte Batch = 0x01, Rpc = 0x03, Attention = 0x06, Transaction = 0x0E, Login = 0x10, PreLogin = 0x12, Reply = 0x04;
    private const ushort More = 0x01, Error = 0x02, Count = 0x10;
    private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    private readonly Stream stream;
    private readonly Database database;
    private readonly string user, password;
    private int packetSize = 4096;
    private bool inTransaction;

    public TdsSession(TcpClient client, Database database, string user, string password)
    {
        stream = client.GetStream();
        this.database = database;
        this.user = user;
        this.password = password;
    }

    public void Run()
    {
        while (ReadMessage(out byte type, out byte[] data))
        {
            switch (type)
            {
                case PreLogin: Send(PreLoginReply()); break;
                case Login: if (!Authenticate(data)) return; break;
                case Batch: Send(Execute(Encoding.Unicode.GetString(data, Headers(data), data.Length - Headers(data)), new(), false)); break;
                case Rpc: RunRpc(data); break;
                // An attention is only acknowledged. Each batch has already run to its end before
                // the next message is read, so nothing is cancelled, unlike SQL Server, which
                // stops the running batch.
                case Attention: Send(Done(0xFD, 0x20, 0, 0)); break;
                case Transaction: RunTransaction(data); break;
            }
        }
        if (inTransaction) database.Transaction("ROLLBACK");   // a connection closed inside its transaction
    }

    private bool ReadMessage(out byte type, out byte[] data)
    {
        var message = new MemoryStream();
        type = 0;
        var header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header)) { data = null; return false; }
            type = header[0];
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(body)) { data = null; return false; }
            message.Write(body);
            if ((header[1] & 0x01) != 0) break;
        }
        data = message.ToArray();
        return true;
    }

    private bool ReadExactly(byte[] buffer)
    {
        try { stream.ReadExactly(buffer); return true; }
        catch (Exception e) when (e is EndOfStreamException or IOException) { return false; }
    }

    private void Send(byte[] reply)
    {
        int room = packetSize - 8;
        byte id = 1;
        for (int offset = 0; offset < reply.Length || offset == 0; offset += room, id++)
        {
            int length = Math.Min(room, reply.Length - offset);
            bool last = offset + length >= reply.Length;
            stream.Write(new byte[] { Reply, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, id, 0 });
            stream.Write(reply, offset, length);
            if (last) break;
        }
    }

    private static byte[] PreLoginReply()
    {
        var w = new BinaryWriter(new MemoryStream());
        byte[][] options = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
        int offset = options.Length * 5 + 1;
        for (int k = 0; k < options.Length; k++)
        {
            w.Write((byte)k);
            w.Write(BigEndian((ushort)offset));
            w.Write(BigEndian((ushort)options[k].Length));
            offset += options[k].Length;
        }
        w.Write((byte)0xFF);
        foreach (var option in options) w.Write(option);
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    private bool Authenticate(byte[] data)
    {
        string Field(int at, bool obfuscated = false)
        {
            int offset = BitConverter.ToUInt16(data, at), chars = BitConverter.ToUInt16(data, at + 2);
            var bytes = data.Skip(offset).Take(chars * 2).ToArray();
            if (obfuscated)
                for (int k = 0; k < bytes.Length; k++) { int b = bytes[k] ^ 0xA5; bytes[k] = (byte)((b << 4 | b >> 4) & 0xFF); }
            return Encoding.Unicode.GetString(bytes);
        }
        string login = Field(40), database = Field(68);
        if (login != user || Field(44, true) != password)
        {
            Send(Concat(ErrorToken(18456, 14, $"Login failed for user '{login}'."), Done(0xFD, Error, 0, 0)));
            return false;
        }
        packetSize = BitConverter.ToInt32(data, 8) is int size and >= 512 and <= 32767 ? size : 4096;
        var w = new BinaryWriter(new MemoryStream());
        EnvChange(w, 1, BVarChar(database), BVarChar("master"));
        EnvChange(w, 7, Concat(new[] { (byte)Collation.Length }, Collation), new byte[] { 0 });
        EnvChange(w, 2, BVarChar("us_english"), BVarChar(""));
        var ack = Concat(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 }, BVarChar("Microsoft SQL Server"), new byte[] { 16, 0, 0, 0 });
        w.Write((byte)0xAD); w.Write((ushort)ack.Length); w.Write(ack);
        EnvChange(w, 4, BVarChar(packetSize.ToString()), BVarChar("4096"));
        w.Write(Done(0xFD, 0, 0, 0));
        Send(((MemoryStream)w.BaseStream).ToArray());
        return true;
    }

    private static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(1 + newValue.Length + oldValue.Length));
        w.Write(type); w.Write(newValue); w.Write(oldValue);
    }

    private static int Headers(byte[] data) => BitConverter.ToInt32(data, 0);

    // Transaction manager request: 5 begins a transaction, 7 commits it, 8 rolls it back; the ENVCHANGE (8, 9 or 10)
    // hands the client the transaction's descriptor, which it sends back in the ALL_HEADERS of its commands.
    private void RunTransaction(byte[] data)
    {
        ushort request = BitConverter.ToUInt16(data, Headers(data));
        // Every transaction gets this same descriptor, where SQL Server gives each transaction its
        // own.
        byte[] descriptor = Concat(new byte[] { 8 }, BitConverter.GetBytes(1L));
        var w = new BinaryWriter(new MemoryStream());
        inTransaction = request == 5;
        database.Transaction(inTransaction ? "BEGIN" : request == 7 ? "COMMIT" : "ROLLBACK");
        if (inTransaction) EnvChange(w, 8, descriptor, new byte[] { 0 });
        else EnvChange(w, request == 7 ? (byte)9 : (byte)10, new byte[] { 0 }, descriptor);
        w.Write(Done(0xFD, 0, 0, 0));
        Send(((MemoryStream)w.BaseStream).ToArray());
    }

    private void RunRpc(byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data));
        r.BaseStream.Position = Headers(data);
        ushort nameLength = r.ReadUInt16();
        if (nameLength == 0xFFFF) r.ReadUInt16(); else r.ReadBytes(nameLength * 2);
        r.ReadUInt16();
        var values = new List<(string name, object value)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte();
            values.Add((name, ReadValue(r)));
        }
        var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (var (name, value) in values.Skip(2)) parameters[name] = value;
        Send(Execute((string)values[0].value, parameters, true));
    }

    private static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0xE7: case 0xA7: case 0xA5:
                ushort max = r.ReadUInt16();
                if (type != 0xA5) r.ReadBytes(5);
                byte[] bytes = max == 0xFFFF ? ReadPlp(r) : ReadShortBytes(r);
                if (bytes == null) return DBNull.Value;
                return type switch
                {
                    0xE7 => Encoding.Unicode.GetString(bytes),
                    0xA7 => Encoding.Latin1.GetString(bytes),
                    _ => bytes,
                };
            case 0x26: case 0x68: case 0x6D:
                r.ReadByte();
                int length = r.ReadByte();
                if (length == 0) return DBNull.Value;
                var v = r.ReadBytes(length);
                return type switch
                {
                    0x68 => v[0] != 0,
                    0x6D => length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v),
                    _ => length switch { 1 => v[0], 2 => BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), _ => (object)BitConverter.ToInt64(v) },
                };
            case 0x6C: case 0x6A:
                r.ReadByte(); r.ReadByte();
                byte scale = r.ReadByte();
                int size = r.ReadByte();
                if (size == 0) return DBNull.Value;
                bool positive = r.ReadByte() == 1;
                var digits = r.ReadBytes(size - 1).Concat(new byte[16]).Take(16).ToArray();
                var number = new System.Numerics.BigInteger(digits, isUnsigned: true);
                decimal result = (decimal)number / (decimal)Math.Pow(10, scale);
                return positive ? result : -result;
        }
        throw new NotSupportedException($"parameter type 0x{type:X2}");
    }

    private static byte[] ReadShortBytes(BinaryReader r)
    {
        ushort length = r.ReadUInt16();
        return length == 0xFFFF ? null : r.ReadBytes(length);
    }

    private static byte[] ReadPlp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue) return null;
        var bytes = new MemoryStream();
        for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32()) bytes.Write(r.ReadBytes((int)chunk));
        return bytes.ToArray();
    }

    private byte[] Execute(string sql, Dictionary<string, object> parameters, bool rpc)
    {
        var w = new BinaryWriter(new MemoryStream());
        byte done = rpc ? (byte)0xFF : (byte)0xFD;
        try
        {
            foreach (var result in database.Execute(sql, parameters))
            {
                if (result.Columns == null) { w.Write(Done(done, More | Count, 0xC3, result.RowsAffected)); continue; }
                WriteColumns(w, result.Columns);
                foreach (var row in result.Rows) WriteRow(w, result.Columns, row);
                w.Write(Done(done, More | Count, 0xC1, result.Rows.Count));
            }
            w.Write(rpc ? Concat(new byte[] { 0x79, 0, 0, 0, 0 }, Done(0xFE, 0, 0, 0)) : Done(0xFD, 0, 0, 0));
        }
        catch (Exception e) when (e is Microsoft.Data.Sqlite.SqliteException or InvalidOperationException or FormatException)
        {
            Console.Error.WriteLine($"SQL error: {e.Message}\n  in: {sql}");
            w = new BinaryWriter(new MemoryStream());
            // Every failure is reported as error 50000, severity 16, with SQLite's message, not
            // the error number SQL Server would give for it.
            w.Write(ErrorToken(50000, 16, e.Message));
            w.Write(rpc ? Concat(Done(0xFF, Error, 0, 0), new byte[] { 0x79, 0, 0, 0, 0 }, Done(0xFE, Error, 0, 0)) : Done(0xFD, Error, 0, 0));
        }
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    private static void WriteColumns(BinaryWriter w, List<Column> columns)
    {
        w.Write((byte)0x81);
        w.Write((ushort)columns.Count);
        foreach (var c in columns)
        {
            w.Write(0u);
            w.Write((ushort)0x0001);
            switch (c.Type)
            {
                case ColumnType.Int: w.Write((byte)0x26); w.Write((byte)c.Size); break;
                case ColumnType.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case ColumnType.Decimal: w.Write((byte)0x6C); w.Write((byte)17); w.Write((byte)38); w.Write(c.Scale); break;
                case ColumnType.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                case ColumnType.Binary: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
            }
            w.Write(BVarChar(c.Name));
        }
    }

    private static void WriteRow(BinaryWriter w, List<Column> columns, object[] row)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < row.Length; i++)
        {
            var c = columns[i];
            object v = row[i];
            bool plp = c.Type is ColumnType.String or ColumnType.Binary;
            if (v is DBNull) { if (plp) w.Write(ulong.MaxValue); else w.Write((byte)0); continue; }
            switch (c.Type)
            {
                case ColumnType.Int:
                    w.Write((byte)c.Size);
                    long n = Convert.ToInt64(v);
                    w.Write(BitConverter.GetBytes(n), 0, c.Size);
                    break;
                case ColumnType.Bit: w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); break;
                case ColumnType.Decimal:
                    decimal d = (decimal)v;
                    var unscaled = new System.Numerics.BigInteger(Math.Abs(d) * (decimal)Math.Pow(10, c.Scale));
                    w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1));
                    w.Write(unscaled.ToByteArray(isUnsigned: true).Concat(new byte[16]).Take(16).ToArray());
                    break;
                case ColumnType.DateTime:
                    var t = (DateTime)v;
                    w.Write((byte)8);
                    w.Write((t.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 3 / 10));
                    break;
                default:
                    byte[] bytes = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                    w.Write((ulong)bytes.Length);
                    if (bytes.Length > 0) { w.Write((uint)bytes.Length); w.Write(bytes); }
                    w.Write(0u);
                    break;
            }
        }
    }

    private static byte[] Done(byte token, ushort status, ushort command, long rows)
    {
        var w = new BinaryWriter(new MemoryStream());
        w.Write(token); w.Write(status); w.Write(command); w.Write(rows);
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    private static byte[] ErrorToken(int number, byte severity, string message)
    {
        var body = new BinaryWriter(new MemoryStream());
        body.Write(number); body.Write((byte)1); body.Write(severity);
        body.Write((ushort)message.Length); body.Write(Encoding.Unicode.GetBytes(message));
        body.Write(BVarChar("WebPedidos")); body.Write(BVarChar("")); body.Write(0);
        var bytes = ((MemoryStream)body.BaseStream).ToArray();
        return Concat(new byte[] { 0xAA }, BitConverter.GetBytes((ushort)bytes.Length), bytes);
    }

    private static byte[] BVarChar(string s) => Concat(new[] { (byte)s.Length }, Encoding.Unicode.GetBytes(s));

    private static byte[] BigEndian(ushort value) => new[] { (byte)(value >> 8), (byte)value };

    private static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();
}
