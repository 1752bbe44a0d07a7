using FenlaVan.Common;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Data;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace FenlaVan.Common.Manager
{
	public class Big2TransactionManager
	{
		/// <summary>
		/// Cache of loaded handler assemblies, keyed by the handler enum's name, so each handler
		/// DLL is loaded from disk once per process; entries are added only while holding a lock on
		/// this dictionary.
		/// </summary>
		private static Dictionary<string, Assembly> TrabsactionHandlers = new Dictionary<string, Assembly>();

		/// <summary>
		/// Resolves the assembly for a handler type in three steps: a quick cache lookup, a second
		/// lookup under the lock, and then a load from disk. For example, JobTx maps to the file
		/// "FenlaVan.Transaction.JobTx.dll".
		/// </summary>
		public static Assembly GetTrasactionHandlerAssembly(EnumBig2TransactionHandlerType handlerType)
		{
			string handlerName = handlerType.ToString();
			if (TrabsactionHandlers.ContainsKey(handlerName))
				return TrabsactionHandlers[handlerName];

			lock (TrabsactionHandlers)
			{
				// Checked again inside the lock because another thread may have loaded the same
				// handler between the first check and acquiring the lock; without this, the Add
				// below would throw on a duplicate key.
				if (TrabsactionHandlers.ContainsKey(handlerName))
					return TrabsactionHandlers[handlerName];

				string handlerFileName = "FenlaVan.Transaction." + handlerName + ".dll";
				// CodeBase is a URI, so LocalPath turns it into a file path. The handler DLL must
				// sit in the same directory as the assembly running this code.
				string handlerFilePath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + "/" + handlerFileName;
				// LoadFrom throws if the file cannot be loaded, so a missing handler surfaces as
				// an exception that Prepare and Execute catch.
				Assembly transactionAssembly = Assembly.LoadFrom(handlerFilePath);
				TrabsactionHandlers.Add(handlerName, transactionAssembly);
				return transactionAssembly;
			}
		}

		public static void Prepare(Big2Document big2Doc, Big2DBIO dbio) 
		{
			Big2TransactionManager.Prepare(big2Doc, dbio.DBObject);
		}

		public static void Prepare(Big2Document big2Doc, Big2DBObject dbObject)
		{
			// The token from TraceStart is passed to TraceEnd in the finally block, so the trace
			// is closed on success and on failure alike.
			string fun = dbObject.TraceStart("Transaction", "Prepare");
			DateTime startTime = DateTime.Now;

			try
			{
				// Validation runs first. With Prepare as the expected type, only a header ProcType
				// of Prepare or PrepareTemp passes, and a plain Prepare must also be a Simple
				// document.
				BeforeProcess(big2Doc, EnumBig2ProcType.Prepare);
				Assembly transactionAssembly = GetTrasactionHandlerAssembly(EnumBig2TransactionHandlerType.JobTx);
				if (transactionAssembly == null)
					throw new Big2Exception("Sys-Transaction", "Not Found Transaction JobTx Handler");

				// Preparation always uses this fixed class from the JobTx assembly, whatever the
				// document's handler routing would otherwise choose.
				string jobTxInstanceName = "FenlaVan.Transaction.JobTx.Big2TransactionJobTx";
				IBig2JobTxPrepare prepareTx = transactionAssembly.CreateInstance(jobTxInstanceName) as IBig2JobTxPrepare;
				prepareTx.PrepareMain(big2Doc, dbObject);
				// Marks the document successful before handing it to the DB object, so
				// SetOKArguments sees the OK state.
				big2Doc.SetOK();
				dbObject.SetOKArguments(big2Doc);
			} 
			catch (Exception ex)
			{
				// Exceptions are not rethrown. A Big2Exception is an expected validation error and
				// is not logged. Any other exception is logged as a warning together with the
				// document XML, and a failure while logging is swallowed so that SetError still
				// runs.
				if (!(ex is Big2Exception))
				{
					try
					{
						Big2EventManager.AddEventLog(EnumBig2EventLevel.Warning, big2Doc.Header.CoId, "Common", "Prepare", "Big2TransactionManager",
							 ex.ToString() + "\n" + big2Doc.ToXmlString());
					} catch { }
				}

				// Callers learn the outcome from the document's state rather than from an
				// exception.
				big2Doc.SetError(ex);
			}
			finally
			{
				dbObject.TraceEnd(fun);
			}
		}

		public static void Execute(Big2Document big2Doc, Big2DBIO dbio)
		{
			Big2TransactionManager.Execute(big2Doc, dbio.DBObject);
		}

		public static void Execute(Big2Document big2Doc, Big2DBObject dbObject)
		{
			string fun = dbObject.TraceStart("Transaction", "Execute");
			DateTime startTime = DateTime.Now;

			try
			{
				Assembly transactionAssembly = null;
				string instanceName = null;
				IBig2Transaction transaction = null;
				// Only a header ProcType of Execute passes here, because PrepareTemp and Prepare
				// do not start with "Execute".
				BeforeProcess(big2Doc, EnumBig2ProcType.Execute);
				Boolean IsBefApprove;
				// The returned out flag is not read afterwards in this method.
				EnumBig2TransactionHandlerType handlerType = GetTransactionHandlerType(big2Doc, out IsBefApprove);

				if(handlerType == EnumBig2TransactionHandlerType.JobTx)
				{
					transactionAssembly = GetTrasactionHandlerAssembly(handlerType);
					if (transactionAssembly == null)
						throw new Big2Exception("Sys-Transaction", "Not Found Transaction Handler");

					// For JobTx this builds "FenlaVan.Transaction.JobTx.Big2TransactionJobTx".
					instanceName = "FenlaVan.Transaction." + handlerType.ToString() + ".Big2Transaction" + handlerType.ToString();
					transaction = transactionAssembly.CreateInstance(instanceName) as IBig2Transaction;
					transaction.ExecuteMain(big2Doc, dbObject);
				}
				else
				{
					// Every non-JobTx handler goes through the component manager by enum name, for
					// example "Approve" or "Workflow".
					Big2ComponentTransactionObject Component = Big2ServerComponentManager.GetTransactionObject(handlerType.ToString(), big2Doc, dbObject);

					Component.ExecuteMain();

					// This is called only on the component path, never after a JobTx transaction.
					dbObject.ChildEtcCntUp();
				}

				big2Doc.SetOK();
				dbObject.SetOKArguments(big2Doc);
			}
			catch (Exception ex)
			{
				if (!(ex is Big2Exception))
				{
					try
					{
						Big2EventManager.AddEventLog(EnumBig2EventLevel.Warning, big2Doc.Header.CoId, "Common", "Execute", "Big2TransactionManager",
							 ex.ToString() + "\n" + big2Doc.ToXmlString());
					} catch { }
				}

				big2Doc.SetError(ex);
			}
			finally
			{
				dbObject.TraceEnd(fun);
			}
		}

		private static void BeforeProcess(Big2Document big2Doc, EnumBig2ProcType procType)
		{
			if (big2Doc.Header == null)
				throw new Big2Exception("Sys-Transaction", "Document Header is null");

			if (big2Doc.Body == null)
				throw new Big2Exception("Sys-Transaction", "Document Body is null");

			switch (big2Doc.Header.ProcType) {
				case EnumBig2ProcType.Prepare:
				case EnumBig2ProcType.Execute:
				case EnumBig2ProcType.PrepareTemp:
					break;
				default:
					throw new Big2Exception("Sys-Transaction", "Document Header ProcType is invalid");
			}

			// Each caller passes its own expected type. For example, a header of PrepareTemp
			// passes a Prepare call ("PrepareTemp" starts with "Prepare") but fails an Execute
			// call with a mismatch.
			if (!big2Doc.Header.ProcType.ToString().StartsWith(procType.ToString())) 
				throw new Big2Exception("Sys-Transaction", "Document Header ProcType is mismatch");

			if (big2Doc.Header.ProcType == EnumBig2ProcType.Prepare) 
			{
				if (big2Doc.Header.DocType != EnumBig2DocType.Simple)
					throw new Big2Exception("Sys-Transaction", "Document Header ProcType(Prepare) is not SImple Document Type");
			}
			
			// Each document type requires its own body part; any other document type is rejected.
			if (big2Doc.Header.DocType == EnumBig2DocType.Simple)
			{
				if (big2Doc.Body.Simple == null)
					throw new Big2Exception("Sys-Transaction", "Document Header Simple Document Type is null Simple");

				if (big2Doc.Body.Simple.Tx == null)
					throw new Big2Exception("Sys-Transaction", "Document Header Simple Document Type is null Tx");
			}
			else if (big2Doc.Header.DocType == EnumBig2DocType.Complex)
			{
				if (big2Doc.Body.Complex == null)
					throw new Big2Exception("Sys-Transaction", "Document Header Complex Document Type is null Complex");

				if (big2Doc.Body.Complex.TxGroup == null)
					throw new Big2Exception("Sys-Transaction", "Document Header Complex Document Type is null TxGroup");

				// An empty transaction list is rejected, not only a null one.
				if (big2Doc.Body.Complex.TxGroup.Txes.Count < 1)
					throw new Big2Exception("Sys-Transaction", "Document Header Complex Document Type is null Tx");
			}
			else if (big2Doc.Header.DocType == EnumBig2DocType.Workflow)
			{
				if (big2Doc.Body.Workflow == null)
					throw new Big2Exception("Sys-Transaction", "Document Header Workflow Document Type is null Workflow");

				if (big2Doc.Body.Workflow.TxGroups.Count < 1)
					throw new Big2Exception("Sys-Transaction", "Document Header Workflow Document Type is null TxGroups");
			}
			else
				throw new Big2Exception("Sys-Transaction", "Document Header Document Type is invalid");

			if (big2Doc.Header.CoId == null)
			{
				throw new Big2Exception("Sys-Transaction", "Document Header Company ID is null");
			}

			if (big2Doc.Header.UserId == null)
			{
				throw new Big2Exception("Sys-Transaction", "Document Header User ID is null");
			}

			// Only request documents are processed; other request types are refused after all
			// structural checks.
			if (big2Doc.Header.ReqType != EnumBig2ReqType.Request)
			{
				throw new Big2Exception("Sys-Transaction", "Document Header Request Type Is Not Request");
			}
		}

		/// <summary>
		/// Routing is checked in priority order: PrepareTemp gives TempAdd, a non-null Approve
		/// gives Approve, then a non-null Reserve gives Reserve, then a Workflow document gives
		/// Workflow, and anything else gives JobTx. The out flag is always false.
		/// </summary>
		private static EnumBig2TransactionHandlerType GetTransactionHandlerType(Big2Document big2Doc, out Boolean IsBefApprove)
		{
			IsBefApprove = false;

			if (big2Doc.Header.ProcType == EnumBig2ProcType.PrepareTemp)
			{
				return EnumBig2TransactionHandlerType.TempAdd;
			}

			if (big2Doc.Header.Approve != null)
			{
				if (big2Doc.Header.Approve != null)
				{
					return EnumBig2TransactionHandlerType.Approve;
				}
			}
			
			if (big2Doc.Header.Reserve != null)
			{
				return EnumBig2TransactionHandlerType.Reserve;
			}

			if (big2Doc.Header.DocType == EnumBig2DocType.Workflow)
				return EnumBig2TransactionHandlerType.Workflow;

			// +++ 업무 Transaction
			return EnumBig2TransactionHandlerType.JobTx;
		}

		/**
		* 독립트랜잭션 실행
		*/

		public static void PrepareInNewTransaction(Big2Document big2Doc, Big2DBIO dbio)
		{
			Big2TransactionManager.PrepareInNewTransaction(big2Doc, dbio.DBObject);
		}

		/// <summary>
		/// Runs Prepare on a pushed connection set inside a newly begun transaction, with the DB
		/// object's current document swapped for the given one. This method does not commit.
		/// </summary>
		public static void PrepareInNewTransaction(Big2Document big2Doc, Big2DBObject dbObject)
		{
			Big2Document prevBig2Doc = null;
			dbObject.PushConnections();
			try
			{
				dbObject.BeginTransaction();

				prevBig2Doc = dbObject.Document;
				dbObject.NewTransactionDoc(big2Doc);
		
				Prepare(big2Doc, dbObject);
			}
			finally
			{
				// Restoring the previous document and popping the connections happen even if an
				// exception escapes, so the caller's connections and document come back unchanged.
				dbObject.NewTransactionDoc(prevBig2Doc);
				dbObject.PopConnections();
			}
		}

		public static void ExecuteInNewTransaction(Big2Document big2Doc, Big2DBIO dbio)
		{
			Big2TransactionManager.ExecuteInNewTransaction(big2Doc, dbio.DBObject);
		}

		public static void ExecuteInNewTransaction(Big2Document big2Doc, Big2DBObject dbObject)
		{
			Big2Document prevBig2Doc = null;
			dbObject.PushConnections();
			try
			{
				dbObject.BeginTransaction();

				prevBig2Doc = dbObject.Document;
				dbObject.NewTransactionDoc(big2Doc);
		
				Execute(big2Doc, dbObject);
				
				// The commit happens only when Execute left the document OK. Because Execute
				// records errors on the document instead of throwing, this check is the only
				// guard.
				if (Big2Utility.IsOK(big2Doc)) 
					dbObject.Commit();

				// This runs whether or not the commit happened.
				dbObject.UpdateTable();

				// Copies the result for asynchronous processing using the DB object's async
				// procedure, before the connections are popped.
				Big2CommonUtility.SetResultForAsync(big2Doc, dbObject.GetAsyncProc);
			}
			finally
			{
				dbObject.NewTransactionDoc(prevBig2Doc);
				dbObject.PopConnections();
			}
		}
	}
}
