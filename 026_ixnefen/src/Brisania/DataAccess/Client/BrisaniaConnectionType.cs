/*
 * Implicit values 0 to 2; Undefined is zero and the default.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaConnectionType
  {
    Undefined,
    Brisania,
    TimesTen,
  }
}
