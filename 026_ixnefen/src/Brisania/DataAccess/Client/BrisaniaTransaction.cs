using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using ixnefen;

namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// A local transaction of a BrisaniaConnection: the connection leaves auto commit
	/// until Commit or Rollback, which the server carries out.
	/// </summary>
	public sealed class BrisaniaTransaction : DbTransaction
	{
		private BrisaniaConnection conn;
		private IsolationLevel isolationLevel;
		private bool completed;

		internal BrisaniaTransaction(BrisaniaConnection conn) : this(conn, IsolationLevel.ReadCommitted)
		{
		}

		internal BrisaniaTransaction(BrisaniaConnection conn, IsolationLevel isolationLevel)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, conn, isolationLevel);
			this.conn = conn;
			this.isolationLevel = isolationLevel;
		}

		public new BrisaniaConnection Connection
		{
			get { return completed ? null : conn; }
		}

		protected override DbConnection DbConnection
		{
			get { return Connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return isolationLevel; }
		}

		internal bool Completed
		{
			get { return completed; }
		}

		public override void Commit()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
			try
			{
				conn.IxneFen.commit();
			}
			finally
			{
				complete();
			}
		}

		public override void Rollback()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
			try
			{
				conn.IxneFen.rollback();
			}
			finally
			{
				complete();
			}
		}

		private void complete()
		{
			completed = true;
			conn.setAutoCommit(true);
			if (conn.IxneFen != null)
				conn.IxneFen.isLocalTX = false;
			if (conn.m_oraTransaction == this)
				conn.m_oraTransaction = null;
		}
	}
}
