/*
 * Wraps a database user-defined object or collection value as a descriptor plus an attribute
 * array. It converts between that value and application classes that implement
 * IBrisaniaCustomType. Building an instance turns each attribute into a sub-parameter of a
 * command, so the structured value can be serialized attribute by attribute. Conversion runs
 * through state held on the connection: a TbSQLInput or TbSQLOutput is installed there before a
 * custom object's ToCustomObject or FromCustomObject is called, and the static GetValue and
 * SetValue methods read from or write to whichever one is installed. Factories for mapped types
 * are found by scanning the entry assembly once for mapping attributes, then created lazily and
 * cached per SQL type name.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using ixnefen;
using ixnefen.data;
using ixnefen.data.binder;
using ixnefen.err;

namespace Brisania.DataAccess.Types
{
  public class BrisaniaUdt
  {
    public TbStructDescriptor descriptor; 
    public Client.BrisaniaConnection conn;  
    public Client.BrisaniaCommand cmd;
    /// <summary>
    /// Attribute values in descriptor field order; may be null, in which case no sub-parameters are
    /// built.
    /// </summary>
    public object[] attributes;			
    /// <summary>
    /// Holds one parameter per attribute, at the same index as its attribute, filled by
    /// initSubParams.
    /// </summary>
    public Client.BrisaniaCommand subParams;				

    /// <summary>
    /// Maps a UDT name to a dictionary with factoryName, schemaName and typeName entries; it stays
    /// null until setCustomTypeMappings runs, and GetFactory uses that null to decide whether to
    /// build it.
    /// </summary>
    internal static Hashtable s_mapUdtNameToMappingObj = null;
     
    /// <summary>
    /// Leaves every field null; getCustomArray uses instances from this constructor only to carry
    /// an attribute array into toSQLInput.
    /// </summary>
    public BrisaniaUdt()
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
        }
    }

    /// <summary>
    /// Requires a descriptor and a connection, throwing MU_INVALID_PARAMETER otherwise, and builds
    /// subParams from the attributes immediately.
    /// </summary>
    public BrisaniaUdt(TbStructDescriptor desc, Client.BrisaniaConnection conn, Object[] attributes)
    {
      if (desc == null)
        throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "desc=null"); 
      if (conn == null) 
        throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "conn=null");			
      this.descriptor = desc; 
      this.conn = conn;
      this.attributes = attributes; 
      int size = desc.getNumOfFields();
      int[] attributeTypes= desc.getAttributeTypes();
      this.subParams = new Brisania.DataAccess.Client.BrisaniaCommand();															
      this.initSubParams(size, attributeTypes, attributes);
    }

    /// <summary>
    /// Adds exactly one parameter per attribute, so Parameters[i] always refers to the parameter
    /// just added for attributes[i]; attributeTypes must have at least as many entries as
    /// attributes. Null attributes get the null binder whatever their type. Other values get a
    /// binder chosen from the attribute type code and the DB type inferred from the value.
    /// </summary>
    private void initSubParams(int size, int[] attributeTypes, Object[] attributes)
    {
      int attrLen = attributes == null ? 0 : attributes.Length;
      for (int i = 0; i < attrLen; i++) 
      {
        if (attributes[i] == null)
        {
          // Add NULL value to parameters
          subParams.Parameters.Add("sub", attributes[i]);
          subParams.Parameters[i].SerializeHandler = StaticBinder.nullBinder;
        }
        else
        {
          switch (attributeTypes[i])
          {
            // Collection attributes that are already a TbArray carry their own descriptor onto the
            // parameter; any other value is added as is.
            case ATTR_TYPE.ARRAY:
            case ATTR_TYPE.TABLE:
            case ATTR_TYPE.VARRAY:
              if (attributes[i] is TbArray)
              {
                Client.BrisaniaParameter param = new Client.BrisaniaParameter();
                 param.Value = attributes[i];
                 if (attributes[i] is UdtMeta) {
                   param.UdtTypeName = "SYS.UDT_META_T";
                 } else if (attributes[i] is UdtAttrMeta) {
                   param.UdtTypeName = "SYS.ATTR_META_T";
                 } else if (attributes[i] is UdtHierarchyInfo) {
                   param.UdtTypeName = "SYS.HIERARCHY_INFO_T";
                 } else if (attributes[i] is UdtInfo) {
                   param.UdtTypeName = "SYS.UDT_INFO_T";
                 }
                 subParams.Parameters.Add("sub", attributes[i]);
                 subParams.Parameters[i].setTypeDescriptor(((TbArray)attributes[i]).getDescriptor());
              }
              else
              {
                subParams.Parameters.Add("sub", attributes[i]);
              }
              subParams.Parameters[i].SerializeHandler = new StaticBinder().setBinder(attributeTypes[i], subParams.Parameters[i].BrisaniaDbTypefromValue);
              break;
            case ATTR_TYPE.STRUCT:
            case ATTR_TYPE.REF:                        
              // A nested BrisaniaUdt passes through with its own descriptor.
              if (attributes[i] is BrisaniaUdt)
              {
                subParams.Parameters.Add("sub", attributes[i]);
                subParams.Parameters[i].setTypeDescriptor(((BrisaniaUdt)attributes[i]).getDescriptor());                
              }
              else if (attributes[i] is IBrisaniaCustomType)
              {
                // A custom object is first turned into a BrisaniaUdt through toStruct, which needs
                // an SQL type name; that name is chosen here from the runtime class of the value,
                // e.g. a UdtInfo value becomes SYS.UDT_INFO_T.
                Client.BrisaniaParameter param = new Client.BrisaniaParameter();
                param.Value = attributes[i];
                if (attributes[i] is UdtMeta) {
                  param.UdtTypeName = "SYS.UDT_META_T";
                } else if (attributes[i] is UdtAttrMeta) {
                  param.UdtTypeName = "SYS.ATTR_META_T";
                } else if (attributes[i] is UdtHierarchyInfo) {
                  param.UdtTypeName = "SYS.HIERARCHY_INFO_T";
                } else if (attributes[i] is UdtInfo) {
                  param.UdtTypeName = "SYS.UDT_INFO_T";
                }
                Object sql = toStruct(param, conn);
                subParams.Parameters.Add("sub", sql);
                subParams.Parameters[i].setTypeDescriptor(((BrisaniaUdt)sql).getDescriptor());                
              }
              else
              {
                subParams.Parameters.Add("sub", attributes[i]);
              }
              subParams.Parameters[i].SerializeHandler = new StaticBinder().setBinder(attributeTypes[i], subParams.Parameters[i].BrisaniaDbTypefromValue);
              break;
            // Scalar attributes need no type descriptor, only the binder.
            default:
              subParams.Parameters.Add("sub", attributes[i]);
              subParams.Parameters[i].SerializeHandler = new StaticBinder().setBinder(attributeTypes[i], subParams.Parameters[i].BrisaniaDbTypefromValue);
              break;
          }
        }
      }
    }
    
    public Client.BrisaniaCommand getSubParams()
    {
      return this.subParams;
    }
        
    public int getNumOfFields()
    {
       return descriptor.getNumOfFields();
    }

    public Object[] getAttributes()
    {
      return attributes;
    }

    public TbStructDescriptor getDescriptor()
    {
      return descriptor;
    }
    

    public void setAttribute(Object[] attribute)
    {
      this.attributes = attribute;
    }

    /// <summary>
    /// pUdt is not read; the value comes from the TbSQLInput currently installed on the connection,
    /// so this only returns meaningful data inside a ToCustomObject call made after the caller set
    /// con.sqlInput.
    /// </summary>
    public static Object GetValue(Client.BrisaniaConnection con, IntPtr pUdt, int attrIndex)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
        return con.sqlInput.read(attrIndex);
    }

    public static Object GetValue(Client.BrisaniaConnection con, IntPtr pUdt, string attrName)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
        return con.sqlInput.read(attrName);
    }

    public static Object GetValue(Client.BrisaniaConnection con, IntPtr pUdt, int attrIndex, out Object statusArray)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
        statusArray = new Object();
        return new Object();
    }

    public static Object GetValue(Client.BrisaniaConnection con, IntPtr pUdt, string attrName, out Object statusArray)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
        statusArray = new Object();
        return new Object();
    }

    public static bool IsDBNull(Client.BrisaniaConnection con, IntPtr pUdt, int attrIndex)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
        return false;
    }

    public static bool IsDBNull(Client.BrisaniaConnection con, IntPtr pUdt, string attrName)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
        return false;
    }

    /// <summary>
    /// Writes to the TbSQLOutput installed on the connection, which toStruct sets before
    /// FromCustomObject runs.
    /// </summary>
    public static void SetValue(Client.BrisaniaConnection con, IntPtr pUdt, int attrIndex, Object value)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
        con.sqlOutput.write(value, attrIndex);
    }

    public static void SetValue(Client.BrisaniaConnection con, IntPtr pUdt, string attrName, Object value)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
        con.sqlOutput.write(value, attrName);
    }

    public static void SetValue(Client.BrisaniaConnection con, IntPtr pUdt, int attrIndex, Object value, Object statusArray)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
    }

    public static void SetValue(Client.BrisaniaConnection con, IntPtr pUdt, string attrName, Object value, Object statusArray)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
        }
    }

	/// <summary>
	/// Returns null for a null parameter value and the value itself when it is already a
	/// BrisaniaUdt. Otherwise it has a custom object write itself out. Any other value type raises
	/// error -90651 carrying the parameter's text.
	/// </summary>
	public static Object toStruct(Client.BrisaniaParameter x, Client.BrisaniaConnection conn)
	{	
		BrisaniaUdt udt = null;
		if (x.Value != null)
		{ 			 
			if (x.Value is BrisaniaUdt)
			{
				udt = (BrisaniaUdt)x.Value;
			}
			else if(x.Value is IBrisaniaCustomType)
			{
				 IBrisaniaCustomType obj = (IBrisaniaCustomType)x.Value;
				 TbSQLOutput sqlOut = 
                                        TbStructDescriptor.createDescriptor(x.UdtTypeName, conn).toSQLOutput();
				 // Must be set before FromCustomObject, since the object's SetValue calls write
				 // into conn.sqlOutput; getStruct then collects what was written.
				 conn.sqlOutput = sqlOut;
				 obj.FromCustomObject(conn, IntPtr.Zero);		
				 udt = sqlOut.getStruct();
			}
			else
			{
				throw TbError.newSQLException(-90651, Convert.ToString(x));
			}
		}
		return udt;
	}

	/// <summary>
	/// Same dispatch as toStruct, for collections: a custom object is wrapped in a new TbArray
	/// whose descriptor is looked up by UdtTypeName.
	/// </summary>
	public static Object toArray(Client.BrisaniaParameter x, Client.BrisaniaConnection conn)
	{	
		TbArray array = null;
		if (x.Value != null)
		{ 			 
			if (x.Value is TbArray)
			{
				array = (TbArray)x.Value;
			}
			else if(x.Value is IBrisaniaCustomType)
			{
				 array = new TbArray(TbArrayDescriptor.createDescriptor(x.UdtTypeName, conn), conn, x.Value);
			}
			else
			{
				throw TbError.newSQLException(-90651, Convert.ToString(x));
			}
		}
		return array;
	}

    /// <summary>
    /// Picks the class name from the descriptor using the given map, or the connection's type map
    /// only when map is null; a non-null map that yields no class returns this without consulting
    /// the connection.
    /// </summary>
    public object
    toClass(Dictionary<string, Object> map)
    {
	object retobj = this;
	Dictionary<string, Object> map_;
	string cname;
        if (map != null)
	  {
	    map_ = map;
	    cname = descriptor.getClass(map_);
	    if (cname != null)
	      retobj = toClass(cname, map_);
	  }
	else if (conn != null)
	{		    
		map_ = conn.getTypeMap();
	    cname = descriptor.getClass(map_); 
		if (cname != null)
	      retobj = toClass(cname, map_);
	}
	return retobj;	
    }

    /// <summary>
    /// c is resolved with Type.GetType, so it must be a name that method can load, and a class not
    /// implementing IBrisaniaCustomType comes back as a fresh, unfilled instance. Any failure,
    /// including an unresolved name, is rethrown as MU_FAILED_TO_CONVERT.
    /// </summary>
    public object
	toClass(string c, Dictionary<string, object> map)
    {
	if (c == null)
	  return this;
	object structObj = null;
	try 
          {       
            structObj = Activator.CreateInstance(Type.GetType(c));

            if (structObj is IBrisaniaCustomType) 
            {
              // Installed first because ToCustomObject pulls attribute values back through the
              // connection.
              conn.SqlInput = descriptor.toSQLInput(this, map);
              ((IBrisaniaCustomType)structObj).ToCustomObject(conn, IntPtr.Zero);
            }
          }
        catch (Exception ee)
          {
            throw TbError.newSQLException(TbError.MU_FAILED_TO_CONVERT, ee);
          }
        return structObj;
    }

    /// <summary>
    /// Searches the entry assembly for the first class implementing IBrisaniaCustomType whose
    /// mapping attribute names this descriptor's SQL type, fills a new instance from this value and
    /// returns it; returns null if no class matches.
    /// </summary>
    public Object setCustomObj()
    {
      System.Reflection.Assembly assem = System.Reflection.Assembly.Load(System.Reflection.Assembly.GetEntryAssembly().FullName);       
      // Get all classes and check whether it inherits IBrisaniaCustomType.
      Type interfaceType = typeof(IBrisaniaCustomType);
      var assemType = assem.GetTypes();
      var udtcTypeList = new List<Type>();
      foreach(Type ctype in assemType)
      {
        if(interfaceType.IsAssignableFrom(ctype))
        {
          udtcTypeList.Add(ctype);
        }    
      }

      // Check udt class name
      foreach(Type ctype in udtcTypeList)
      {
        Attribute[] attrs = Attribute.GetCustomAttributes(ctype);
        // Iterate through the attribute 
        foreach (Attribute attr in attrs)
        {
          // The as cast gives null for unrelated attributes, so only a mapping attribute can
          // supply a matching name.
          if ( (attr as BrisaniaCustomTypeMappingAttribute)?.UdtTypeName ==  this.descriptor.getSQLTypeName() )
          {
            IBrisaniaCustomType retObj = (IBrisaniaCustomType)Activator.CreateInstance(ctype);
            Dictionary<string, Object> newMap = new Dictionary<string, Object>();
            TbSQLInput sqlInput = this.descriptor.toSQLInput(this, newMap);
            conn.sqlInput = sqlInput; 
            retObj.ToCustomObject(conn, IntPtr.Zero);
            return retObj;
          }
        } 
      }
      return null;
    }

    static object lockObj = new object();
    internal static Hashtable s_mapUdtNameToFactory = new Hashtable();
    /// <summary>
    /// Builds the UDT-name table once, and later calls return as soon as the table exists. A
    /// ReflectionTypeLoadException still yields the types that did load, with null entries skipped
    /// below. Any other failure leaves an empty table in place for the rest of the process.
    /// </summary>
    internal static void
    setCustomTypeMappings()
    {
      lock(lockObj)
      {
        if (s_mapUdtNameToMappingObj != null)
          return;
        Hashtable ht = new Hashtable();

        Type[] t = null;
        try{
          t= System.Reflection.Assembly.GetEntryAssembly().GetTypes();
        }
        catch(ReflectionTypeLoadException e){
          t = e.Types;
        }
        catch(Exception){
        }
        if (t != null)
        {
          foreach(Type type in t)
          {
            if (type == null)
            {
              continue;
            }

            // Keeps types that implement either factory interface and carry a mapping attribute;
            // only the first such attribute is read.
            if (!(type.GetInterface("IBrisaniaCustomTypeFactory") == null
              && type.GetInterface("IBrisaniaArrayTypeFactory") == null))
            {
              BrisaniaCustomTypeMappingAttribute mapAttr = null;
              object[] attrs = type.GetCustomAttributes(typeof(BrisaniaCustomTypeMappingAttribute), false);
              if (attrs.Length == 0)
              {
                continue;
              }
              mapAttr = (BrisaniaCustomTypeMappingAttribute)attrs[0];

              Dictionary<string, string> map = new Dictionary<string, string>();
              map["factoryName"] = type.AssemblyQualifiedName;

              string udtName = mapAttr.UdtTypeName;
              // Splits at the last dot, e.g. HR.ADDR_T gives schema HR and type ADDR_T, and A.B.C
              // gives schema A.B and type C; the key rebuilt from the parts equals the original
              // name. A later type with the same name replaces the earlier entry.
              int i = udtName.LastIndexOf('.');
              string name;
              if (i != -1)
              {
                string schema = udtName.Substring(0, i);
                string type_ = udtName.Substring(i+1);
                map["schemaName"] = schema;
                map["typeName"] = type_;
                name = schema + "." + type_;
              }
              else
              {
                name = map["typeName"] = udtName;
              }

              ht[name] = map;
            }
          }
        }
        s_mapUdtNameToMappingObj = ht;
      }
    }

    /// <summary>
    /// Looks up the cache by the full SQL name first. On a miss it builds the mapping table if
    /// needed, then tries the full name and falls back to the part after the last dot, so a mapping
    /// declared without a schema matches any schema. The factory is created once and cached under
    /// the full name. No mapping raises InvalidOperationException, and an unloadable factory type
    /// throws from Type.GetType.
    /// </summary>
    internal static object
    GetFactory(TbTypeDescriptor desc)
    {
      var sqlName = desc.getSQLTypeName();
      var name = "";

      int i = sqlName.LastIndexOf('.');
      if (i != -1)
      {
        name = sqlName.Substring(i+1);
      }

      object factory = s_mapUdtNameToFactory[sqlName];
      if (factory == null)
      {
        // lock is re-entrant, so calling setCustomTypeMappings while holding the same lockObj does
        // not block.
        lock(lockObj)
        {
          if (s_mapUdtNameToMappingObj == null)
          {
            setCustomTypeMappings();
          }
          var map = (Dictionary<string, string>)(s_mapUdtNameToMappingObj[sqlName] ?? s_mapUdtNameToMappingObj[name]);
          if (map != null)
          {
            factory = Activator.CreateInstance(Type.GetType(map["factoryName"], true));	
            s_mapUdtNameToFactory[sqlName] = factory;
          }
          else
          {
            throw new System.InvalidOperationException(
              "User-defined type mapping for '" + sqlName + "' is not specified or is invalid");
          }
        }
      }
      return factory;
    }

    /// <summary>
    /// Creates the target object from the type's factory and builds a member map from public fields
    /// and properties that carry BrisaniaObjectMappingAttribute. An index of -1 means mapping by
    /// name, which must then be non-empty, keyed name to member type; otherwise the index as a
    /// string is the key. Two members with the same key make Dictionary.Add throw.
    /// </summary>
    internal static object 
    getCustomObject(TbStructDescriptor desc, Object obj)
    {
      object retObj = ((IBrisaniaCustomTypeFactory)BrisaniaUdt.GetFactory(desc)).CreateObject();
      MemberInfo[] mem = retObj.GetType().GetMembers((BindingFlags.Instance | BindingFlags.Public));

      Dictionary<string, object> new_map = new Dictionary<string, object>();
			
      for (int i = 0 ; i < mem.Length ; i++)
      {
        if (mem[i].MemberType == MemberTypes.Field || mem[i].MemberType == MemberTypes.Property)
        {
          object[] attr = mem[i].GetCustomAttributes(typeof(BrisaniaObjectMappingAttribute), true);

          if (attr.Length == 0) continue;
          

          int attrIdx = ((BrisaniaObjectMappingAttribute)attr[0]).AttributeIndex;
              	
          if (attrIdx == -1)
          {
            string name = ((BrisaniaObjectMappingAttribute)attr[0]).AttributeName;
            if (name == null || name == "")
            {
              throw new System.InvalidOperationException();
            }
            Type memType = mem[i].MemberType == MemberTypes.Field ? ((FieldInfo)mem[i]).FieldType : ((PropertyInfo)mem[i]).PropertyType;
            new_map.Add(name, memType);
          }
          else
          {
            new_map.Add(Convert.ToString(attrIdx), mem[i].GetType());
          }
        }
      }
      TbSQLInput sqlInput;

      sqlInput = desc.toSQLInput((BrisaniaUdt)obj, new_map);
      
      // The input must be on the connection before ToCustomObject, whose GetValue calls read from
      // it.
      desc.conn.sqlInput = sqlInput;

      ((IBrisaniaCustomType)retObj).ToCustomObject(desc.conn, IntPtr.Zero);
      return retObj;
    }

    /* getCustomArray -- 
        converts obj, an array object, into an object of the mapped custom type. */ 
    internal static object
    getCustomArray(TbArrayDescriptor desc, Object obj)
    {
      if (!(obj is TbArray))
      {
        throw TbError.newSQLException(-90651, Convert.ToString(obj));
      }
      TbArray array = (TbArray)obj;
      // The factory is used both as an array factory and as an object factory, so it must
      // implement both interfaces or the casts below fail.
      object factory = GetFactory(desc);		

      Object[] retObjArr = (Object[])((IBrisaniaArrayTypeFactory)factory).CreateArray(array.length());
      object retObj =((IBrisaniaCustomTypeFactory)factory).CreateObject();
      
      // For elements that are not objects, the raw elements are passed on unchanged, wrapped in a
      // descriptor-less BrisaniaUdt only to build the input.
      if (desc.getElementType() != TbMessageType.TB_TYPECODE_OBJECT)
      {
        retObjArr = array.elements;
        BrisaniaUdt temp = new BrisaniaUdt();
        temp.setAttribute(retObjArr);
        desc.conn.sqlInput = desc.toSQLInput(temp, null);
      }
      else
      {      
        // Each element is converted to its custom class first. Each getCustomObject call replaces
        // conn.sqlInput, which is why the collection's own input is installed only after the loop.
        for(int i=0; i < array.length(); i++)
        {
          retObjArr[i] = BrisaniaUdt.getCustomObject(desc.getElementDesc(), array.elements[i]);
        }
    
        TbStructDescriptor sinner = TbStructDescriptor.createDescriptor(0,
            desc.getElementTypeName(), desc.conn);
        BrisaniaUdt stemp = new BrisaniaUdt();
        stemp.setAttribute(retObjArr);
        desc.conn.sqlInput = sinner.toSQLInput(stemp, null);
      }
      
      ((IBrisaniaCustomType)retObj).ToCustomObject(desc.conn, IntPtr.Zero);

      return retObj;
    }
  }
}
