/*
 * Message payload kinds 1 to 3; zero matches no named member.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaAQMessageType
  {
    Raw = 1,
    Udt = 2,
    Xml = 3
  }
}
