using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using Brisania.DataAccess.Client;
using ixnefen.data;

namespace ixnefen.util
{
	/// <summary>
	/// Parses connection strings and finds the bind placeholders of SQL statements.
	/// </summary>
	public class TbSQLParser
	{
		private const char IDEOGRAPHIC_SPACE = '\u3000';

		// ===========================
		// connection string
		// ===========================

		/// <summary>
		/// Parses "key=value;key=value;...". Keys are matched without regard to case and blanks:
		/// Data Source (a description, see parseDataSource), User Id, Password, Database, and the pooling and
		/// transaction keys of ConnectionInfo (by their display names). Any other key is an error.
		/// </summary>
		public virtual ConnectionInfo parseConnectionString(string connStr)
		{
			ConnectionInfo info = new ConnectionInfo();
			info.Host = DriverConstants.DEFAULT_SERVER;
			info.Port = Convert.ToString(DriverConstants.DEFAULT_PORT);

			if (connStr == null)
				return info;

			foreach (string item in connStr.Split(';'))
			{
				if (item.Trim().Length == 0)
					continue;

				int eq = item.IndexOf('=');
				if (eq <= 0)
					throw new ArgumentException("Format of the initialization string does not conform to specification: " + item);

				string key = normalizeKey(item.Substring(0, eq));
				string value = item.Substring(eq + 1).Trim();

				switch (key)
				{
					case "DATASOURCE":
						info.DataSourceName = value;
						parseDataSource(value, info);
						break;
					case "USERID":
						info.UserId = value;
						info.setUser(value);
						break;
					case "PASSWORD":
						info.Password = value;
						break;
					case "DATABASE":
						info.DbName = value;
						info.DatabaseName = value;
						break;
					default:
						if (!setByDisplayName(info, key, value))
							throw new ArgumentException("Keyword not supported: '" + item.Substring(0, eq).Trim() + "'");
						break;
				}
			}

			return info;
		}

		/// <summary>
		/// A data source is a description "(INSTANCE=(HOST=h)(PORT=p)(DB_NAME=d))", as 012 writes it.
		/// </summary>
		public static void parseDataSource(string dataSource, ConnectionInfo info)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			collectDescription(dataSource.Trim(), values);

			string v;
			if (values.TryGetValue("HOST", out v))
				info.Host = v;
			if (values.TryGetValue("PORT", out v))
				info.Port = v;
			if (values.TryGetValue("DB_NAME", out v))
			{
				info.DbName = v;
				info.DatabaseName = v;
			}
		}

		/* (KEY=VALUE) pairs at any depth: (INSTANCE=(HOST=a)(PORT=1)) gives HOST=a, PORT=1 */
		private static void collectDescription(string desc, Dictionary<string, string> values)
		{
			int depth = 0;
			int[] open = new int[desc.Length + 1];

			for (int i = 0; i < desc.Length; i++)
			{
				char c = desc[i];
				if (c == '(')
				{
					open[++depth] = i;
				}
				else if (c == ')')
				{
					string pair = desc.Substring(open[depth] + 1, i - open[depth] - 1);
					depth--;
					int eq = pair.IndexOf('=');
					if (eq > 0 && pair.IndexOf('(') < 0)
						values[pair.Substring(0, eq).Trim().ToUpperInvariant()] = pair.Substring(eq + 1).Trim();
				}
			}
		}

		private static string normalizeKey(string key)
		{
			return key.Replace(" ", "").Replace("_", "").Trim().ToUpperInvariant();
		}

		/* sets the property of ConnectionInfo whose DisplayName matches the key */
		private static bool setByDisplayName(ConnectionInfo info, string key, string value)
		{
			foreach (PropertyInfo prop in typeof(ConnectionInfo).GetProperties())
			{
				DisplayNameAttribute name = (DisplayNameAttribute)Attribute.GetCustomAttribute(prop, typeof(DisplayNameAttribute));
				if (name == null || normalizeKey(name.DisplayName) != key)
					continue;

				try
				{
					if (prop.PropertyType == typeof(bool))
						prop.SetValue(info, bool.Parse(value));
					else if (prop.PropertyType == typeof(int))
						prop.SetValue(info, int.Parse(value));
					else
						prop.SetValue(info, value);
				}
				catch (FormatException)
				{
					throw new ArgumentException("Invalid value for key '" + name.DisplayName + "': " + value);
				}
				return true;
			}
			return false;
		}

