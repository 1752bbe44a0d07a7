/*
 * Identity generation kinds explicitly numbered 0 to 2, GeneratedAlways default.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaIdentityType
  {
    GeneratedAlways = 0,
    GeneratedByDefaultOnNull = 1,
    GeneratedByDefault = 2
  }
}
