/*
 * Creates result sets for a command. Both methods return a forward-only TbRSFwOnly. buildResultSet
 * rejects a null command and reads RealRsetType only for tracing.
 */
using ixnefen.err;
using Brisania.DataAccess.Client;
namespace ixnefen.rset
{
	public class TbResultSetFactory
	{
		
		public static TbResultSet buildResultSet(BrisaniaCommand stmt, int cursorId, int colCnt, int hiddenColCnt)
		{
			if (stmt == null)
			{
				throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER);
			}
			
			var rsetType = stmt.RealRsetType;
			
			if (Debug.TRACE)
			{
				Debug.logReturn("TbResultSetFactory.buildResultSet", rsetType);
			}

			return new TbRSFwOnly(stmt, cursorId, colCnt, hiddenColCnt);
		}
		
		public static TbResultSet buildEmptyResultSet(BrisaniaCommand stmt, int cursorId, int colCnt, int hiddenColCnt)
		{
			// Unlike buildResultSet, this does not check stmt for null.
			return new TbRSFwOnly(stmt, cursorId, colCnt, hiddenColCnt);
		}
		
		private TbResultSetFactory()
		{
		}
		
	}
}
