/*
 * Builds and caches descriptors for array user-defined types on a connection. Each
 * createDescriptor overload first looks in the connection's descriptor cache under a key derived
 * from its arguments. A cached array descriptor is returned, a cached descriptor of another kind
 * is rejected, and a miss falls through to a lookupUdtMeta overload. The lookup overloads run a
 * server query that returns one UDT metadata value, and lookupUdtMetaInternal turns it into a new
 * descriptor cached under both the schema-qualified type name and the "/O"-prefixed OID.
 * toSQLInput and toSQLOutput wrap the finished descriptor in TbSQLInput and TbSQLOutput objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using ixnefen.err;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
    public class TbArrayDescriptor : TbTypeDescriptor
    {
        /// <summary>
        /// Kept so toSQLOutput can hand it on; the constructor also passes it to the element struct
        /// lookup.
        /// </summary>
        internal BrisaniaConnection conn;
        
        /// <summary>
        /// OID cache keys are this prefix followed by the hex OID; the versioned overload appends
        /// "/T" plus the tobj id and "/V" plus the version number, so OID "AB", tobjID 5 and
        /// version 2 give "/OAB/T5/V2".
        /// </summary>
        public const string _DESC_OID_PREFIX = "/O";
        public const string _DESC_TOBJ_ID_PREFIX = "/T";
        public const string _DESC_VERSION_NO_PREFIX = "/V";

        /// <summary>
        /// When built by lookupUdtMetaInternal this is the first attribute's TypeNo.
        /// </summary>
        private int    elementType;
        /// <summary>
        /// When built by lookupUdtMetaInternal this holds the first attribute's Oid, not a
        /// schema-qualified name.
        /// </summary>
        private string elementTypeName;
        /// <summary>
        /// Filled from the metadata's element-or-attribute count.
        /// </summary>
        private int    elementsLimit;
        
        /// <summary>
        /// Stays null unless the element-type check in the constructor builds it.
        /// </summary>
        private TbStructDescriptor elementDesc;

        public TbArrayDescriptor(int kind, string hexEncodedOID, string sqlTypeName, int elementType
                , string elementTypeName, int elementLimit, BrisaniaConnection conn)
		{
            init(kind, hexEncodedOID, sqlTypeName);

            this.elementType = elementType;
            this.elementTypeName = elementTypeName;
            elementsLimit = elementLimit;
            this.conn = conn;
            
            // Only element type 32 with a name not containing "SYS" gets an element struct
            // descriptor, built with kind 0 from the element name. This call happens inside the
            // constructor, so if it throws, no array descriptor is created or cached.
            if (elementType == 32 && !elementTypeName.Contains("SYS")) 
            {
                elementDesc = TbStructDescriptor.createDescriptor(0, elementTypeName, conn);
            }
        }
        
        /// <summary>
        /// Resolves by schema-qualified name. The name is upper-cased, so "s.arr" and "S.ARR" use
        /// the same cache key, and the upper-cased form is what gets split and sent to the server.
        /// </summary>
        public static TbArrayDescriptor createDescriptor(string sqlTypeName, BrisaniaConnection conn)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbArrayDescriptor.createDescriptor", sqlTypeName, conn);
            }
            
            if (sqlTypeName == null || sqlTypeName.Length == 0) {
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "sqlTypeName[" + sqlTypeName + "]");
            
            }
            if (conn == null) {
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "conn[" + conn + "]");
            }
            
            BrisaniaConnection connection = conn;
            string key = sqlTypeName.ToUpper();
            // The cache can hold descriptors of other UDT kinds under the same key, so the type is
            // tested before casting.
            object val = connection.getDescriptor(key);
            
            if(val is TbArrayDescriptor)
            {
                return (TbArrayDescriptor)val;
            }
            else
            {
                if(val != null)
                {
                    throw TbError.newSQLException(TbError.MU_ANOTHER_KIND_UDT_EXIST);
                }
                else
                {
                    // Any name that does not split into exactly two parts, schema and type, is
                    // rejected as an invalid parameter.
                    string[] names = TbTypeDescriptor.splitSQLTypeName(key); 
                
                    if (names.Length != 2) 
                    {
                        throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "sqlTypeName[" + sqlTypeName + "]");
                    }
                    return lookupUdtMeta(names[0], names[1], connection);
                }
            }
        }

        /// <summary>
        /// Resolves by hex OID; kind is only logged, not used in the lookup.
        /// </summary>
        public static TbArrayDescriptor createDescriptor(int kind, string hexEncodedOID, BrisaniaConnection conn)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbArrayDescriptor.createDescriptor", Convert.ToString(kind), hexEncodedOID, conn);
            }
            
            if (hexEncodedOID == null || hexEncodedOID.Length == 0) {
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "OID[" + hexEncodedOID + "]");
            }
            if (conn == null) {
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "conn[" + conn + "]");
            }
            BrisaniaConnection connection = conn;
            // The key matches the "/O" entry that lookupUdtMetaInternal writes, so an OID looked
            // up once is served from the cache afterwards.
            object val = connection.getDescriptor(_DESC_OID_PREFIX + hexEncodedOID);
            
            if(val is TbArrayDescriptor)
            {
                return (TbArrayDescriptor)val;
            }
            else
            {
                if(val != null)
                {
                    throw TbError.newSQLException(TbError.MU_ANOTHER_KIND_UDT_EXIST);
                }
                return lookupUdtMeta(hexEncodedOID, connection);
            }
        }

        /// <summary>
        /// Uses a cache key that also includes tobjID and versionNo. On a miss the lookup still
        /// goes by OID alone, and tobjID and versionNo are not passed on.
        /// </summary>
        public static TbArrayDescriptor createDescriptor(int kind, string hexEncodedOID, int tobjID, int versionNo, BrisaniaConnection conn)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbArrayDescriptor.createDescriptor", Convert.ToString(kind), hexEncodedOID, conn);
            }
            try {
                if (hexEncodedOID == null || hexEncodedOID.Length == 0) {
                    throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "OID[" + hexEncodedOID + "]");
                }
                if (conn == null) {
                    throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "conn[" + conn + "]");
                }
                BrisaniaConnection connection = conn;
                object val = connection.getDescriptor(_DESC_OID_PREFIX + hexEncodedOID + _DESC_TOBJ_ID_PREFIX + tobjID.ToString() + _DESC_VERSION_NO_PREFIX + versionNo.ToString());
                
                if(val is TbArrayDescriptor)
                {
                    return (TbArrayDescriptor)val;
                }
                else
                {
                    if(val != null)
                    {
                        throw TbError.newSQLException(TbError.MU_ANOTHER_KIND_UDT_EXIST);
                    }
                    return lookupUdtMeta(hexEncodedOID, connection);
                }
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Maps the stored element type number to a SQL type code through DataType.getSqlType.
        /// </summary>
        public int getBaseType()
        {
            return DataType.getSqlType(this.elementType, 0, 0, true);
        }
        public int getElementType() 
        {
            return this.elementType;
        }
        public String getElementTypeName() 
        {
            return this.elementTypeName;
        }
        public TbStructDescriptor getElementDesc() 
        {
            return this.elementDesc;
        }
        public int getElementsLimit() 
        {
            return this.elementsLimit;
        }

        /// <summary>
        /// Returns null without querying when schemaName + "." + typeName equals
        /// UDT_META_SQLTYPENAME, compared without regard to case; only after that check is typeName
        /// validated.
        /// </summary>
        public static TbArrayDescriptor lookupUdtMeta(string schemaName, string typeName, BrisaniaConnection conn) 
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbStructDescriptor.lookupUdtMeta", schemaName, typeName, conn);
            }
            if(UDT_META_SQLTYPENAME.Equals(schemaName+"."+typeName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            if (typeName == null || typeName.Length == 0) {
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "typeName[" + typeName + "]");
            }
            
            // Schema and type name are bound as parameters :1 and :2, not concatenated into the
            // SQL text.
            using (BrisaniaCommand command = new BrisaniaCommand("SELECT CLIENT_INTERNAL.GETUDTMETABYNAME(:1, :2) UDT_META FROM DUAL", conn))
            {
                command.Parameters.Add("1", (object)schemaName);
                command.Parameters.Add("2", (object)typeName);
                using (BrisaniaDataReader reader = command.ExecuteReader())
                {
                    return lookupUdtMetaInternal(reader, conn);
                }
            }
        }
        
        /// <summary>
        /// Returns null without querying when the OID equals UDT_META_OID, ignoring case. The OID
        /// is validated after that check and bound as the single parameter.
        /// </summary>
        public static TbArrayDescriptor lookupUdtMeta(string hexEncodedOID, BrisaniaConnection conn) 
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbArrayDescriptor.lookupUdtMeta", hexEncodedOID, conn);
            }
            if(UDT_META_OID.Equals(hexEncodedOID, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            if (hexEncodedOID == null || hexEncodedOID.Length == 0) {
                throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "OID(hex)[" + hexEncodedOID + "]");
            }
            
            
            using (BrisaniaCommand command = new BrisaniaCommand("SELECT CLIENT_INTERNAL.GETUDTMETA(:1) UDT_META FROM DUAL", conn))
            {
                command.Parameters.Add("1", (object)hexEncodedOID);
                using (BrisaniaDataReader reader = command.ExecuteReader())
                {
                    return lookupUdtMetaInternal(reader, conn);
                }
            }
        }

        /// <summary>
        /// Only the first row is read. An empty result raises MU_UDT_NOT_EXIST before the try
        /// block, so that error is never wrapped as a load failure.
        /// </summary>
        private static TbArrayDescriptor lookupUdtMetaInternal(BrisaniaDataReader reader, BrisaniaConnection conn)
        {
            if (!reader.Read()) 
            {
                throw TbError.newSQLException(TbError.MU_UDT_NOT_EXIST);
            }

            try {
                // The column value is materialized with the UDT-metadata class map and must come
                // back as a UdtMeta.
                object obj = reader.GetValue(0, TbTypeDescriptor.getUdtMeta2ClsMap());
                
                if(!(obj is UdtMeta)) 
                {
                    throw TbError.newSQLException(TbError.MU_UDT_META_DATA_LOAD_FAIL);
                }
                
                UdtMeta udtMeta = (UdtMeta)obj;
                
                UdtInfo udtID = udtMeta.getUdtId();
                int version = udtID.getVersionNo();
                int tobjID = udtID.getTobjID();
                
                var arr = udtMeta.getAttrMetaArr();
                // Only the first attribute entry is used; its TypeNo and Oid become the element
                // type and element name passed to the constructor.
                UdtAttrMeta attrMeta = (UdtAttrMeta)(((object[])arr.getArray())[0]);
                
                string schemaName = udtID.getSchemaName();
                string typeName = udtID.getUdtName();
                string sqlTypeName = schemaName + "." + typeName;

                string elemOID = attrMeta.Oid;
                
                TbArrayDescriptor descriptor = new TbArrayDescriptor(udtID.getTypeNo(), udtID.getOid(), sqlTypeName,
                						attrMeta.TypeNo, elemOID, udtMeta.getElemOrAttrCnt(), conn);

                descriptor.setVersionNo(version);
                descriptor.setTobjID(tobjID);
                
                // Caching under both keys lets a later createDescriptor call by name or by OID
                // return this instance without another query. The name key is built from the
                // schema and type names returned by the server.
                conn.putDescriptor(sqlTypeName, descriptor);
                
                conn.putDescriptor(_DESC_OID_PREFIX + udtID.getOid(), descriptor);
                
                return descriptor;
            } catch (TbOdpException ex) {
                // && binds tighter than ||. A TbOdpException is rethrown unchanged when its code
                // is above SVR_BACKEND_ERROR and at most COMM_ERROR, or when it already is a
                // metadata load failure. Any other TbOdpException is wrapped as
                // MU_UDT_META_DATA_LOAD_FAIL with the original as cause.
                if(ex.ErrorCode <= TbError.COMM_ERROR && ex.ErrorCode > TbError.SVR_BACKEND_ERROR || ex.ErrorCode == TbError.MU_UDT_META_DATA_LOAD_FAIL)
                {
                    throw ex;
                }
                else
                {
                    throw TbError.newSQLException(TbError.MU_UDT_META_DATA_LOAD_FAIL, (Exception)ex);
                }
            }
        }

        /// <summary>
        /// Pairs a fetched UDT value and the type map with this descriptor for reading.
        /// </summary>
        public TbSQLInput toSQLInput(BrisaniaUdt strct, Dictionary<string, Object> map)
        {
            return new TbSQLInput(strct, this, map);
        }

        /// <summary>
        /// The writer receives the connection stored by the constructor.
        /// </summary>
        public TbSQLOutput toSQLOutput()
        {
            return new TbSQLOutput(this, conn);
        }
        
    }
}
