/*
 * Internal commit callback taking an object sender and OnCommitEventArgs.
 */
using System;
using ixnefen.tx;

namespace ixnefen.tx
{
    internal delegate void OnCommitEventHandler(Object sender, OnCommitEventArgs e);
}
