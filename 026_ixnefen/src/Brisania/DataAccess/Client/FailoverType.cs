namespace Brisania.DataAccess.Client
{
  /// <summary>
  /// Two failover kinds, Session and Select, with explicit values 2 and 4.
  /// </summary>
  public enum FailoverType
  {
    Session = 2,
    Select = 4
  }
}
