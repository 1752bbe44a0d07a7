/*
 * Defines the pluggable database layer: an abstract provider contract with shared helpers, the
 * command context passed into every provider call, and a small transaction wrapper. Concrete
 * providers are loaded at run time from assemblies that sit next to this one and are cached in a
 * static pool keyed by provider name. Initialize must run first to set the name-remapping options
 * and the optional system provider. Callers then fetch a provider with GetDBDataProvider or
 * GetDBDataProviderForOdbc. They build a Big2DBCommandObject around a connection and optional
 * transaction and pass it to the Dbio methods, calling EndProc afterwards to record elapsed time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Reflection;

using System.IO;

using Newtonsoft.Json;

namespace FenlaVan.Data
{
	/// <summary>
	/// Base class for each DBMS-specific provider. Abstract members do the actual I/O, while the
	/// virtual members supply defaults that a provider overrides only when its dialect differs,
	/// such as connection-string keys, parameter markers and SQL rewriting.
	/// </summary>
	public abstract class Big2DBDataProvider
	{
		// provider의 PARAMETER MARKER 
		public virtual string ParameterPrefix { get { return "@"; } }

		// provider의 해당 DBMS 이름을 반환한다.
		public abstract string DataProviderName { get; }

		// provider의 해당 DBMS 타입코드를 반환한다.
		public abstract string DbmsTypeCd { get; }

		// provider의 해당 DBMS 버전을 반환한다.
		public abstract string Version(Big2DBCommandObject commandObject);

		// provider의 해당 DBMS CharSet을 반환한다.
		public abstract string CharSet(Big2DBCommandObject commandObject);

		// provider의 DB 커넥션을 생성한다.
		public abstract IDbConnection DbioConnection(string connectionString);

		// DataTable에 대해 insert, update and delete 작업
		public abstract void DbioUpdateTable(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject);

		// DbCommand 객체를 사용하여 data가 호출자에게 되돌려지는 SQL statement를 실행
		public abstract IDataReader DbioExecuteReader(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject);

		// DataTable에 data가 채워지는 SQL statement를 실행
		public abstract void DbioExecuteQuery(DataTable table, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject);
		public abstract void DbioExecuteQueryJoin(DataTable table, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject);

		// DataSet에 data가 채워지는 SQL statement를 실행
		public abstract void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject);

		// 리턴하지 않는 SQL statement를 실행
		public abstract int DbioExecuteNonQuery(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject);

		// 단일 것이 되돌려지는 SQL statement를 실행
		public abstract object DbioExecuteScalar(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject);

		// DataTable에 insert, update and delete 작업 : Direct SQL
		public abstract void DbioUpdateTableDirect(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject);

		// DataTable에 insert, update and delete 작업 : Direct SQL
		public abstract void DbioUpdateTableDirectSimple(string insertCommand, string updateCommand, string deleteCommand, List<string> listNumberTypeColName, DataTable dt, Big2DBCommandObject commandObject);

		// DataTable에 data가 채워지는 SQL statement를 실행 : Direct SQL
		public abstract void DbioExecuteDirectQuery(DataTable table, string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject);
		public abstract void DbioExecuteDirectQuerySimple(DataTable table, string sqlCommand, List<string> listNumberTypeColName, Big2DBCommandObject commandObject);

		// 리턴하지 않는 SQL statement를 실행 : Direct SQL
		public abstract int DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject);

		// 단일 것이 되돌려지는 SQL statement를 실행 : Direct SQL
		public abstract object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject);

		// DbCommand 객체를 사용하여 data가 호출자에게 되돌려지는 SQL statement를 실행 : Direct SQL
		public abstract IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject);

		// DataTable에 data가 채워지는 SQL statement를 실행 : Direct SQL
		public abstract void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject);

		// DB Provider별 테이블/ 칼럼 유형 정보 획득 구현
		public abstract Dictionary<string, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject);

		// 해당 Provider 의 Parameter 생성
		public abstract object MakeDbParameter(string paraName, string colName, Big2DBColInfoType dbType, object value, DataRowVersion rowVersion);

		// 논리 타입  --> DB별 실제 데이터 타입 변환
		public abstract Big2DBColInfoType GetTypeByLogicalDataType(string logicalDataType, string len, string pcsnlen);


		// DataProvider 별 실제 연결 시스템 Option 재정의
		private static Dictionary<string, string> _DataProviderConvSysOptions = null;
		/// <summary>
		/// Remapping table filled by Initialize and read once per lookup. A name found here is
		/// replaced by its value exactly once, so mappings are not followed in a chain.
		/// </summary>
		private static Dictionary<string, string> DataProviderConvSysOptions { get { if (_DataProviderConvSysOptions == null) _DataProviderConvSysOptions = new Dictionary<string, string>(); return _DataProviderConvSysOptions; } }

		// 시스템 Repository에 대한 DataProvider
		private static Big2DBDataProvider _SystemDataProvider = null;
		public static Big2DBDataProvider SystemDataProvider { get { return _SystemDataProvider; } }

		// 시스템 Repository 및 응용 DB 연동을 위한 DataProvider Pool
		private static Dictionary<string, Big2DBDataProvider> _DBDataProviders = null;
		/// <summary>
		/// Shared pool of provider instances, created lazily. The lookup methods lock on this same
		/// instance, so Initialize, which sets the field to null, swaps in a new dictionary that
		/// later callers lock on instead.
		/// </summary>
		public static Dictionary<string, Big2DBDataProvider> DBDataProviders { get { if (_DBDataProviders == null) _DBDataProviders = new Dictionary<string, Big2DBDataProvider>(); return _DBDataProviders; } }

		// Provider 들의 Initialize
		public static void Initialize(Dictionary<string,string> keyValue, Big2DBDataProvider systemDataProvider = null)
		{
			// The caller's dictionary is stored as given, not copied. If null is passed, the
			// getter creates an empty one on first use.
			_DataProviderConvSysOptions = keyValue;
			_SystemDataProvider = systemDataProvider;
			// Clears any providers loaded before, so a re-initialised system reloads them.
			_DBDataProviders = null;
			if (systemDataProvider != null)
			{
				DBDataProviders.Add("Sys", systemDataProvider);
			}
		}

		// 해당 DataProvider
		public static Big2DBDataProvider GetDBDataProvider(string dataProviderName)
		{
			// 실제 연결 시스템 Option 재정의
			if (DataProviderConvSysOptions.ContainsKey(dataProviderName))
				dataProviderName = DataProviderConvSysOptions[dataProviderName];

			// The first check returns a cached provider without the load path. The second check,
			// under a new lock, covers another thread having loaded the same provider in between.
			lock (DBDataProviders)
			{
				if (DBDataProviders.ContainsKey(dataProviderName))
				{
					return DBDataProviders[dataProviderName];
				}
			}
			Big2DBDataProvider dp = null;
			lock (DBDataProviders)
			{
				if (DBDataProviders.ContainsKey(dataProviderName))
				{
					return DBDataProviders[dataProviderName];
				}
				// For a name such as X this loads FenlaVan.Data.Provider.X.dll from the folder of
				// the executing assembly. It then creates
				// FenlaVan.Data.Provider.X.Big2DataProviderX, so the file name, namespace and
				// class name must all follow this pattern.
				string dllName = string.Format("FenlaVan.Data.Provider.{0}.dll", dataProviderName);
				string dllRoot = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

				string dllFullPath = dllRoot + "/" + dllName;
				Assembly assembly = Assembly.LoadFrom(dllFullPath);

				string dpClassName = string.Format("FenlaVan.Data.Provider.{0}.Big2DataProvider{0}", dataProviderName);
				// CreateInstance with the "as" cast yields null when the type is missing or does
				// not derive from this class. That result is stored under the name and returned as
				// it is.
				dp = assembly.CreateInstance(dpClassName) as Big2DBDataProvider;
				DBDataProviders.Add(dataProviderName, dp);
			}
			return dp;

		}

		// Odbc 연결 DB를 사용하는 경우 Odbc 연결 정보 Setting
		public static Big2DBDataProvider GetDBDataProviderForOdbc(string strDbmsTypeCd, string strParameterPrefix, string strProviderName)
		{
			// The pool key is per DBMS type, for example Odbc.ForX, so each ODBC-backed DBMS gets
			// its own configured instance even though all of them come from one assembly.
			var dataProviderName = "Odbc.For" + strDbmsTypeCd;
			
			// 실제 연결 시스템 Option 재정의
			if (DataProviderConvSysOptions.ContainsKey(dataProviderName))
				dataProviderName = DataProviderConvSysOptions[dataProviderName];

			lock (DBDataProviders)
			{
				if (DBDataProviders.ContainsKey(dataProviderName))
				{
					return DBDataProviders[dataProviderName];
				}
			}
			Big2DBDataProvider dp = null;
			lock (DBDataProviders)
			{
				if (DBDataProviders.ContainsKey(dataProviderName))
				{
					return DBDataProviders[dataProviderName];
				}

				string dllName = "FenlaVan.Data.Provider.Odbc.dll";
				string dllRoot = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

				string dllFullPath = dllRoot + "/" + dllName;
				Assembly assembly = Assembly.LoadFrom(dllFullPath);

				string dpClassName = string.Format("FenlaVan.Data.Provider.Odbc.Big2DataProviderOdbc");
				dp = assembly.CreateInstance(dpClassName) as Big2DBDataProvider;

				// Only an instance that passed the cast is configured and pooled. SetOdbcInfo must
				// be overridden by the ODBC provider, because the base version throws.
				if (dp != null)
				{
					// Odbc Driver 명 Setting
					dp.SetOdbcInfo(strDbmsTypeCd, strParameterPrefix, strProviderName);
					DBDataProviders.Add(dataProviderName, dp);
				}
			}
			return dp;
		}

		// index 앞의 작은따옴표가 홀수개이면 문자열 리터럴 안
		protected static bool IsInsideLiteral(string cmd, int index)
		{
			// Counts single quotes before index, and an odd count means the position is inside a
			// literal. For "a = 'x@y'" with index at @, one quote precedes it, so this returns
			// true. A doubled quote used as an escape adds two and keeps the parity.
			int quoteCount = 0;
			for (int i = 0; i < index; i++)
			{
				if (cmd[i] == '\'') quoteCount++;
			}
			return quoteCount % 2 == 1;
		}

		// 카탈로그의 타입명이 provider 타입(T)에 없으면 논리 데이터 타입으로 처리
		protected object ParseCatalogType<T>(string typeName) where T : struct
		{
			T parsedType;
			// Enum.TryParse ignores case here and also accepts numeric strings. Any name it
			// rejects goes through GetTypeByLogicalDataType with no length or precision, and only
			// that result's Type is returned.
			return Enum.TryParse(typeName, true, out parsedType)
				? (object)parsedType
				: GetTypeByLogicalDataType(typeName, null, null).Type;
		}

		// Odbc 연결 DB를 사용하는 경우 Odbc 연결 정보 Setting
		public virtual void SetOdbcInfo(string strDbmsTypeCd, string strParameterPrefix, string strDriverName)
		{
			throw new Exception("Sys-IsNotDefinedFunc");
		}

		// Connection String 만드는 함수
		public virtual string MakeDataSourceStringForConnection(string host, string port, string extName)
		{
			// Host "h", port "1521" and extName "s" give "h:1521/s". An empty port or extName
			// drops its separator as well, so host "h" alone gives "h".
			return host + (string.IsNullOrEmpty(port) ? "" : ":" + port) + (string.IsNullOrEmpty(extName) ? "" : "/" + extName);
		}

		public virtual string MakeDataSourceForConnection(string dataSource)
		{
			return "Data Source=" + dataSource;
		}

		public virtual string MakeUserIDForConnection(string userID)
		{
			return "User ID=" + userID;
		}

		public virtual string MakePasswdForConnection(string passwd)
		{
			return "Password=" + passwd;
		}

		public virtual string MakeDatabaseForConnection(string dbmsName)
		{
			return "Initial Catalog=" + dbmsName;
		}

		public virtual string MakeConnectionString(string userID, string passwd, string dataSource, string dbmsName = null, string addConnectionString = null)
		{
			// Produces "User ID=u;Password=p;Data Source=d ;" and appends "Initial Catalog=db ;"
			// and the extra text only when each is non-empty. Providers change single key names by
			// overriding the Make...ForConnection methods rather than this method.
			return MakeUserIDForConnection(userID) + ";" + MakePasswdForConnection(passwd) + ";" + MakeDataSourceForConnection(dataSource) + " ;"
				+ (string.IsNullOrEmpty(dbmsName) ? "" : MakeDatabaseForConnection(dbmsName) + " ;")
				+ (string.IsNullOrEmpty(addConnectionString) ? "" : addConnectionString + " ;");
		}

		// Database 연결시 추가 정보 Set
		public virtual void SetDbioConntionAddInfo(string connectionAddInfo)
		{
		}

		// DataTable에 data가 채워지는 SQL statement를 실행
		public virtual DataTable DbioExecuteQuery(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			// A DataTable needs a name, so "BIG2TABLE" is used when the command object carries no
			// column-info table.
			string tableId = string.IsNullOrEmpty(commandObject.TableId) ? "BIG2TABLE" : commandObject.TableId;
			DataTable result = new DataTable(tableId);
			DbioExecuteQuery(result, sqlCommand, columnValues, commandObject);
			return result;
		}

		/// <summary>
		/// By default this is a plain query. Providers can override it to add the row locking that
		/// their dialect needs.
		/// </summary>
		public virtual void DbioExecuteQueryForUpdate(DataTable table, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			DbioExecuteQuery(table, sqlCommand, columnValues, commandObject);
		}

		public virtual Dictionary<string, bool> GetParameterNameAndIsNumberType(string sqlCommand, List<string> listNumberTypeColName)
		{
			Dictionary<string, bool> dictAll = new Dictionary<string, bool>();
			// Upper-casing the numeric column names makes the later match case-insensitive.
			// Duplicates that differ only in case are collapsed.
			foreach (var item in listNumberTypeColName)
			{
				if (!dictAll.ContainsKey(item.ToUpper()))
					dictAll.Add(item.ToUpper(), true);
			}

			Dictionary<string, bool> result = new Dictionary<string, bool>();
			int index = sqlCommand.IndexOf(this.ParameterPrefix);
			while (index >= 0)
			{
				// j grows over letters, digits and underscores after the marker. If none follow,
				// as with "@ " or "@@", j stays 1, no name is taken, and the search resumes one
				// character later.
				int j = 1;
				for (; index + j < sqlCommand.Length; j++)
				{
					if (!Char.IsLetterOrDigit(sqlCommand[index + j]) && sqlCommand[index + j] != '_')
					{
						break;
					}
				}
				if (j > 1)
				{

					var parameterName = sqlCommand.Substring(index + 1, j - 1);

					// The first spelling of a name wins and later repeats are ignored. For "A=@Id
					// AND B=@ID AND C=@Nm" with list ["id"], the result is {Id: true, Nm: false}.
					if (!result.ContainsKey(parameterName))
					{
						result.Add(parameterName, dictAll.ContainsKey(parameterName.ToUpper()));
					}
				}

				index = sqlCommand.IndexOf(this.ParameterPrefix, index + j);
			}
			return result;
		}

		/// <summary>
		/// Default dialect conversion is identity, and providers override it to rewrite common SQL
		/// into their own syntax.
		/// </summary>
		public virtual string ConvertCommToNative(string commSqlString)
		{
			return commSqlString;
		}

		#region Dictionary, Table 에서 DB Type 제공

		public virtual Big2DBColInfoType GetType(string colName, Big2DBCommandObject commandObject)
		{
			// Without a column-info table there is no type information, and callers receive null.
			if (commandObject.DBColInfoTable == null) 
				return null;
			return commandObject.DBColInfoTable.GetDBColInfoDataProvider(DataProviderName, commandObject).GetColInfoType(colName);
		}

		#endregion


		/// <summary>
		/// Decodes a parameter key, and paraName is always the whole key. "COL" looks up COL in the
		/// current table. "COL__tb_EMP" looks up COL in table EMP. "AMT__type_NUMBER_10_2" builds
		/// the logical type NUMBER with size 10 and precision 2. The markers are matched ignoring
		/// case, and the suffix keeps its original case.
		/// </summary>
		public virtual Big2DBColInfoType ConvertType(string key, Big2DBCommandObject commandObject, out string colName, out string paraName)
		{
			Big2DBColInfoType dbtype = null;
			colName = null;
			paraName = null;

			string tableId = commandObject.DBColInfoTable != null ? commandObject.DBColInfoTable.TableId : null;
			paraName = key;
			colName = key;
			int index = key.IndexOf("__");
			
			// The index must be greater than 0, so a key starting with "__" is treated as a plain
			// column name.
			if (index > 0)
			{
				colName = key.Substring(0, index);
				index = key.ToLower().IndexOf("__tb_");
				if (index > 0)
				{
					tableId = key.Substring(index+5);
					// A derived command object carries the same connection and transaction but
					// holds the other table's column info.
					dbtype = GetType(colName, new Big2DBCommandObject(commandObject, tableId));
				}
				else
				{
					index = key.ToLower().IndexOf("__type_");
					if (index > 0)
					{
						// Empty pieces are removed, so "__type_X__2" yields only X and 2, which
						// become the type and size.
						string[] types = key.Substring(index + 7).Split(new string[]{"_"}, StringSplitOptions.RemoveEmptyEntries);
						string logType = null, formatSize = null, formatPcsn = null;
						if (types.Length > 0) logType = types[0];
						if (types.Length > 1) formatSize = types[1];
						if (types.Length > 2) formatPcsn = types[2];
						dbtype = GetTypeByLogicalDataType(logType, formatSize, formatPcsn);
					}
					else
					{
						// "__" without a recognised marker still cuts the column name at the first
						// "__".
						dbtype = GetType(colName, commandObject);
					}
				}
			}
			else
				dbtype = GetType(colName, commandObject);

			return dbtype;
		}

		// where column_name = {is_column_name} 
		// 앞의 wheer column name 일치하는 parameter가 없으면  {is_column_name} 를 0(False)으로 변경
		public virtual void MakeEmptyParameter(System.Data.Common.DbCommand sql, Dictionary<string, object> columnValues)
		{
			int index = 0;
			Dictionary<string, bool> listIsole = new Dictionary<string, bool>();

			// Each "'{is_NAME}'" placeholder is scanned up to the next whitespace or the end of
			// the text.
			while ((index = sql.CommandText.IndexOf("'{is_", index)) >= 0)
			{
				int j = index + 1;
				for (; j < sql.CommandText.Length; j++)
				{
					if (char.IsWhiteSpace(sql.CommandText[j]))
					{
						break;
					}
				}

				// Five characters are skipped for "'{is_" and two are dropped for "}'". For
				// "'{is_DEPT}' " this gives DEPT, so the closing "}'" must be followed directly by
				// whitespace or the end of the text.
				string columnName = sql.CommandText.Substring(index + "'{is_".Length, j - (index + "'{is_".Length + "}'".Length));

				if (!columnValues.ContainsKey(columnName))
				{
					if (!listIsole.ContainsKey(columnName))
					{
						// A DBNull parameter is added only when the SQL really references the
						// column as @NAME or :NAME, with @ checked first. Names that are not
						// referenced get no parameter and keep their placeholder.
						if (sql.CommandText.IndexOf("@" + columnName) >= 0)
						{
							listIsole.Add(columnName, true);
							sql.Parameters.Add(MakeDbParameter("@" + columnName, null, null, DBNull.Value, DataRowVersion.Default));
						}
						else if (sql.CommandText.IndexOf(":" + columnName) >= 0)
						{
							listIsole.Add(columnName, true);
							sql.Parameters.Add(MakeDbParameter(":" + columnName, null, null, DBNull.Value, DataRowVersion.Default));
						}
					}
				}

				if (j >= sql.CommandText.Length)
					break;

				index = j;
			}

			// 모자라는 parameter가 있으면 {is_} 을 0(False)으로 변경
			foreach (KeyValuePair<string, bool> item in listIsole)
			{
				// Replacement is done after the scan so that the scan's indexes stay valid.
				// "'{is_DEPT}'" becomes "'False'".
				sql.CommandText = sql.CommandText.Replace("{is_" + item.Key + "}", "False");
			}
		}

		// update sql문 : in the general form
		public virtual string MakeSqlStringForUpdate(string tableId, Dictionary<string, object> columnValues)
		{
			// update table set ~~=~~  where ~~=~~ and ~~=~~
			StringBuilder sb = new StringBuilder();
			sb.Append("UPDATE " + tableId + " SET ");
			bool bIsFirst = true;
			foreach (string key in columnValues.Keys)
			{
				if (bIsFirst)
				{
					bIsFirst = false;
					// The first key is assigned to itself, and every key, including the first,
					// becomes an equality condition. Keys A and B give "UPDATE T SET A = A WHERE A
					// = @A  AND B = @B ;". An empty dictionary gives "UPDATE T SET ;".
					sb.Append(key + " = " + key + " WHERE " + key + " = " + this.ParameterPrefix + key + " ");
				}
				else
				{
					sb.Append(" AND " + key + " = " + this.ParameterPrefix + key + " ");
				}
			}
			sb.Append(";");
			return sb.ToString();
		}

		// 입력이 빈문자일 경우에 DBMS 별 데이터 입력가능하도록 DBNull로 변환
		public virtual object ConvertEmptyToDBNull(object dbType, object value)
		{
			// Only the empty string is converted, and null is returned unchanged. The base version
			// ignores dbType, which overrides can use.
			if (value is string && value != null && ((string)value).Length < 1)
				return DBNull.Value;
			return value;
		}
	}

	// DataProvider Functions에게 넘겨 줄 파라메터 class
	public class Big2DBCommandObject
	{
		/// <summary>
		/// StartDateTime is set here, so EndProc measures the time from construction onward.
		/// </summary>
		public Big2DBCommandObject(Big2DBDataProvider provider, IDbConnection conn, Big2DBColInfoTable dBColInfoTable = null, IDbTransaction dbTransaction = null, bool isBatch = false, FenlaVan.Core.Counter.Big2CounterNode dbCounterNode = null)
		{
			_Conn = conn;
			this.DataProvider = provider;
			this.IsBatch = isBatch;
			this._DbTransaction = dbTransaction;
			this.DBCounterNode = dbCounterNode;
			this.DBColInfoTable = dBColInfoTable;
			this.StartDateTime = DateTime.Now;
		}

		/// <summary>
		/// Copies connection, transaction, provider, batch flag and counter, and resets the start
		/// time. Owner is not copied. The column info switches to tableName only when the source
		/// has a ColInfoJob, and otherwise it is null.
		/// </summary>
		public Big2DBCommandObject(Big2DBCommandObject commandObject, string tableName)
		{
			_Conn = commandObject._Conn;
			this.DataProvider = commandObject.DataProvider;
			this.IsBatch = commandObject.IsBatch;
			this._DbTransaction = commandObject._DbTransaction;
			this.DBCounterNode = commandObject.DBCounterNode;

			if (commandObject.DBColInfoTable != null && commandObject.DBColInfoTable.ColInfoJob != null)
				this.DBColInfoTable = commandObject.DBColInfoTable.ColInfoJob.GetColInfoTable(tableName);

			this.StartDateTime = DateTime.Now;
		}

		IDbConnection _Conn = null;
		public DateTime StartDateTime { get; private set; }
		public Big2DBDataProvider DataProvider { get; private set; }
		public IDbConnection Conn { get { return _Conn; } }
		IDbTransaction _DbTransaction = null;
		public IDbTransaction DbTransaction { get { return _DbTransaction; } }
		public Big2DBColInfoTable DBColInfoTable { get; private set; }
		public FenlaVan.Core.Counter.Big2CounterNode DBCounterNode { get; private set; }
		bool _IsBatch = false;
		public bool IsBatch { get { return _IsBatch; } set { _IsBatch = value; } }

		public string Owner { get; set;}

		public string TableId { get { if (DBColInfoTable == null) return null; else return DBColInfoTable.TableId; } }

		/// <summary>
		/// 0 in batch mode and 180 otherwise. When applied as an ADO.NET CommandTimeout these are
		/// seconds, and 0 means no limit.
		/// </summary>
		public int CommandTimeOut { get { if (this.IsBatch) return 0; else return 180; } }

		// 테이블 별 처리를 중심으로 자동 생성된 Command인 경우 호출 필요
		public void SetDbTableColInfoType()
		{
			if (DBColInfoTable != null)
			{
				// Called for its effect of loading the provider-specific column types into the
				// table. The return value is not used.
				DBColInfoTable.GetDBColInfoDataProvider(DataProvider.DataProviderName, this);
			}
		}
	
		// Dbio Call 종료시 프로세스 시간 누적
		public void EndProc()
		{
			if (this.DBCounterNode != null)
			{
				// Elapsed milliseconds are cut to int and added to the counter, and nothing is
				// recorded when no counter node was given.
				DBCounterNode.Counter.AppendProcTime((int)(DateTime.Now.Subtract(StartDateTime)).TotalMilliseconds);
			}
		}
	}

	public class Big2DBTransaction
	{
		private IDbTransaction _DbTransaction = null;
		public IDbTransaction DbTransaction { get { return _DbTransaction; } }

		/// <summary>
		/// ReadCommitted is the default, and Unspecified makes BeginTransaction use the
		/// connection's own default level.
		/// </summary>
		private IsolationLevel IsolationLevel = IsolationLevel.ReadCommitted;

		public Big2DBTransaction() { }

		public Big2DBTransaction(IsolationLevel isolationLevel)
		{
			IsolationLevel = isolationLevel;
		}

		public void BeginTransaction(IDbConnection conn)
		{
			// Starting again replaces the held transaction without ending the earlier one.
			if (IsolationLevel == IsolationLevel.Unspecified)
				_DbTransaction = conn.BeginTransaction();
			else
				_DbTransaction = conn.BeginTransaction(IsolationLevel);
		}

		public void Commit()
		{
			if (_DbTransaction != null)
			{
				_DbTransaction.Commit();
				// The reference is cleared only after a commit succeeds, so if Commit throws, a
				// following Rollback still reaches the transaction.
				_DbTransaction = null;
			}
		}

		public void Rollback()
		{
			if (_DbTransaction != null)
			{
				// Any error from Rollback is swallowed and the reference is cleared in every case,
				// so calling Rollback again does nothing.
				try
				{
					_DbTransaction.Rollback();
				}
				catch { }
				_DbTransaction = null;
			}
		}
	}
}
