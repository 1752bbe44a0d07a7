/*
 * Describes one bound value for a database command: its name, direction, size, precision, scale,
 * source-column mapping and value, plus three linked type codes, a DbType, a BrisaniaDbType and an
 * integer code exposed as TbDbType. The Value, DbType and BrisaniaDbType setters keep these codes
 * in step through the DataType helper. A type set by hand wins; otherwise the type inferred from
 * the assigned value is adopted. Two flags record which type was set by hand, so the order of
 * assignments matters, and the constructors set the type before assigning Value. Other members
 * hold grids of BrisaniaUdt and TbArray values, a single array value, a type descriptor and a
 * reader.
 */
using System;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.Reflection;

using ixnefen;
using ixnefen.data;

namespace Brisania.DataAccess.Client
{
	public class BrisaniaParameter : DbParameter, IDisposable, ICloneable
	{
		private BrisaniaDbType oracleDbType;	// internal representation of the type
		private DbType dbType = DbType.Object;
		private ParameterDirection direction = ParameterDirection.Input;

		/// <summary>
		/// Type that DataType.getTypes inferred from the most recent non-null Value assigned while
		/// the direction was Input or InputOutput; it replaces oracleDbType only when neither type
		/// flag is set.
		/// </summary>
		private BrisaniaDbType oracleDbTypefromValue;
		private BrisaniaDbType oracleDbTypeEx;
		/// <summary>
		/// Integer code read through TbDbType. The Value, DbType and BrisaniaDbType setters write
		/// it, and so can callers through the internal setter, so its final value depends on the
		/// order of those assignments.
		/// </summary>
		private int tbDbType;
		private Type netType;

		/// <summary>
		/// Set by the DbType setter. Together with isBrisaniaDbTypeExplicitSet it decides whether a
		/// non-null Value may replace the types and which branch a null Value takes; neither flag
		/// is ever cleared in this class.
		/// </summary>
		private bool isDbTypeExplicitSet = false;
		private bool isBrisaniaDbTypeExplicitSet = false;
		/// <summary>
		/// When true, TbDirection reports 8 whatever the direction is.
		/// </summary>
		private bool isDeffered = false;
		private bool isNullable = false;

		private string paramName;
		private string sourceColumn;

		private int length;
		private int ordinal;

		private Object value;

		/// <summary>
		/// 250 marks precision and scale as unset. Every constructor except the ten-argument one
		/// starts here, the public getters report 250 as 0, and InternalPrecision and InternalScale
		/// expose the raw byte.
		/// </summary>
		private byte precision;
		private byte scale;

		private int size;
		private int offset = 0;
		private int[] arrayBindSize;
		private BrisaniaParameterStatus[] arrayBindStatus;
		private BrisaniaCollectionType collectionType;

		private bool sourceColumnNullMapping = false;
		private DataRowVersion sourceVersion = DataRowVersion.Current;
		private BrisaniaParameterStatus status;
		private string udtTypeName;

		private ixnefen.data.binder.Binder serializeHandler;
		private BrisaniaDataReader dataReader;

		private TbTypeDescriptor typeDesc;
		/// <summary>
		/// Allocated on the first setParamStruct call, sized from that call's indices, and never
		/// resized afterwards.
		/// </summary>
		private Types.BrisaniaUdt[,] paramStruct;
		private TbArray[,] paramArray;
		private TbArray arrayValue;
		private bool isReturning;

		/// <summary>
		/// Guards Dispose so that a second call returns at once.
		/// </summary>
		private bool m_disposed;
		
		/// <summary>
		/// Starts as Varchar2/String without setting either type flag. Assigning a null Value
		/// therefore takes the last null branch (Varchar2, String, code 3), and a later non-null
		/// Input value replaces both types with those inferred from it.
		/// </summary>
		public BrisaniaParameter()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
			this.oracleDbType	= BrisaniaDbType.Varchar2;
			this.dbType         = DbType.String;
			this.paramName		= string.Empty;
			this.precision		= (byte)250;
			this.scale			= (byte)250;

			this.Value			= null;
		}
		
