/*
 * Defines the contract each type-specific binder follows to write one parameter value of one row
 * into the stream writer, with an always-padded overload, an optionally padded overload and
 * bindDFR.
 */
using ixnefen.comm;
using Brisania.DataAccess.Client;

namespace ixnefen.data.binder
{
  public abstract class Binder
  {
    protected Binder() {}

    public abstract void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex);
    public abstract void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad);
    public abstract void bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex);

    /* batch update (2): the values are written one after another, without padding */
    public virtual void bindBatch2(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
    {
      // Subclasses get this behaviour by implementing only the overload that takes the pad flag.
      bind(conn, pstmt, writer, rowIndex, paramIndex, false);
    }
  }
}
