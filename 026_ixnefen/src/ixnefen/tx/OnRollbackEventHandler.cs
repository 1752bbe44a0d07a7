/*
 * Internal rollback callback taking an object sender and OnRollbackEventArgs.
 */
using System;

namespace ixnefen.tx
{
    internal delegate void OnRollbackEventHandler(Object sender, OnRollbackEventArgs e);
}
