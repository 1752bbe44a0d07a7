/*
 * Transaction states; Invalid is zero, so default-initialized values read Invalid, others count
 * upward.
 */
namespace ixnefen.tx
{
    internal enum RMTxnState
    {
        Invalid = 0,
        Start,
        Enlisted,
        Preparing,
        Prepared_OnePhase,
        Prepared_ToCommit,
        Prepared_ReadOnly,
        Prepared_Failed,
        Committing,
        Committed,
        Commit_Failed,
        RolledBack,
        Rollback_Failed
    }
}
