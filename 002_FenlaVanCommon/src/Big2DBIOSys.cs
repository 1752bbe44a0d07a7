/*
 * Runs queries under the fixed job id "Sys" by handing each call to Big2CacheDBIO together with
 * the held Big2DBObject. Shorter overloads fill the missing argument or column dictionary with
 * null and funnel into the five-argument forms. The NonTx variants bracket the call with
 * PushConnections and PopConnections, so the query gets a fresh connection set with no
 * transaction. Once the query finishes, the caller's connections, transaction and custom database
 * come back. SetDBCustom and ResetDBCustom redirect which database DBObject connects to.
 */
namespace FenlaVan.Common;

using System.Collections.Generic;
using System.Data;

using FenlaVan.Data;
using FenlaVan.Common.Cache;

public class Big2DBIOSys
{
    public Big2DBIOSys(Big2DBIO parent, Big2DBObject dbObject)
    {
        DBObject = dbObject;
        Parent = parent;
    }
    /// <summary>
    /// Big2DBObject.TraceStartForDBIO skips tracing for this id unless the setup option
    /// IsInclTraceSysDbio is "True".
    /// </summary>
    private string JobId
    {
        get { return "Sys"; }
    }
    internal Big2DBObject DBObject { get; private set; }

    public Big2DBIO Parent { get; private set; }

    public DataTable ExecuteQueryUseCacheNonTx(string tableId, string sqlId)
    {
        return ExecuteQueryUseCacheNonTx(tableId, sqlId, (Dictionary<string, object>)null);
    }

    /// <summary>
    /// Unlike ExecuteQueryNonTx, this does not push connections itself.
    /// </summary>
    public DataTable ExecuteQueryUseCacheNonTx(string tableId, string sqlId, Dictionary<string, object> columnValues)
    {
        DataTable dataTable = Big2CacheDBIO.ExecuteQueryUseCacheNonTx(JobId, tableId, sqlId, columnValues, DBObject);
        return dataTable;
    }

    public DataTable ExecuteQuery(string tableId, string sqlId)
    {
        return ExecuteQuery(tableId, sqlId, (Dictionary<string, string>)null, (Dictionary<string, object>)null);
    }

    /// <summary>
    /// A bare null third argument is ambiguous between this overload and the next, so callers must
    /// cast it.
    /// </summary>
    public DataTable ExecuteQuery(string tableId, string sqlId, Dictionary<string, string> argValues)
    {
        return ExecuteQuery(tableId, sqlId, argValues, (Dictionary<string, object>)null);
    }

    public DataTable ExecuteQuery(string tableId, string sqlId, Dictionary<string, object> columnValues)
    {
        return ExecuteQuery(tableId, sqlId, (Dictionary<string, string>)null, columnValues);
    }

    public DataTable ExecuteQuery(string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
    {
        DataTable dataTable = Big2CacheDBIO.ExecuteQuery(JobId, tableId, sqlId, argValues, columnValues, DBObject);
        return dataTable;
    }

    /// <summary>
    /// These overloads return nothing, so any result reaches the caller only through dt.
    /// </summary>
    public void ExecuteQuery(string tableId, DataTable dt, string sqlId)
    {
        ExecuteQuery(tableId, dt, sqlId, (Dictionary<string, string>)null, (Dictionary<string, object>)null);
    }

    public void ExecuteQuery(string tableId, DataTable dt, string sqlId, Dictionary<string, string> argValues)
    {
        ExecuteQuery(tableId, dt, sqlId, argValues, (Dictionary<string, object>)null);
    }

    public void ExecuteQuery(string tableId, DataTable dt, string sqlId, Dictionary<string, object> columnValues)
    {
        ExecuteQuery(tableId, dt, sqlId, (Dictionary<string, string>)null, columnValues);
    }

    public void ExecuteQuery(string tableId, DataTable dt, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
    {
        Big2CacheDBIO.ExecuteQuery(JobId, tableId, dt, sqlId, argValues, columnValues, DBObject);
    }

    public DataTable ExecuteQueryNonTx(string tableId, string sqlId)
    {
        return ExecuteQueryNonTx(tableId, sqlId, (Dictionary<string, string>)null, (Dictionary<string, object>)null);
    }

    public DataTable ExecuteQueryNonTx(string tableId, string sqlId, Dictionary<string, string> argValues)
    {
        return ExecuteQueryNonTx(tableId, sqlId, argValues, (Dictionary<string, object>)null);
    }

    public DataTable ExecuteQueryNonTx(string tableId, string sqlId, Dictionary<string, object> columnValues)
    {
        return ExecuteQueryNonTx(tableId, sqlId, (Dictionary<string, string>)null, columnValues);
    }

    public DataTable ExecuteQueryNonTx(string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
    {
        // Push saves the current connections, transaction and custom database, then clears them.
        // GetConnection therefore opens a new connection, and with no transaction none is begun on
        // it. A custom database set earlier does not apply here.
        DBObject.PushConnections();
        try
        {
            DataTable dataTable = Big2CacheDBIO.ExecuteQuery(JobId, tableId, sqlId, argValues, columnValues, DBObject);
            return dataTable;
        }
        finally
        {
            // Pop rolls back any inner transaction, closes the inner connections, applies the
            // cache candidate rows gathered inside, then restores the saved state. Doing this in
            // finally keeps the stack balanced when the query throws.
            DBObject.PopConnections();
        }
    }

    public void ExecuteQueryNonTx(string tableId, DataTable dt, string sqlId)
    {
        ExecuteQueryNonTx(tableId, dt, sqlId, (Dictionary<string, string>)null, (Dictionary<string, object>)null);
    }

    public void ExecuteQueryNonTx(string tableId, DataTable dt, string sqlId, Dictionary<string, string> argValues)
    {
        ExecuteQueryNonTx(tableId, dt, sqlId, argValues, (Dictionary<string, object>)null);
    }

    public void ExecuteQueryNonTx(string tableId, DataTable dt, string sqlId, Dictionary<string, object> columnValues)
    {
        ExecuteQueryNonTx(tableId, dt, sqlId, (Dictionary<string, string>)null, columnValues);
    }

    public void ExecuteQueryNonTx(string tableId, DataTable dt, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
    {
        // Same bracketing as the returning variant above.
        DBObject.PushConnections();
        try
        {
            Big2CacheDBIO.ExecuteQuery(JobId, tableId, dt, sqlId, argValues, columnValues, DBObject);
        }
        finally
        {
            DBObject.PopConnections();
        }
    }

    /// <summary>
    /// GetConnection and GetDataProvider then use the custom provider and connection string.
    /// GetConnection throws Sys-CustomDBConnOpenMulti if a different connection is already open.
    /// </summary>
    public void SetDBCustom(Big2DBCustom dbCustom)
    {
        DBObject.SetDBCustom(dbCustom);
    }

    /// <summary>
    /// Closes and removes the custom connection if one is open; does nothing when no custom
    /// database is set.
    /// </summary>
    public void ResetDBCustom()
    {
        DBObject.ResetDBCustom();
    }
}
