/*
 * Handler for message-available events, taking sender and BrisaniaAQMessageAvailableEventArgs.
 */
namespace Brisania.DataAccess.Client
{
  public delegate void BrisaniaAQMessageAvailableEventHandler(object sender, BrisaniaAQMessageAvailableEventArgs e);
}
