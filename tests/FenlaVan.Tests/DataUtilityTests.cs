using FenlaVan.Data;
using Xunit;

namespace FenlaVan.Tests
{
	public class DataUtilityTests
	{
		[Theory]
		[InlineData("INSERT INTO SCOTT.EMP (EMPNO) VALUES (:EMPNO)", null, null, "SCOTT")]
		[InlineData("INSERT INTO EMP (EMPNO) VALUES (:EMPNO)", "UPDATE hr . emp SET ENAME = :ENAME", null, "hr")]
		[InlineData(null, null, "DELETE FROM \"APP\".\"EMP\" WHERE EMPNO = :Original_EMPNO", "APP")]
		[InlineData("INSERT INTO EMP (EMPNO) SELECT E.EMPNO FROM SCOTT.EMPLOYEE E", null, null, null)]
		[InlineData("INSERT INTO EMP (EMPNO) VALUES (:EMPNO)", "UPDATE EMP SET X = 1", "DELETE FROM EMP", null)]
		public void GetTableOwnerFromSql_FindsTheOwnerOfThatTable(string insertSql, string updateSql, string deleteSql, string owner)
		{
			Assert.Equal(owner, Big2DataUtility.GetTableOwnerFromSql("EMP", insertSql, updateSql, deleteSql));
		}
	}
}
