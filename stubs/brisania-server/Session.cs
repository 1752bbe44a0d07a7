// A stand-in for the Brisania database server (not the product): one client connection.
// It answers the driver's requests (logon, direct and bound execution, fetch, close cursor,
// commit, rollback, ping) and runs the SQL on a MariaDB connection of its own.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using ixnefen.data;
using ixnefen.data.charset;
using ixnefen.dbconst;
using ixnefen.msg;
using ixnefen.util;
using MySql.Data.MySqlClient;

namespace BrisaniaServerStandIn
{
    internal sealed class Session : IDisposable
    {
        private const int CHUNK_BYTES = 64 * 1024;

        /* the dictionary view USER_TAB_COLUMNS (012 reads the column types from it) over MariaDB's, with the Brisania type names */
        private const string UserTabColumns = "(SELECT TABLE_NAME, COLUMN_NAME, CASE WHEN DATA_TYPE IN ('decimal', 'int', 'bigint', 'smallint', 'tinyint', 'double', 'float') THEN 'NUMBER'"
            + " WHEN DATA_TYPE IN ('varchar', 'text', 'mediumtext') THEN 'VARCHAR2' WHEN DATA_TYPE IN ('datetime', 'date', 'timestamp') THEN 'DATE' WHEN DATA_TYPE = 'longtext' THEN 'CLOB'"
            + " WHEN DATA_TYPE LIKE '%blob' THEN 'BLOB' ELSE UPPER(DATA_TYPE) END DATA_TYPE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE()) user_tab_columns";

        private sealed class Cursor
        {
            public TbColumnDescLite[] Columns;
            public List<object[]> Rows;
            public int Next;
        }

        private struct TbColumnDescLite
        {
            public string Name;
            public int DataType;
            public int Precision;
            public int Scale;
            public bool Nullable;
            public int MaxSize;
        }

        private readonly Stream stream;
        private readonly int sessionId;
        private MySqlConnection db;
        private readonly Dictionary<int, Cursor> cursors = new Dictionary<int, Cursor>();
        private int nextCursorId = 1;

        public Session(Stream stream, int sessionId)
        {
            this.stream = stream;
            this.sessionId = sessionId;
        }

        public void Run()
        {
            SendConnectReply();

            Tuple<int, byte[]> req;
            while ((req = Frame.Read(stream)) != null)
            {
                BodyReader r = new BodyReader(req.Item2);
                try
                {
                    switch (req.Item1)
                    {
                        case DBConst.TBMSG_AUTH_REQ_WITH_VER:
                            Logon(r);
                            break;
                        case DBConst.TBMSG_EXECDIR:
                        {
                            int commitMode = r.ReadInt();
                            int prefetch = r.ReadInt();
                            Execute(r.ReadPadString(), commitMode, prefetch, new List<object>());
                            break;
                        }
                        case DBConst.TBMSG_PREPARE_EXECUTE:
                        {
                            string sql = r.ReadPadString();
                            int commitMode = r.ReadInt();
                            int prefetch = r.ReadInt();
                            int count = r.ReadInt();
                            List<object> values = new List<object>();
                            for (int i = 0; i < count; i++)
                            {
                                int protocolType = r.ReadInt();
                                values.Add(Values.Decode((protocolType >> 8) & 0xFFFFFF, r.ReadRpcol()));
                            }
                            Execute(sql, commitMode, prefetch, values);
                            break;
                        }
                        case DBConst.TBMSG_FETCH:
                        {
                            int csrId = r.ReadInt();
                            int rows = r.ReadInt();
                            Fetch(csrId, rows);
                            break;
                        }
                        case DBConst.TBMSG_CLOSE_CSR:
                            cursors.Remove(r.ReadInt());
                            SendOk();
                            break;
                        case DBConst.TBMSG_COMMIT:
                            RunSql("COMMIT");
                            SendOk();
                            break;
                        case DBConst.TBMSG_ROLLBACK:
                        {
                            string savepoint = r.ReadPadString();
                            RunSql(savepoint.Length > 0 ? "ROLLBACK TO SAVEPOINT " + savepoint : "ROLLBACK");
                            SendOk();
                            break;
                        }
                        case DBConst.TBMSG_TB_PING:
                            RunSql("SELECT 1");
                            SendOk();
                            break;
                        default:
                            SendError(-1, "request type " + req.Item1 + " is not served by this server");
                            break;
                    }
                }
                catch (MySqlException e)
                {
                    SendError(-e.Number, e.Message);
                }
            }
        }

        private void SendConnectReply()
        {
            BodyWriter w = new BodyWriter()
                .Int(DBConst.PROTOCOL_MAJOR).Int(DBConst.PROTOCOL_MINOR)
                .Int(Charset.UTF_8)
                .Int(1).Int(1)                 // big endian, nanosecond timestamps
                .Int(6).Int(0)                 // server major, minor
                .PadString("Brisania (stand-in on MariaDB)")
                .PadString("6.0")
                .Int(Process.GetCurrentProcess().Id)
                .Int(0)                        // cps
                .Int(Charset.UTF_8)            // ncharset
                .Int(0);                       // flags
            Frame.Write(stream, TbMsgType.TbMsgConnect_reply, w.ToArray());
        }

