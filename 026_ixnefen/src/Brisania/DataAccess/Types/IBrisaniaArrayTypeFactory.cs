/*
 * Contract for creating an array, and a status array, of a requested length.
 */
using System;
using System.Runtime.CompilerServices;
using ixnefen;
using Brisania.DataAccess.Client;

namespace Brisania.DataAccess.Types
{
    public interface IBrisaniaArrayTypeFactory
    {
        Array CreateArray(int numElems);
        Array CreateStatusArray(int numElems);
    }
}
