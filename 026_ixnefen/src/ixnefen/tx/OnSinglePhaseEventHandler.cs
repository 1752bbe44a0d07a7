/*
 * Internal single-phase callback taking an object sender and OnSinglePhaseEventArgs.
 */
using System;
using ixnefen.tx;

namespace ixnefen.tx
{
    internal delegate void OnSinglePhaseEventHandler(Object sender, OnSinglePhaseEventArgs e);
}
