namespace FenlaVan.Common
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Security.Cryptography;

	using FenlaVan.Core;
	using FenlaVan.Core.Document;
	using FenlaVan.Core.DB;
	using FenlaVan.Common.Cache;
	using FenlaVan.Common.Conf;
	using FenlaVan.Common.Manager;
	using FenlaVan.Data;

	public class Big2DBObject : IBig2DBObject
	{
		private	List<Big2CacheCandidateRow>	_CacheCandidateRows	= null;
		private	List<DataTable>					_UpdateTables				= null;
		private	Dictionary<string, object>	_TxCaches						= null;
		private	Dictionary<string, IDbConnection>	_Connections	=	null;

		internal Big2DBObject(FenlaVan.Core.Document.Big2Document big2Doc) : this(big2Doc.Header.CoId)
		{
			Document				= big2Doc;
			ChildBatchCnt		= 0;
			ChildLargeCnt		= 0;
			ChildEtcCnt			= 0;
		}

		internal Big2DBObject(string coId)
		{
			Id				= Guid.NewGuid().ToString();
			CoId			= coId;
		}

		/// <summary>
		/// The Id
		/// </summary>
		public string	Id
		{
			get;
			private set;
		}

		/// <summary>
		/// The Document
		/// </summary>
		public FenlaVan.Core.Document.Big2Document Document
		{
			get;
			private set;
		}

		/// <summary>
		/// The co id
		/// </summary>
		public string CoId
		{
			get;
			internal set;
		}

		/// <summary>
		/// The  child batch
		/// </summary>
		public int ChildBatchCnt { get; private set; }
		/// <summary>
		/// The  child large queue
		/// </summary>
		public int ChildLargeCnt { get; private set; }
		/// <summary>
		/// The  child etc queue
		/// </summary>
		public int ChildEtcCnt { get; private set; }

		private string _CoLangKindCd	= null;
		/// <summary>
		/// The co lang kind cd
		/// </summary>
		public string CoLangKindCd
		{
			get
			{
				if (_CoLangKindCd				== null)
				{
					if (string.IsNullOrEmpty(CoId))	throw new Big2Exception("Sys-Coid");
					_CoLangKindCd					= Big2LangManager.GetCoLangKindCd(CoId, this);
				}
				return _CoLangKindCd;
			}
		}

		private	Big2DBTransaction	_DbTransaction	= null;
		internal Big2DBTransaction Big2DBTransaction
		{
			get { return _DbTransaction;}
		}
		/// <summary>
		/// The d b transaction
		/// </summary>
		internal IDbTransaction DBTransaction
		{
			get
			{
				if (Big2DBTransaction	!= null) return Big2DBTransaction.DbTransaction;
				else return null;
			}
		}

		private	List<string>	_ListAsyncInfo	= null;
		/// <summary>
		/// The async proc
		/// </summary>
		public string[] GetAsyncProc
		{
			get
			{
				if (_ListAsyncInfo == null)	return null;
				else return _ListAsyncInfo.ToArray();
			}
		}

		private Big2DBIO _SysDBIO = null;
		/// <summary>
		/// Gets the value of the sys d b i o
		/// </summary>
		public Big2DBIO SysDBIO
		{
			get
			{
				if (_SysDBIO == null) _SysDBIO = new Big2DBIO("Sys", this);
				return _SysDBIO;
			}
		}

		private bool _IsBatch = false;
		internal bool IsBatch
		{
			get { return _IsBatch; }
			set { _IsBatch = value; }
		}

		/// <summary>
		/// Gets the value of the cache candidate rows
		/// </summary>
		private List<Big2CacheCandidateRow> CacheCandidateRows
		{
			get
			{
				if (_CacheCandidateRows == null) _CacheCandidateRows = new List<Big2CacheCandidateRow>();
				return _CacheCandidateRows;
			}
		}
		/// <summary>
		///  変更対象テーブル
		/// </summary>
		private List<DataTable> UpdateTables
		{
			get
			{
				if (_UpdateTables == null) _UpdateTables = new List<DataTable>();
				return _UpdateTables;
			}
		}

		/// <summary>
		/// Gets the value of the tx caches
		/// </summary>
		private Dictionary<string, object> TxCaches
		{
			get
			{
				if (_TxCaches == null) _TxCaches = new Dictionary<string, object>();
				return _TxCaches;
			}
		}

		private	Big2DBCustom	_DBCustom	= null;
		private	Dictionary<string, IDbConnection> Connections
		{
			get
			{
				if (_Connections == null) _Connections = new Dictionary<string, IDbConnection>();
				return _Connections;
			}
		}

		private	EnumBig2EditableMode	_EditableMode	= EnumBig2EditableMode.None;
		public	EnumBig2EditableMode	EditableMode
		{
			get { return _EditableMode;}
			set { _EditableMode = value; }
		}

		public	EnumBig2EditableMode	GetEditableMode()
		{
			return	EditableMode;
		}

		internal Big2DBDataProvider GetDataProvider(Big2DBConnInfo dbConnInfo)
		{
			if (_DBCustom != null) {return Big2DBIOManager.GetDBDataProvider(_DBCustom.DataProviderPhysicalName);}
			return Big2DBIOManager.GetDBDataProvider(dbConnInfo.DataProviderName);
		}

		internal IDbConnection GetConnection(Big2DBConnInfo dbConnInfo)
		{
			if (_DBCustom != null)
			{
				if (Connections.ContainsKey(_DBCustom.ID)) {return Connections[_DBCustom.ID];}

				if (Connections.Count > 0) throw new Big2Exception("Sys-CustomDBConnOpenMulti");
				Big2DBDataProvider dataProvider	= Big2DBIOManager.GetDBDataProvider(_DBCustom.DataProviderPhysicalName);
				IDbConnection dbConn						= dataProvider.DbioConnection(_DBCustom.ConnectionString);
				try
				{
					dbConn.Open();
				}
				catch (Exception ex)
				{
					throw new Big2Exception("Sys-CustomDBConnOpen", ex.ToString());
				}
				Connections.Add(_DBCustom.ID, dbConn);
				if (_DbTransaction != null)
				{
					_DbTransaction.BeginTransaction(dbConn);
				}
				return dbConn;
			}

			if (Connections.ContainsKey(dbConnInfo.DBID))	{return Connections[dbConnInfo.DBID];}

			if (Connections.Count > 0) throw new Big2Exception("Sys-CustomDBConnOpenMulti");
			Big2DBDataProvider dataProvider2	= Big2DBIOManager.GetDBDataProvider(dbConnInfo.DataProviderName);
			IDbConnection dbConn2							= dataProvider2.DbioConnection(dbConnInfo.ConnectionString);
			try
			{
				dbConn2.Open();
			}
			catch (Exception ex)
			{
				throw new Big2Exception("Sys-DBConnOpen", ex.ToString());
			}
			Connections.Add(dbConnInfo.DBID, dbConn2);
			if (_DbTransaction != null)
			{
				_DbTransaction.BeginTransaction(dbConn2);
			}

			return dbConn2;
		}

		public void Close()
		{
			while (_StackObjects.Count > 0)
			{
				PopConnections();
			}

			if (_DbTransaction != null) _DbTransaction.Rollback();
			if (_Connections != null)
			{
				foreach (IDbConnection conn in Connections.Values)
				{
					conn.Close();
					conn.Dispose();
				}
				Connections.Clear();
			}
			UpdateCacheCandidateRows();
			_TxCaches											= null;
			if (Document != null)
			{
				if (IsTrace && Document.Header.IsTrace)
				{
					foreach (Big2TraceNode node in Trace.Nodes)
					{
						Document.Trace.AddTraceNode((Big2TraceNode)((Big2Node)node).Clone(Document, true));
					}
				}
			}
		}

		/// <summary>
		/// New the transaction doc
		/// </summary>
		/// <param name="big2Doc">The big2 doc</param>
		public void NewTransactionDoc(FenlaVan.Core.Document.Big2Document big2Doc)
		{
			if (big2Doc != null)
			{
				CoId			= big2Doc.Header.CoId;
				Document	= big2Doc;
			}
		}

		private	Stack<object>	_StackObjects	= new Stack<object>();
		/// <summary>
		/// Pushes the connections
		/// </summary>
		public void PushConnections()
		{
			_StackObjects.Push(_Connections);
			_StackObjects.Push(_UpdateTables);
			_StackObjects.Push(_CacheCandidateRows);
			_StackObjects.Push(_DBCustom);
			_StackObjects.Push(_ListAsyncInfo);
			_StackObjects.Push(_DbTransaction);
			_Connections									= new Dictionary<string, IDbConnection>();
			_UpdateTables									= null;
			_CacheCandidateRows						= null;
			_DBCustom											= null;
			_ListAsyncInfo								= null;
			_DbTransaction								= null;
		}

		/// <summary>
		/// Pops the connections
		/// </summary>
		public void PopConnections()
		{
			if (_DbTransaction != null) _DbTransaction.Rollback();

			foreach (IDbConnection conn in _Connections.Values)
			{
				conn.Close();
				conn.Dispose();
			}
			UpdateCacheCandidateRows();
			_Connections.Clear();
			_DbTransaction						= (Big2DBTransaction)_StackObjects.Pop();
			_ListAsyncInfo						= (List<string>)_StackObjects.Pop();
			_DBCustom									= (Big2DBCustom)_StackObjects.Pop();
			_CacheCandidateRows				= (List<Big2CacheCandidateRow>)_StackObjects.Pop();
			_UpdateTables							= (List<DataTable>)_StackObjects.Pop();
			_Connections							= (Dictionary<string, IDbConnection>)_StackObjects.Pop();
		}

		/// <summary>
		/// The hash weight
		/// </summary>
		public string HashWeight{ private get; set;}

		/// <summary>
		/// Computes the hash
		/// </summary>
		/// <param name="data">The data</param>
		/// <returns>The computed hash</returns>
		public string ComputeHash(string data)
		{
			MD5 md5			= MD5.Create();
			return Convert.ToBase64String(md5.ComputeHash(System.Text.Encoding.Unicode.GetBytes(data + HashWeight)));
		}

		private	bool	_IsTrace	= false;
		/// <summary>
		/// The is trace
		/// </summary>
		public bool IsTrace
		{
			get { return _IsTrace;}
			set
			{
				if (value)
				{
					Trace			= new FenlaVan.Core.Document.Big2Trace();
				}
				_IsTrace		= value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the trace
		/// </summary>
		private FenlaVan.Core.Document.Big2Trace Trace{ get; set;}

		/// <summary>
		/// Traces the start for dbio
		/// </summary>
		/// <param name="name">The name</param>
		/// <param name="jobId">The job id</param>
		/// <param name="subName">The sub name</param>
		/// <returns>The resulting string</returns>
		public string TraceStartForDBIO(string name, string jobId, string subName)
		{
			return TraceStartForDBIO(name, jobId, subName, null);
		}

		/// <summary>
		/// Traces the start for dbio
		/// </summary>
		/// <param name="name">The name</param>
		/// <param name="jobId">The job id</param>
		/// <param name="subName">The sub name</param>
		/// <param name="comment">The comment</param>
		/// <returns>The resulting string</returns>
		public string TraceStartForDBIO(string name, string jobId, string subName, string comment)
		{
			if (Big2DBIOManager.GetSetupOption("IsInclTraceSysDbio") != "True" && jobId == "Sys") return null;
			return TraceStart(name, jobId + "-" + subName, null);
		}

		/// <summary>
		/// Traces the start
		/// </summary>
		/// <param name="name">The name</param>
		/// <param name="subName">The sub name</param>
		/// <returns>The resulting string</returns>
		public string TraceStart(string name, string subName)
		{
			return TraceStart(name, subName, null);
		}

		/// <summary>
		/// Traces the start
		/// </summary>
		/// <param name="name">The name</param>
		/// <param name="subName">The sub name</param>
		/// <param name="comment">The comment</param>
		/// <returns>The resulting string</returns>
		public string TraceStart(string name, string subName, string comment)
		{
			if (!IsTrace) return null;
			string traceId		= System.Guid.NewGuid().ToString();
			Big2TraceStart	traceStart	= new Big2TraceStart(null, traceId);
			traceStart.Name	= name + " : " + subName;
			traceStart.Time	= Big2CommonUtility.GetSystemDateTime();
			traceStart.Comment	= comment;
			Trace.AddTraceNode(traceStart);
			return traceId;
		}

		/// <summary>
		/// Traces the end
		/// </summary>
		/// <param name="traceId">The trace id</param>
		public void TraceEnd(string traceId)
		{
			if (!IsTrace || traceId == null) return;
			Big2TraceEnd	traceEnd	= new Big2TraceEnd(null, traceId);
			traceEnd.Time				= Big2CommonUtility.GetSystemDateTime();
			Trace.AddTraceNode(traceEnd);
		}

		/// <summary>
		/// Adds the update table using the specified table name
		/// </summary>
		/// <param name="tableName">The table name</param>
		/// <param name="table">The table</param>
		internal void AddUpdateTable(string tableName, DataTable table)
		{
			table.TableName				= tableName;
			UpdateTables.Add(table);
		}

		/// <summary>
		/// Updates the table
		/// </summary>
		public void UpdateTable()
		{
			if (_UpdateTables != null && UpdateTables.Count > 0)
			{
				List<DataTable> updateTables	= UpdateTables;
				PushConnections();
				try
				{
					BeginTransaction();
					foreach (DataTable updateTable in updateTables)
					{
						SysDBIO.UpdateTable(updateTable.TableName, updateTable);
					}
					Commit();
				}
				finally
				{
					PopConnections();
				}
			}
		}
		/// <summary>
		/// Begins the transaction
		/// </summary>
		public void BeginTransaction()
		{
			_DbTransaction							= new Big2DBTransaction();
			if (Connections.Count > 1) throw new Big2Exception("Big2-CustomDBConnOpenMulti");
			if (Connections.Count > 0)
			{
				foreach (IDbConnection conn in Connections.Values)
				{
					_DbTransaction.BeginTransaction(conn);
					break;
				}
			}
		}

		/// <summary>
		/// Begins the transaction using the specified isolation level
		/// </summary>
		/// <param name="isolationLevel">The isolation level</param>
		public void BeginTransaction(IsolationLevel isolationLevel)
		{
			_DbTransaction							= new Big2DBTransaction(isolationLevel);
			if (Connections.Count > 1) throw new Big2Exception("Big2-CustomDBConnOpenMulti");
			if (Connections.Count > 0)
			{
				foreach (IDbConnection conn in Connections.Values)
				{
					_DbTransaction.BeginTransaction(conn);
					break;
				}
			}
		}
		/// <summary>
		/// Commits the transaction
		/// </summary>
		public void Commit()
		{
			if (_DbTransaction != null)
			{
				_DbTransaction.Commit();
				_DbTransaction						= null;
			}
		}

		/// <summary>
		/// Rollbacks the transaction
		/// </summary>
		public void Rollback()
		{
			if (_DbTransaction != null)
			{
				_DbTransaction.Rollback();
				_DbTransaction						= null;
			}
		}

		/// <summary>
		/// Adds the cache candidate row using the specified cache table
		/// </summary>
		/// <param name="cacheTable">The cache table</param>
		/// <param name="columnValues">The column values</param>
		internal void AddCacheCandidateRow(Big2CacheTable cacheTable, Dictionary<string, object> columnValues)
		{
			CacheCandidateRows.Add(new Big2CacheCandidateRow(cacheTable, columnValues));
		}

		/// <summary>
		/// Updates the cache candidate rows
		/// </summary>
		public void UpdateCacheCandidateRows()
		{
			if (_CacheCandidateRows != null && CacheCandidateRows.Count > 0)
			{
				foreach (Big2CacheCandidateRow candidateRow in CacheCandidateRows)
				{
					candidateRow.CacheTable.UpdateCache(candidateRow);
				}
			}
		}

		internal void SetDBCustom(Big2DBCustom dbCustom)
		{
			_DBCustom						= dbCustom;
		}

		internal void ResetDBCustom()
		{
			if (_DBCustom != null)
			{
				if (Connections.ContainsKey(_DBCustom.ID))
				{
					IDbConnection conn	= Connections[_DBCustom.ID];
					if (conn != null) conn.Close();
					Connections.Remove(_DBCustom.ID);
				}
				_DBCustom					= null;
			}
		}
		/// <summary>
		/// Adds the tx cache using the specified id
		/// </summary>
		/// <param name="id">The id</param>
		/// <param name="value">The value</param>
		/// <returns>The resulting object</returns>
		internal object AddTxCache(string id, object value)
		{
			if(TxCaches.ContainsKey(id)) TxCaches[id]	= value;
			else TxCaches.Add(id, value);
			return value;
		}
		/// <summary>
		/// Removes the tx cache using the specified id
		/// </summary>
		/// <param name="id">The id</param>
		internal void RemoveTxCache(string id)
		{
			if (TxCaches.ContainsKey(id))
			{
				TxCaches.Remove(id);
			}
		}
		/// <summary>
		/// Gets the tx cache using the specified id
		/// </summary>
		/// <param name="id">The id</param>
		/// <returns>The resulting object</returns>
		internal object GetTxCache(string id)
		{
			if (TxCaches.ContainsKey(id)) return TxCaches[id];
			else return null;
		}

		/// <summary>
		/// Adds the async proc using the specified object kind
		/// </summary>
		/// <param name="objKindCd">The object kind cd</param>
		/// <param name="coId">The co id</param>
		/// <param name="txDate">The tx date</param>
		/// <param name="seqno">The seq no</param>
		internal void AddAsyncProc(string objKindCd, string coId, string txDate, decimal seqno)
		{
			if (_ListAsyncInfo == null) _ListAsyncInfo	= new List<string>();
			_ListAsyncInfo.Add(objKindCd + "^" + coId + "^" + txDate + "^" + seqno.ToString());
		}
		/// <summary>
		/// Childs the batch cnt up
		/// </summary>
		public void ChildBatchCntUp()
		{
			ChildBatchCnt++;
		}
		/// <summary>
		/// Childs the large cnt up
		/// </summary>
		public void ChildLargeCntUp()
		{
			ChildLargeCnt++;
		}
		/// <summary>
		/// Childs the etc cnt up
		/// </summary>
		public void ChildEtcCntUp()
		{
			ChildEtcCnt++;
		}

		/// <summary>
		/// Sets the ok arguments using the specified big2 doc
		/// </summary>
		/// <param name="big2Doc">The big2 doc</param>
		public void SetOKArguments(FenlaVan.Core.Document.Big2Document big2Doc)
		{
			if (Big2Utility.IsOK(big2Doc))
			{
				if (ChildBatchCnt > 0 || ChildLargeCnt > 0 || ChildEtcCnt > 0)
				{
					if (big2Doc.Header.Result.Arguments == null)
						big2Doc.Header.Result.Arguments	= "ChildBatchCnt=" + ChildBatchCnt.ToString() + ";" + "ChildLargeCnt=" + ChildLargeCnt.ToString() + ";" + "ChildEtcCnt=" + ChildEtcCnt.ToString();
					else
						big2Doc.Header.Result.Arguments	= big2Doc.Header.Result.Arguments + ";" + "ChildBatchCnt=" + ChildBatchCnt.ToString() + ";" + "ChildLargeCnt=" + ChildLargeCnt.ToString() + ";" + "ChildEtcCnt=" + ChildEtcCnt.ToString() ;
				}
			}
		}
	}
}