		// ===========================
		// SQL text
		// ===========================

		/// <summary>
		/// Replaces the ideographic spaces (U+3000) outside literals, quoted names and comments by blanks.
		/// </summary>
		public static string replaceIDEOGraphicSpace(string sql)
		{
			if (sql == null || sql.IndexOf(IDEOGRAPHIC_SPACE) < 0)
				return sql;

			char[] chars = sql.ToCharArray();
			int i = 0;
			while (i < chars.Length)
			{
				int skip = skipQuotedOrComment(sql, i);
				if (skip > i)
				{
					i = skip;
					continue;
				}
				if (chars[i] == IDEOGRAPHIC_SPACE)
					chars[i] = ' ';
				i++;
			}
			return new string(chars);
		}

		/// <summary>
		/// Counts the bind placeholders (:name, :1 or ?) of sql outside literals, quoted names and comments
		/// and puts each into placeHolderCollection as { name without ':', bool: in a RETURNING ... INTO clause }.
		/// hasReturningClause tells whether such a clause holds placeholders.
		/// </summary>
		public static int getBindParamCount(ref string sql, int sqlType, bool bindByName, BrisaniaParameterCollection parameters, ref bool hasReturningClause, ArrayList placeHolderCollection)
		{
			hasReturningClause = false;
			if (sql == null)
				return 0;

			int count = 0;
			bool seenReturning = false;
			bool inReturningInto = false;
			int i = 0;

			while (i < sql.Length)
			{
				int skip = skipQuotedOrComment(sql, i);
				if (skip > i)
				{
					i = skip;
					continue;
				}

				char c = sql[i];
				if (char.IsLetter(c) || c == '_')
				{
					int start = i;
					while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#'))
						i++;
					string word = sql.Substring(start, i - start).ToUpperInvariant();
					if (word == "RETURNING" || word == "RETURN")
						seenReturning = !TbSQLTypeScanner.isPSMStmt(sqlType);
					else if (word == "INTO" && seenReturning)
						inReturningInto = true;
					continue;
				}

				if (c == ':' && i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_') && (i == 0 || sql[i - 1] != ':'))
				{
					int start = ++i;
					while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#'))
						i++;
					addPlaceHolder(sql.Substring(start, i - start), inReturningInto, placeHolderCollection, ref hasReturningClause);
					count++;
					continue;
				}

				if (c == '?')
				{
					addPlaceHolder(Convert.ToString(count + 1), inReturningInto, placeHolderCollection, ref hasReturningClause);
					count++;
				}
				else if (c == ':' && i + 1 < sql.Length && sql[i + 1] == '=')
				{
					i++;
				}
				i++;
			}

			return count;
		}

		private static void addPlaceHolder(string name, bool returning, ArrayList placeHolderCollection, ref bool hasReturningClause)
		{
			if (returning)
				hasReturningClause = true;
			if (placeHolderCollection != null)
				placeHolderCollection.Add(new object[] { name, returning });
		}

		/* the position after the literal, quoted name or comment at pos; pos when there is none there */
		private static int skipQuotedOrComment(string sql, int pos)
		{
			char c = sql[pos];
			if (c == '\'' || c == '"')
			{
				int i = pos + 1;
				while (i < sql.Length)
				{
					if (sql[i] == c)
					{
						if (i + 1 < sql.Length && sql[i + 1] == c)
						{
							i += 2;
							continue;
						}
						return i + 1;
					}
					i++;
				}
				return sql.Length;
			}
			if (c == '-' && pos + 1 < sql.Length && sql[pos + 1] == '-')
			{
				int end = sql.IndexOf('\n', pos);
				return end < 0 ? sql.Length : end + 1;
			}
			if (c == '/' && pos + 1 < sql.Length && sql[pos + 1] == '*')
			{
				int end = sql.IndexOf("*/", pos + 2, StringComparison.Ordinal);
				return end < 0 ? sql.Length : end + 2;
			}
			return pos;
		}
	}
}
