using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;

namespace FenlaVan.Core.Job.Format
{
	// 업무 거래 포맷 (FenlaVan.Job.{job}.Tx.{grp}.Format.xml)
	//  <JobFormat>
	//    <Tx Id="grp.sub" DefTableId="T1">
	//      <Table Id="T1"><Column Id="C1" Type="System.String" Length="10" Required="true"/></Table>
	//      <Table Id="T2" ParentTableId="T1" RelationColumns="C1"> ... </Table>
	//    </Tx>
	//  </JobFormat>
	public class Big2JobFormat
	{
		private readonly Dictionary<string, Big2JobFormatTx> _Txes = new Dictionary<string, Big2JobFormatTx>();

		public void Load(Stream inStream)
		{
			XElement root = XElement.Load(inStream);
			foreach (XElement tx in root.Elements("Tx"))
			{
				Big2JobFormatTx formatTx = new Big2JobFormatTx((string)tx.Attribute("Id"), (string)tx.Attribute("DefTableId"));
				foreach (XElement table in tx.Elements("Table"))
				{
					Big2JobFormatTable formatTable = new Big2JobFormatTable((string)table.Attribute("Id"),
						(string)table.Attribute("ParentTableId"), (string)table.Attribute("RelationColumns"));
					foreach (XElement col in table.Elements("Column"))
					{
						Big2JobFormatColumn formatCol = new Big2JobFormatColumn((string)col.Attribute("Id"),
							Type.GetType((string)col.Attribute("Type") ?? "System.String", true),
							(int?)col.Attribute("Length") ?? 0, (bool?)col.Attribute("Required") ?? false);
						formatTable.Columns.Add(formatCol.Id, formatCol);
					}
					formatTx.Tables.Add(formatTable.Id, formatTable);
				}
				_Txes[formatTx.Id] = formatTx;
			}
		}

		public Big2JobFormatTx GetJobFormatTx(string txId)
		{
			Big2JobFormatTx formatTx;
			return _Txes.TryGetValue(txId, out formatTx) ? formatTx : null;
		}
	}

	public class Big2JobFormatTx
	{
		public Big2JobFormatTx(string id, string defTableId)
		{
			Id = id;
			DefTableId = defTableId;
		}

		public string Id { get; private set; }
		public string DefTableId { get; private set; }
		private readonly Dictionary<string, Big2JobFormatTable> _Tables = new Dictionary<string, Big2JobFormatTable>();
		public Dictionary<string, Big2JobFormatTable> Tables { get { return _Tables; } }

		// 포맷대로 빈 DataSet (테이블, 칼럼, 부모-자식 관계)
		public DataSet MakeDataSet()
		{
			DataSet ds = new DataSet(Id);
			foreach (Big2JobFormatTable formatTable in Tables.Values)
			{
				DataTable dt = ds.Tables.Add(formatTable.Id);
				foreach (Big2JobFormatColumn formatCol in formatTable.Columns.Values)
					dt.Columns.Add(formatCol.Id, formatCol.DataType);
			}
			foreach (Big2JobFormatTable formatTable in Tables.Values)
			{
				if (formatTable.ParentTableId == null) continue;
				string[] relCols = formatTable.RelationColumns.Split(',');
				DataColumn[] parentCols = new DataColumn[relCols.Length];
				DataColumn[] childCols = new DataColumn[relCols.Length];
				for (int i = 0; i < relCols.Length; i++)
				{
					parentCols[i] = ds.Tables[formatTable.ParentTableId].Columns[relCols[i].Trim()];
					childCols[i] = ds.Tables[formatTable.Id].Columns[relCols[i].Trim()];
				}
				ds.Relations.Add(formatTable.ParentTableId + "_" + formatTable.Id, parentCols, childCols, false);
			}
			return ds;
		}

		// 필수 칼럼과 문자열 길이 검사 : 오류는 TableId, ColId 를 가진 Big2Exception
		public void FormatCheck(DataSet ds)
		{
			foreach (Big2JobFormatTable formatTable in Tables.Values)
			{
				DataTable dt = ds.Tables[formatTable.Id];
				if (dt == null) continue;
				foreach (DataRow row in dt.Rows)
				{
					if (row.RowState == DataRowState.Deleted) continue;
					foreach (Big2JobFormatColumn formatCol in formatTable.Columns.Values)
					{
						object value = dt.Columns.Contains(formatCol.Id) ? row[formatCol.Id] : DBNull.Value;
						string text = value == DBNull.Value ? "" : value.ToString();
						if (formatCol.Required && text.Length == 0)
							throw new Big2Exception("Sys-FormatRequired", formatTable.Id + "." + formatCol.Id) { TableId = formatTable.Id, ColId = formatCol.Id };
						if (formatCol.Length > 0 && formatCol.DataType == typeof(string) && text.Length > formatCol.Length)
							throw new Big2Exception("Sys-FormatLength", formatTable.Id + "." + formatCol.Id, formatCol.Length.ToString()) { TableId = formatTable.Id, ColId = formatCol.Id };
					}
				}
			}
		}
	}

	public class Big2JobFormatTable
	{
		public Big2JobFormatTable(string id, string parentTableId, string relationColumns)
		{
			Id = id;
			ParentTableId = parentTableId;
			RelationColumns = relationColumns;
		}

		public string Id { get; private set; }
		public string ParentTableId { get; private set; }
		public string RelationColumns { get; private set; }
		private readonly Dictionary<string, Big2JobFormatColumn> _Columns = new Dictionary<string, Big2JobFormatColumn>();
		public Dictionary<string, Big2JobFormatColumn> Columns { get { return _Columns; } }
	}

	public class Big2JobFormatColumn
	{
		public Big2JobFormatColumn(string id, Type dataType, int length, bool required)
		{
			Id = id;
			DataType = dataType;
			Length = length;
			Required = required;
		}

		public string Id { get; private set; }
		public Type DataType { get; private set; }
		public int Length { get; private set; }
		public bool Required { get; private set; }
	}
}
