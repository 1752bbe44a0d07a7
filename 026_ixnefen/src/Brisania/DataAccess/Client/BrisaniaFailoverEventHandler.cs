/*
 * Failover callback returning FailoverReturnCode; multicast invocation yields the last handler's.
 */
namespace Brisania.DataAccess.Client
{
  public delegate FailoverReturnCode BrisaniaFailoverEventHandler(
    object sender,
    BrisaniaFailoverEventArgs eventArgs);
}
