using System;
using System.Collections.Generic;

namespace FenlaVan.Data
{
	// 칼럼 유형 정보 (Type: provider 별 DbType enum 을 boxing 한 값)
	public class Big2DBColInfoType
	{
		public Big2DBColInfoType(object type, int length, byte precision, byte scale)
		{
			this.Type = type;
			this.Length = length;
			this.Precision = precision;
			this.Scale = scale;
		}

		public object Type { get; private set; }
		public int Length { get; private set; }
		public byte Precision { get; private set; }
		public byte Scale { get; private set; }
	}

	// Job 별 테이블 칼럼 정보 cache
	public class Big2DBColInfoJob
	{
		private Dictionary<string, Big2DBColInfoTable> _Tables = new Dictionary<string, Big2DBColInfoTable>();

		public Big2DBColInfoJob(string jobId)
		{
			this.JobId = jobId;
		}

		public string JobId { get; private set; }

		public Big2DBColInfoTable GetColInfoTable(string tableId)
		{
			lock (_Tables)
			{
				Big2DBColInfoTable table;
				if (!_Tables.TryGetValue(tableId ?? "", out table))
				{
					table = new Big2DBColInfoTable(this, tableId);
					_Tables.Add(tableId ?? "", table);
				}
				return table;
			}
		}
	}

	// 테이블의 provider 별 칼럼 정보
	public class Big2DBColInfoTable
	{
		private Dictionary<string, Big2DBColInfoDataProvider> _DataProviders = new Dictionary<string, Big2DBColInfoDataProvider>();

		public Big2DBColInfoTable(Big2DBColInfoJob colInfoJob, string tableId)
		{
			this.ColInfoJob = colInfoJob;
			this.TableId = tableId;
		}

		public Big2DBColInfoJob ColInfoJob { get; private set; }
		public string TableId { get; private set; }

		// provider 별로 한번만 GetColInfoTypes 호출
		public Big2DBColInfoDataProvider GetDBColInfoDataProvider(string dataProviderName, Big2DBCommandObject commandObject)
		{
			lock (_DataProviders)
			{
				Big2DBColInfoDataProvider result;
				if (!_DataProviders.TryGetValue(dataProviderName, out result))
				{
					result = new Big2DBColInfoDataProvider(dataProviderName, commandObject.DataProvider.GetColInfoTypes(commandObject));
					_DataProviders.Add(dataProviderName, result);
				}
				return result;
			}
		}
	}

	public class Big2DBColInfoDataProvider
	{
		private Dictionary<string, Big2DBColInfoType> _ColInfoTypes = new Dictionary<string, Big2DBColInfoType>(StringComparer.OrdinalIgnoreCase);

		public Big2DBColInfoDataProvider(string dataProviderName, Dictionary<string, Big2DBColInfoType> colInfoTypes)
		{
			this.DataProviderName = dataProviderName;
			if (colInfoTypes != null)
			{
				foreach (KeyValuePair<string, Big2DBColInfoType> item in colInfoTypes)
					_ColInfoTypes[item.Key] = item.Value;
			}
		}

		public string DataProviderName { get; private set; }

		// 없는 칼럼이면 null
		public Big2DBColInfoType GetColInfoType(string colName)
		{
			Big2DBColInfoType result;
			if (colName != null && _ColInfoTypes.TryGetValue(colName, out result))
				return result;
			return null;
		}
	}
}
