/*
 * Builds a SQL condition that limits a column to the objects permitted for a user. It can combine
 * a department rule and a user rule read from SYSCOJOBOBJACL. The caller's dictionaries are filled
 * in place: query parameters go into columnValuesSql, and the finished condition text goes into
 * argumentValuesSql under the given argument name.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using FenlaVan.Common.Conf;
using FenlaVan;

namespace FenlaVan.Common.Manager
{
    /// <summary>
    /// プログラム内のみで使うための権限を設定する
    /// </summary>
    public static class Big2UserObjAclManager
    {
        /// <summary>
        /// sql分に設定する権限を作成し、登録する
        /// </summary>
        public static void RegistUserObjAclForSqlCmd(string coId, string userId, string strJOBID, string strJOBOBJACLKINDID, string strCOLUMNNAME, string strARGUMENTNAME, Dictionary<string, object> columnValuesSql, Dictionary<string, string> argumentValuesSql, Big2DBIO dbio)
        {
            //userに設定された部署取得
            string strDeptId = Big2UserManager.GetUserDeptId(coId, userId, dbio);

            //検索条件内容作成
            StringBuilder argDeptSql = new StringBuilder();

            // Becomes false once the department clause is written, so " OR " is placed only
            // between two clauses.
            bool isFirst = true;
            // 検索項目に設定する部署設定
            if (!string.IsNullOrEmpty(strDeptId))
            {
                Dictionary<string, object> columnValues = new Dictionary<string, object>();

                columnValues.Add("COID", coId);
                columnValues.Add("JOBID", strJOBID);
                columnValues.Add("OBJACLTYPECD", "DEPTID");
                columnValues.Add("JOBOBJACLKINDID", strJOBOBJACLKINDID);
                columnValues.Add("OBJID", strDeptId);

                DataTable dt_SYSUSOBJACL_Dept = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOJOBOBJACL", "SelectKey5", columnValues);
                // Only the first matching row is used; any further rows are ignored.
                if (dt_SYSUSOBJACL_Dept.Rows.Count > 0)
                {
                    DataRow dr = dt_SYSUSOBJACL_Dept.Rows[0];
                    isFirst = false;

                    // Item type "NAG" turns the rule into NOT IN, and any other value gives IN.
                    // This method adds no value for @COID.
                    argDeptSql.Append(strCOLUMNNAME + (dr["OBJACLITEMTYPECD"].ToString() == "NAG" ? " NOT IN" : " IN") + " ( SELECT OBJID FROM SYSCOJOBOBJACLITEM  WHERE COID = @COID AND JOBOBJACLID = @JOBOBJACLID_01__TYPE_VARCHAR ) ");

                    // Dictionary.Add throws if the key already exists, so a columnValuesSql
                    // dictionary can take this method's output only once.
                    columnValuesSql.Add("JOBOBJACLID_01__TYPE_VARCHAR", dr["JOBOBJACLID"].ToString());
                }
            }

            // 検索項目に設定する権限設定
            Dictionary<string, object> columnValues2 = new Dictionary<string, object>();

            columnValues2.Add("COID", coId);
            columnValues2.Add("JOBID", strJOBID);
            columnValues2.Add("OBJACLTYPECD", "USERID");
            columnValues2.Add("JOBOBJACLKINDID", strJOBOBJACLKINDID);
            columnValues2.Add("OBJID", userId);

            DataTable dt_SYSUSOBJACL_User = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOJOBOBJACL", "SelectKey5", columnValues2);
            if (dt_SYSUSOBJACL_User.Rows.Count > 0)
            {
                DataRow dr = dt_SYSUSOBJACL_User.Rows[0];

                if(!isFirst) 
                    argDeptSql.Append(" OR ");

                // With both rules found, e.g. the department one IN and the user one NAG, the text
                // reads "COL IN (...) OR COL NOT IN (...)".
                argDeptSql.Append(strCOLUMNNAME + (dr["OBJACLITEMTYPECD"].ToString() == "NAG" ? " NOT IN" : " IN") + " ( SELECT OBJID FROM SYSCOJOBOBJACLITEM  WHERE COID = @COID AND JOBOBJACLID = @JOBOBJACLID_02__TYPE_VARCHAR ) ");

                columnValuesSql.Add("JOBOBJACLID_02__TYPE_VARCHAR", dr["JOBOBJACLID"].ToString());
            }

            string strDeptSql = argDeptSql.ToString();

            // When neither rule exists, "1 = 1" yields an always-true condition, so no rows are
            // restricted.
            if (strDeptSql.Length < 1)
                strDeptSql = "1 = 1";

            argumentValuesSql.Add(strARGUMENTNAME, strDeptSql);
        }

    }
}
