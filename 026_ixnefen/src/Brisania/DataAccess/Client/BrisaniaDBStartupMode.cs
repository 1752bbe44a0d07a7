/*
 * Startup modes 0 to 2; NoRestriction is zero and the default.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaDBStartupMode
  {
    NoRestriction,
    Force,
    Restrict
  }
}
