/*
 * Contract with two methods, each taking a connection and a native-sized pointer.
 */
using System;
using Brisania.DataAccess.Client;

namespace Brisania.DataAccess.Types
{
    public interface IBrisaniaCustomType
    {
        void FromCustomObject(BrisaniaConnection con, nint pUdt);
        void ToCustomObject(BrisaniaConnection con, nint pUdt);
    }
}
