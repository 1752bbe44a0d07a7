/*
 * Message states numbered 0 to 3, so default reads as Ready.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaAQMessageState
  {
    Ready = 0,
    Waiting = 1,
    Processed = 2,
    Expired = 3
  }
}
