/*
 * Event sources numbered implicitly 0 to 4, Instance being the default.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaHAEventSource
  {
    Instance,
    Database,
    Node,
    Service,
    ServiceMember
  }
}
