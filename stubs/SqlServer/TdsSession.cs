// Part of the SQL Server stand-in: stands in for the TDS endpoint of SQL Server (MS-TDS 7.x).
// One instance serves one client connection: PRELOGIN, LOGIN7, SQL batches and sp_executesql
// RPC requests, and writes the reply tokens split into packets of the negotiated size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Answers one client over TDS the way SQL Server would, though far less fully. Run reads each
    /// message, the handlers write reply tokens into one shared buffer, and Flush sends that buffer
    /// as packets of the negotiated size. Result sets, errors and DONE tokens come from the helper
    /// methods that Statements calls during Execute.
    /// </summary>
    internal sealed class TdsSession
    {
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, flags 0xD0, sort id 52.
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        internal readonly StandInServer Server;
        internal string Database;
        readonly Stream stream;
        int packetSize = 4096;
        MemoryStream output = new MemoryStream();
        BinaryWriter w;
        string columnTypes;
        int rows;
        bool failed;

        public TdsSession(StandInServer server, Stream stream)
        {
            Server = server;
            this.stream = stream;
            w = new BinaryWriter(output);
        }

        public void Run()
        {
            while (true)
            {
                byte type;
                byte[] data = ReadMessage(out type);
                if (data == null)
                    return;
                bool keepOpen = true;
                // Any other message type, such as a transaction manager request that SQL Server
                // would accept, ends the session without a reply.
                if (type == 0x12)
                    PreLogin();
                else if (type == 0x10)
                    keepOpen = Login(data);
                else if (type == 0x01)
                    Batch(data);
                else if (type == 0x03)
                    Rpc(data);
                else if (type == 0x06)
                    Done(0xFD, 0x20, 0);
                else
                    return;
                Flush();
                if (!keepOpen)
                    return;
            }
        }

        // Reads packets (8-byte header, big-endian length) up to the one with the EOM bit.
        byte[] ReadMessage(out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                type = 0;
                if (!ReadFully(header))
                    return null;
                type = header[0];
                var body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(body))
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        bool ReadFully(byte[] buffer)
        {
            for (int done = 0; done < buffer.Length; )
            {
                int n = stream.Read(buffer, done, buffer.Length - done);
                if (n <= 0)
                    return false;
                done += n;
            }
            return true;
        }

        void Flush()
        {
            byte[] data = output.ToArray();
            output.SetLength(0);
            byte id = 1;
            int offset = 0;
            do
            {
                int n = Math.Min(packetSize - 8, data.Length - offset);
                var packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + n == data.Length ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = id++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            }
            while (offset < data.Length);
        }

        // PRELOGIN reply: VERSION, ENCRYPTION = NOT_SUP, INSTOPT = 0 (ok), MARS = off.
        void PreLogin()
        {
            // The client's PRELOGIN options are never read, so every client gets this same reply,
            // whereas SQL Server answers the encryption the client asks for and can switch the
            // connection to TLS.
            byte[] options = { 0x00, 0x01, 0x02, 0x04 };
            byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write(options[i]);
                w.Write((byte)(offset >> 8));
                w.Write((byte)offset);
                w.Write((byte)0);
                w.Write((byte)values[i].Length);
                offset += values[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] value in values)
                w.Write(value);
        }

        bool Login(byte[] d)
        {
            uint tdsVersion = BitConverter.ToUInt32(d, 4);
            int requestedSize = BitConverter.ToInt32(d, 8);
            bool integrated = (d[25] & 0x80) != 0;
            string user = LoginField(d, 40);
            string database = LoginField(d, 68);
            if (database.Length == 0)
                database = "master";
            if (integrated)
                return LoginFailed(18452, "Login failed. The login is from an untrusted domain and cannot be used with Windows authentication.");
            // Only the single login held by Server is accepted, with its name compared ignoring
            // case and its password compared exactly, whereas SQL Server checks against its own
            // logins.
            if (!user.Equals(Server.Login, StringComparison.OrdinalIgnoreCase) || LoginPassword(d) != Server.Password)
                return LoginFailed(18456, "Login failed for user '" + user + "'.");
            Database db;
            lock (Server.Databases)
                Server.Databases.TryGetValue(database, out db);
            if (db == null)
            {
                Error(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.", 11);
                return LoginFailed(18456, "Login failed for user '" + user + "'.");
            }
            Database = db.Name;
            int size = requestedSize == 0 ? 4096 : Math.Max(512, Math.Min(32767, requestedSize));
            // Unlike SQL Server, this reply sends no language change and no INFO messages about
            // the changed database and language context.
            Token(0xE3, b =>
            {
                b.Write((byte)1);
                BVarChar(b, Database);
                BVarChar(b, "master");
            });
            Token(0xE3, b =>
            {
                b.Write((byte)7);
                b.Write((byte)Collation.Length);
                b.Write(Collation);
                b.Write((byte)0);
            });
            Token(0xAD, b =>
            {
                b.Write((byte)1);
                b.Write(new[] { (byte)(tdsVersion >> 24), (byte)(tdsVersion >> 16), (byte)(tdsVersion >> 8), (byte)tdsVersion });
                BVarChar(b, "Microsoft SQL Server");
                b.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            Token(0xE3, b =>
            {
                b.Write((byte)4);
                BVarChar(b, size.ToString());
                BVarChar(b, "4096");
            });
            Done(0xFD, 0, 0);
            packetSize = size;
            return true;
        }

        bool LoginFailed(int number, string message)
        {
            Error(number, message, 14);
            Done(0xFD, 0x02, 0);
            return false;
        }

        static string LoginField(byte[] d, int at)
        {
            return Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);
        }

        // LOGIN7 passwords have each byte's nibbles swapped and then XORed with 0xA5.
        static string LoginPassword(byte[] d)
        {
            int offset = BitConverter.ToUInt16(d, 44);
            var bytes = new byte[BitConverter.ToUInt16(d, 46) * 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                int x = d[offset + i] ^ 0xA5;
                bytes[i] = (byte)((x << 4) | (x >> 4));
            }
            return Encoding.Unicode.GetString(bytes);
        }

        // TDS 7.2+ requests start with ALL_HEADERS, whose first DWORD is its total length.
        void Batch(byte[] d)
        {
            int start = BitConverter.ToInt32(d, 0);
            Execute(Encoding.Unicode.GetString(d, start, d.Length - start), new Dictionary<string, object>(), 0xFD);
        }

        void Rpc(byte[] d)
        {
            int p = BitConverter.ToInt32(d, 0);
            int nameLength = BitConverter.ToUInt16(d, p);
            p += 2;
            bool executeSql;
            if (nameLength == 0xFFFF)
            {
                executeSql = BitConverter.ToUInt16(d, p) == 10;
                p += 2;
            }
            else
            {
                executeSql = Encoding.Unicode.GetString(d, p, nameLength * 2).Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
                p += nameLength * 2;
            }
            p += 2;
            if (!executeSql)
            {
                // SQL Server would run any named or numbered stored procedure, but here every
                // procedure other than sp_executesql fails with this error.
                Error(2812, "The SQL Server stand-in only runs sp_executesql.");
                Done(0xFE, 0x02, 0);
                return;
            }
            string sql = null;
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            try
            {
                for (int index = 0; p < d.Length; index++)
                {
                    string name = Encoding.Unicode.GetString(d, p + 1, d[p] * 2);
                    p += 1 + d[p] * 2 + 1;
                    object value = ReadValue(d, ref p);
                    // The second parameter, which SQL Server reads as the parameter declarations,
                    // is read past and dropped, so declared types are never checked against the
                    // values.
                    if (index == 0)
                        sql = (string)value;
                    else if (index > 1)
                        parameters[name] = value;
                }
            }
            catch (NotSupportedException e)
            {
                Error(8016, e.Message);
                Done(0xFE, 0x02, 0);
                return;
            }
            Execute(sql, parameters, 0xFE);
        }

        // Parameter values: NVARCHAR / NCHAR (also as PLP for nvarchar(max)), INTN and INT.
        static object ReadValue(byte[] d, ref int p)
        {
            byte type = d[p++];
            if (type == 0xE7 || type == 0xEF)
            {
                int max = BitConverter.ToUInt16(d, p);
                p += 2 + 5;
                var text = new MemoryStream();
                if (max == 0xFFFF)
                {
                    bool isNull = BitConverter.ToInt64(d, p) == -1;
                    p += 8;
                    if (isNull)
                        return null;
                    for (int chunk = BitConverter.ToInt32(d, p); chunk != 0; chunk = BitConverter.ToInt32(d, p))
                    {
                        text.Write(d, p + 4, chunk);
                        p += 4 + chunk;
                    }
                    p += 4;
                }
                else
                {
                    int length = BitConverter.ToUInt16(d, p);
                    p += 2;
                    if (length == 0xFFFF)
                        return null;
                    text.Write(d, p, length);
                    p += length;
                }
                return Encoding.Unicode.GetString(text.ToArray());
            }
            if (type == 0x26 || type == 0x38)
            {
                int size = type == 0x38 ? 4 : d[p + 1];
                p += type == 0x38 ? 0 : 2;
                object value = size == 0 ? null : size == 1 ? d[p] : size == 2 ? BitConverter.ToInt16(d, p) : size == 4 ? BitConverter.ToInt32(d, p) : (object)BitConverter.ToInt64(d, p);
                p += size;
                return value;
            }
            throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by the SQL Server stand-in.");
        }

        void Execute(string sql, Dictionary<string, object> parameters, byte doneToken)
        {
            columnTypes = null;
            rows = 0;
            failed = false;
            Statements.Execute(this, sql, parameters);
            Done(doneToken, (failed ? 0x02 : 0) | (columnTypes != null ? 0x10 : 0), rows);
        }

        // Result set: types holds one letter per column, 'n' nvarchar(4000) or 'i' int.
        internal void Columns(string types, params string[] names)
        {
            columnTypes = types;
            w.Write((byte)0x81);
            w.Write((ushort)names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                w.Write(0);
                w.Write((ushort)0x0001);
                if (types[i] == 'i')
                {
                    w.Write((byte)0x26);
                    w.Write((byte)4);
                }
                else
                {
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                }
                BVarChar(w, names[i]);
            }
        }

        internal void Row(params object[] values)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < values.Length; i++)
            {
                if (columnTypes[i] == 'i')
                {
                    w.Write((byte)(values[i] == null ? 0 : 4));
                    if (values[i] != null)
                        w.Write(Convert.ToInt32(values[i]));
                }
                else if (values[i] == null)
                    w.Write((ushort)0xFFFF);
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes((string)values[i]);
                    w.Write((ushort)text.Length);
                    w.Write(text);
                }
            }
            rows++;
        }

        internal void Error(int number, string message, byte severity = 16)
        {
            failed = true;
            Token(0xAA, b =>
            {
                b.Write(number);
                // State and line number are always 1 whatever the statement, whereas SQL Server
                // reports the real ones.
                b.Write((byte)1);
                b.Write(severity);
                b.Write((ushort)message.Length);
                b.Write(Encoding.Unicode.GetBytes(message));
                BVarChar(b, Server.ServerName);
                BVarChar(b, "");
                b.Write(1);
            });
        }

        void Done(byte token, int status, long count)
        {
            w.Write(token);
            w.Write((ushort)status);
            w.Write((ushort)0);
            w.Write(count);
        }

        // Writes a token whose body is preceded by its USHORT length.
        void Token(byte type, Action<BinaryWriter> body)
        {
            var buffer = new MemoryStream();
            body(new BinaryWriter(buffer));
            w.Write(type);
            w.Write((ushort)buffer.Length);
            w.Write(buffer.ToArray());
        }

        static void BVarChar(BinaryWriter b, string text)
        {
            b.Write((byte)text.Length);
            b.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
