using System;
using System.Data;
using System.Globalization;
using System.Linq;
using BrisaniaServerStandIn;
using FenlaVan.Data.Provider.BrisaniaDataAccess;
using ixnefen.data;
using ixnefen.util;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The Brisania stand-in server (stubs/brisania-server) on a free loopback port, running the SQL on MariaDB:
	/// the repository's MariaDB (.ci/mariadb.sh: FENLAVAN_DB_PORT 3307, FENLAVAN_DB_NAME fenlavan, user fenlavan).
	/// </summary>
	public class BrisaniaStandInFixture : IDisposable
	{
		/* a table of this fixture's own, so that runs side by side do not meet */
		public readonly string Table = "brisania_t" + Guid.NewGuid().ToString("N").Substring(0, 8);

		public BrisaniaStandInFixture()
		{
			DbPort = Setting("FENLAVAN_DB_PORT", "3307");
			DbName = Setting("FENLAVAN_DB_NAME", "fenlavan");
			User = "fenlavan";
			Password = "fenlavan";

			Environment.SetEnvironmentVariable("FENLAVAN_TEST_DB_PORT", DbPort);
			Server = new StandInServer(0);

			using (IDbConnection conn = Connect())
			{
				Execute(conn, "DROP TABLE IF EXISTS " + Table);
				Execute(conn, "CREATE TABLE " + Table + " (ID NUMBER(10) PRIMARY KEY, AMT NUMBER(12,2), NAME VARCHAR2(40), CREATED DATE)");
			}
		}

		public StandInServer Server { get; private set; }
		public string DbPort { get; private set; }
		public string DbName { get; private set; }
		public string User { get; private set; }
		public string Password { get; private set; }

		/// <summary>The connection string as the program builds it: 012's MakeConnectionString from "host,port,database".</summary>
		public string ConnectionString
		{
			get { return new Big2DataProviderBrisaniaDataAccess().MakeConnectionString(User, Password, "127.0.0.1," + Server.Port + "," + DbName, null, "Pooling=false"); }
		}

		public IDbConnection Connect()
		{
			IDbConnection conn = new Big2DataProviderBrisaniaDataAccess().DbioConnection(ConnectionString);
			conn.Open();
			return conn;
		}

		public static int Execute(IDbConnection conn, string sql)
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = sql;
				return cmd.ExecuteNonQuery();
			}
		}

		private static string Setting(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}

		public void Dispose()
		{
			using (IDbConnection conn = Connect())
				Execute(conn, "DROP TABLE IF EXISTS " + Table);
			Server.Dispose();
		}
	}

	public class BrisaniaCodecTests
	{
		[Theory]
		[InlineData("0")]
		[InlineData("1")]
		[InlineData("-1")]
		[InlineData("100")]
		[InlineData("12.34")]
		[InlineData("-0.001")]
		[InlineData("-1234.56")]
		[InlineData("79228162514264337593543950335")]
		[InlineData("0.0000000000000000000000000001")]
		public void Number_DecodesToTheDecimalItEncodes(string text)
		{
			decimal value = decimal.Parse(text, CultureInfo.InvariantCulture);
			sbyte[] body = TbNumber.fromString(value.ToString(CultureInfo.InvariantCulture));
			sbyte[] number = new sbyte[body.Length + 1];
			number[0] = (sbyte)body.Length;
			Array.Copy(body, 0, number, 1, body.Length);

			Assert.Equal(value, TbNumber.toDecimal(number, 0, number.Length));
			Assert.True(body.Length <= 21);
		}

		[Fact]
		public void Number_OfLongAndDouble_DecodesToTheSameValue()
		{
			foreach (long v in new[] { long.MaxValue, long.MinValue + 1, 0L, -99L })
			{
				sbyte[] n = WithLength(TbNumber.fromLong(v));
				Assert.Equal(v, TbNumber.toLong(n, 0, n.Length));
			}
			sbyte[] d = WithLength(TbNumber.fromString((1.5e-20).ToString("R", CultureInfo.InvariantCulture)));
			Assert.Equal(1.5e-20, TbNumber.toDouble(d, 0, d.Length));
			Assert.Equal(new sbyte[] { unchecked((sbyte)0x80) }, TbNumber.fromInteger(0));
		}

		[Fact]
		public void ConnectionString_ReadsTheInstanceDescription_AndRefusesUnknownKeys()
		{
			ConnectionInfo info = new TbSQLParser().parseConnectionString(
				"User ID=fenla;Password=s3cret;Data Source=(INSTANCE=(HOST=db.example)(PORT=9000)(DB_NAME=FENLA)) ;Pooling=false");
			Assert.Equal("db.example", info.Host);
			Assert.Equal("9000", info.Port);
			Assert.Equal("FENLA", info.DbName);
			Assert.Equal("fenla", info.UserId);
			Assert.Equal("s3cret", info.Password);
			Assert.False(info.Pooling);

			ConnectionInfo plain = new TbSQLParser().parseConnectionString("Data Source=host1:7000/DB1");
			Assert.Equal(new[] { "host1", "7000", "DB1" }, new[] { plain.Host, plain.Port, plain.DbName });

			Assert.Throws<ArgumentException>(() => new TbSQLParser().parseConnectionString("Data Source=x;Colour=blue"));
		}

		[Fact]
		public void BindPlaceholders_AreCountedOutsideLiteralsAndComments()
		{
			string sql = "UPDATE T SET A = :a, B = ':not' /* :no */ WHERE C = :c -- :none\n AND D = ?";
			System.Collections.ArrayList names = new System.Collections.ArrayList();
			bool returning = false;
			int count = TbSQLParser.getBindParamCount(ref sql, new TbSQLTypeScanner().getSQLType(sql), true, null, ref returning, names);

			Assert.Equal(3, count);
			Assert.Equal(new object[] { "a", "c", "3" }, names.ToArray().Select(o => ((object[])o)[0]).ToArray());
			Assert.False(returning);
		}

		[Theory]
		[InlineData(ixnefen.data.charset.Charset.MSWIN949, "한글 abc")]
		[InlineData(ixnefen.data.charset.Charset.UTF_8, "Grüße 한글")]
		[InlineData(ixnefen.data.charset.Charset.KOI8R, "Привет")]
		public void Charset_GivesBackTheTextItEncodes(int charset, string text)
		{
			ixnefen.data.charset.CharsetMapper mapper = new ixnefen.data.charset.CharsetMapper(charset);
			sbyte[] bytes = mapper.stringToBytes(text);
			Assert.Equal(text, mapper.bytesToString(bytes, 0, bytes.Length, false));
		}

		private static sbyte[] WithLength(sbyte[] body)
		{
			sbyte[] n = new sbyte[body.Length + 1];
			n[0] = (sbyte)body.Length;
			Array.Copy(body, 0, n, 1, body.Length);
			return n;
		}
	}
}
