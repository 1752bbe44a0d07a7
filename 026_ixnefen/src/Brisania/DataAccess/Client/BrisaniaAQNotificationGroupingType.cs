/*
 * Grouping types 1 and 2; a default zero value names neither.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaAQNotificationGroupingType
  {
    Summary = 1,
    Last = 2
  }
}
