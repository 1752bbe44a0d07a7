/*
 * Builds and caches client-side descriptors for struct user-defined types, reading their layout
 * from the server's UDT metadata. Each createDescriptor overload first checks the connection's
 * descriptor cache, by upper-cased SQL type name or by "/O" plus OID. On a miss, lookupUdtMeta
 * runs a CLIENT_INTERNAL query. lookupUdtMetaInternal turns the query's single value into a
 * UdtMeta object, then into one descriptor per hierarchy entry, and registers each in the cache
 * under both keys. TbTypeDescriptor holds the shared identity fields (OID, name split into schema,
 * type and package, data type, version and object id). It also hand-builds descriptors for the
 * predefined metadata types, which lookupUdtMeta declines to query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;
using ixnefen.data;
using ixnefen.err;

namespace ixnefen
{
    /// <summary>
    /// Describes one struct UDT through parallel arrays of attribute type codes, names and OIDs,
    /// plus a final flag and the connection that the SQL input and output wrappers are built with.
    /// </summary>
    public class TbStructDescriptor : TbTypeDescriptor
    {
        private TbStructDescriptor() { }
        /// <summary>
        /// Only the connection is stored here; the identity fields stay unset because init is not
        /// called.
        /// </summary>
        protected TbStructDescriptor(String typeName, BrisaniaConnection conn)
        {
            this.conn = conn;
        }

        /// <summary>
        /// kind becomes the data type. init throws unless sqlTypeName has two or three
        /// dot-separated parts. numOfFields is taken from attrTypes, so attrTypes must not be null,
        /// and the name and OID arrays line up with it index for index.
        /// </summary>
        public TbStructDescriptor(int kind, string hexEncodedOID, String sqlTypeName, int[] attrTypes,
            String[] attrTypeNames, String[] attrOIDs, BrisaniaConnection conn)
        {
            init(kind, hexEncodedOID, sqlTypeName);
            this.attributeTypes = attrTypes;
            this.numOfFields = attrTypes.Length;

            this.attributeTypeNames = attrTypeNames;
            this.attributeOIDs = attrOIDs;

            this.conn = conn;
        }

        public static TbStructDescriptor createDescriptor(String sqlTypeName, BrisaniaConnection conn)
        {
            Debug.logMethod("TbStructDescriptor.createDescriptor", sqlTypeName, conn);
            if (sqlTypeName == null || sqlTypeName.Length == 0)
                throw TbError.newSQLException(-90608, "sqlTypeName[" + sqlTypeName + "]");

            // Upper-casing makes "hr.emp" and "HR.EMP" hit the same cache key.
            var sqlTypeNameUpper = sqlTypeName.ToUpper();

            var existing = conn.getDescriptor(sqlTypeNameUpper);

            if (existing is TbStructDescriptor)
            { // 이미 존재하는 경우
                return (TbStructDescriptor)existing;
            }
            else if (existing != null)
            { // 다른 종류의 객체가 이름을 점유하고 있을 때
                throw TbError.newSQLException(-90666);
            }


            // Only one or two parts are accepted: "EMP" or "HR.EMP" go on to a lookup, while
            // "A.B.C" gives three parts and is rejected below.
            var names = TbTypeDescriptor.splitSQLTypeName(sqlTypeNameUpper);
            if (names.Length == 1)
            { // schemaName 누락
                // With no schema in the name, the connection's DbName is used as the schema.
                return lookupUdtMeta(conn.Info.DbName, names[0], conn);
            }
            if (names.Length == 2)
            {
                return lookupUdtMeta(names[0], names[1], conn);
            }
            else
            {
                throw TbError.newSQLException(-90608, "sqlTypeName[" + sqlTypeName + "]");
            }
        }

        /// <summary>
        /// kind is only written to the trace log; the cache lookup and the query use the OID alone.
        /// </summary>
        public static TbStructDescriptor createDescriptor(int kind, string hexEncodedOID, BrisaniaConnection conn)
        {
            if (Debug.TRACE)
                Debug.logMethod("TbStructDescriptor.createDescriptor", Convert.ToString(kind), hexEncodedOID, conn);

            if (hexEncodedOID == null || hexEncodedOID.Length == 0)
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "OID(hex)[" + hexEncodedOID + "]");

            if (conn == null)
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "conn[" + conn + "]");

            // The key uses the same "/O" + OID form that lookupUdtMetaInternal and
            // genPredefUDTDescs register under.
            var existing = conn.getDescriptor(_DESC_OID_PREFIX + hexEncodedOID);

            if (existing is TbStructDescriptor)
            { // 이미 존재하는 경우
                return (TbStructDescriptor)existing;
            }
            else if (existing != null)
            { // 다른 종류의 객체가 이름을 점유하고 있을 때
                throw TbError.newSQLException(TbError.MU_ANOTHER_KIND_UDT_EXIST);
            }
            else
            { // 존재하지 않는 경우 - 조회
                return lookupUdtMeta(hexEncodedOID, conn);
            }
        }

        public static TbStructDescriptor lookupUdtMeta(string hexEncodedOID, BrisaniaConnection conn)
        {
            if (Debug.TRACE)
                Debug.logMethod("TbStructDescriptor.lookupUdtMeta", hexEncodedOID, conn);

            // UDT_META FOR UDT_META
            if (UDT_META_OID.Equals(hexEncodedOID, StringComparison.OrdinalIgnoreCase))
            {
                // Its descriptor comes from genPredefUDTDescs instead, so no query is run. The OID
                // comparison ignores case.
                return null;
            }

            if (hexEncodedOID == null || hexEncodedOID.Length == 0)
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "OID(hex)[" + hexEncodedOID + "]");

            // The query yields one row whose single column holds the whole UDT_META value for the
            // OID bound as :1.
            var sql = "SELECT CLIENT_INTERNAL.GETUDTMETA(:1) UDT_META FROM DUAL";
            using (var cmd = new BrisaniaCommand(sql, conn))
            {
                cmd.Parameters.Add("1", (object)hexEncodedOID.ToUpper());

                using (var reader = cmd.ExecuteReader())
                {
                    return lookupUdtMetaInternal(reader, conn);
                }
            }
        }

        public static TbStructDescriptor lookupUdtMeta(string schemaName, string typeName, BrisaniaConnection conn)
        {
            if (Debug.TRACE)
                Debug.logMethod("TbStructDescriptor.lookupUdtMeta", schemaName, typeName, conn);

            // UDT_META FOR UDT_META
            String sqlTypeName = schemaName + "." + typeName;
            // The comparison ignores case, so "sys" and "udt_meta_t" also match and return null
            // without a query.
            if (UDT_META_SQLTYPENAME.Equals(sqlTypeName, StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            // A null typeName passes the concatenation above unharmed and is rejected here.
            if (typeName == null || typeName.Length == 0)
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "typeName[" + typeName + "]");

            var sql = "SELECT CLIENT_INTERNAL.GETUDTMETABYNAME(:1, :2) UDT_META FROM DUAL";
            using (var cmd = new BrisaniaCommand(sql, conn))
            {
                cmd.Parameters.Add("1", (object)schemaName.ToUpper());
                cmd.Parameters.Add("2", (object)typeName.ToUpper());

                using (var reader = cmd.ExecuteReader())
                {
                    return lookupUdtMetaInternal(reader, conn);
                }
            }
        }

        /// <summary>
        /// Decodes the first row into a UdtMeta and builds one descriptor per hierarchy entry. It
        /// caches every descriptor and returns the one from entry 0.
        /// </summary>
        private static TbStructDescriptor lookupUdtMetaInternal(BrisaniaDataReader reader, BrisaniaConnection conn)
        {
            // An empty result throws before the try block, so this error is not rewrapped as a
            // load failure.
            if (!reader.Read())
            {
                throw TbError.newSQLException(TbError.MU_UDT_NOT_EXIST);
            }

            TbStructDescriptor ret = null;
            try
            {
                // The map tells the reader which client classes to build for the four metadata
                // struct type names.
                var udtMetaValue = reader.GetValue(0, TbTypeDescriptor.getUdtMeta2ClsMap());

                if (!(udtMetaValue is UdtMeta))
                {
                    throw TbError.newSQLException(TbError.MU_UDT_META_DATA_LOAD_FAIL);
                }

                var udtMeta = (UdtMeta)udtMetaValue;

                // Version and object id come from the top-level id and are applied to every
                // descriptor in the hierarchy.
                var version = udtMeta.getUdtId().getVersionNo();
                var tobjID = udtMeta.getUdtId().getTobjID();

                // attrArr holds attribute metadata for the whole hierarchy. Each hierarchy entry
                // selects its own attributes from it by index.
                var attrArr = (object[])udtMeta.getAttrMetaArr().getArray();
                var hierInfoArr = (object[])udtMeta.getHierarchyInfoArr().getArray();

                // The loop bound is the reported hierarchy count rather than the array length.
                // With a count of zero, ret stays null and null is returned.
                for (int i = 0; i < udtMeta.getHierarchyCnt(); i++)
                {
                    UdtHierarchyInfo info = (UdtHierarchyInfo)hierInfoArr[i];

                    byte[] properties = info.getProperties();
                    UdtInfo ui = info.getUdtId();
                    Decimal[] udtAttrIdxArr =
                        (Decimal[])info.getAttrIdxArr().getArray();

                    int[] attrTypes = new int[udtAttrIdxArr.Length];
                    String[] attrTypeNames = new String[udtAttrIdxArr.Length];
                    String[] attrOIDs = new String[udtAttrIdxArr.Length];

                    var sqlTypename = ui.getSchemaName() + "." + ui.getUdtName();

                    for (int j = 0; j < udtAttrIdxArr.Length; j++)
                    {
                        // Indexes are 1-based: an index array of {1, 3} picks attrArr[0] and
                        // attrArr[2].
                        UdtAttrMeta am =
                            (UdtAttrMeta)attrArr[(int)(udtAttrIdxArr[j]) - 1];


                        attrTypes[j] = am.TypeNo;
                        attrOIDs[j] = am.Oid;
                        // The attribute's own name goes into the slot the constructor calls
                        // attrTypeNames.
                        attrTypeNames[j] = am.getAttrName;
                    }

                    TbStructDescriptor desc = new TbStructDescriptor(ui.getTypeNo(), ui.getOid(), sqlTypename,
                        attrTypes, attrTypeNames, attrOIDs, conn);

                    desc.setVersionNo(version);
                    desc.setTobjID(tobjID);
                    desc.setIsFinal(properties);

                    if (i == 0)
                    {
                        ret = desc;
                    }

                    // Registering under both the name and the "/O" OID key lets either
                    // createDescriptor overload find the entry later.
                    conn.putDescriptor(sqlTypename, desc);
                    conn.putDescriptor(_DESC_OID_PREFIX + ui.getOid(), desc);
                }

                return ret;
            }
            catch (TbOdpException toe)
            {
                int errCode = toe.ErrorCode;
                // Codes with SVR_BACKEND_ERROR < code <= COMM_ERROR are rethrown unchanged, and so
                // is a load failure, which keeps it from being wrapped twice. Every other
                // TbOdpException becomes a load failure carrying the original as its cause.
                if ((errCode <= TbError.COMM_ERROR && errCode > TbError.SVR_BACKEND_ERROR) ||
                    TbError.MU_UDT_META_DATA_LOAD_FAIL == errCode)
                {
                    throw toe;
                }
                else
                {
                    throw TbError.newSQLException(TbError.MU_UDT_META_DATA_LOAD_FAIL, toe);
                }
            }
            catch (Exception e)
            {
                // Other failures, such as a bad cast, an index outside attrArr or a type name init
                // rejects, are all reported as a metadata load failure.
                throw TbError.newSQLException(TbError.MU_UDT_META_DATA_LOAD_FAIL, e);
            }
        }

        public TbSQLInput toSQLInput(BrisaniaUdt strct, System.Collections.Generic.Dictionary<string, object> map)
        {
            return new TbSQLInput(strct, this, map);
        }

        public TbSQLOutput toSQLOutput()
        {
            return new TbSQLOutput(this, conn);
        }

        public bool IsFinal()
        {
            return isFinal;
        }

        /// <summary>
        /// Only the first byte is read: 1 means final, 0 means not final, and any other value
        /// throws a load failure.
        /// </summary>
        public void setIsFinal(byte[] fin)
        {
            if (fin[0] == 1)
            {
                isFinal = true;
            }
            else if (fin[0] == 0)
            {
                isFinal = false;
            }
            else
            {
                throw TbError.newSQLException(TbError.MU_UDT_META_DATA_LOAD_FAIL);
            }
        }

        /// <summary>
        /// Returns the same array instance as getAttributeTypes, so changes made by a caller alter
        /// the descriptor.
        /// </summary>
        public int[] Types() { return attributeTypes; }

        public String[] getAttributeTypeNames() { return attributeTypeNames; }

        public int[] getAttributeTypes() { return attributeTypes; }

        public int getNumOfFields() { return numOfFields; }

        public String[] getAttributeOIDs() { return attributeOIDs; }

        /// <summary>
        /// An empty map with a connection falls back to the connection's type map. A non-empty map,
        /// or a null connection, is searched directly. Either way the stored value's ToString is
        /// returned, or null when the SQL type name has no entry.
        /// </summary>
        public String getClass(Dictionary<string, object> map)
        {
            string sqlName = getSQLTypeName();
            object clz = null;

            if (conn != null && map.Count == 0)
            {
                if (conn.getTypeMap().Count == 0 || !conn.getTypeMap().ContainsKey(sqlName))
                {
                    return null;
                }
                return conn.getTypeMap()[sqlName].ToString();
            }
            else
            {
                if (!map.ContainsKey(sqlName))
                {
                    return null;
                }
                clz = map[sqlName];
            }

            return clz.ToString();
        }

        internal BrisaniaConnection conn;
        /// <summary>
        /// Stays true until setIsFinal reads the hierarchy properties.
        /// </summary>
        private bool isFinal = true;

        private BrisaniaCommand cmd;
        private int memberNo;

        /// <summary>
        /// Set from attrTypes.Length; the three arrays below are indexed in parallel with
        /// attributeTypes.
        /// </summary>
        private int numOfFields;
        private int[] attributeTypes;
        private String[] attributeTypeNames;
        private String[] attributeOIDs;

        /// <summary>
        /// Same value as the base class prefix, so keys built from either field match.
        /// </summary>
        public const string _DESC_OID_PREFIX = "/O";
        public const string _DESC_TOBJ_ID_PREFIX = "/T";
        public const string _DESC_VERSION_NO_PREFIX = "/V";
    }

    /// <summary>
    /// Holds the identity shared by struct and array descriptors, and the predefined metadata type
    /// names and OIDs.
    /// </summary>
    public abstract class TbTypeDescriptor
    {
        public const String UDT_INFO_SQLTYPENAME = "SYS.UDT_INFO_T";
        public const String ATTR_META_SQLTYPENAME = "SYS.ATTR_META_T";
        public const String ATTR_IDX_ARRAY_SQLTYPENAME = "SYS.ATTR_IDX_ARR";
        public const String HIERARCHY_INFO_SQLTYPENAME = "SYS.HIERARCHY_INFO_T";
        public const String ATTR_META_ARRAY_SQLTYPENAME = "SYS.ATTR_META_ARR";
        public const String HIERARCHY_INFO_ARRAY_SQLTYPENAME = "SYS.HIERARCHY_INFO_ARR";
        public const String UDT_META_SQLTYPENAME = "SYS.UDT_META_T";
        public const string SQLTYPENAME_XMLTYPE = "SYS.XMLTYPE";

        public const String UDT_INFO_OID = "00000000000000000000000000000003";
        public const String ATTR_META_OID = "00000000000000000000000000000004";
        public const String ATTR_IDX_ARRAY_OID = "00000000000000000000000000000005";
        public const String HIERARCHY_INFO_OID = "00000000000000000000000000000006";
        public const String ATTR_META_ARRAY_OID = "00000000000000000000000000000007";
        public const String HIERARCHY_INFO_ARRAY_OID = "00000000000000000000000000000008";
        public const String UDT_META_OID = "00000000000000000000000000000009";
        public const string OID_XMLTYPE = "00000000000000000000000000000001";

        public readonly static string _DESC_OID_PREFIX = "/O";

        public static List<String> preDefinedOIDList;
        public static List<String> preDefinedTypeNameList;

        /// <summary>
        /// Fills the two predefined lists in matching order: entry i of the OID list and entry i of
        /// the name list describe the same type, eight entries each.
        /// </summary>
        static TbTypeDescriptor()
        {
            //udtMeta2ClsMap 생성하기
            preDefinedOIDList = new List<String>();
            preDefinedTypeNameList = new List<String>();


            // OIDs are stored with the "/O" prefix, the same form used as descriptor cache keys.
            preDefinedOIDList.Add(_DESC_OID_PREFIX + UDT_INFO_OID);
            preDefinedOIDList.Add(_DESC_OID_PREFIX + ATTR_META_OID);
            preDefinedOIDList.Add(_DESC_OID_PREFIX + ATTR_IDX_ARRAY_OID);
            preDefinedOIDList.Add(_DESC_OID_PREFIX + HIERARCHY_INFO_OID);
            preDefinedOIDList.Add(_DESC_OID_PREFIX + ATTR_META_ARRAY_OID);
            preDefinedOIDList.Add(_DESC_OID_PREFIX + HIERARCHY_INFO_ARRAY_OID);
            preDefinedOIDList.Add(_DESC_OID_PREFIX + UDT_META_OID);
            preDefinedOIDList.Add(_DESC_OID_PREFIX + OID_XMLTYPE);

            preDefinedTypeNameList.Add(UDT_INFO_SQLTYPENAME);
            preDefinedTypeNameList.Add(ATTR_META_SQLTYPENAME);
            preDefinedTypeNameList.Add(ATTR_IDX_ARRAY_SQLTYPENAME);
            preDefinedTypeNameList.Add(HIERARCHY_INFO_SQLTYPENAME);
            preDefinedTypeNameList.Add(ATTR_META_ARRAY_SQLTYPENAME);
            preDefinedTypeNameList.Add(HIERARCHY_INFO_ARRAY_SQLTYPENAME);
            preDefinedTypeNameList.Add(UDT_META_SQLTYPENAME);
            preDefinedTypeNameList.Add(SQLTYPENAME_XMLTYPE);

            udtMeta2ClsMap = new Dictionary<string, Object>();
        }

        /// <summary>
        /// Also splits sqlTypeName into schema, type and package, so a name without exactly one or
        /// two dots throws here.
        /// </summary>
        public void init(int dataType, String oid, String sqlTypeName)
        {
            this.dataType = dataType;
            this.hexEncodedOID = oid;
            this.sqlTypeName = sqlTypeName;
            parseSQLTypeName(sqlTypeName);
        }

        private static Dictionary<string, object> udtMeta2ClsMap = new Dictionary<string, object>();
        /// <summary>
        /// Filled lazily on first call, only when empty, with the four struct metadata types. The
        /// array types get no class entry.
        /// </summary>
        public static Dictionary<string, object> getUdtMeta2ClsMap()
        {
            if (udtMeta2ClsMap.Count == 0)
            {
                udtMeta2ClsMap[UDT_INFO_SQLTYPENAME] = typeof(UdtInfo);
                udtMeta2ClsMap[ATTR_META_SQLTYPENAME] = typeof(UdtAttrMeta);
                udtMeta2ClsMap[HIERARCHY_INFO_SQLTYPENAME] = typeof(UdtHierarchyInfo);
                udtMeta2ClsMap[UDT_META_SQLTYPENAME] = typeof(UdtMeta);
            }
            return udtMeta2ClsMap;
        }



        /// <summary>
        /// 미리 정의된 UDT들에 대하여, 디스크립터 객체들을 생성하여 리스트로 반환함.
        /// </summary>
        public static System.Collections.ArrayList genPredefUDTDescs(BrisaniaConnection conn)
        {
            // The seven descriptors added below match this capacity. XMLTYPE appears in the
            // predefined lists but gets no descriptor here.
            var list = new System.Collections.ArrayList(7);
            try
            {
                //UDT_INFO
                list.Add(new TbStructDescriptor(32, UDT_INFO_OID, UDT_INFO_SQLTYPENAME,
                    new int[] {
                            3,
                            3,
                            3,
                            3,
                            1,
                            1,
                            1,
                            4}, new string[8], new string[8], conn));
                //ATTR_META
                list.Add(new TbStructDescriptor(32, ATTR_META_OID, ATTR_META_SQLTYPENAME, new int[] {
                            3,
                            1,
                            1,
                            1,
                            1,
                            3}, new string[6], new string[6], conn));

                //ATTR_IDX_ARRAY
                list.Add(new TbArrayDescriptor(29, ATTR_IDX_ARRAY_OID, ATTR_IDX_ARRAY_SQLTYPENAME,
                    1, null, 1500, conn));

                //HIERARCHY_INFO
                list.Add(new TbStructDescriptor(32, HIERARCHY_INFO_OID, HIERARCHY_INFO_SQLTYPENAME,
                    new int[] {
                            32,
                            29,
                            4}, new string[]{
                                UDT_INFO_SQLTYPENAME,
                                ATTR_IDX_ARRAY_SQLTYPENAME,
                                null}, new string[]{
                                UDT_INFO_OID,
                                ATTR_IDX_ARRAY_OID,
                                null}, conn));
                //ATTR_META_ARRAY
                list.Add(new TbArrayDescriptor(29, ATTR_META_ARRAY_OID, ATTR_META_ARRAY_SQLTYPENAME,
                    32, ATTR_META_SQLTYPENAME, 1500, conn));

                //HIERARCHY_INFO_ARRAY
                list.Add(new TbArrayDescriptor(29, HIERARCHY_INFO_ARRAY_OID, HIERARCHY_INFO_ARRAY_SQLTYPENAME,
                    32, HIERARCHY_INFO_SQLTYPENAME, 1500, conn));

                //UDT_META
                list.Add(new TbStructDescriptor(32, UDT_META_OID, UDT_META_SQLTYPENAME,
                    new int[] { 1, 32, 29,
                        29, 1, 1 }, new string[] { null, UDT_INFO_SQLTYPENAME,
                        ATTR_META_ARRAY_SQLTYPENAME, HIERARCHY_INFO_ARRAY_SQLTYPENAME, null, null }, new string[] { null, UDT_INFO_OID,
                        ATTR_META_ARRAY_OID, HIERARCHY_INFO_ARRAY_OID, null, null },
                        conn));


                // Registration happens only after all seven are built. With a null connection the
                // list is returned without caching anything.
                if (conn != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        TbTypeDescriptor desc = (TbTypeDescriptor)list[i];
                        conn.putDescriptor(_DESC_OID_PREFIX + desc.getOID(), desc);
                        conn.putDescriptor(desc.sqlTypeName, desc);
                    }
                }
            }
            catch (Exception e)
            {
                // A failure leaves the caller an empty list instead of an exception; the error is
                // only logged.
                list.Clear();
                Debug.logThrowable(e);
            }

            return list;
        }


        public String getOID()
        {
            return hexEncodedOID;
        }

        public int getTobjID()
        {
            return tobjID;
        }

        public void setTobjID(int id)
        {
            tobjID = id;
        }
        public int getVersionNo()
        {
            return versionNo;
        }

        public void setVersionNo(int version)
        {
            versionNo = version;
        }

        public String getSQLTypeName()
        {
            return sqlTypeName;
        }

        public String getTypeName()
        {
            return typeName;
        }

        public int getDataType()
        {
            return dataType;
        }

        /// <summary>
        /// "SYS.UDT_META_T" gives schema SYS, type UDT_META_T and no package. With three parts, the
        /// third becomes the package. All parts are upper-cased, and the part count is returned.
        /// </summary>
        private int parseSQLTypeName(String name)
        {// Parse Name of LKE SCHEMA.SYNONYM
            String delims = ".";
            String[] path = name.Split(delims.ToCharArray());
            if (path.Length == 2)
            {
                schemaName = path[0].ToUpper();
                typeName = path[1].ToUpper();
                packageName = null;
            }
            else if (path.Length == 3)
            {
                schemaName = path[0].ToUpper();
                typeName = path[1].ToUpper();
                packageName = path[2].ToUpper();
            }
            else
            {
                throw new Exception("Invalid type name : " + name);
            }
            return path.Length;
        }
        /// <summary>
        /// No limit on parts and no case change; callers decide which counts they accept.
        /// </summary>
        public static string[] splitSQLTypeName(string name)
        {
            char delim = '.';

            return name.Split(delim);
        }




        /// <summary>
        /// Hex OID as supplied by the constructor; getOID returns it for the "/O" cache key.
        /// </summary>
        private String hexEncodedOID;

        private int tobjID;
        private int versionNo;

        private String sqlTypeName;
        private String schemaName;
        private String packageName;
        private String typeName;

        private int dataType;


    }
}
