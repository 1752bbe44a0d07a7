/*
 * Each value is a distinct single bit: 1, 16, 32.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaNotificationType
  {
    Change = 0x0001,
    Subscribe = 0x0010,
    Query = 0x0020
  }
}
