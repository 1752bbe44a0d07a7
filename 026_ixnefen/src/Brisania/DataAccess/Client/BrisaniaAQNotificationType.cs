/*
 * Implicit values 0 to 2, so a default value is Regular.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaAQNotificationType
  {
    Regular,
    Timeout,
    Group
  }
}