        /// <summary>Logs on to MariaDB with the user, password and database of the request (the settings of the server where they are empty).</summary>
        private void Logon(BodyReader r)
        {
            r.ReadInt(); r.ReadInt(); r.ReadInt();   // protocol major, minor, flags
            string user = r.ReadPadString();
            string dbName = r.ReadPadString();
            string password = r.ReadPadString();

            MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder();
            cs.Server = "127.0.0.1";
            cs.Port = uint.Parse(Env("FENLAVAN_TEST_DB_PORT", "3306"));
            cs.UserID = user.Length > 0 ? user : Env("FENLAVAN_TEST_DB_USER", "root");
            cs.Password = password.Length > 0 ? password : Env("FENLAVAN_TEST_DB_PASSWORD", "");
            cs.Database = dbName.Length > 0 ? dbName : Env("FENLAVAN_TEST_DB_NAME", "fenlavan_test");
            cs.Pooling = false;
            cs.SslMode = MySqlSslMode.Disabled;
            cs.AllowPublicKeyRetrieval = true;

            try
            {
                db = new MySqlConnection(cs.ConnectionString);
                db.Open();
                RunSql("SET SESSION sql_mode='ORACLE'");
                RunSql("SET autocommit=0");
            }
            catch (MySqlException e)
            {
                SendError(-e.Number, e.Message);
                return;
            }

            BodyWriter w = new BodyWriter().Int(sessionId).Int(1).Int(2);
            w.Int(TbNlsParam.NLS_DATE_FMT).PadString("YYYY/MM/DD");
            w.Int(TbNlsParam.NLS_TIMESTAMP_FMT).PadString("YYYY/MM/DD HH24:MI:SSXFF");
            Frame.Write(stream, TbMsgType.TbMsgSessInfo_reply, w.ToArray());
        }

        private void Execute(string sql, int commitMode, int prefetch, List<object> values)
        {
            using (MySqlCommand cmd = new MySqlCommand(RewritePlaceholders(System.Text.RegularExpressions.Regex.Replace(sql, @"\buser_tab_columns\b", UserTabColumns, System.Text.RegularExpressions.RegexOptions.IgnoreCase)), db))
            {
                for (int i = 0; i < values.Count; i++)
                    cmd.Parameters.AddWithValue("@p" + (i + 1), values[i]);

                Cursor cursor = null;
                int affected;
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.FieldCount > 0)
                        cursor = ReadAll(reader);
                    affected = reader.RecordsAffected;
                }

                if (commitMode == 1)
                    RunSql("COMMIT");

