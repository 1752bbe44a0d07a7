/*
 * Three fetch choices, Cache, TransactionCache and Server, numbered 0, 1 and 2 by default.
 */
using Brisania.DataAccess.Client;
using ixnefen.rset;
using ixnefen.data.lob;
using System.Runtime.CompilerServices;
using ixnefen;

namespace Brisania.DataAccess.Types
{
    public enum BrisaniaUdtFetchOption
    {
        Cache,
        TransactionCache,
        Server
    }
}
