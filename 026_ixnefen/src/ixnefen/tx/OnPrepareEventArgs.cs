using System;
using System.Transactions;

namespace ixnefen.tx
{
    internal class OnPrepareEventArgs : EventArgs
    {
        private readonly PreparingEnlistment enlistment;

        internal OnPrepareEventArgs(PreparingEnlistment enlistment)
        {
            this.enlistment = enlistment;
        }

        internal PreparingEnlistment Enlistment
        {
            get { return enlistment; }
        }
    }
}
