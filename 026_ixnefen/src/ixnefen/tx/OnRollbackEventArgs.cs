using System;
using System.Transactions;

namespace ixnefen.tx
{
    internal class OnRollbackEventArgs : EventArgs
    {
        private readonly Enlistment enlistment;

        internal OnRollbackEventArgs(Enlistment enlistment)
        {
            this.enlistment = enlistment;
        }

        internal Enlistment Enlistment
        {
            get { return enlistment; }
        }
    }
}
