/*
 * Holds SQL text for user-defined type metadata lookups, with ? placeholders bound by position.
 */
using System;
using ixnefen.data;
using Brisania.DataAccess.Client;
using ixnefen.err;


namespace ixnefen.util
{
    public class TbDatabaseMetaQuery
    {
        public TbDatabaseMetaQuery() { }
        public static String QUERY_UDTMETA__BY_TYPENAME = "SELECT CLIENT_INTERNAL.GETUDTMETABYNAME(?, ?) UDT_META FROM DUAL";
        public static String QUERY_UDTMETA__BY_OID = "SELECT CLIENT_INTERNAL.GETUDTMETA(?) UDT_META FROM DUAL";

        /// <summary>
        /// Translates member kinds 31, 32 and 33 into TbType codes and gives -1 for any other kind;
        /// the outer join keeps members whose package has no matching object row, leaving
        /// PARENT_PKG_ID null. Bind type name, package name and owner in that order.
        /// </summary>
        public static String QUERY_UDT_PSMDEF =
        " SELECT DECODE(T.KIND, 31, " + ((int)TbType.OBJ_VARRAY_UDT_TYPE).ToString() +

                              ", 32, " + ((int)TbType.OBJ_TABLE_TYPE).ToString() +
                              ", 33, " + ((int)TbType.OBJ_RECORD_TYPE).ToString() +
                              ", -1) AS KIND_AS_TBTYPE, " +
         " T.KIND AS PSM_MEM_KIND, " +
         " T.LIMIT, T.COUNT, T.TYPE_NO, " +
         " T.PRECISION, T.SCALE, T.MEMBER_NO, " +
         " O.OBJECT_ID AS PARENT_PKG_ID " +
         " FROM ALL_PACKAGE_MEMBER_TYPES T " +
         " LEFT OUTER JOIN ALL_OBJECTS O " +
         " ON T.PACKAGE_NAME = O.OBJECT_NAME " +
         " AND T.OWNER = O.OWNER " +
         " AND O.OBJECT_TYPE = 'PACKAGE'" +
         " WHERE T.TYPE_NAME = ? " +
         " AND T.PACKAGE_NAME = ? " +
         " AND T.OWNER = ? ";
    }
}
