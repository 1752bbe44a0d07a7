/*
 * Six implicit modes 0 to 5; Default is zero and default.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaDBShutdownMode
  {
    Default,
    Transactional,
    TransactionalLocal,
    Immediate,
    Abort,
    Final
  }
}
