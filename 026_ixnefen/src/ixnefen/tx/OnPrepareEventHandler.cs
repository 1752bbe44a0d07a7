/*
 * Internal prepare callback taking an object sender and OnPrepareEventArgs.
 */
using System;

namespace ixnefen.tx
{
    internal delegate void OnPrepareEventHandler(Object sender, OnPrepareEventArgs e);
}
