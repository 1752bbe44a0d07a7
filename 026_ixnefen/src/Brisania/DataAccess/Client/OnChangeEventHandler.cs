namespace Brisania.DataAccess.Client
{
  /// <summary>
  /// Handler signature taking a sender and BrisaniaNotificationEventArgs, returning nothing.
  /// </summary>
  public delegate void OnChangeEventHandler(
    object sender,
    BrisaniaNotificationEventArgs eventArgs);
}
