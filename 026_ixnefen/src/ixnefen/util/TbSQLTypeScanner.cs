using System;

namespace ixnefen.util
{
	/// <summary>
	/// Finds the kind of a SQL statement from its first keyword
	/// (leading blanks, comments and parentheses are skipped).
	/// </summary>
	public class TbSQLTypeScanner
	{
		public const int SQL_TYPE_UNKNOWN = 0;
		public const int SQL_TYPE_QUERY = 1;     // SELECT, WITH
		public const int SQL_TYPE_DML = 2;       // INSERT, UPDATE, DELETE, MERGE
		public const int SQL_TYPE_PSM = 3;       // BEGIN, DECLARE, CALL: a block or a call
		public const int SQL_TYPE_DDL = 4;       // CREATE, ALTER, DROP, TRUNCATE, GRANT, ...
		public const int SQL_TYPE_TRANSACTION = 5; // COMMIT, ROLLBACK, SAVEPOINT, SET TRANSACTION

		public virtual int getSQLType(string sql)
		{
			string keyword = firstKeyword(sql, 0);

			switch (keyword)
			{
				case "SELECT":
				case "WITH":
					return SQL_TYPE_QUERY;
				case "INSERT":
				case "UPDATE":
				case "DELETE":
				case "MERGE":
					return SQL_TYPE_DML;
				case "BEGIN":
				case "DECLARE":
				case "CALL":
					return SQL_TYPE_PSM;
				case "COMMIT":
				case "ROLLBACK":
				case "SAVEPOINT":
					return SQL_TYPE_TRANSACTION;
				case "CREATE":
				case "ALTER":
				case "DROP":
				case "TRUNCATE":
				case "GRANT":
				case "REVOKE":
				case "RENAME":
				case "COMMENT":
				case "ANALYZE":
				case "SET":
					return SQL_TYPE_DDL;
				default:
					return SQL_TYPE_UNKNOWN;
			}
		}

		public static bool isQueryStmt(int sqlType)
		{
			return sqlType == SQL_TYPE_QUERY;
		}

		public static bool isPSMStmt(int sqlType)
		{
			return sqlType == SQL_TYPE_PSM;
		}

		public static bool isDMLStmt(int sqlType)
		{
			return sqlType == SQL_TYPE_DML;
		}

		/* the first word of sql from pos on, upper case; "" when there is none */
		internal static string firstKeyword(string sql, int pos)
		{
			if (sql == null)
				return "";

			int i = pos;
			while (i < sql.Length)
			{
				char c = sql[i];
				if (char.IsWhiteSpace(c) || c == '(')
				{
					i++;
				}
				else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
				{
					int end = sql.IndexOf('\n', i);
					i = end < 0 ? sql.Length : end + 1;
				}
				else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
				{
					int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = end < 0 ? sql.Length : end + 2;
				}
				else
				{
					break;
				}
			}

			int start = i;
			while (i < sql.Length && (char.IsLetter(sql[i]) || sql[i] == '_'))
				i++;
			return sql.Substring(start, i - start).ToUpperInvariant();
		}
	}
}
