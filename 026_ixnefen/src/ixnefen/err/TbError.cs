/*
 * Defines the driver's error vocabulary and the static helpers that turn an error number into
 * message text and a TbOdpException. Two-character SQL state class constants and negative driver
 * error numbers, grouped by subsystem, are the inputs. Two resource bundles, built once when the
 * type initializes, map a number to its message text and to its SQL state text. getMsg and
 * getSQLState read those bundles and fall back to a "not found" sentence when a lookup fails. The
 * newSQLException overloads build the final text, appending an optional detail after " - ", and
 * funnel into makeSQLException, which creates the exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using ixnefen.util;

namespace ixnefen.err
{
	/// <summary>
	/// TbŹ«·»“¼(°ąĘŁ¹®ĄŚøÆ)ČÆ·æ Ę÷°śĄ» »ż¼ŗÇĻ“Ā ĮųĮ”Ąŗ “Ü“ē“ćĄĢ “øĄē »ē¶÷
	/// 
	/// Runtime (90100 ~ 90111)
	///                                                       
	/// Resource (90200 ~ 90299)
	/// </summary>
	public class TbError
	{
		/// <summary>
		/// Message Ę÷°śĄĒ °į·Ī
		/// odp_driverĄĒ “Łøą °“Ć¼°” °°ĄĢ »ēæėĒĻ±ā À§ĒŲ ŗÆ¼öø¦ static final·Ī º¹ĮŌ.
		/// </summary>
		const string ODP_ERROR_FILE = @"Brisania.DataAccess.ixnefen.err.Message_gen.properties";

		/// <summary>
		/// SqlState Ę÷°śĄĒ °į·Ī
		/// </summary>
		const string SQL_STATE_FILE = @"Brisania.DataAccess.ixnefen.err.SqlState_gen.properties";

		/// <summary>
		/// Internal Error Starting Number
		/// </summary>
		const int ERROR_INTERNAL = 500000;

		/// <summary>
		/// SqlState are defined in "X/Open Structured Query Language Specification.
		/// </summary>
		public const string SQL_STATE_SUCCESS                  = "00";
		/// <summary>
		/// Each SQL state here is only the two-character class, the first two characters of a
		/// five-character SQLSTATE, with "00" for success, "01" for a warning and "02" for no data.
		/// Because these are const, their values are copied into any calling assembly at compile
		/// time, so changing one means recompiling its callers.
		/// </summary>
		public const string SQL_STATE_WARNING                  = "01";
		public const string SQL_STATE_NO_DATA                  = "02";
		public const string SQL_STATE_ERROR_INCOMPLE           = "03";
		public const string SQL_STATE_ERROR_DYNAMIC            = "07";
		public const string SQL_STATE_ERROR_CONNECTION         = "08";
		public const string SQL_STATE_ERROR_FEATURE_NOT_SUPPORT= "0A";
		public const string SQL_STATE_ERROR_INVALID_TRANSACTION_INIT = "0B";
		public const string SQL_STATE_ERROR_INVALID_TARGET_TYPE      = "0D";
		public const string SQL_STATE_ERROR_IVALID_SCHEMA_NAME       = "0E";
		public const string SQL_STATE_ERROR_LOCATOR                  = "0F";
		public const string SQL_STATE_ERROR_REFERENCE_TO_NULL_TABLE_VALUE = "0G";
		public const string SQL_STATE_ERROR_INVALID_SQL_STATE             = "0H";
		public const string SQL_STATE_ERROR_RESIGNAL                      = "0K";
		public const string SQL_STATE_ERROR_INVALID_GRANTOR               = "0L";
		public const string SQL_STATE_ERROR_TYPE_MISMATCH                 = "0N";
		public const string SQL_STATE_ERROR_INVALID_ROLE                  = "0P";
		public const string SQL_STATE_ERROR_RESULTSET_NOT_CREATED         = "0Q";
		public const string SQL_STATE_ERROR_CURSOR_ALLOCATED              = "0R";
		/// <summary>
		/// The classes from "20" onward are error conditions. Letters appear as well as digits, so
		/// compare these values as strings and never parse them as numbers.
		/// </summary>
		public const string SQL_STATE_ERROR_CASE_NOT_FOUND                = "20";
		public const string SQL_STATE_ERROR_CARDINALITY_VIOLATION         = "21";
		public const string SQL_STATE_ERROR_DATA                          = "22";
		public const string SQL_STATE_ERROR_INTEGRITY_CONSTRAINT_VIOLATION= "23";
		public const string SQL_STATE_ERROR_INVALID_CURSOR_STATE          = "24";
		public const string SQL_STATE_ERROR_INVALID_TRANSACTION_STATE     = "25";
		public const string SQL_STATE_ERROR_INVALID_SQL_STATEMENT_NAME    = "26";
		public const string SQL_STATE_ERROR_TRIGGERED_DATA_CHANGE_VIOLATION= "27";
		public const string SQL_STATE_ERROR_INVALID_AUTH                  = "28";
		public const string SQL_STATE_ERROR_DIRECT_SQL_SYNTAX             = "2A";
		public const string SQL_STATE_ERROR_DEPENDENT_PRIVILEGE           = "2B";
		public const string SQL_STATE_ERROR_INVALID_CHARSET               = "2C";
		public const string SQL_STATE_ERROR_INVALID_TRANSACTION_TERM      = "2D";
		public const string SQL_STATE_ERROR_INVALID_CONNECTION_NAME       = "2E";
		public const string SQL_STATE_ERROR_SQL_ROUTINE                   = "2F";
		public const string SQL_STATE_ERROR_INVALID_SQL_STATEMENT         = "30";
		public const string SQL_STATE_ERROR_INVALID_TARGET_VALUE          = "31";
		public const string SQL_STATE_ERROR_INVALID_SQL_DESCRIPTOR_NAME   = "33";
		public const string SQL_STATE_ERROR_INVALID_CURSOR_NAME           = "34";
		public const string SQL_STATE_ERROR_INVALID_CONDITION_NUMBER      = "35";
		public const string SQL_STATE_ERROR_CURSOR_SENSITIVITY            = "36";
		public const string SQL_STATE_ERROR_DYNAMIC_SQL_SYNTAX            = "37";
		public const string SQL_STATE_ERROR_EXTERNAL_ROUTINE              = "38";
		public const string SQL_STATE_ERROR_EXTERNAL_ROUTINE_INVOCATION   = "39";
		public const string SQL_STATE_ERROR_SAVEPOINT                     = "3B";
		public const string SQL_STATE_ERROR_AMBIGUOUS_CURSOR_NAME         = "3C";
		public const string SQL_STATE_ERROR_INVALID_CATALOG_NAME          = "3D";
		public const string SQL_STATE_ERROR_INVALID_SCHEMA_NAME           = "3F";
		public const string SQL_STATE_ERROR_INVALID_UDT_INSTANCE          = "3G";
		public const string SQL_STATE_ERROR_TRANSACTION_ROLLBACK          = "40";
		public const string SQL_STATE_ERROR_SYNTAX_OR_ACCESS_RULE         = "42";
		public const string SQL_STATE_ERROR_CHECK_OPTION_VIOLATION        = "44";
		public const string SQL_STATE_ERROR_UNHANDLED_USER_DEFINED        = "45";
		public const string SQL_STATE_ERROR_OPERATION_ABORT               = "70";
		
		/// <summary>
		/// H1 to H9 and then HA to HF continue one series, so P10 maps to "HA" rather than "H10"
		/// and every value stays two characters long.
		/// </summary>
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P1     = "H1";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P2     = "H2";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P3     = "H3";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P4     = "H4";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P5     = "H5";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P6     = "H6";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P7     = "H7";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P8     = "H8";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P9     = "H9";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P10    = "HA";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P11    = "HB";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P12    = "HC";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P13    = "HD";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P14    = "HE";
		public const string SQL_STATE_ERROR_SQL_MULTIMEDIA_P15    = "HF";
		
		/// <summary>
		/// HY, HZ and IM are separate classes and not part of the H1 to HF series, even though HY
		/// and HZ share its leading letter.
		/// </summary>
		public const string SQL_STATE_ERROR_CLI_SPECIFIC_CONDITION= "HY";
		public const string SQL_STATE_ERROR_REMOTE_DATABASE       = "HZ";
		public const string SQL_STATE_ERROR_ODBC                  = "IM";

		/// <summary>
		/// The driver numbers below sit just under this base in hundred-wide groups. For example,
		/// RESOURCE_LOAD_FAIL is -90000 - 200 = -90200, and COMM_ERROR is -90000 - 400 = -90400.
		/// </summary>
		public const int ERROR_JDBC_BASE = -90000;

		/// <summary>
		/// ODP_DIRVER Error Message Number.
		/// Message Ę÷°śæ” Et%³».
		/// </summary>
		public readonly static int RUNTIME_ERROR               = -90100;
		
		/// <summary>
		/// Resource
		/// </summary>
		public readonly static int RESOURCE_LOAD_FAIL          = -90200;
		/// <summary>
		/// Unlike the const fields above, these numbers are static readonly, so callers read them
		/// at run time and a new value reaches them without a recompile. The same number is the key
		/// that getMsg and getSQLState pass to the bundles, so each value needs a matching entry in
		/// the message resources.
		/// </summary>
		public readonly static int UNSUPPORTED_OPERATION       = -90201;
		public readonly static int READER_READ_ERROR           = -90202;
		/// <summary>
		/// The resource group runs from -90200 to -90203, and each new code takes the next number
		/// down within the same hundred.
		/// </summary>
		public readonly static int UNSUPPORTED_SVR_VERSION     = -90203;


		/// <summary>
		/// COMMUNICATION LAYER
		/// </summary>
		public readonly static int COMM_ERROR                  = -90400;
		/// <summary>
		/// The communication group starts at -90400, with COMM_ERROR as the group's general code
		/// and the specific failures counting down from it.
		/// </summary>
		public readonly static int COMM_REFUSED                = -90401;
		public readonly static int COMM_PROTOCOL_ERROR         = -90402;
		public readonly static int COMM_CONNECTION_BROKEN      = -90403;
		public readonly static int COMM_INVALID_INTERNAL_STATE  = -90404;

		/// <summary>
		/// The I/O failures keep counting in the same hundred as the connection-level codes, from
		/// -90405 to -90410, so the whole group is one contiguous range.
		/// </summary>
		public readonly static int COMM_IO_ERROR_READ          = -90405;
		public readonly static int COMM_IO_ERROR_WRITE         = -90406;
		public readonly static int COMM_IO_ERROR_FLUSH         = -90407;
		public readonly static int COMM_IO_ERROR_ENCODING      = -90408;
		public readonly static int COMM_IO_ERROR_CLOSE         = -90409;
		public readonly static int COMM_IO_CORRUPTED_MSG       = -90410;

		/// <summary>
		/// DB server backend error
		/// </summary>
		public readonly static int SVR_BACKEND_ERROR           = -90500;
		/// <summary>
		/// The server backend group runs from -90500 through -90547 without a gap. Each code
		/// follows its operation, such as prepare, fetch, commit, LOB, XA or direct path load,
		/// which helps when matching a code back to the call that failed.
		/// </summary>
		public readonly static int SVR_STARTUP_FAIL            = -90501;
		public readonly static int SVR_AUTHENTICATION_FAIL     = -90502;
		public readonly static int SVR_CLOSE_SESSION_FAIL      = -90503;
		public readonly static int SVR_OPEN_SESSION_FAIL       = -90504;
		public readonly static int SVR_CLOSE_CONNECTION_FAIL   = -90505;
		public readonly static int SVR_PREPARE_FAIL            = -90506;
		public readonly static int SVR_CLOSE_CURSOR_FAIL       = -90507;
		public readonly static int SVR_EXECUTE_FAIL            = -90508;
		public readonly static int SVR_FETCH_FAIL              = -90509;
		public readonly static int SVR_COMMIT_FAIL             = -90510;
		public readonly static int SVR_ROLLBACK_FAIL           = -90511;
		public readonly static int SVR_AUTOCOMMIT_FAIL         = -90512;
		public readonly static int SVR_SET_ISOLATIONLEVEL_FAIL = -90513;
		public readonly static int SVR_SAVEPOINT_FAIL          = -90514;
		public readonly static int SVR_BATCHUPDATE_FAIL        = -90515;
		public readonly static int SVR_LOB_READ_FAIL           = -90516;
		public readonly static int SVR_LOB_WRITE_FAIL          = -90517;
		public readonly static int SVR_LOB_INSTR_FAIL          = -90518;
		public readonly static int SVR_LOB_INLOB_FAIL          = -90519;
		public readonly static int SVR_LOB_TRUNC_FAIL          = -90520;
		public readonly static int SVR_LOB_OPEN_FAIL           = -90521;
		public readonly static int SVR_LOB_CLOSE_FAIL          = -90522;
		public readonly static int SVR_LOB_GET_LENGTH_FAIL     = -90523;
		public readonly static int SVR_LOB_CREATE_TEMP_FAIL    = -90524;
		public readonly static int SVR_LOB_DELETE_TEMP_FAIL    = -90525;
		public readonly static int SVR_CANCEL_FAIL             = -90526;
		/// <summary>
		/// The XA codes -90527 to -90532 are contiguous, but the forget case, -90542, was placed at
		/// the next free number rather than next to them.
		/// </summary>
		public readonly static int SVR_XA_START_ERROR          = -90527;
		public readonly static int SVR_XA_END_ERROR            = -90528;
		public readonly static int SVR_XA_PREPARE_ERROR        = -90529;
		public readonly static int SVR_XA_COMMIT_ERROR         = -90530;
		public readonly static int SVR_XA_ROLLBACK_ERROR       = -90531;
		public readonly static int SVR_XA_RECOVER_ERROR        = -90532;
		public readonly static int SVR_PUTDATA_FAIL            = -90533;
		public readonly static int SVR_LONG_READ_FAIL          = -90534;
		public readonly static int SVR_GET_LAST_SQL_INFO       = -90535;
		public readonly static int SVR_DPL_PREPARE             = -90536;
		public readonly static int SVR_DPL_LOADSTREAM          = -90537;
		public readonly static int SVR_DPL_DATASAVE            = -90538;
		public readonly static int SVR_DPL_FINISH              = -90539;
		public readonly static int SVR_DPL_FLUSH_ROW           = -90540;
		public readonly static int SVR_DPL_ABORT               = -90541;
		public readonly static int SVR_XA_FORGET_ERROR         = -90542;
		public readonly static int SVR_RESET_SESS_FAIL         = -90543;
		public readonly static int SVR_DPL_COLUMN_CNT_MISMATCH  = -90544;
		public readonly static int SVR_SET_CLIENT_INFO_FAIL    = -90545;
		public readonly static int SVR_GET_COLUMN_DESC_FAIL    = -90546;
		public readonly static int SVR_PASSWORD_GRACE_EXPIRED  = -90547;

		/// <summary>
		/// ODP_DIRVER
		/// </summary>
		public readonly static int MU_JDBC_SPEC                               = -90600;
		/// <summary>
		/// This group of driver API misuse codes runs from -90600 to -90666, one number per
		/// condition. The next new code here would be -90667, which stays below the rowset group
		/// that starts at -90820.
		/// </summary>
		public readonly static int MU_ACTION_ON_AUTOCOMMIT                    = -90601;
		public readonly static int MU_ACTION_ON_XA                            = -90602;
		public readonly static int MU_ACTION_ON_CLOSED_CONNECTION             = -90603;
		public readonly static int MU_INVALID_SYNTAX                          = -90604;
		public readonly static int MU_INVALID_URL                             = -90605;
		public readonly static int MU_NOT_EXECUTED_BATCH                      = -90606;
		public readonly static int MU_NO_RESULT_SET_RETURNED                  = -90607;
		public readonly static int MU_INVALID_PARAMETER                       = -90608;
		public readonly static int MU_INVALID_COLUMN_INDEX                    = -90609;
		public readonly static int MU_BAD_DATA_FORMAT                         = -90610;
		public readonly static int MU_COLUMN_NOT_EXIST                        = -90611;
		public readonly static int MU_COVERSION_RULE_VIOLATION                = -90612;
		public readonly static int MU_OVER_MAX_ROW_CNT                        = -90613;
		public readonly static int MU_INVALID_SQL_SYNTAX                      = -90614;
		public readonly static int MU_CALL_ON_STATEMENT                       = -90615;
		public readonly static int MU_READ_FROM_INPUT_FAILED                  = -90616;
		public readonly static int MU_NO_OUT_PARAMETER                        = -90617;
		public readonly static int MU_OUT_PARAMETER_MISMATCH                  = -90618;
		public readonly static int MU_NO_BIND_DATA                            = -90619;
		public readonly static int MU_ACTION_ON_NOT_SCROLLABLE_RSET           = -90620;
		public readonly static int MU_ACTION_ON_NOT_UPDATABLE_RSET            = -90621;
		public readonly static int MU_ACTION_ON_NOT_FETCHED_RSET              = -90622;
		public readonly static int MU_CANT_HANDLE_SQL_FOR_REQUESTED_RSET_TYPE = -90623;
		public readonly static int MU_INVALID_CURSOR_POSITION                 = -90624;
		public readonly static int MU_REQUESTED_RSET_TYPE_UNAVAILABLE         = -90625;
		public readonly static int MU_FAILED_REFETCH                          = -90626;
		public readonly static int MU_ALL_PARAM_NOT_BOUND                     = -90627;
		public readonly static int MU_INVALID_STR_LENGTH                      = -90628;
		public readonly static int MU_ACTION_ON_EMPTY_LOB                     = -90629;
		public readonly static int MU_SELECT_BATCHUPDATE                      = -90630;
		public readonly static int MU_OUTPARAM_BATCHUPDATE                    = -90631;
		public readonly static int MU_ESCAPE_SYNTAX                           = -90632;
		public readonly static int MU_GET_SAVEPOINT_NAME                      = -90633;
		public readonly static int MU_GET_SAVEPOINT_ID                        = -90634;
		public readonly static int MU_CURSOR_NEXT_NOT_INVOKED                 = -90635;
		public readonly static int MU_BIGDATA_IN_BATCHUPDATE                  = -90636;
		public readonly static int MU_DPL_NO_SCHEMA                           = -90637;
		public readonly static int MU_DPL_NO_TABLE                            = -90638;
		public readonly static int MU_DPL_NO_COLUMN_COUNT                     = -90639;
		public readonly static int MU_DPL_NO_COLUMN_NAME                      = -90640;
		public readonly static int MU_DPL_NO_LOG_FLAG                         = -90641;
		public readonly static int MU_STRING_TO_ROWID                         = -90642;
		/// <summary>
		/// MU_CONNECTION_CLOSED and MU_ACTION_ON_CLOSED_CONNECTION are distinct numbers, so they
		/// look up distinct message entries even though both concern a closed connection.
		/// </summary>
		public readonly static int MU_CONNECTION_CLOSED                       = -90643;
		public readonly static int MU_NO_META_DATA                            = -90644;
		public readonly static int MU_CONN_RECOVERY_ALREADY_ENABLED           = -90645;
		public readonly static int MU_RSET_ALREADY_CLOSED                     = -90646;
		public readonly static int MU_RSET_EXHAUSTED                          = -90647;
		public readonly static int MU_INVALID_SESS_ATTR_ARRAY                 = -90648;
		public readonly static int MU_INVALID_NAME_PATTERN                    = -90649;
		public readonly static int MU_DATA_NOT_FIT                            = -90650;
		public readonly static int MU_FAILED_TO_CONVERT                       = -90651;
		public readonly static int MU_NOT_ALLOWED_LITERAL_IN_BATCH            = -90652;
		public readonly static int MU_NUMBER_OVERFLOW                         = -90653;
		public readonly static int MU_NUMBER_UNDERFLOW                        = -90654;
		public readonly static int MU_NOT_ALLOWED_MIXED_PARAM                 = -90655;
		public readonly static int MU_EXCEED_MAX_LENGTH_LIMIT                 = -90656;
		public readonly static int MU_FAILED_TO_CAST                          = -90657;
		public readonly static int MU_STATEMENT_CLOSED                        = -90658;
		public readonly static int MU_ACTION_ON_CLOSED_STATEMENT              = -90659;
		public readonly static int MU_UNSUPPORTED_RSET_HOLDABILITY_TYPE       = -90660;
		public readonly static int MU_DPL_NO_PARTITION                        = -90661;
		public readonly static int MU_UNSUPPORTED_OPERATION_PARALLEL_DPL      = -90662;
		public readonly static int MU_EXCEEDS_DATA_SIZE                       = -90663;
		public readonly static int MU_UDT_META_DATA_LOAD_FAIL                 = -90664;
		public readonly static int MU_UDT_NOT_EXIST                           = -90665;
		public readonly static int MU_ANOTHER_KIND_UDT_EXIST                  = -90666;

		/// <summary>
		/// Internal Error
		///  BRISANIA_VENDOR_BASE + 900[0] + num
		/// </summary>
		public readonly static int INTERNAL_ERROR                                                  = -590700;
		/// <summary>
		/// These internal codes are each 500000 further from zero than their -90700 series
		/// position, since -590700 = -(500000 + 90700). That is the same amount as ERROR_INTERNAL,
		/// which keeps them well apart from the -90xxx codes.
		/// </summary>
		public readonly static int INTERNAL_INVALID_INDEX                                          = -590701;
		public readonly static int INTERNAL_UNEXPECTED_INPUT                                       = -590702;
		public readonly static int INTERNAL_UNSUPPORTED_DATA_TYPE                                  = -590703;
		public readonly static int INTERNAL_UNSUPPORTED_SQL_TYPE                                   = -590704;
		public readonly static int INTERNAL_DATA_CONVERSION_FAIL                                   = -590705;
		public readonly static int INTERNAL_EXECUTE_REPREPARE                                      = -590706;
		public readonly static int INTERNAL_READ_STREAM_FAILED                                     = -590707;
		public readonly static int INTERNAL_RESOURCE_RELEASE_FAIL                                  = -590708;
		public readonly static int INTERNAL_NULL_PHYSICAL_CONNECTION                               = -590709;
		public readonly static int INTERNAL_UNSUPPORTED_NUMBER_RANGE                               = -590710;
		public readonly static int INTERNAL_ROWDATA_COPY_FAIL                                      = -590711;
		public readonly static int INTERNAL_INVALID_HEADER_FIELD                                   = -590712;
		public readonly static int INTERNAL_INVALID_ARGUMENT                                       = -590713;
		public readonly static int INTERNAL_FAIL_CHARSET_CONVERSION                                = -590714;
		public readonly static int INTERNAL_INVALID_LOB_LOCATOR                                    = -590715;
		public readonly static int INTERNAL_INVALID_COLUMN_COUNT                                   = -590716;
		public readonly static int INTERNAL_INVALID_DEFERRED_PARAM                                 = -590717;
		public readonly static int INTERNAL_UNSUPPORTED_CHARSET                                    = -590718;
		public readonly static int INTERNAL_REQUESTED_DISCONNECT                                   = -590719;
		public readonly static int INTERNAL_COMM_ERROR_INTERNAL_SOCKET                             = -590720;
		public readonly static int INTERNAL_COMM_ERROR_NODES_EMPTY                                 = -590721;
		public readonly static int INTERNAL_UNSUPPORTED_OPERATION_TX_ISOLATION_LVL                 = -590722;
		public readonly static int INTERNAL_UNSUPPORTED_OPERATION_INVALID_DRIVER                   = -590723;
		public readonly static int INTERNAL_UNSUPPORTED_OPERATION_RESULT_SET_TYPE                  = -590724;
		public readonly static int INTERNAL_UNSUPPORTED_OPERATION_RESULT_SET_UPDATABLE_UPDATE_ARRAY= -590725;
		public readonly static int INTERNAL_UNSUPPORTED_OPERATION_RESULT_SET_UPDATABLE_GET_ARRAY   = -590726;
		/// <summary>
		/// Names that begin INTERNAL_COMM, INTERNAL_MU or INTERNAL_SVR refine a public code from
		/// the groups above. The internal number is still a separate key with its own message
		/// entry.
		/// </summary>
		public readonly static int INTERNAL_COMM_PROTOCOL_ERROR_INVALID_MSG_TYPE                   = -590727;
		public readonly static int INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL                   = -590728;
		public readonly static int INTERNAL_COMM_IO_ERROR_READ_PACKET                              = -590729;
		public readonly static int INTERNAL_COMM_IO_ERROR_READ_STREAM_BUFFER                       = -590730;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_COUNT                             = -590731;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_COLUMN_INDEX                      = -590732;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_AUTO_GENERATED_KEY                = -590733;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_COLUMN_NAME                       = -590734;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_FETCH_SIZE                        = -590735;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_ROW_INDEX                         = -590736;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_EMPTY_SQL                         = -590737;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_FETCH_DIRECTION                   = -590738;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_MAX_COLUMN_SIZE                   = -590739;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_MAX_ROW_SIZE                      = -590740;
		public readonly static int INTERNAL_MU_INVALID_PARAMETER_TIMEOUT                           = -590741;
		public readonly static int INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR                   = -590742;
		public readonly static int INTERNAL_FAIL_CHARSET_CONVERSION_INVALID_INPUT                  = -590743;
		public readonly static int INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW            = -590744;
		public readonly static int INTERNAL_FAIL_CHARSET_CONVERSION_MISSING_BYTEORDER_MARK         = -590745;
		public readonly static int INTERNAL_FAIL_CHARSET_CONVERSION_INCORRECT_BYTEORDER_MARK       = -590746;
		public readonly static int INTERNAL_FAIL_CHARSET_CONVERSION_REVERSED_BYTEORDER_MARK        = -590747;
		public readonly static int INTERNAL_FAIL_CHARSET_CONVERSION_INVALID_UCS2_ARRAY             = -590748;
		public readonly static int INTERNAL_MU_BAD_DATA_FORMAT_CORRUPTED                           = -590749;
		public readonly static int INTERNAL_DATA_CONVERSION_FAIL_TYPE_DATE                         = -590750;
		public readonly static int INTERNAL_DATA_CONVERSION_FAIL_TYPE_TIMESTAMP                    = -590751;
		public readonly static int INTERNAL_DATA_CONVERSION_FAIL_TYPE_TIME                         = -590752;
		public readonly static int INTERNAL_MU_STRING_TO_ROWID_INVALID_ROWID                       = -590753;
		public readonly static int INTERNAL_MU_STRING_TO_ROWID_INVALID_BLOCK_NUM                   = -590754;
		public readonly static int INTERNAL_MU_STRING_TO_ROWID_INVALID_FILE_NUM                    = -590755;
		public readonly static int INTERNAL_MU_STRING_TO_ROWID_INVALID_SEGMENT_NUM                 = -590756;
		public readonly static int INTERNAL_MU_STRING_TO_ROWID_INVALID_ROW_NUM                    = -590757;
		public readonly static int INTERNAL_ROWSET_INVALID_RSET_CACHED_RESULT_SET_TYPE             = -590758;
		public readonly static int INTERNAL_ROWSET_INVALID_ROWSET_CACHED_ROW_SET_TYPE              = -590759;
		public readonly static int INTERNAL_ROWSET_INVALID_ROWSET_CACHED_ROW_SET_TYPE_WITH_FETCH_DIRECTION=-590760;
		public readonly static int INTERNAL_ROWSET_INVALID_ROWSET_FILTERED_ROW_SET_TYPE            = -590761;
		public readonly static int INTERNAL_ROWSET_INVALID_MATCH_INDEX_ARG_NULL                    = -590762;
		public readonly static int INTERNAL_ROWSET_INVALID_MATCH_NAME_ARG_NULL                     = -590763;
		public readonly static int INTERNAL_INVALID_ARGUMENT_POSITION                              = -590764;
		public readonly static int INTERNAL_INVALID_ARGUMENT_LENGTH                                = -590765;
		public readonly static int INTERNAL_INVALID_ARGUMENT_START_POSITION                        = -590766;
		public readonly static int INTERNAL_INVALID_ARGUMENT_LOB                                   = -590767;
		public readonly static int INTERNAL_INVALID_ARGUMENT_STRING                                = -590768;
		public readonly static int INTERNAL_INVALID_ARGUMENT_LOB_MODE                              = -590769;
		public readonly static int INTERNAL_INVALID_ARGUMENT_INVALID_LOB                           = -590770;
		public readonly static int INTERNAL_INVALID_ARGUMENT_INVALID_ROWID                         = -590771;
		public readonly static int INTERNAL_MU_NO_OUT_PARAMETER_CALLABLE_STMT_IN_PARAMETER         = -590772;
		public readonly static int INTERNAL_MU_INVALID_CURSOR_POSITION_CALL_DELETE_ROW             = -590773;
		public readonly static int INTERNAL_MU_INVALID_CURSOR_POSITION_CALL_INSERT_ROW             = -590774;
		public readonly static int INTERNAL_MU_INVALID_CURSOR_POSITION_CALL_REFRESH_ROW            = -590775;
		public readonly static int INTERNAL_MU_INVALID_CURSOR_POSITION_CALL_UPDATE_ROW             = -590776;
		public readonly static int INTERNAL_SVR_BACKEND_ERROR_RESULT_SET_NO_RECORD_DELETE          = -590777;
		public readonly static int INTERNAL_SVR_BACKEND_ERROR_RESULT_SET_RECORD_DELETED            = -590778;
		public readonly static int INTERNAL_SVR_BACKEND_ERROR_RESULT_SET_NO_RECORD_INSERT          = -590779;
		public readonly static int INTERNAL_SVR_BACKEND_ERROR_RESULT_SET_RECORD_INSERTED           = -590780;
		public readonly static int INTERNAL_SVR_BACKEND_ERROR_RESULT_SET_NO_RECORD_UPDATE          = -590781;
		public readonly static int INTERNAL_SVR_BACKEND_ERROR_RESULT_SET_RECORD_UPDATED            = -590782;
		public readonly static int INTERNAL_MU_RSET_EXHAUSTED_INVALID_PARAMETER_METADATA           = -590783;
		public readonly static int INTERNAL_INVALID_OBJECT_RESULT_SET_METADATA                     = -590784;
		public readonly static int INTERNAL_INVALID_ARGUMENT_LOB_READ_OFFSET                       = -590785;

		/// <summary>
		/// JNI
		///  BRISANIA_VENDOR_BASE+900[0]+num
		/// </summary>
		public readonly static int JNI_ERROR                 = -590800;
		/// <summary>
		/// The JNI codes use the same +500000 offset in the -5908xx range, -590800 to -590807.
		/// </summary>
		public readonly static int JNI_INVALID_STR_LENGTH    = -590801;
		public readonly static int JNI_MALLOC_ERROR          = -590802;
		public readonly static int JNI_CLASS_NOT_FOUND       = -590803;
		public readonly static int JNI_METHOD_NOT_FOUND      = -590804;
		public readonly static int JNI_FIELD_NOT_FOUND       = -590805;
		public readonly static int JNI_ARRAY_INDEX_OUT_OF_BOUND= -590806;
		public readonly static int JNI_INVALID_ENV           = -590807;
		
		/// <summary>
		/// Rowset
		/// </summary> 
		public readonly static int ROWSET_CANNOT_CREATE_PROVIDER       = -90820;
		/// <summary>
		/// The rowset codes go back to the unshifted -908xx range, -90820 to -90868, so not every
		/// group in the nine-hundreds carries the internal offset.
		/// </summary>
		public readonly static int ROWSET_CANNOT_FIND_TABLE            = -90821;
		public readonly static int ROWSET_CANNOT_INSERT                = -90822;
		public readonly static int ROWSET_CANNOT_POPULATE_NULL_RSET    = -90823;
		public readonly static int ROWSET_CANNOT_UPDATE                = -90824;
		public readonly static int ROWSET_CANNOT_WRITE                 = -90825;
		public readonly static int ROWSET_COMMAND_IS_NULL              = -90826;
		public readonly static int ROWSET_CONNECTION_CLOSED            = -90827;
		public readonly static int ROWSET_FAILED_CONNECT               = -90828;
		public readonly static int ROWSET_FAILED_CONVERSION            = -90829;
		public readonly static int ROWSET_FAILED_COPY_OBJ              = -90830;
		public readonly static int ROWSET_FAILED_MAPPING               = -90831;
		public readonly static int ROWSET_FAILED_SET_MATCH_INDEX       = -90832;
		public readonly static int ROWSET_FAILED_SET_MATCH_NAME        = -90833;
		public readonly static int ROWSET_INVALID_COLUMN_INDEX         = -90834;
		public readonly static int ROWSET_INVALID_COLUMN_NAME          = -90835;
		public readonly static int ROWSET_INVALID_COLUMN_TYPE          = -90836;
		public readonly static int ROWSET_INVALID_CURSOR               = -90837;
		public readonly static int ROWSET_INVALID_FETCH_DIRECTION      = -90838;
		public readonly static int ROWSET_INVALID_KEY_COLUMNS          = -90839;
		public readonly static int ROWSET_INVALID_MATCH_INDEX          = -90840;
		public readonly static int ROWSET_INVALID_MATCH_NAME           = -90841;
		public readonly static int ROWSET_INVALID_OBJ_CLASS            = -90842;
		public readonly static int ROWSET_INVALID_PAGE_SIZE            = -90843;
		public readonly static int ROWSET_INVALID_PARAM_INDEX          = -90844;
		public readonly static int ROWSET_INVALID_PARAM_NAME           = -90845;
		public readonly static int ROWSET_INVALID_PARAM_TYPE           = -90846;
		public readonly static int ROWSET_INVALID_ROW_INDEX            = -90847;
		public readonly static int ROWSET_INVALID_ROWNUM               = -90848;
		public readonly static int ROWSET_INVALID_ROWSET               = -90849;
		public readonly static int ROWSET_INVALID_RSET                 = -90850;
		public readonly static int ROWSET_IS_INSERTING                 = -90851;
		public readonly static int ROWSET_MISSING_CONN_INFO            = -90852;
		public readonly static int ROWSET_MISSING_PREV_PAGING          = -90853;
		public readonly static int ROWSET_MISSING_USER_INFO            = -90854;
		public readonly static int ROWSET_NOT_ALLOWED_UPDATE           = -90855;
		public readonly static int ROWSET_NOT_ALLOWED_VISIBLE          = -90856;
		public readonly static int ROWSET_NOT_CHANGED_ROWS             = -90857;
		public readonly static int ROWSET_NOT_DELETED                  = -90858;
		public readonly static int ROWSET_NOT_EXIST_RSET               = -90859;
		public readonly static int ROWSET_NOT_EXIST_MATCHED_INDEX      = -90860;
		public readonly static int ROWSET_NOT_EXIST_MATCHED_NAME       = -90861;
		public readonly static int ROWSET_NOT_INSERTED                 = -90862;
		public readonly static int ROWSET_NOT_UPDATED                  = -90863;
		public readonly static int ROWSET_NOT_SATISFIED_FILTER         = -90864;
		public readonly static int ROWSET_NOT_SET_ALL_COLUMN           = -90865;
		public readonly static int ROWSET_NOT_SET_COLUMN_INDEX         = -90866;
		public readonly static int ROWSET_NOT_SET_COLUMN_NAME          = -90867;
		public readonly static int ROWSET_TOO_FEW_ROWS                 = -90868;

		/// <summary>
		/// Lob
		/// </summary>
		public readonly static int LOB_IS_CLOSED                       = -90900;
		/// <summary>
		/// The LOB group currently has two codes, -90900 and -90901. The XML group starts at
		/// -90920, so this group has room for eighteen more.
		/// </summary>
		public readonly static int LOB_READ_ERROR                      = -90901;
	   
		
		/// <summary>
		/// XML
		/// </summary>
		public readonly static int XML_ALREADY_BEEN_FREED              = -90920;
		/// <summary>
		/// The XML codes run from -90920 to -90930. They are looked up like every other number,
		/// through the message and SQL state bundles.
		/// </summary>
		public readonly static int XML_WRITE_ONLY                      = -90921;
		public readonly static int XML_ALREADY_BEEN_READ               = -90922;
		public readonly static int XML_READ_ONLY                       = -90923;
		public readonly static int XML_ALREADY_BEEN_SET                = -90924;
		public readonly static int XML_FAILED_TO_FREE                  = -90925;
		public readonly static int XML_FAILED_TO_INIT                  = -90926;
		public readonly static int XML_FAILED_TO_READ                  = -90927;
		public readonly static int XML_UNSUPPORTED_CLASS               = -90928;
		public readonly static int XML_HAS_NO_DATA                     = -90929;
		public readonly static int XML_CANT_SET_NULL                   = -90930;
	   
		/// <summary>
		/// The bundle is created during static initialization of TbError, before any helper here
		/// can run. If this constructor throws, the error surfaces as a TypeInitializationException
		/// on the first use of the type, and every later use fails the same way.
		/// </summary>
		static TbResourceBundle _errorMsgBundle = new TbResourceBundle(ODP_ERROR_FILE);
		/// <summary>
		/// This bundle uses a separate resource, so a number can have message text without SQL
		/// state text, or the other way round. Each lookup fails on its own and takes its own
		/// fallback.
		/// </summary>
		static TbResourceBundle _sqlStateBundle = new TbResourceBundle(SQL_STATE_FILE);

		/// <summary>
		/// ODP_ERR.Message_gen.properties
		/// DLL·Īµł“Ā žķ¼ŅĄĮ ¹ŁĮö ŗ¾æöŃÖĮö ŗŅĄĮ.
		/// </summary>
		public static string ErrorFileName
		{
		  // This property exposes the message resource name for other code. getMsg also quotes it
		  // in its fallback text when a lookup fails.
		  get	
		  {
			 // It returns the same constant that built _errorMsgBundle, so the reported name
			 // always matches the resource actually loaded.
			 return ODP_ERROR_FILE;
		  }
		}
			
		/// <summary>
		/// ODP_ERR.SqlState_gen.properties
		/// DLL·Īµł“Ā žķ¼ŅĄĮ ¹ŁĮö ŗ¾æöŃÖĮö ŗŅĄĮ.
		/// </summary>
		public static string SqlStateFileName
		{
		  // This property exposes the SQL state resource name that _sqlStateBundle was created
		  // from.
		  get	
		  {
			 // It returns the constant passed to the _sqlStateBundle constructor, so the two
			 // cannot drift apart.
			 return SQL_STATE_FILE;
		  }
		}

		/// <summary>
		/// Message Ę÷°śĄ» »ż¼ŗĮŲ“Ł.
		/// Ex) [ODP-90201] Unsupported OPERATION..
		/// 
		/// Message NumĄ» ŠŌ·ĀĄĪĄŚ·Ī ĮŁ ¼ö ŗņ, ODP Error Code []łõ æ­“Ā“ŁĄŚĮķ..
		/// </summary>
		/// <param name="no">Message Num</param>
		/// <returns> Error Header¹® + string </returns>
		public static string getMsg(int no)
		{		
			// Only the two lookup exceptions caught below are turned into text. Any other
			// exception from getKey or getValue reaches the caller of getMsg.
			try
			{
				// The result is the key text for the number, a colon and the bundle's message. For
				// MU_INVALID_URL (-90605), this gives getKey(-90605), then ":", then the message
				// stored under -90605.
				return TbResourceBundle.getKey(no) + ":" + _errorMsgBundle.getValue(no);
			}
			catch (MissingManifestResourceException )
			{
				// Returning a sentence rather than throwing lets the newSQLException overloads
				// still build an exception when the resource or the entry is missing. The caller
				// then gets a readable message instead of a resource error.
				return "Message key[" + TbResourceBundle.getKey(no) + "] in Message files or Message file[" + ErrorFileName + "] is not found.";
			}
			catch (KeyNotFoundException )
			{
				// A missing entry takes the same path as a missing resource, so callers cannot
				// tell the two cases apart from the returned text.
				return "Message key[" + TbResourceBundle.getKey(no) + "] in Message files or Message file[" + ErrorFileName + "] is not found.";
			}
		}
			
			
		////  Gets the SQLState.
		////  Ex> SQLState[12801] SQL_STATE[17] : Invalid number
		////  SQLExcetion messageæ” łŖŖĖĻų..
		////  
		////  @param no Message Num
		////  @return	Error Header ¹® + string 
		////          
		public static string getSQLState(int no)
		{
			// This is the same lookup pattern as getMsg but against _sqlStateBundle, and again
			// only the two exception types below are caught.
			try
			{			
				// For SVR_FETCH_FAIL (-90509), the result is getKey(-90509), then ":", then the
				// SQL state text stored under -90509 in the SQL state resource.
				return TbResourceBundle.getKey(no) + ":" + _sqlStateBundle.getValue(no);
			}
			catch (MissingManifestResourceException )
			{
				// On a missing resource, this returns a sentence instead of SQL state text, so a
				// caller that uses the result as a state value gets this sentence.
				return "Message key[" + TbResourceBundle.getKey(no) + "] in Message files or Message file[" + ErrorFileName + "] is not found.";			
			}
			catch (KeyNotFoundException )
			{
				// A key missing from the SQL state resource gives the same sentence as the catch
				// above.
				return "Message key[" + TbResourceBundle.getKey(no) + "] in Message files or Message file[" + ErrorFileName + "] is not found.";
			}
		}

		/// <summary>
		/// ODPæ”¼­ ĮųĮ”ĮųĮ”ĄĮ Error Header ¹®ĄŚæ­ ĮŽĄĻ·č“Ā ¼ŗĪõĄ». ĮŲ“Ł
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		public static string trimVendorHeader(string msg)
		{
			return null;
		}
	
		/// <summary>
		/// TbOdpException »ż¼ŗ
		/// </summary>
		private static TbOdpException makeSQLException(string reason, string sqlState, int vendorCode)
		{
			// The trace call records the method name and all three arguments. It and its
			// reflection lookups through MethodInfo.GetCurrentMethod run only when Debug.TRACE is
			// true, so they cost nothing when tracing is off.
			if(Debug.TRACE) { Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, 
															new Object[]{MethodInfo.GetCurrentMethod().Name, reason, sqlState, vendorCode }); }
					
			// The exception is built from vendorCode and reason alone. The sqlState argument
			// reaches only the trace log above.
			return new TbOdpException(vendorCode, reason);
		}
	
	
		/// <summary>
		/// TbOdpException »ż¼ŗ
		/// </summary>
		public static TbOdpException newSQLException(string errMsg,int errCode)
		{
			// This overload takes text the caller has already written instead of reading it from
			// the message bundle. Note that its parameter order, string then int, differs from the
			// other overloads.
			if(Debug.TRACE) { Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new Object[]{MethodInfo.GetCurrentMethod().Name, errMsg,errCode}); }
			// The SQL state lookup goes through getSQLState, so a missing entry yields that
			// method's fallback sentence and not an exception.
			string sqlstate = getSQLState(errCode);
			// The caller's text gets the same key prefix that getMsg adds. For example,
			// newSQLException("bad header", COMM_PROTOCOL_ERROR) gives the reason getKey(-90402) +
			// ":bad header".
			errMsg = TbResourceBundle.getKey(errCode) + ":" + errMsg;
			// The errCode passes through unchanged as the vendor code of the exception.
			return makeSQLException(errMsg, sqlstate, errCode);
		}
	
		/// <summary>
		/// TbOdpException »ż¼ŗ
		/// </summary>
		public static TbOdpException newSQLException(int errCode, string subErrMsg)
		{
			// This overload is the one the int, long, null and Exception variants below all end up
			// calling.
			if(Debug.TRACE) { Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new Object[]{MethodInfo.GetCurrentMethod().Name, errCode,subErrMsg}); }
			
			// The base text comes from the message bundle. If the lookup fails, it is getMsg's
			// "not found" sentence, and the detail is still appended to it.
			string errMsg = getMsg(errCode);
			// The separator and detail are added only for non-null, non-empty detail. For example,
			// (COMM_REFUSED, "timeout") gives getMsg(-90401) + " - timeout", while null or ""
			// leaves getMsg(-90401) unchanged.
			if (subErrMsg != null && !subErrMsg.Equals("")) {
				errMsg += " - " + subErrMsg;
			}
			// This overload passes an empty SQL state and does no SQL state lookup.
			return makeSQLException(errMsg, "", errCode);
		}

		/// <summary>
		/// TbOdpException »ż¼ŗ
		/// </summary>
		public static TbOdpException newSQLException(int errCode)
		{
			// Without the cast, a bare null would fit both the string and the Exception overloads
			// and the call would not compile. The cast selects the string version, which then adds
			// no detail.
			return newSQLException(errCode, (string)null);
		}

		/// <summary>
		/// TbOdpException »ż¼ŗ
		/// </summary>
		public static TbOdpException newSQLException(int errCode, long subErrMsg)
		{
			// The number becomes the detail text. For example, (SVR_LOB_READ_FAIL, 4096L) gives
			// getMsg(-90516) + " - 4096".
			return newSQLException(errCode, Convert.ToString(subErrMsg));
		}

		/// <summary>
		/// TbOdpException »ż¼ŗ
		/// </summary>
		public static TbOdpException newSQLException(int errCode, int subErrMsg)
		{
			// This is the same as the long overload, but for int. For example,
			// (MU_INVALID_COLUMN_INDEX, 7) gives getMsg(-90609) + " - 7".
			return newSQLException(errCode, Convert.ToString(subErrMsg));
		}

		/// <summary>
		/// TbOdpException »ż¼ŗ
		/// </summary>
		public static TbOdpException newSQLException(int errCode, Exception e)
		{
			getSQLState(errCode);
			getMsg(errCode);
			getSqlStateFromErrorCode(errCode);
			
			// A null e returns null, and an e that is already a TbOdpException is returned as it
			// is, so it is never wrapped a second time and errCode is ignored.
			if (e == null || e is TbOdpException)
				return (TbOdpException)e;
			// Any other exception contributes only its Message as the detail after " - ". Its type
			// and stack trace are not carried into the new exception.
			return newSQLException(errCode, e.Message);
		}
	
		private static int getSqlStateFromErrorCode(int errCode)
		{
			return -1;
		}
	
	}
}
