namespace Brisania.DataAccess.Client
{
  /// <summary>
  /// Failover stages given distinct power-of-two values, End=1 through Error=16.
  /// </summary>
  public enum FailoverEvent
  {
    End = 1,
    Abort = 2,
    Reauth = 4,
    Begin = 8,
    Error = 16
  }
}
