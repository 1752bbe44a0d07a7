using System;
using System.Transactions;

namespace ixnefen.tx
{
    internal class OnSinglePhaseEventArgs : EventArgs
    {
        private readonly SinglePhaseEnlistment enlistment;

        internal OnSinglePhaseEventArgs(SinglePhaseEnlistment enlistment)
        {
            this.enlistment = enlistment;
        }

        internal SinglePhaseEnlistment Enlistment
        {
            get { return enlistment; }
        }
    }
}
