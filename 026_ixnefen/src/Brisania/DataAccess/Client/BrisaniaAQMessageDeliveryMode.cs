/*
 * Delivery modes 1 to 3; PersistentOrBuffered equals Persistent plus Buffered numerically.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaAQMessageDeliveryMode
  {
    Persistent = 1,
    Buffered = 2,
    PersistentOrBuffered = 3
  }
}
