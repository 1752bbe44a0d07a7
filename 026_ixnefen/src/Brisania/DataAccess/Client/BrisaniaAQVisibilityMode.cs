/*
 * Visibility modes 1 and 2; default zero matches neither named member.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaAQVisibilityMode
  {
    Immediate = 1,
    OnCommit = 2
  }
}
