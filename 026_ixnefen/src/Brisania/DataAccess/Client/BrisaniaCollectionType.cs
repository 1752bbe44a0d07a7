/*
 * Implicit values: None is zero and default, PLSQLAssociativeArray is one.
 */
namespace Brisania.DataAccess.Client
{
  public enum BrisaniaCollectionType
  {
    None,
    PLSQLAssociativeArray
  }
}
