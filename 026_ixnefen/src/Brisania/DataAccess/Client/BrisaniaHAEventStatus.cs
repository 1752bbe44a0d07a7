/*
 * Down is zero and Up one, so default reads Down.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaHAEventStatus
  {
    Down,
    Up
  }
}