		public BrisaniaParameter(string parameterName, BrisaniaDbType type)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, parameterName, type);
			this.precision			= (byte)250;
			this.scale				= (byte)250;

			this.paramName			= parameterName;
			this.oracleDbType		= type;
			this.dbType				= DataType.getDbType(oracleDbType);
			this.isBrisaniaDbTypeExplicitSet	= true;

			// Value is assigned after the type and the flag because its setter reads both. With
			// the flag set, a null Value takes the branch that derives dbType and tbDbType from
			// the given type.
			this.Value				= null;
		}

		/// <summary>
		/// No type is given, so the Value setter infers oracleDbType and dbType from objValue when
		/// it is neither null nor DBNull. For null, the setter's last null branch has already
		/// chosen Varchar2, and the check below only runs for a true null, because DBNull.Value is
		/// stored as a non-null object.
		/// </summary>
		public BrisaniaParameter(string parameterName, object objValue)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, parameterName, objValue);
			this.precision		= (byte)250;
			this.scale			= (byte)250;

			this.paramName		= parameterName;
			this.Value			= objValue;
			if(this.value == null)
				this.oracleDbType = BrisaniaDbType.Varchar2;

		}
		
		public BrisaniaParameter(string parameterName, BrisaniaDbType type, int size)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, parameterName, type, size);
			this.precision      = (byte)250;
			this.scale          = (byte)250;

			this.paramName		= parameterName;
			this.oracleDbType	= type;
			this.size			= size;
			this.dbType			= DataType.getDbType(oracleDbType);
			this.isBrisaniaDbTypeExplicitSet	= true;

			this.Value			= null;
		}

		public BrisaniaParameter(string parameterName, BrisaniaDbType type, ParameterDirection dir)
		{
		    if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, parameterName, type, dir);
			this.precision          = (byte)250;
			this.scale              = (byte)250;

			this.paramName			= parameterName;
			this.oracleDbType		= type;
			this.direction			= dir;
			this.dbType				= DataType.getDbType(oracleDbType);
			this.isBrisaniaDbTypeExplicitSet		= true;

			this.Value				= null;
		}

		/// <summary>
		/// Value is not assigned here, so netType stays null and tbDbType stays 0 until Value is
		/// set.
		/// </summary>
		public BrisaniaParameter(string parameterName, BrisaniaDbType type, int size, string srcColumn)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, parameterName, type, size, srcColumn);
			this.precision		= (byte)250;
			this.scale			= (byte)250;

			this.paramName		= parameterName;
			this.oracleDbType	= type;
			this.size			= size;
			this.sourceColumn	= srcColumn;
			this.dbType			= DataType.getDbType(oracleDbType);
			this.isBrisaniaDbTypeExplicitSet	= true;
		}

		public BrisaniaParameter(string parameterName, BrisaniaDbType type, int size, object objValue, ParameterDirection dir)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, parameterName, type, size, objValue, dir);
			this.precision		= (byte)250;
			this.scale			= (byte)250;

			this.paramName		= parameterName;
			this.oracleDbType	= type;
			this.size			= size;
			this.direction		= dir;
			this.isBrisaniaDbTypeExplicitSet	= true;
			this.Value			= objValue;
			// dbType is derived from the given type after Value runs, so it ends as that type's
			// mapping whatever the value's own type is.
			this.dbType			= DataType.getDbType(oracleDbType);
		}		

		public BrisaniaParameter(string parameterName, BrisaniaDbType type, object objValue, ParameterDirection dir)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, parameterName, type, objValue, dir);
			this.precision		= (byte)250;
			this.scale			= (byte)250;

			this.paramName		= parameterName;
			this.oracleDbType	= type;
			this.direction		= dir;
			this.isBrisaniaDbTypeExplicitSet	= true;
			this.Value			= objValue;
			this.dbType			= DataType.getDbType(oracleDbType);
		}

		/// <summary>
		/// Takes precision and scale exactly as passed, with no 250 default; Clone builds its copy
		/// through this form.
		/// </summary>
		public BrisaniaParameter(string parameterName, BrisaniaDbType type, int size, ParameterDirection dir, bool isNullable, byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object obj)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, parameterName, type, size, dir, isNullable, precision, scale, srcColumn, srcVersion, obj);
			this.paramName			= parameterName;
			this.oracleDbType		= type;
			this.size				= size;
			this.direction			= dir;
			this.isNullable			= isNullable;
			this.precision			= precision;
			this.scale				= scale;
			this.sourceColumn		= srcColumn;	
			this.sourceVersion		= srcVersion;
			this.isBrisaniaDbTypeExplicitSet	= true;
			this.Value				= obj;
			this.dbType				= DataType.getDbType(oracleDbType);
		}

		[
		DefaultValue(""),
		Browsable(false)
		]
		public int[] ArrayBindSize
		{
			get 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, "Not implemented.");
				return this.arrayBindSize; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value, "Not implemented.");
				this.arrayBindSize = value;
			}
		}

		[
		DefaultValue(""),
		Browsable(false)
		]
		public BrisaniaParameterStatus[] ArrayBindStatus
		{
			get 
			{
				return this.arrayBindStatus; 
			}
			set 
			{ 
				this.arrayBindStatus = value; 
			}
		}

		[
		Browsable(false)
		]
		public BrisaniaCollectionType CollectionType
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, collectionType);
				return this.collectionType; 
			}
			set
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.collectionType = value; 
			}
		}

		[
		Description(""),
		Category("Data"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public override DbType DbType
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, dbType);
				return this.dbType;
			}
			set
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.dbType = value;
				this.oracleDbType = DataType.getBrisaniaDbType(dbType);	// need to set because Entity/DAAB wouldn't set oracleDbType
				// Works from the current Value. A string Value with StringFixedLength or
				// AnsiStringFixedLength sets tbDbType to 2, other cases leave tbDbType unchanged,
				// and a null Value leaves netType as it was.
				if (Value != null)
				{
					netType = DataType.getNetTypeFromValue(Value);
					if (netType == typeof(System.String))
					{
						if ((dbType == DbType.StringFixedLength) || (dbType == DbType.AnsiStringFixedLength))
						{
							tbDbType = 2;
						}
					}
				}
				// The BrisaniaDbType flag is not cleared here. Once both setters have run, a null
				// Value falls through to the Varchar2/String branch in the Value setter, unless
				// the type is RefCursor.
				isDbTypeExplicitSet = true;
			}
		}

		[
		DefaultValue(0),
		Browsable(false)
		]
		public int Offset
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, offset);
				return this.offset;
			}
			set
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.offset = value; 
			}
		}

		[
		Description(""),
		Category("Data")
		]
		public BrisaniaDbType BrisaniaDbType
		{
			get 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, oracleDbType);
				return this.oracleDbType; 
			}
			set 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);

				this.oracleDbType = value; 

				// setting OracleDbType should cascade the DbType
				// setting OracleDbType will override a DbType setting
				// setting ODT.ODT and DbType.ODT equiv
				this.dbType = DataType.getDbType(oracleDbType);

				// For a string Value, Char and NVarchar2 replace tbDbType with the code
				// DataType.getDataType gives for the new type; other types keep the code from the
				// last Value assignment.
				if (Value != null)
				{
					netType = DataType.getNetTypeFromValue(Value);
					if(oracleDbType == BrisaniaDbType.Char)
					{
						if(netType == typeof(System.String))
						{
							tbDbType = DataType.getDataType(oracleDbType);
						}
					}
					if(oracleDbType == BrisaniaDbType.NVarchar2)
					{
						if(netType == typeof(System.String))
						{
							tbDbType = DataType.getDataType(oracleDbType);
						}
					}
				}

				// From now on, a non-null Value no longer replaces oracleDbType or dbType.
				isBrisaniaDbTypeExplicitSet = true;
			}
		}

		[
		Description(""),
		Category("Data"),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DbProviderSpecificTypeProperty(true)
		]
		public BrisaniaDbType BrisaniaDbTypeEx
		{
			get 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, oracleDbTypeEx);
				return this.oracleDbTypeEx; 
			}
			set 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.oracleDbTypeEx = value; 
			}
		}

		public override ParameterDirection Direction
		{
			get 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, direction);
				return this.direction; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.direction = value; 
			}
		}

		public override bool IsNullable
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, isNullable);
				return this.isNullable; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.isNullable = value; 
			}
		}

		public override string ParameterName
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, paramName);
				return this.paramName; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.paramName = value; 
			}
		}

		[
		Description(""),
		Category("Data"),
		DefaultValue(0)
		]
		public byte Precision
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, precision);
				// 250 stands for unset and is reported as 0. For example, a parameter built with
				// the two-argument constructor reads Precision 0 while InternalPrecision reads
				// 250.
				return (((this.precision == 250)) ? (byte)((0)) : this.precision);
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.precision = value; 
			}
		}

		internal byte InternalPrecision
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, precision);
				return this.precision; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.precision = value; 
			}
		}

		[
		Description(""),
		Category("Data"),
		DefaultValue(0)
		]
		public byte Scale
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, scale);
				// Same 250-as-unset rule as Precision; InternalScale returns the raw byte.
				return (((this.scale == 250)) ? (byte)(0) : this.scale);
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.scale = value; 
			}
		}

		internal byte InternalScale
		{
			get 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, scale);
				return this.scale; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.scale = value; 
			}
		}

		[
		Description(""),
		Category("Data"),
		DefaultValue(0)
		]
		public override int Size
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, size);
				return this.size; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.size = value; 
			}
		}

		public override string SourceColumn
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, sourceColumn);
				return this.sourceColumn; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.sourceColumn = value; 
			}
		}

		public override DataRowVersion SourceVersion
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, sourceVersion);
				return this.sourceVersion; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.sourceVersion = value; 
			}
		}

		public override bool SourceColumnNullMapping
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, sourceColumnNullMapping);
				return this.sourceColumnNullMapping; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.sourceColumnNullMapping = value; 
			}
		}

		[
		Browsable(false)
		]
		public BrisaniaParameterStatus Status
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, status);
				return this.status; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.status = value; 
			}
		}
	 
		[
		DefaultValue(""),
		Description(""),
		Category("Data")
		]
		public string UdtTypeName
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, udtTypeName);
				return this.udtTypeName; 
			}
			set 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.udtTypeName = value; 
			}
		}

		public override object Value 
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				return this.value;
			}
			set 
			{ 
				// Inside this setter, value is the incoming argument and the field is reached only
				// as this.value. The field is stored last, so during the type work below the Value
				// getter still returns the previous value.
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);

				DbType tmpDbType = 0;

				// DBNull.Value is handled the same as null and goes to the null branches.
				if ((value != null) && (value != DBNull.Value))
				{
					netType = DataType.getNetTypeFromValue(value);

					// Output and ReturnValue skip inference, so tmpDbType stays 0 and tbDbType
					// keeps its earlier code.
					if ((direction == ParameterDirection.Input) || (direction == ParameterDirection.InputOutput))
					{
						DataType.getTypes(netType, oracleDbType, ref tmpDbType, ref tbDbType, ref oracleDbTypefromValue);
					}
					// An explicitly set NVarchar2 or NChar overrides the code inferred from the
					// value.
					if(isBrisaniaDbTypeExplicitSet)
					{
						if((oracleDbType == BrisaniaDbType.NVarchar2) || (oracleDbType == BrisaniaDbType.NChar))
						{
							tbDbType = DataType.getDataType(oracleDbType);
						}
					}
					// The inferred types are adopted only when no type was set by hand, the
					// direction is not Output and the current type is not Decimal. For example,
					// new BrisaniaParameter("p", 5) sets no flag, so unless oracleDbType is
					// Decimal it and dbType become what DataType.getTypes derives for an int.
					if ((direction != ParameterDirection.Output) && !isDbTypeExplicitSet && !isBrisaniaDbTypeExplicitSet && (oracleDbType != BrisaniaDbType.Decimal))
					{
						this.oracleDbType = oracleDbTypefromValue;
						this.dbType = tmpDbType;
					}
				}
				else
				{
					// For a null Value, RefCursor is checked first and keeps its type whatever the
					// flags are. Otherwise the single flag that is set drives the other type, and
					// with neither flag or both flags set the parameter falls back to
					// Varchar2/String.
					this.netType = typeof(System.DBNull);

					if (oracleDbType == BrisaniaDbType.RefCursor)
					{
						dbType = DbType.Object;
						tbDbType = 16;
					}
					else if (isBrisaniaDbTypeExplicitSet && !isDbTypeExplicitSet)
					{
						dbType = DataType.getDbType(oracleDbType);
						tbDbType = DataType.getDataType(oracleDbType);
					}
					else if (isDbTypeExplicitSet && !isBrisaniaDbTypeExplicitSet)
					{
						oracleDbType = DataType.getBrisaniaDbType(dbType);
						tbDbType = DataType.getDataType(oracleDbType);
					}
					else
					{
						oracleDbType = BrisaniaDbType.Varchar2;
						dbType = DbType.String;
						tbDbType = 3;
					}

				}

				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, netType.ToString(), oracleDbType, tmpDbType, tbDbType, oracleDbTypefromValue);

				this.value = value; 
			}
		}

		internal int Ordinal 
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, ordinal);
				return this.ordinal; 
			}
			set 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				this.ordinal = value; 
			}
		}

		public override string ToString()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
			// A null name is returned as an empty string.
			return ((paramName != null) ? paramName : String.Empty);
		}

		public override void ResetDbType()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, "Not Implemented.");
		}

		public void ResetBrisaniaDbType()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, "Not Implemented.");
		}

		internal BrisaniaDbType BrisaniaDbTypefromValue
		{
			get 
			{
				return oracleDbTypefromValue; 
			}
		}

		internal int TbDbType
		{
			get 
			{
				return tbDbType; 
			}
			set
			{
				this.tbDbType = value;
			}
		}

		internal Type NetType
		{
			get 
			{
				return netType; 
			}
			set
			{
				this.netType = value;
			}
		}

		internal ixnefen.data.binder.Binder SerializeHandler
		{
			get 
			{
				return serializeHandler; 
			}
			set
			{
				this.serializeHandler = value;
			}
		}

        /// <summary>
        /// Maps the direction to an integer code. The deferred flag is checked first (8), then
        /// Input gives 1, InputOutput gives 4, and every other direction, Output and ReturnValue
        /// included, gives 2.
        /// </summary>
        internal int TbDirection
        {
            get
            {
                if (isDeffered)
                    return 8;

                if (direction == ParameterDirection.Input)
                    return 1;
                else if (direction == ParameterDirection.InputOutput)
                    return 4;
                else
                    return 2;
            }
        }

        internal bool IsDeffered
        {
            get
            {
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, isDeffered);
                return isDeffered;
            }
            set
            {
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
                isDeffered = value;
            }
        }

        internal bool IsDbTypeExplicitSet
		{ 
			get 
			{ 
				return isDbTypeExplicitSet; 
			}
		}

		public object Clone()
		{
			// Rebuilds through the ten-argument constructor. That constructor marks the type as
			// explicitly set even if the source inferred it, and recomputes dbType from
			// BrisaniaDbType. InternalPrecision and InternalScale carry the 250 marker across.
			// Members not passed, such as Offset, CollectionType, the array-bind settings, Status,
			// UdtTypeName and the type descriptor, start at their defaults in the copy.
			return new BrisaniaParameter(ParameterName, BrisaniaDbType, Size, Direction, IsNullable, InternalPrecision, InternalScale, SourceColumn, SourceVersion, Value);
		}

		public void Dispose()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
			Dispose(true);
		}

		/// <summary>
		/// Holds no other state to release: it only records the disposal and suppresses
		/// finalization, and a second call returns early.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (m_disposed) return;
			m_disposed = true;
			GC.SuppressFinalize(this);
		}

		internal BrisaniaDataReader DataReader
		{
			get 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
				return dataReader; 
			}
			set 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
				dataReader = value; 
			}
		}

		public TbTypeDescriptor getTypeDescriptor()
		{
			return typeDesc;
		}

		public void setTypeDescriptor(TbTypeDescriptor desc)
		{
			this.typeDesc = desc;
		}

		public Types.BrisaniaUdt getParamStruct(int rowIndex, int columnIndex)
		{
			// Throws if setParamStruct has never run, because the array is created there.
			return paramStruct[rowIndex, columnIndex];
		}

		public void setParamStruct(int rowIndex, int columnIndex, Types.BrisaniaUdt val)
		{
			try
			{
				// Allocates only on the first call. For example, a first call with (2, 3) creates
				// a 3-by-4 array; a later call with (3, 0) falls outside it, and the
				// IndexOutOfRangeException is rethrown to the caller.
				if (paramStruct == null)
					paramStruct = new Types.BrisaniaUdt[rowIndex + 1, columnIndex + 1];

				paramStruct[rowIndex, columnIndex] = val;
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		public void setParamArray(int rowIndex, int columnIndex, TbArray val)
		{
			try
			{
				// Same lazy sizing as setParamStruct: the first call's indices fix the bounds of
				// paramArray for good.
				if (paramArray == null)
					paramArray = new TbArray[rowIndex + 1, columnIndex + 1];

				paramArray[rowIndex, columnIndex] = val;
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		public TbArray getArrayValue()
		{
			// A single TbArray, kept apart from the per-row paramArray grid filled by
			// setParamArray.
			return this.arrayValue;
		}

		public void setArrayValue(TbArray arr)
		{
			this.arrayValue = arr;
		}

		internal bool IsReturning
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, isReturning);
				return isReturning;
			}
			set
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
				isReturning = value;
			}
		}
	}
}
