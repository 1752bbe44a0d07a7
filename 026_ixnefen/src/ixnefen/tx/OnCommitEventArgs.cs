using System;
using System.Transactions;

namespace ixnefen.tx
{
    internal class OnCommitEventArgs : EventArgs
    {
        private readonly Enlistment enlistment;

        internal OnCommitEventArgs(Enlistment enlistment)
        {
            this.enlistment = enlistment;
        }

        internal Enlistment Enlistment
        {
            get { return enlistment; }
        }
    }
}
