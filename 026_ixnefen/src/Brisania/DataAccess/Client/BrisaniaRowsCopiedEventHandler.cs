/*
 * Rows-copied callback taking sender and BrisaniaRowsCopiedEventArgs, returning nothing to
 * callers.
 */
namespace Brisania.DataAccess.Client
{
  public delegate void BrisaniaRowsCopiedEventHandler(object sender, BrisaniaRowsCopiedEventArgs eventArgs);
}
