/*
 * Row-updated callback receiving the sender and BrisaniaRowUpdatedEventArgs after each update.
 */
namespace Brisania.DataAccess.Client
{
  public delegate void BrisaniaRowUpdatedEventHandler(
    object sender,
    BrisaniaRowUpdatedEventArgs e);
}
