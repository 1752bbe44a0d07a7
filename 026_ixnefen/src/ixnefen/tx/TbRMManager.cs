using System;
using System.Transactions;
using Brisania.DataAccess.Client;

namespace ixnefen.tx
{
    /// <summary>
    /// Enlists a connection in a System.Transactions transaction: the connection leaves
    /// auto commit and the work done on it is committed or rolled back with the transaction.
    /// </summary>
    internal class TbRMManager : IEnlistmentNotification, ISinglePhaseNotification
    {
        private readonly BrisaniaConnection conn;
        private RMTxnState state;

        private event OnPrepareEventHandler OnPrepare;
        private event OnCommitEventHandler OnCommit;
        private event OnRollbackEventHandler OnRollback;
        private event OnSinglePhaseEventHandler OnSinglePhase;

        private TbRMManager(BrisaniaConnection conn)
        {
            this.conn = conn;
            state = RMTxnState.Start;
            OnPrepare += (sender, e) => prepared(e.Enlistment);
            OnCommit += (sender, e) => finish(e.Enlistment, true);
            OnRollback += (sender, e) => finish(e.Enlistment, false);
            OnSinglePhase += (sender, e) => singlePhase(e.Enlistment);
        }

        internal static void EnlistTransaction(BrisaniaConnection conn, Transaction transaction)
        {
            if (Debug.TRACE) Debug.logMethod("TbRMManager", "EnlistTransaction", conn, transaction);

            TbRMManager rm = new TbRMManager(conn);
            conn.setAutoCommit(false);
            conn.IxneFen.isLocalTX = true;
            transaction.EnlistVolatile(rm, EnlistmentOptions.None);
            rm.state = RMTxnState.Enlisted;
        }

        public void Prepare(PreparingEnlistment preparingEnlistment)
        {
            OnPrepare(this, new OnPrepareEventArgs(preparingEnlistment));
        }

        public void Commit(Enlistment enlistment)
        {
            OnCommit(this, new OnCommitEventArgs(enlistment));
        }

        public void Rollback(Enlistment enlistment)
        {
            OnRollback(this, new OnRollbackEventArgs(enlistment));
        }

        public void InDoubt(Enlistment enlistment)
        {
            enlistment.Done();
        }

        public void SinglePhaseCommit(SinglePhaseEnlistment singlePhaseEnlistment)
        {
            OnSinglePhase(this, new OnSinglePhaseEventArgs(singlePhaseEnlistment));
        }

        private void prepared(PreparingEnlistment enlistment)
        {
            state = RMTxnState.Prepared_ToCommit;
            enlistment.Prepared();
        }

        private void singlePhase(SinglePhaseEnlistment enlistment)
        {
            state = RMTxnState.Prepared_OnePhase;
            try
            {
                conn.IxneFen.commit();
                state = RMTxnState.Committed;
                enlistment.Committed();
            }
            catch (Exception e)
            {
                state = RMTxnState.Commit_Failed;
                enlistment.Aborted(e);
            }
            finally
            {
                leave();
            }
        }

        private void finish(Enlistment enlistment, bool commit)
        {
            try
            {
                if (commit)
                {
                    state = RMTxnState.Committing;
                    conn.IxneFen.commit();
                    state = RMTxnState.Committed;
                }
                else
                {
                    conn.IxneFen.rollback();
                    state = RMTxnState.RolledBack;
                }
            }
            catch (Exception)
            {
                state = commit ? RMTxnState.Commit_Failed : RMTxnState.Rollback_Failed;
            }
            finally
            {
                leave();
                enlistment.Done();
            }
        }

        private void leave()
        {
            conn.setAutoCommit(true);
            if (conn.IxneFen != null)
                conn.IxneFen.isLocalTX = false;
        }
    }
}
