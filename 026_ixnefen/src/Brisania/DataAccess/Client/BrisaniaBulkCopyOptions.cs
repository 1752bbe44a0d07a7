/*
 * Flags enum; UseInternalTransaction is bit 0, combinable with OR, Default zero.
 */
using System;


namespace Brisania.DataAccess.Client {
    [Flags]
    public enum BrisaniaBulkCopyOptions {
        Default = 0,
        UseInternalTransaction = 1 << 0
    }
}