                if (cursor != null)
                {
                    int csrId = nextCursorId++;
                    cursors[csrId] = cursor;
                    SendPrefetchReply(csrId, cursor, prefetch);
                }
                else if (TbSQLTypeScanner.isDMLStmt(new TbSQLTypeScanner().getSQLType(sql)))
                {
                    BodyWriter w = new BodyWriter().Zeros(8).Int(0).Int(Math.Max(affected, 0));
                    Frame.Write(stream, TbMsgType.TbMsgExecuteCount_reply, w.ToArray());
                }
                else
                {
                    SendOk();
                }
            }
        }

        private Cursor ReadAll(MySqlDataReader reader)
        {
            DataTable schema = reader.GetSchemaTable();
            Cursor c = new Cursor();
            c.Columns = new TbColumnDescLite[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                DataRow s = schema.Rows[i];
                int precision = s["NumericPrecision"] is DBNull ? 0 : Convert.ToInt32(s["NumericPrecision"]);
                int scale = s["NumericScale"] is DBNull ? 0 : Convert.ToInt32(s["NumericScale"]);
                c.Columns[i].Name = reader.GetName(i);
                c.Columns[i].DataType = Values.TypeOf(reader.GetFieldType(i), ref precision, ref scale);
                c.Columns[i].Precision = precision;
                c.Columns[i].Scale = scale;
                c.Columns[i].Nullable = !(s["AllowDBNull"] is bool) || (bool)s["AllowDBNull"];
                c.Columns[i].MaxSize = s["ColumnSize"] is DBNull ? 0 : Convert.ToInt32(s["ColumnSize"]);
            }

            c.Rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                reader.GetValues(row);
                c.Rows.Add(row);
            }
            return c;
        }

        private void SendPrefetchReply(int csrId, Cursor c, int prefetch)
        {
            int rowCnt;
            bool complete;
            byte[] chunk = BuildChunk(c, prefetch, out rowCnt, out complete);

            BodyWriter w = new BodyWriter().Zeros(8).Int(0).Int(csrId).Int(c.Columns.Length).Int(0).Int(c.Columns.Length);
            foreach (TbColumnDescLite col in c.Columns)
                w.PadString(col.Name).Int(col.DataType).Int(col.Precision).Int(col.Scale).Int(col.Nullable ? 1 : 0).Int(col.MaxSize);
            w.Int(rowCnt).Int(complete ? 1 : 0).Int(chunk.Length);
            Frame.Write(stream, TbMsgType.TbMsgExecutePrefetch_reply, w.ToArray(), chunk);
            if (complete)
                cursors.Remove(csrId);
        }

        private void Fetch(int csrId, int rows)
        {
            Cursor c;
            if (!cursors.TryGetValue(csrId, out c))
            {
                SendError(-1, "cursor " + csrId + " is not open");
                return;
            }
            int rowCnt;
            bool complete;
            byte[] chunk = BuildChunk(c, rows, out rowCnt, out complete);
            BodyWriter w = new BodyWriter().Int(rowCnt).Int(complete ? 1 : 0).Int(chunk.Length);
            Frame.Write(stream, TbMsgType.TbMsgFetch_reply, w.ToArray(), chunk);
            if (complete)
                cursors.Remove(csrId);
        }

        /// <summary>
        /// Rows from the cursor's position, at most maxRows and about CHUNK_BYTES: a leading byte,
        /// then each row as 3 header bytes and each column as length (254 + 2 bytes above 250) and data; NULL has length 0.
        /// </summary>
        private byte[] BuildChunk(Cursor c, int maxRows, out int rowCnt, out bool complete)
        {
            MemoryStream ms = new MemoryStream();
            rowCnt = 0;
            if (maxRows <= 0)
                maxRows = int.MaxValue;
            while (c.Next < c.Rows.Count && rowCnt < maxRows && ms.Length < CHUNK_BYTES)
            {
                if (ms.Length == 0)
                    ms.WriteByte(0);
                ms.Write(new byte[3], 0, 3);
                object[] row = c.Rows[c.Next++];
                for (int i = 0; i < row.Length; i++)
                {
                    byte[] data = row[i] == null || row[i] is DBNull ? new byte[0] : Values.Encode(c.Columns[i].DataType, row[i]);
                    if (data.Length <= DataTypeConverter.RPCOL_INFO_TINYLEN)
                    {
                        ms.WriteByte((byte)data.Length);
                    }
                    else
                    {
                        ms.WriteByte(DBConst.RPCOL_LARGE);
                        ms.WriteByte((byte)(data.Length >> 8));
                        ms.WriteByte((byte)data.Length);
                    }
                    ms.Write(data, 0, data.Length);
                }
                rowCnt++;
            }
            complete = c.Next >= c.Rows.Count;
            return ms.ToArray();
        }

        private void SendOk()
        {
            Frame.Write(stream, TbMsgType.TbMsgOK_reply, new BodyWriter().PadString("").ToArray());
        }

        /// <summary>EREPLY: a flag, then an error stack of one error in the layout the driver reads.</summary>
        private void SendError(int code, string message)
        {
            byte[] msg = new byte[DBConst.TB_ERR_MAX_DESC_TOTAL_LEN];
            byte[] text = Encoding.UTF8.GetBytes(message ?? "");
            Array.Copy(text, msg, Math.Min(text.Length, msg.Length - 1));

            BodyWriter w = new BodyWriter()
                .Int(0)                           // flag
                .Int(1).Int(0).Int(0)             // have error, ext_state, tp_state
                .Int(1).Int(0)                    // depth, buflen
                .Zeros(8).Zeros(4).Int(code).Zeros(4).Zeros(4).Zeros(1)
                .Bytes(Encoding.ASCII.GetBytes("HY000\0"))
                .Bytes(msg).Zeros(1).Int(Math.Min(text.Length, msg.Length - 1))
                .Int(0).Int(0)                    // source, position
                .Zeros(4).Zeros(12).Zeros(80).Zeros(4).Zeros(80);
            Frame.Write(stream, TbMsgType.TbMsgEreply, w.ToArray());
        }

        private void RunSql(string sql)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, db))
                cmd.ExecuteNonQuery();
        }

        /// <summary>The placeholders (:name, :1, ?) outside literals, quoted names and comments become @p1, @p2, ... in their order.</summary>
        internal static string RewritePlaceholders(string sql)
        {
            StringBuilder sb = new StringBuilder(sql.Length + 16);
            int n = 0;
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '`')
                {
                    int end = sql.IndexOf(c, i + 1);
                    end = end < 0 ? sql.Length : end + 1;
                    sb.Append(sql, i, end - i);
                    i = end;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    int end = sql.IndexOf('\n', i);
                    end = end < 0 ? sql.Length : end;
                    sb.Append(sql, i, end - i);
                    i = end;
                }
                else if (c == ':' && i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_'))
                {
                    i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#'))
                        i++;
                    sb.Append("@p").Append(++n);
                }
                else if (c == '?')
                {
                    sb.Append("@p").Append(++n);
                    i++;
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }

        private static string Env(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }

        public void Dispose()
        {
            if (db != null)
                db.Dispose();
            stream.Dispose();
        }
    }
}
