/*
 * Each value is a distinct single bit: 1, 16, 32, 64.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaNotificationSource
  {
    Data = 0x0001,
    Database = 0x0010,
    Object = 0x0020,
    Subscription = 0x0040
  }
}
