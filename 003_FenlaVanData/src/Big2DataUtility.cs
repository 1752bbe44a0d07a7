using System;
using System.Text.RegularExpressions;

namespace FenlaVan.Data
{
	public static class Big2DataUtility
	{
		// SQL 에 OWNER.TABLE 로 적힌 테이블의 OWNER, 없으면 null
		public static string GetTableOwnerFromSql(string tableId, string insertSql, string updateSql, string deleteSql)
		{
			if (string.IsNullOrEmpty(tableId))
				return null;

			Regex regex = new Regex("(?<![\\w$#\"])\"?([A-Za-z_][\\w$#]*)\"?\\s*\\.\\s*\"?" + Regex.Escape(tableId) + "\"?(?![\\w$#])", RegexOptions.IgnoreCase);
			foreach (string sql in new string[] { insertSql, updateSql, deleteSql })
			{
				if (string.IsNullOrEmpty(sql))
					continue;
				Match match = regex.Match(sql);
				if (match.Success)
					return match.Groups[1].Value;
			}
			return null;
		}
	}
}
