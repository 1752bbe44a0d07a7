/*
 * Navigation modes numbered 1 to 5; default zero names none.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaAQNavigationMode
  {
    FirstMessage = 1,
    NextTransaction = 2,
    NextMessage = 3,
    FirstMessageMultiGroup = 4,
    NextMessageMultiGroup = 5
  }
}
