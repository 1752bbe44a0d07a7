namespace Brisania.DataAccess.Client
{
  /// <summary>
  /// Two result codes: Success is zero and Retry is 25410.
  /// </summary>
  public enum FailoverReturnCode
  {
    Success = 0,
    Retry = 25410
  }
}
