/*
 * Info-message callback with the conventional sender and event-argument pair parameters.
 */
namespace Brisania.DataAccess.Client
{

  public delegate void BrisaniaInfoMessageEventHandler(object sender, BrisaniaInfoMessageEventArgs eventArgs);
}
