/*
 * Dequeue modes numbered 1 to 4, so default zero names none.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaAQDequeueMode
  {
    Browse = 1,
    Locked = 2,
    Remove = 3,
    RemoveNoData = 4
  }
}
