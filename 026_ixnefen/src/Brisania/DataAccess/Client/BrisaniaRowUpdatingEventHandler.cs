/*
 * Row-updating callback receiving the sender and BrisaniaRowUpdatingEventArgs before each update.
 */
namespace Brisania.DataAccess.Client
{
  public delegate void BrisaniaRowUpdatingEventHandler(
    object sender,
    BrisaniaRowUpdatingEventArgs e);
}
