/*
 * Implicit values 0 to 4; None is zero and the default.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaXmlCommandType
  {
    None,
    Query,
    Insert,
    Update,
    Delete
  }
}
