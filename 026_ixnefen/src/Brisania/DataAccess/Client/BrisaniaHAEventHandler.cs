/*
 * High-availability callback taking only event arguments, with no sender parameter.
 */
namespace Brisania.DataAccess.Client
{
  public delegate void BrisaniaHAEventHandler(
    BrisaniaHAEventArgs eventArgs);
}
