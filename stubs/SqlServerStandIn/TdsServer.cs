// 桩（stand-in）：Microsoft SQL Server 2005 的替代品（本机没有 SQL Server）。
// 在回环地址上讲足够的 TDS 7.4，让 System.Data.SqlClient 用普通连接字符串连接（任意用户和密码，不加密），
// 并用启动时从 T-SQL 脚本读入的架构（Schema）计算 DataAccess 发出的目录查询的结果；
// 不认识的语句得到 ERROR 令牌。用法：SqlServerStandIn.exe 架构脚本.sql [端口，默认 14330]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// TDS 服务器：每个连接一个线程。
    /// </summary>
    public class TdsServer
    {
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private Schema _schema;
        private TcpListener _listener;

        public TdsServer(Schema schema)
        {
            _schema = schema;
        }

        public static void Main(string[] args)
        {
            TdsServer server = new TdsServer(new Schema(File.ReadAllText(args[0])));
            int port = server.Start(args.Length > 1 ? int.Parse(args[1]) : 14330);
            Console.WriteLine("SQL Server 替代品正在监听 127.0.0.1," + port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// 在回环地址的端口上开始监听（0 为任一空闲端口），返回所用端口。
        /// </summary>
        public int Start(int port)
        {
            // The listener binds only to the loopback address, so other machines cannot connect,
            // unlike a SQL Server instance listening on its configured addresses.
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Thread thread = new Thread(delegate()
            {
                while (true)
                {
                    Thread connection = new Thread(Serve);
                    connection.IsBackground = true;
                    connection.Start(_listener.AcceptTcpClient());
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        private void Serve(object client)
        {
            try
            {
                using (NetworkStream stream = ((TcpClient)client).GetStream())
                {
                    byte type;
                    byte[] message;
                    while ((message = Read(stream, out type)) != null)
                    {
                        if (type == 0x12)
                        {
                            // PRELOGIN：版本 9.0.5000，加密 NOT_SUP
                            Send(stream, new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 9, 0, 0x13, 0x88, 0, 0, 0x02 });
                        }
                        else if (type == 0x10)
                        {
                            Send(stream, Login(message));
                        }
                        else
                        {
                            Send(stream, Answer(type, message));
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// 读一条消息（一个或多个包，直到 EOM）。
        /// </summary>
        private static byte[] Read(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                type = header[0];
                if (!ReadFully(stream, header)) return null;
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, body)) return null;
                message.Write(body, 0, body.Length);
            } while ((header[1] & 1) == 0);
            type = header[0];
            return message.ToArray();
        }

        private static bool ReadFully(Stream stream, byte[] buffer)
        {
            for (int n = 0, read; n < buffer.Length; n += read)
            {
                if ((read = stream.Read(buffer, n, buffer.Length - n)) <= 0) return false;
            }
            return true;
        }

        /// <summary>
        /// 以表格结果包（类型 4）发送，每包至多 4096 字节。
        /// </summary>
        private static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                // Packets are capped at 4096 bytes including the 8-byte header, whatever packet
                // size the client asked for in LOGIN7, whereas SQL Server uses the negotiated
                // size.
                int size = Math.Min(4088, data.Length - offset);
                byte[] packet = new byte[size + 8];
                packet[0] = 4;
                packet[1] = (byte)(offset + size == data.Length ? 1 : 0);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = id++;
                Array.Copy(data, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < data.Length);
        }

        /// <summary>
        /// LOGIN7 的回答：LOGINACK、数据库和排序规则的 ENVCHANGE、DONE。
        /// </summary>
        private static byte[] Login(byte[] message)
        {
            string database = Encoding.Unicode.GetString(message, BitConverter.ToUInt16(message, 68), 2 * BitConverter.ToUInt16(message, 70));
            BinaryWriter w = new BinaryWriter(new MemoryStream());
            byte[] program = BVarChar("Microsoft SQL Server");
            w.Write((byte)0xAD);
            w.Write((ushort)(program.Length + 9));
            w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
            w.Write(program);
            w.Write(new byte[] { 9, 0, 0x13, 0x88 });
            EnvChange(w, 1, BVarChar(database.Length > 0 ? database : "master"), BVarChar("master"));
            EnvChange(w, 7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });
            Done(w, 0, 0);
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        /// <summary>
        /// 回答 SQL_BATCH 或 RPC sp_executesql：目录查询的结果集，或 ERROR。
        /// </summary>
        private byte[] Answer(byte type, byte[] message)
        {
            BinaryWriter w = new BinaryWriter(new MemoryStream());
            try
            {
                int pos = BitConverter.ToInt32(message, 0);
                string sql;
                List<string> values = new List<string>();
                if (type == 0x01)
                {
                    sql = Encoding.Unicode.GetString(message, pos, message.Length - pos);
                }
                else if (type == 0x03)
                {
                    int nameLength = BitConverter.ToUInt16(message, pos);
                    pos += (nameLength == 0xFFFF ? 4 : 2 + 2 * nameLength) + 2;
                    while (pos < message.Length)
                    {
                        pos += 2 + 2 * message[pos];
                        values.Add(ReadValue(message, ref pos));
                    }
                    sql = values[0];
                }
                else
                {
                    // Attention and transaction-manager requests also end up here as an error,
                    // whereas SQL Server would acknowledge or carry them out.
                    throw new NotSupportedException("替代品不支持包类型 " + type + "。");
                }

                List<Result> sets = new List<Result>();
                if (sql.Contains("sp_helpindex") && values.Count > 2)
                {
                    sets = _schema.TableInfo(values[2]);
                }
                else if (sql.Contains("xtype = 'U'"))
                {
                    sets.Add(_schema.Tables());
                }
                else if (sql.Contains("xtype='p'"))
                {
                    sets.Add(_schema.Procedures());
                }
                else
                {
                    throw new NotSupportedException("替代品不认识这条语句：" + sql);
                }
                for (int i = 0; i < sets.Count; i++)
                {
                    Write(w, sets[i], i < sets.Count - 1);
                }
            }
            catch (Exception e)
            {
                w = new BinaryWriter(new MemoryStream());
                byte[] text = Encoding.Unicode.GetBytes(e.Message);
                byte[] server = BVarChar("StandIn");
                w.Write((byte)0xAA);
                w.Write((ushort)(15 + text.Length + server.Length));
                // Every failure is reported as error 50000, state 1, severity 16, whereas SQL
                // Server sends the number and severity of the actual error.
                w.Write(50000);
                w.Write((byte)1);
                w.Write((byte)16);
                w.Write((ushort)(text.Length / 2));
                w.Write(text);
                w.Write(server);
                w.Write((byte)0);
                w.Write(1);
                Done(w, 2, 0);
            }
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        /// <summary>
        /// 读 RPC 参数的类型和值：(N)VARCHAR、(N)CHAR，含 PLP 形式的 (max)。
        /// </summary>
        private static string ReadValue(byte[] message, ref int pos)
        {
            byte type = message[pos];
            if (type != 0xE7 && type != 0xA7 && type != 0xEF && type != 0xAF)
            {
                throw new NotSupportedException("替代品不支持参数类型 " + type + "。");
            }
            bool plp = BitConverter.ToUInt16(message, pos + 1) == 0xFFFF;
            pos += 8;
            MemoryStream value = new MemoryStream();
            if (plp)
            {
                long total = BitConverter.ToInt64(message, pos);
                pos += 8;
                for (int chunk; total != -1 && (chunk = BitConverter.ToInt32(message, pos)) > 0; pos += chunk)
                {
                    pos += 4;
                    value.Write(message, pos, chunk);
                }
                pos += total != -1 ? 4 : 0;
            }
            else
            {
                int length = BitConverter.ToUInt16(message, pos);
                pos += 2;
                if (length != 0xFFFF)
                {
                    value.Write(message, pos, length);
                    pos += length;
                }
            }
            // Non-Unicode parameters are decoded as Latin-1, whereas SQL Server uses the code page
            // of the parameter's collation.
            Encoding encoding = (type & 0x40) != 0 ? Encoding.Unicode : Encoding.GetEncoding(28591);
            return encoding.GetString(value.ToArray());
        }

        /// <summary>
        /// 一个结果集：COLMETADATA、ROW 和 DONE（后面还有结果集时带 DONE_MORE）。
        /// </summary>
        private static void Write(BinaryWriter w, Result result, bool more)
        {
            bool[] isInt = new bool[result.Columns.Length];
            foreach (object[] row in result.Rows)
            {
                for (int i = 0; i < row.Length; i++) isInt[i] |= row[i] is int;
            }
            w.Write((byte)0x81);
            w.Write((ushort)result.Columns.Length);
            for (int i = 0; i < result.Columns.Length; i++)
            {
                w.Write(0);
                w.Write((ushort)1);
                if (isInt[i])
                {
                    w.Write(new byte[] { 0x26, 4 });
                }
                else
                {
                    // Every column that is not int is declared nvarchar with an 8000-byte length,
                    // and every int column as nullable int, whatever type the real catalog column
                    // has, such as sysname or smallint.
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                }
                w.Write(BVarChar(result.Columns[i]));
            }
            foreach (object[] row in result.Rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    if (isInt[i])
                    {
                        w.Write((byte)(row[i] == null ? 0 : 4));
                        if (row[i] != null) w.Write((int)row[i]);
                    }
                    else if (row[i] == null)
                    {
                        w.Write((ushort)0xFFFF);
                    }
                    else
                    {
                        byte[] text = Encoding.Unicode.GetBytes(row[i].ToString());
                        w.Write((ushort)text.Length);
                        w.Write(text);
                    }
                }
            }
            Done(w, more ? 0x11 : 0x10, result.Rows.Count);
        }

        private static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write(newValue);
            w.Write(oldValue);
        }

        private static void Done(BinaryWriter w, int status, long count)
        {
            w.Write((byte)0xFD);
            w.Write((ushort)status);
            w.Write((ushort)0xC1);
            w.Write(count);
        }

        private static byte[] BVarChar(string text)
        {
            byte[] data = new byte[1 + 2 * text.Length];
            data[0] = (byte)text.Length;
            Encoding.Unicode.GetBytes(text, 0, text.Length, data, 1);
            return data;
        }
    }
}
