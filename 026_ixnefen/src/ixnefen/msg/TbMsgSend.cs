/*
 * Builds and sends client request messages on a TbStream, with one public static method per
 * message kind. Every public method locks the stream's WriteStreamBuffer, calls
 * startWritingPacketData and writes a 16-byte header: a 4-byte constant chosen by the method, a
 * zero 4-byte field and a zero 8-byte field. It then appends its body fields in a fixed order,
 * patches a 4-byte value at position 4 with BufferedDataSize minus 16, and calls flush before
 * releasing the lock. Private helpers each write one element of a repeated structure, and several
 * senders call them in loops bounded by a count the caller passes in. The receiver parses these
 * fields by position only, so reordering, adding or dropping a field changes the wire format for
 * that message.
 */
using ixnefen.comm;

namespace ixnefen.msg
{
    /*TbMsgSend**********************************************************
     * File    Name : TbMsgSend.cs 
     * Description  :  
     *		.NET API는 Brisania Client 모듈과의 통신 Messgae를 기준으로 한다
     *		.NET API의 Level 3의 DB Access는 Brisania Client가 지원하는 Message를 
     *		기준으로 작성된다. 이중에서 .NET API Client에서 전달 할 Message의 
     *		Send 함수 Class이다.
     ************************************************************************/
    public class TbMsgSend
    {

        //////////////////////////////////////////////////////////////////////////
        // protected static methods
        //////////////////////////////////////////////////////////////////////////        

        private static void NLS_PARAM(TbStreamDataWriter writer, TbNlsParam arg)
        {
            // Writes one element of the nlsData array as its 4-byte nlsParamId followed by
            // nlsParamVal as a length-prefixed DB-encoded string. A null nlsParamVal is sent as an
            // empty string, so every element has the same two slots and the receiver can step
            // through the array by position. AUTH_REQ_WITH_VER and AUTH_REQ_WITH_VER_SVC_NAME call
            // this once per element, up to the count they are given.
            writer.writeInt(arg.nlsParamId, 4);
            if (arg.nlsParamVal != null)
                writer.writeLenAndDBEncodedPadString(arg.nlsParamVal);
            else
                writer.writeLenAndDBEncodedPadString("");
        }

        /// <summary>
        /// Builds the oldest of the login messages in this class. After the 16-byte header come
        /// flags, four strings (username, dbname, passwd, progName), progPid as a 4-byte int, and
        /// four more strings for the date and time settings. Any string argument may be null. Each
        /// null is replaced by an empty string, so the number of fields never depends on the input
        /// and the receiver can parse by position alone. The password travels through the same
        /// string writer as the names, unlike SVR_AUTH_REQ, which takes raw bytes.
        /// </summary>
        public static void AUTH_REQ(TbStream stream, int flags, string username, string dbname, string passwd, string progName, int progPid, string nlsDate, string nlsTime, string nlsTimestamp, string nlsDateLang)
        {
            // The lock on WriteStreamBuffer spans the whole build-and-send sequence. Without it, a
            // second thread calling any method here on the same stream could start its own packet
            // between startWritingPacketData and flush and mix its bytes into this message. Every
            // public method in this class locks this same object.
            lock (stream.WriteStreamBuffer)
            {
                // MsgWriter is fetched again on each call and every write below goes through it.
                // Its BufferedDataSize is what the length patch near the end reads, so all body
                // fields must be written through this writer and not through another one.
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                // This call has to come before the header writes. The final patch subtracts 16 on
                // the assumption that exactly the 4 + 4 + 8 header bytes were written after it, so
                // extra bytes written between this call and the header would shift every length.
                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(1, 4);

                // HeaderLen은 AUTH_REQ message에서는 definition이 되어 
                // 있지 않음..........
                __tProductWriter.writeInt(0, 4); // HL
                // The 8-byte field is written as zero and nothing in this method rewrites it
                // later. The only value filled in after the body is the 4-byte slot at position 4.
                __tProductWriter.writeLong(0, 8); // DataLen
                // Stage 2-1 Binary
                __tProductWriter.writeInt(flags, 4);

                // Stage 2-2 Relatvie or absoulate Data
                // username
                if (username != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(username);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                // dbname uses the same null-to-empty rule as username. On the wire, a null dbname
                // and an empty dbname are identical, so the receiver cannot tell them apart.
                if (dbname != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dbname);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                // passwd goes through writeLenAndDBEncodedPadString like the other strings. It is
                // encoded with the same DB encoding as the names rather than passed as raw bytes.
                // SVR_AUTH_REQ and its variants take the password as a byte array with an explicit
                // length instead.
                if (passwd != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(passwd);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                // progName is the last string before the first fixed-width int after flags. The
                // receiver switches from string parsing to a 4-byte read right after this slot.
                if (progName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(progName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                // progPid is written as exactly 4 bytes whatever its value, including zero or
                // negative. It separates the four identity strings from the four setting strings
                // that follow.
                __tProductWriter.writeInt(progPid, 4);

                // The four trailing strings go out in the order nlsDate, nlsTime, nlsTimestamp,
                // nlsDateLang. Because the receiver assigns them by position, swapping two
                // arguments at a call site would silently apply the values to the wrong settings.
                if (nlsDate != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(nlsDate);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                if (nlsTime != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(nlsTime);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                if (nlsTimestamp != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(nlsTimestamp);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                if (nlsDateLang != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(nlsDateLang);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                // Patches the length after the body is complete. The 16 subtracted is the 4 + 4 +
                // 8 header bytes, so, provided BufferedDataSize counts from the start of this
                // packet, the stored value is the body size. Here that is 8 bytes for flags and
                // progPid plus whatever the eight string writes produced. The patch must come
                // after the last body write, or the length would undercount the fields written
                // after it.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                // flush runs while the lock is still held, so the finished packet is handed to the
                // stream before any other sender can reuse the buffer. If any earlier write
                // throws, this line is skipped and the lock is released by the lock statement.
                stream.flush();
            }
        }

        /// <summary>
        /// Sends the SQL text as the only body field. A null sql still produces one string slot,
        /// holding an empty string, so the receiver always finds the field present, even if it is
        /// empty.
        /// </summary>
        public static void PREPARE(TbStream stream, string sql)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(3, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                // The body holds only the sql slot, so the patched value equals the number of
                // bytes writeLenAndDBEncodedPadString produced for the statement text.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Writes one element of the bpInfo array for PC_SEMANTIC_CHECK: the 4-byte type, then
        /// placeHolderName as a length-prefixed string. A null name is written as an empty string,
        /// so each element always has both slots.
        /// </summary>
        private static void BIND_PARAM_DESC(TbStreamDataWriter writer, TbBindParamDesc arg)
        {
            writer.writeInt(arg.type, 4);
            if (arg.placeHolderName != null)
                writer.writeLenAndDBEncodedPadString(arg.placeHolderName);
            else
                writer.writeLenAndDBEncodedPadString("");
        }

        /// <summary>
        /// Writes one bound value: the 4-byte flag, then the value through writeRpcolData. EXECUTE,
        /// PREPARE_EXECUTE, BATCH_UPDATE, PREPARE_BATCHUPDATE, TMC_SLAVE_EXEC_REQUEST and
        /// TMC_ANON_PSM all emit their parameters through this method, so a change to this record
        /// changes the body of all six messages at once.
        /// </summary>
        private static void BINDPARAM(TbStreamDataWriter writer, TbBindparam arg)
        {
            writer.writeInt(arg.flag, 4);
            // dataValueLen is passed to writeRpcolData next to dataValue rather than being taken
            // from the array, so the length the caller stored in the record is the one handed on.
            writer.writeRpcolData(arg.dataValue, arg.dataValueLen);
        }

        /// <summary>
        /// Sends an execute request for a statement identified by ppid. The body is ppid as raw
        /// bytes, then flag, prefetchSize and paramInfoArrayCnt as 4-byte ints, then one BINDPARAM
        /// record per parameter. Because ppid has no length in front of it, its size on the wire is
        /// simply the array's length, and the receiver has to expect that size.
        /// </summary>
        public static void EXECUTE(TbStream stream, sbyte[] ppid, int flag, int prefetchSize, int paramInfoArrayCnt, TbBindparam[] paramInfo)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(5, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                // writeBytes emits the array contents with no length prefix, unlike the
                // writeInt(len) + writePadBytes pairs used for variable blocks elsewhere in this
                // class. An array of the wrong size shifts every field that follows.
                __tProductWriter.writeBytes(ppid);
                __tProductWriter.writeInt(flag, 4);
                __tProductWriter.writeInt(prefetchSize, 4);
                // The count is written exactly as passed. When paramInfo is null no records
                // follow, so a null array should go with a count of 0 to keep the count matching
                // the records. When paramInfo is not null it must hold at least paramInfoArrayCnt
                // elements. Otherwise the loop throws IndexOutOfRangeException partway through,
                // with part of the packet already buffered and flush never reached.
                __tProductWriter.writeInt(paramInfoArrayCnt, 4);
                if (paramInfo != null)
                    for (int i = 0; i < paramInfoArrayCnt; i++)
                        BINDPARAM(__tProductWriter, paramInfo[i]);
                // With two parameters, the patched length is ppid's length, plus 12 bytes for
                // flag, prefetchSize and the count, plus the two BINDPARAM records.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Sends SQL for direct execution without bind parameters. flag and prefetchSize come first
        /// as 4-byte ints and the sql string follows. This is the opposite of PREPARE_EXECUTE,
        /// where the sql string leads the body.
        /// </summary>
        public static void EXECDIR(TbStream stream, int flag, int prefetchSize, string sql)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(6, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                __tProductWriter.writeInt(flag, 4);
                __tProductWriter.writeInt(prefetchSize, 4);
                // A null sql is sent as an empty string slot rather than leaving the field out, so
                // the two ints are always followed by exactly one string.
                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                // The body is 8 bytes of ints plus the sql slot. With empty SQL, the length is 8
                // plus the size of the empty-string encoding.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Combines the PREPARE body with the EXECUTE tail. The sql string comes first, then flag,
        /// prefetchSize, paramInfoArrayCnt and the BINDPARAM records. There is no ppid field, so
        /// the statement text and its parameters travel in the same message.
        /// </summary>
        public static void PREPARE_EXECUTE(TbStream stream, string sql, int flag, int prefetchSize, int paramInfoArrayCnt, TbBindparam[] paramInfo)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(7, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.writeInt(flag, 4);
                __tProductWriter.writeInt(prefetchSize, 4);
                // The same count rule as EXECUTE applies: the count is written even if paramInfo
                // is null, and a non-null paramInfo needs at least that many elements, or the loop
                // below throws.
                __tProductWriter.writeInt(paramInfoArrayCnt, 4);
                if (paramInfo != null)
                    for (int i = 0; i < paramInfoArrayCnt; i++)
                        BINDPARAM(__tProductWriter, paramInfo[i]);
                // The patched length covers the sql slot, 12 bytes of ints and every BINDPARAM
                // record written by the loop.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Requests rows for csrid, passing fetchRowChunkCnt as a second 4-byte int. Neither value
        /// is checked here. With the 8-byte body, BufferedDataSize is 24 after the last write and
        /// the stored length is 24 - 16 = 8.
        /// </summary>
        public static void FETCH(TbStream stream, int csrid, int fetchRowChunkCnt)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(18, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                __tProductWriter.writeInt(csrid, 4);
                __tProductWriter.writeInt(fetchRowChunkCnt, 4);
                // For this message the patched value is always 8, because both body fields have a
                // fixed width.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Sends only the header, with no body fields. The patch therefore stores 16 - 16 = 0. Only
        /// the leading constant distinguishes this message from the other header-only messages in
        /// this class.
        /// </summary>
        public static void FETCH_PIVOT(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(20, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                // The patch still runs for an empty body so the length slot holds 0 rather than
                // being left untouched.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// The body is the single csrid int, so the stored length is 4 whatever csrid holds.
        /// </summary>
        public static void CLOSE_CSR(TbStream stream, int csrid)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(22, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                __tProductWriter.writeInt(csrid, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Has no arguments. The receiver learns what is requested from the leading constant alone,
        /// and the stored length is 0.
        /// </summary>
        public static void COMMIT(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(23, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Sends one savepoint string. A null savepoint is written the same way as an empty one, so
        /// on the wire the receiver cannot tell "no savepoint given" from an empty savepoint name.
        /// </summary>
        public static void ROLLBACK(TbStream stream, string savepoint)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(24, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                // Even with no savepoint, an empty-string slot is written, so this message always
                // has exactly one body field.
                if (savepoint != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(savepoint);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Uses the same layout as ROLLBACK, one savepoint string, under a different leading
        /// constant. The constant is the only thing that distinguishes the two messages on the
        /// wire.
        /// </summary>
        public static void SAVEPT(TbStream stream, string savepoint)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(25, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (savepoint != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(savepoint);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Sends islLevel as one 4-byte int. There is no range check here, so any int the caller
        /// passes, including negative values, goes out unchanged. The stored length is 4.
        /// </summary>
        public static void SET_ISL_LVL(TbStream stream, int islLevel)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(26, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(islLevel, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Header-only message with an empty body and a stored length of 0.
        /// </summary>
        public static void OPEN_SESS(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(27, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// commit is an int, not a bool, and is written as-is. Whatever value a caller uses as its
        /// flag reaches the receiver without being normalized to 0 or 1. The stored length is 4.
        /// </summary>
        public static void CLOSE_SESS(TbStream stream, int commit)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(28, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(commit, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Header-only message. Like every method here it must first take the WriteStreamBuffer
        /// lock, so it waits while another thread on the same stream is in the middle of building
        /// and flushing a message.
        /// </summary>
        public static void CANCEL(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(29, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// The array-binding form of EXECUTE. After ppid come five ints: totalArrayCnt,
        /// arrayBindingCnt, bindParamCnt, flag and paramInfoArrayCnt, followed by the BINDPARAM
        /// records. The three leading counts are written as given and are not checked against one
        /// another or against paramInfo's length. Only paramInfoArrayCnt decides how many records
        /// the loop writes.
        /// </summary>
        public static void BATCH_UPDATE(TbStream stream, sbyte[] ppid, int totalArrayCnt, int arrayBindingCnt, int bindParamCnt, int flag, int paramInfoArrayCnt, TbBindparam[] paramInfo)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(30, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                // ppid is written raw with no length in front, as in EXECUTE, so its array length
                // fixes how many bytes it takes.
                __tProductWriter.writeBytes(ppid);
                __tProductWriter.writeInt(totalArrayCnt, 4);
                __tProductWriter.writeInt(arrayBindingCnt, 4);
                __tProductWriter.writeInt(bindParamCnt, 4);
                __tProductWriter.writeInt(flag, 4);
                __tProductWriter.writeInt(paramInfoArrayCnt, 4);
                // A null paramInfo writes no records even if paramInfoArrayCnt is positive. A
                // non-null paramInfo shorter than the count makes the loop throw before flush.
                if (paramInfo != null)
                    for (int i = 0; i < paramInfoArrayCnt; i++)
                        BINDPARAM(__tProductWriter, paramInfo[i]);
                // The five ints add 20 bytes to the patched length, on top of ppid and the
                // records.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Same tail as BATCH_UPDATE, with the sql string in place of ppid at the front. The sql
        /// slot is always present: a null sql is sent as an empty string.
        /// </summary>
        public static void PREPARE_BATCHUPDATE(TbStream stream, string sql, int totalArrayCnt, int arrayBindingCnt, int bindParamCnt, int flag, int paramInfoArrayCnt, TbBindparam[] paramInfo)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(31, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                // From here on, the field order matches BATCH_UPDATE exactly: the three counts,
                // flag, then paramInfoArrayCnt.
                __tProductWriter.writeInt(totalArrayCnt, 4);
                __tProductWriter.writeInt(arrayBindingCnt, 4);
                __tProductWriter.writeInt(bindParamCnt, 4);
                __tProductWriter.writeInt(flag, 4);
                __tProductWriter.writeInt(paramInfoArrayCnt, 4);
                if (paramInfo != null)
                    for (int i = 0; i < paramInfoArrayCnt; i++)
                        BINDPARAM(__tProductWriter, paramInfo[i]);
                // The stored length is the sql slot, plus 20 bytes of ints, plus the records.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Sends a locator block. A nonzero slobLocLen writes that length followed by slobLoc
        /// through writePadBytes. A zero slobLocLen writes two zero ints instead and never reads
        /// slobLoc, so slobLoc may be null only in that case.
        /// </summary>
        public static void LOB_LENGTH(TbStream stream, sbyte[] slobLoc, int slobLocLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(33, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                // The branch is chosen by slobLocLen, not by slobLoc.Length. The caller's length
                // value is what goes on the wire and is what writePadBytes is asked to copy from
                // offset 0.
                if (slobLocLen != 0)
                {
                    __tProductWriter.writeInt(slobLocLen, 4);
                    __tProductWriter.writePadBytes(slobLoc, 0, slobLocLen);
                }
                else
                {
                    // The empty form is 8 bytes: a zero length and a second zero int. With
                    // slobLocLen 0, the whole body is these 8 bytes and the stored length is 8.
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                // When slobLocLen is nonzero, the stored length is 4 for the length int plus
                // whatever writePadBytes produced for slobLocLen bytes.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends offsetHigh, offsetLow and length as three 4-byte ints, then the locator block. The
        /// two offset parts are written as separate ints, high first. This method does not split or
        /// combine them, so the caller supplies both halves ready-made.
        /// </summary>
        public static void LOB_READ(TbStream stream, int offsetHigh, int offsetLow, int length, sbyte[] slobLoc, int slobLocLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(35, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(offsetHigh, 4);
                __tProductWriter.writeInt(offsetLow, 4);
                __tProductWriter.writeInt(length, 4);
                // The locator block follows the same rule as in LOB_LENGTH: a length with padded
                // bytes, or two zero ints when slobLocLen is 0.
                if (slobLocLen != 0)
                {
                    __tProductWriter.writeInt(slobLocLen, 4);
                    __tProductWriter.writePadBytes(slobLoc, 0, slobLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                // With an empty locator, the body is 12 bytes of ints plus the 8-byte empty block,
                // so the stored length is 20.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends newLenHigh and newLenLow as two ints, high first, then the locator block. Neither
        /// value is checked, and the method does not combine them.
        /// </summary>
        public static void LOB_TRUNC(TbStream stream, int newLenHigh, int newLenLow, sbyte[] slobLoc, int slobLocLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(37, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(newLenHigh, 4);
                __tProductWriter.writeInt(newLenLow, 4);
                // A zero slobLocLen sends the two-zero form and leaves slobLoc unread.
                if (slobLocLen != 0)
                {
                    __tProductWriter.writeInt(slobLocLen, 4);
                    __tProductWriter.writePadBytes(slobLoc, 0, slobLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                // With an empty locator, the body is 8 + 8 = 16 bytes.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends the offset pair, then the locator block, then pattern as a length-prefixed string.
        /// The pattern is the last field and uses the string rule: a null pattern goes out as an
        /// empty string. The locator uses the byte-block rule instead.
        /// </summary>
        public static void LOB_INSTR(TbStream stream, int offsetHigh, int offsetLow, sbyte[] slobLoc, int slobLocLen, string pattern)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(39, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(offsetHigh, 4);
                __tProductWriter.writeInt(offsetLow, 4);
                if (slobLocLen != 0)
                {
                    __tProductWriter.writeInt(slobLocLen, 4);
                    __tProductWriter.writePadBytes(slobLoc, 0, slobLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                // pattern goes through the DB string encoding, so its byte count on the wire
                // depends on the encoding and not directly on pattern.Length.
                if (pattern != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(pattern);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                // The stored length is 8 bytes for the offsets, plus the locator block, plus the
                // pattern slot.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends offsetHigh, offsetLow and packetPos as ints, then two independent byte blocks: the
        /// locator, then the data. Each block picks its own form from its own length. A write with
        /// a locator but no data therefore sends the locator followed by the 8-byte empty form.
        /// </summary>
        public static void LOB_WRITE(TbStream stream, int offsetHigh, int offsetLow, int packetPos, sbyte[] slobLoc, int slobLocLen, sbyte[] data, int dataLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(41, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(offsetHigh, 4);
                __tProductWriter.writeInt(offsetLow, 4);
                __tProductWriter.writeInt(packetPos, 4);
                // The locator block comes before the data block. Reversing them would make the
                // receiver read the data as the locator.
                if (slobLocLen != 0)
                {
                    __tProductWriter.writeInt(slobLocLen, 4);
                    __tProductWriter.writePadBytes(slobLoc, 0, slobLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                // dataLen, not data.Length, decides how many bytes go out. A reused buffer larger
                // than dataLen contributes only its first dataLen bytes, because writePadBytes is
                // asked for offset 0 and length dataLen.
                if (dataLen != 0)
                {
                    __tProductWriter.writeInt(dataLen, 4);
                    __tProductWriter.writePadBytes(data, 0, dataLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }

                // With both blocks empty, the body is 12 + 8 + 8 = 28 bytes and the stored length
                // is 28.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// The body is lobType alone as a 4-byte int, so the stored length is 4. No locator is sent
        /// with this request.
        /// </summary>
        public static void LOB_CREATE_TEMP(TbStream stream, int lobType)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(43, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(lobType, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// The body is only the locator block. With slobLocLen 0 it is the 8-byte empty form and
        /// the stored length is 8.
        /// </summary>
        public static void LOB_DELETE_TEMP(TbStream stream, sbyte[] slobLoc, int slobLocLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(45, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (slobLocLen != 0)
                {
                    __tProductWriter.writeInt(slobLocLen, 4);
                    __tProductWriter.writePadBytes(slobLoc, 0, slobLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// After the offset pair come two locator blocks, lobLoc first and ptnLobLoc second. Each
        /// block uses its own length to choose between the data form and the two-zero form, so
        /// either block may be empty while the other is not. With both empty, the stored length is
        /// 8 + 8 + 8 = 24.
        /// </summary>
        public static void LOB_INLOB(TbStream stream, int offsetHigh, int offsetLow, sbyte[] lobLoc, int lobLocLen, sbyte[] ptnLobLoc, int ptnLobLocLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(46, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(offsetHigh, 4);
                __tProductWriter.writeInt(offsetLow, 4);
                if (lobLocLen != 0)
                {
                    __tProductWriter.writeInt(lobLocLen, 4);
                    __tProductWriter.writePadBytes(lobLoc, 0, lobLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                // The second block is chosen by ptnLobLocLen alone. A zero length sends the empty
                // form even if ptnLobLoc holds bytes.
                if (ptnLobLocLen != 0)
                {
                    __tProductWriter.writeInt(ptnLobLocLen, 4);
                    __tProductWriter.writePadBytes(ptnLobLoc, 0, ptnLobLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// openMode is written before the locator block as a plain int with no check. With an empty
        /// locator, the stored length is 12.
        /// </summary>
        public static void LOB_OPEN(TbStream stream, int openMode, sbyte[] slobLoc, int slobLocLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(48, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(openMode, 4);
                if (slobLocLen != 0)
                {
                    __tProductWriter.writeInt(slobLocLen, 4);
                    __tProductWriter.writePadBytes(slobLoc, 0, slobLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// The body is only the locator block. The layout is identical to LOB_DELETE_TEMP, so only
        /// the leading constant tells the two requests apart.
        /// </summary>
        public static void LOB_CLOSE(TbStream stream, sbyte[] slobLoc, int slobLocLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(50, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (slobLocLen != 0)
                {
                    __tProductWriter.writeInt(slobLocLen, 4);
                    __tProductWriter.writePadBytes(slobLoc, 0, slobLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends len as a 4-byte int, then longLoc as a byte block. A zero longLocLen writes the
        /// two-zero form and does not read longLoc. With an empty block, the stored length is 12.
        /// </summary>
        public static void LONG_READ(TbStream stream, int len, sbyte[] longLoc, int longLocLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(52, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(len, 4);
                if (longLocLen != 0)
                {
                    __tProductWriter.writeInt(longLocLen, 4);
                    __tProductWriter.writePadBytes(longLoc, 0, longLocLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// paramIndex and csrId come first as ints, then the data block. A dataLen of 0 sends the
        /// 8-byte empty form regardless of whether data is null or holds bytes, giving a stored
        /// length of 16.
        /// </summary>
        public static void PUT_DATA(TbStream stream, int paramIndex, int csrId, sbyte[] data, int dataLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(54, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(paramIndex, 4);
                __tProductWriter.writeInt(csrId, 4);
                // Only dataLen is tested. The receiver learns the size of the data from the length
                // int written here, not from any property of the array.
                if (dataLen != 0)
                {
                    __tProductWriter.writeInt(dataLen, 4);
                    __tProductWriter.writePadBytes(data, 0, dataLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Writes one column name as a length-prefixed string, with null becoming an empty string.
        /// DPL_PREPARE, DPL_PREPARE_PARALLEL, DPL_PREPARE_WITH_EXP and
        /// DPL_PREPARE_WITH_EXP_PARALLEL all emit their name lists through this method.
        /// </summary>
        private static void COL_NAME_LIST(TbStreamDataWriter writer, TbColNameList arg)
        {
            if (arg.colName != null)
                writer.writeLenAndDBEncodedPadString(arg.colName);
            else
                writer.writeLenAndDBEncodedPadString("");
        }

        /// <summary>
        /// Sends loggingFlag, then schemaName and tableName as strings, then colNameListArrayCnt
        /// and one string per column name. Null schema or table names become empty strings rather
        /// than being omitted, so the count always sits in the same position relative to the two
        /// strings.
        /// </summary>
        public static void DPL_PREPARE(TbStream stream, int loggingFlag, string schemaName, string tableName, int colNameListArrayCnt, TbColNameList[] colNameList)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(55, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(loggingFlag, 4);
                if (schemaName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(schemaName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (tableName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(tableName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                // The count is emitted even if colNameList is null, in which case no names follow.
                // Keep the count at 0 for a null list so it matches the entries.
                __tProductWriter.writeInt(colNameListArrayCnt, 4);
                if (colNameList != null)
                    for (int i = 0; i < colNameListArrayCnt; i++)
                        COL_NAME_LIST(__tProductWriter, colNameList[i]);
                // The stored length is 4 for loggingFlag, plus two string slots, plus 4 for the
                // count, plus one string slot per name.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends partialFlag as an int, then streamData as a byte block. A zero streamDataLen
        /// writes the two-zero form without touching streamData, so the smallest body is 12 bytes.
        /// </summary>
        public static void DPL_LOAD_STREAM(TbStream stream, int partialFlag, sbyte[] streamData, int streamDataLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(57, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                __tProductWriter.writeInt(partialFlag, 4);
                // The block length comes from streamDataLen, so a caller sending part of a larger
                // buffer passes only that part's length.
                if (streamDataLen != 0)
                {
                    __tProductWriter.writeInt(streamDataLen, 4);
                    __tProductWriter.writePadBytes(streamData, 0, streamDataLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Header-only message with a stored length of 0.
        /// </summary>
        public static void DPL_FLUSH_ROW(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(59, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Header-only message with a stored length of 0. It differs from DPL_FLUSH_ROW and
        /// DPL_ABORT only in its leading constant.
        /// </summary>
        public static void DPL_FINISH(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(60, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends action as a single 4-byte int with no range check, so the stored length is 4.
        /// </summary>
        public static void DPL_DATASAVE(TbStream stream, int action)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(61, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(action, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Header-only message with a stored length of 0.
        /// </summary>
        public static void DPL_ABORT(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(62, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends mode and authKey as two 4-byte ints, an 8-byte body. authKey is written with
        /// writeInt like every other int here, with no transformation in this method.
        /// </summary>
        public static void SHUTDOWN(TbStream stream, int mode, int authKey)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(63, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(mode, 4);
                __tProductWriter.writeInt(authKey, 4);

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends sessIdx, serialNo and authKey, a 12-byte body. STMTCANCEL has the identical
        /// layout, so swapping the two methods at a call site would send the other request with no
        /// error at this level.
        /// </summary>
        public static void SESSKILL(TbStream stream, int sessIdx, int serialNo, int authKey)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(64, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(sessIdx, 4);
                __tProductWriter.writeInt(serialNo, 4);
                __tProductWriter.writeInt(authKey, 4);

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Same three ints as SESSKILL under a different leading constant. The stored length is 12.
        /// </summary>
        public static void STMTCANCEL(TbStream stream, int sessIdx, int serialNo, int authKey)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(65, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(sessIdx, 4);
                __tProductWriter.writeInt(serialNo, 4);
                __tProductWriter.writeInt(authKey, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends four ints in the order flags, sessionTimeout, sessionWaittime, looseCoupling, a
        /// 16-byte body. None of them is range-checked here.
        /// </summary>
        public static void XA_OPEN(TbStream stream, int flags, int sessionTimeout, int sessionWaittime, int looseCoupling)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(66, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(flags, 4);
                __tProductWriter.writeInt(sessionTimeout, 4);
                __tProductWriter.writeInt(sessionWaittime, 4);
                __tProductWriter.writeInt(looseCoupling, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// The body is flags alone, so the stored length is 4.
        /// </summary>
        public static void XA_CLOSE(TbStream stream, int flags)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(67, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(flags, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Header-only message with a stored length of 0.
        /// </summary>
        public static void XA_RECOVER(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(68, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Besides the leading constant, the body carries its own msgtype int, followed by flags,
        /// the xid block and looseCoupling. The xid block follows the length-or-two-zeros rule.
        /// looseCoupling is written after the block, so the receiver finds it only after it has
        /// consumed the block correctly.
        /// </summary>
        public static void XA(TbStream stream, int msgtype, int flags, sbyte[] xid, int xidLen, int looseCoupling)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(69, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(msgtype, 4);
                __tProductWriter.writeInt(flags, 4);
                // With xidLen 0, the body is 8 + 8 + 4 = 20 bytes.
                if (xidLen != 0)
                {
                    __tProductWriter.writeInt(xidLen, 4);
                    __tProductWriter.writePadBytes(xid, 0, xidLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.writeInt(looseCoupling, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends stmtType, stmtText as a string, bpInfoArrayCnt, then one BIND_PARAM_DESC per
        /// entry. Each entry holds a 4-byte type and a name string, so entries are not fixed-width
        /// and the receiver has to parse them one by one.
        /// </summary>
        public static void PC_SEMANTIC_CHECK(TbStream stream, int stmtType, string stmtText, int bpInfoArrayCnt, TbBindParamDesc[] bpInfo)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(71, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(stmtType, 4);
                if (stmtText != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(stmtText);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                // As with the other arrays, the count is written as passed. A null bpInfo writes
                // no entries, and a non-null array shorter than the count makes the loop throw
                // before flush.
                __tProductWriter.writeInt(bpInfoArrayCnt, 4);
                if (bpInfo != null)
                    for (int i = 0; i < bpInfoArrayCnt; i++)
                        BIND_PARAM_DESC(__tProductWriter, bpInfo[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Sends tid as a single int, a 4-byte body. GET_LAST_EXECUTED_SQLINFO2 uses the same
        /// layout with another leading constant.
        /// </summary>
        public static void GET_LAST_EXECUTED_SQLINFO(TbStream stream, int tid)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(73, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(tid, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Sends objName as the only body field. A null objName is sent as an empty string.
        /// </summary>
        public static void VALIDATE_OBJ(TbStream stream, string objName)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(77, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (objName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(objName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Unlike AUTH_REQ, the password arrives as bytes with an explicit passwdLen and goes out
        /// in the byte-block form, so it skips the DB string encoding. service comes first, then
        /// username and dbname as strings, then the password block. A passwdLen of 0 sends the
        /// 8-byte empty form and passwd is not read.
        /// </summary>
        public static void SVR_AUTH_REQ(TbStream stream, int service, string username, string dbname, sbyte[] passwd, int passwdLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(108, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(service, 4);
                if (username != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(username);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (dbname != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dbname);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                // passwdLen decides how many password bytes go out. The array may be longer than
                // that, and only the first passwdLen bytes are handed to writePadBytes.
                if (passwdLen != 0)
                {
                    __tProductWriter.writeInt(passwdLen, 4);
                    __tProductWriter.writePadBytes(passwd, 0, passwdLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Writes one element of the clntInfoData array: the 4-byte clntParamId, then clntParamVal
        /// as a string, with null written as an empty string. This is the same two-slot shape as
        /// NLS_PARAM, so the two kinds of entry are told apart only by their position in the
        /// message.
        /// </summary>
        private static void CLNT_INFO_PARAM(TbStreamDataWriter writer, TbClntInfoParam arg)
        {
            writer.writeInt(arg.clntParamId, 4);
            if (arg.clntParamVal != null)
                writer.writeLenAndDBEncodedPadString(arg.clntParamVal);
            else
                writer.writeLenAndDBEncodedPadString("");
        }

        /// <summary>
        /// The versioned login message. It sends protocolMajor, protocolMinor and flags, three
        /// strings, a counted list of CLNT_INFO_PARAM entries, a counted list of NLS_PARAM entries,
        /// and finally gwFlag. Unlike AUTH_REQ, it has no progName or progPid slots; any such
        /// values would have to travel inside the two lists.
        /// </summary>
        public static void AUTH_REQ_WITH_VER(TbStream stream, int protocolMajor, int protocolMinor, int flags, string username, string dbname, string passwd, int clntInfoDataArrayCnt, TbClntInfoParam[] clntInfoData, int nlsDataArrayCnt, TbNlsParam[] nlsData, int gwFlag)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(137, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                __tProductWriter.writeInt(protocolMajor, 4);
                __tProductWriter.writeInt(protocolMinor, 4);
                __tProductWriter.writeInt(flags, 4);
                // username
                if (username != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(username);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                if (dbname != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dbname);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                if (passwd != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(passwd);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                // Each list is a count followed by that many entries. Pass 0 as the count whenever
                // the matching array is null, so the count agrees with the number of entries that
                // actually follow.
                __tProductWriter.writeInt(clntInfoDataArrayCnt, 4);
                if (clntInfoData != null)
                    for (int i = 0; i < clntInfoDataArrayCnt; i++)
                        CLNT_INFO_PARAM(__tProductWriter, clntInfoData[i]);

                // The second list starts right after the last client-info entry. A wrong first
                // count makes the receiver read nlsDataArrayCnt from the wrong bytes.
                __tProductWriter.writeInt(nlsDataArrayCnt, 4);
                if (nlsData != null)
                    for (int i = 0; i < nlsDataArrayCnt; i++)
                        NLS_PARAM(__tProductWriter, nlsData[i]);

                // gwFlag comes after both lists, so the receiver reaches it correctly only when
                // both counts matched their entries.
                __tProductWriter.writeInt(gwFlag, 4);

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }
        
        /// <summary>
        /// Same body as AUTH_REQ_WITH_VER, field for field, with servicename appended as a final
        /// string and a different leading constant. A null servicename becomes an empty string.
        /// </summary>
        public static void AUTH_REQ_WITH_VER_SVC_NAME(TbStream stream, int protocolMajor, int protocolMinor, int flags, string username, string dbname, string passwd, int clntInfoDataArrayCnt, TbClntInfoParam[] clntInfoData, int nlsDataArrayCnt, TbNlsParam[] nlsData, int gwFlag, string servicename)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(348, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                __tProductWriter.writeInt(protocolMajor, 4);
                __tProductWriter.writeInt(protocolMinor, 4);
                __tProductWriter.writeInt(flags, 4);
                // username
                if (username != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(username);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                if (dbname != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dbname);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                if (passwd != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(passwd);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                __tProductWriter.writeInt(clntInfoDataArrayCnt, 4);
                if (clntInfoData != null)
                    for (int i = 0; i < clntInfoDataArrayCnt; i++)
                        CLNT_INFO_PARAM(__tProductWriter, clntInfoData[i]);

                __tProductWriter.writeInt(nlsDataArrayCnt, 4);
                if (nlsData != null)
                    for (int i = 0; i < nlsDataArrayCnt; i++)
                        NLS_PARAM(__tProductWriter, nlsData[i]);

                __tProductWriter.writeInt(gwFlag, 4);

                // servicename is the last field. It is written after gwFlag, so inserting a field
                // before it would shift where the receiver looks for it.
                if (servicename != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(servicename);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }
        
        /// <summary>
        /// The versioned form of SVR_AUTH_REQ. protocolMajor and protocolMinor come before service,
        /// and the rest matches SVR_AUTH_REQ: two strings and the password block.
        /// </summary>
        public static void SVR_AUTH_REQ_WITH_VER(TbStream stream, int protocolMajor, int protocolMinor, int service, string username, string dbname, sbyte[] passwd, int passwdLen)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(138, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(protocolMajor, 4);
                __tProductWriter.writeInt(protocolMinor, 4);
                __tProductWriter.writeInt(service, 4);
                if (username != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(username);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (dbname != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dbname);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                // The password block again follows the length-or-two-zeros rule, so a zero
                // passwdLen leaves passwd unread.
                if (passwdLen != 0)
                {
                    __tProductWriter.writeInt(passwdLen, 4);
                    __tProductWriter.writePadBytes(passwd, 0, passwdLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Writes one session attribute: the 4-byte key, then value_Renamed as a string, with null
        /// written as an empty string.
        /// </summary>
        private static void SESS_ATTR_DESC(TbStreamDataWriter writer, TbSessAttrDesc arg)
        {
            writer.writeInt(arg.key, 4);
            if (arg.value_Renamed != null)
                writer.writeLenAndDBEncodedPadString(arg.value_Renamed);
            else
                writer.writeLenAndDBEncodedPadString("");
        }

        /// <summary>
        /// Sends sessDescArrayCnt, then one SESS_ATTR_DESC entry per attribute. With two attributes
        /// the body is 4 bytes for the count, plus two entries of 4 bytes each plus a string slot
        /// each.
        /// </summary>
        public static void SESS_ATTR(TbStream stream, int sessDescArrayCnt, TbSessAttrDesc[] sessDesc)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(143, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                // The count is written even when sessDesc is null. Pass 0 in that case, because no
                // entries will follow.
                __tProductWriter.writeInt(sessDescArrayCnt, 4);
                if (sessDesc != null)
                    for (int i = 0; i < sessDescArrayCnt; i++)
                        SESS_ATTR_DESC(__tProductWriter, sessDesc[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        /// <summary>
        /// Header-only message with a stored length of 0. It only sends; nothing here waits for or
        /// reads a reply.
        /// </summary>
        public static void READINESS_TO_ACCEPT_SSL_CONN(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(144, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_DESCRIBE_CSR
        public static void DESCRIBE_CSR(TbStream stream, int csrid)
        {
            // Sends csrid as the only body field, a 4-byte body. The layout matches CLOSE_CSR, and
            // the leading constant is the only difference.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                __tProductWriter.writeInt(158, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(csrid, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Extends SVR_AUTH_REQ_WITH_VER with clusterInfo as a trailing int after the password
        /// block. The receiver finds clusterInfo only after correctly skipping the password block,
        /// whose size depends on passwdLen.
        /// </summary>
        public static void SVR_AUTH_REQ_WITH_RTH_ID(TbStream stream, int protocolMajor, int protocolMinor, int service,
                string username, string dbname, sbyte[] passwd, int passwdLen, int clusterInfo)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(159, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(protocolMajor, 4);
                __tProductWriter.writeInt(protocolMinor, 4);
                __tProductWriter.writeInt(service, 4);
                if (username != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(username);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (dbname != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dbname);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (passwdLen != 0)
                {
                    __tProductWriter.writeInt(passwdLen, 4);
                    __tProductWriter.writePadBytes(passwd, 0, passwdLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                // clusterInfo is the last field. With an empty password, the body is 12 bytes of
                // ints, two string slots, 8 bytes of empty block and these 4 bytes.
                __tProductWriter.writeInt(clusterInfo, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Sends rbaSeqno, rbaBlkno, tsnBase and tsnWrap as four ints in that order, a 16-byte
        /// body.
        /// </summary>
        public static void SVR_TSN_UPDATE(TbStream stream, int rbaSeqno, int rbaBlkno, int tsnBase, int tsnWrap)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(160, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(rbaSeqno, 4);
                __tProductWriter.writeInt(rbaBlkno, 4);
                __tProductWriter.writeInt(tsnBase, 4);
                __tProductWriter.writeInt(tsnWrap, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Writes rthId, rbaSeqno and rbaBlkno as three ints, then logblks as a byte block. A zero
        /// logblksLen writes the two-zero form and does not read logblks, so the smallest element
        /// is 20 bytes.
        /// </summary>
        private static void THREAD_LOG(TbStreamDataWriter writer, TbThreadLog arg)
        {
            writer.writeInt(arg.rthId, 4);
            writer.writeInt(arg.rbaSeqno, 4);
            writer.writeInt(arg.rbaBlkno, 4);
            if (arg.logblksLen != 0)
            {
                writer.writeInt(arg.logblksLen, 4);
                writer.writePadBytes(arg.logblks, 0, arg.logblksLen);
            }
            else
            {
                writer.writeInt(0, 4);
                writer.writeInt(0, 4);
            }
        }

        // For RMGR_DESCRIBE_SESS_INFO
        public static void DESCRIBE_SESS_INFO(TbStream stream)
        {
            // Header-only message with a stored length of 0.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(166, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_RESET_SESS
        public static void RESET_SESS(TbStream stream)
        {
            // Header-only message with a stored length of 0.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(167, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For DESCRIBE_CONNECT_INFO
        public static void DESCRIBE_CONNECT_INFO(TbStream stream)
        {
            // Header-only message with a stored length of 0.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                __tProductWriter.writeInt(168, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For SET_DEADLOCK_PRIORITY
        public static void DEADLOCK_PRIORITY(TbStream stream, int priority)
        {
            // Sends priority as one 4-byte int, with no range check, so the stored length is 4.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(169, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(priority, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_SVR_RECONFIGURATION
        public static void SVR_RECONFIGURATION(TbStream stream, int openNodecnt)
        {
            // Sends openNodecnt as one 4-byte int, giving a 4-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(170, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(openNodecnt, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For CHANGE_SNDBUF_SIZE
        public static void MODIFY_TCP_SNDBUF_SIZE(TbStream stream, int bufSize)
        {
            // Sends bufSize as a request field only. This method changes no local socket option;
            // it just writes the int and flushes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(171, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(bufSize, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For CHANGE_RCVBUF_SIZE
        public static void MODIFY_TCP_RCVBUF_SIZE(TbStream stream, int bufSize)
        {
            // Same layout as MODIFY_TCP_SNDBUF_SIZE with a different leading constant. bufSize is
            // sent unchecked.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(172, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(bufSize, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For GET_SNDBUF_SIZE
        public static void GET_TCP_SNDBUF_SIZE(TbStream stream)
        {
            // Header-only message. The method only sends the request and does not wait for or read
            // any reply.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                __tProductWriter.writeInt(175, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For GET_RCVBUF_SIZE
        public static void GET_TCP_RCVBUF_SIZE(TbStream stream)
        {
            // Header-only message, identical in shape to GET_TCP_SNDBUF_SIZE apart from the
            // leading constant.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                __tProductWriter.writeInt(176, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For PROBE_TRANS_RATE
        public static void PROBE_TRANS_RATE(TbStream stream, int msgSize, int msgTransUnit)
        {
            // msgSize and msgTransUnit are just two body ints. This message is always 8 bytes of
            // body, whatever msgSize says.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(179, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(msgSize, 4);
                __tProductWriter.writeInt(msgTransUnit, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_DPL_PREPARE_WITH_EXP
        private static void COL_EXP_LIST(TbStreamDataWriter writer, TbColExpList arg)
        {
            // Writes one column expression as a length-prefixed string, with null written as an
            // empty string. It has the same shape as COL_NAME_LIST but writes colExp.
            if (arg.colExp != null)
                writer.writeLenAndDBEncodedPadString(arg.colExp);
            else
                writer.writeLenAndDBEncodedPadString("");
        }

        /// <summary>
        /// DPL_PREPARE plus a second counted list. After loggingFlag, schemaName, tableName and the
        /// column name list come colExpListArrayCnt and one string per expression. The two counts
        /// are independent; nothing here requires them to be equal.
        /// </summary>
        public static void DPL_PREPARE_WITH_EXP(TbStream stream, int loggingFlag, string schemaName, string tableName, int colNameListArrayCnt, TbColNameList[] colNameList, int colExpListArrayCnt, TbColExpList[] colExpList)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(180, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(loggingFlag, 4);
                if (schemaName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(schemaName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (tableName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(tableName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.writeInt(colNameListArrayCnt, 4);
                if (colNameList != null)
                    for (int i = 0; i < colNameListArrayCnt; i++)
                        COL_NAME_LIST(__tProductWriter, colNameList[i]);
                // The expression count follows directly after the last name entry, so an
                // inaccurate colNameListArrayCnt makes the receiver misread this count.
                __tProductWriter.writeInt(colExpListArrayCnt, 4);
                if (colExpList != null)
                    for (int i = 0; i < colExpListArrayCnt; i++)
                        COL_EXP_LIST(__tProductWriter, colExpList[i]);
                // The stored length is 4 + two string slots + 4 + the name slots + 4 + the
                // expression slots.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        // For NOTIFY_TQ_CLI
        public static void NOTIFY_TQ_CLI(TbStream stream, int ntfId, string subscriptionName, string notificationMsg)
        {
            // Sends ntfId, then subscriptionName and notificationMsg as two strings. A null in
            // either string becomes an empty string, so the body always has one int and two string
            // slots.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(181, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(ntfId, 4);
                if (subscriptionName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(subscriptionName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (notificationMsg != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(notificationMsg);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For NOTIFY_FAN
        public static void NOTIFY_FAN(TbStream stream, int ntfId, string subscriptionName, string instIp, int instPort, string dbName, int status)
        {
            // Sends, in this order, the int ntfId, the strings subscriptionName and instIp, the
            // int instPort, the string dbName and the int status. Ints and strings alternate, so
            // the receiver must follow this exact order to switch between fixed-width and
            // length-prefixed reads.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(182, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(ntfId, 4);
                if (subscriptionName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(subscriptionName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (instIp != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(instIp);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                // instPort is an int placed between two strings, and is written with no range
                // check.
                __tProductWriter.writeInt(instPort, 4);
                if (dbName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dbName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.writeInt(status, 4);

                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_PREPARE_EXECUTE_UDT & RMGR_EXECUTE_UDT
        private static void BINDPARAM_UDT(TbStreamDataWriter writer, TbBindparamUdt arg)
        {
            // Writes a bind value and then, recursively, its children: flag, data through
            // writeRpcolData, subBindparamArrayCnt, then each child in the same layout. The tree
            // is written depth first. A parameter with two children, the first of which has one
            // child, emits parent, first child, grandchild, second child. Each nesting level uses
            // one more stack frame.
            writer.writeInt(arg.flag, 4);
            writer.writeRpcolData(arg.dataValue, arg.dataValueLen);
            writer.writeInt(arg.subBindparamArrayCnt, 4);
            // A null subBindparam writes the count with no children after it. Keep
            // subBindparamArrayCnt at 0 in that case so the receiver does not expect nested
            // entries.
            if (arg.subBindparam != null)
                for (int i = 0; i < arg.subBindparamArrayCnt; i++)
                    BINDPARAM_UDT(writer, arg.subBindparam[i]);
        }

        /// <summary>
        /// Same order as PREPARE_EXECUTE: sql, flag, prefetchSize, then the count. The parameter
        /// records, however, are written by BINDPARAM_UDT, so each can carry a nested list of child
        /// values.
        /// </summary>
        public static void PREPARE_EXECUTE_UDT(TbStream stream, string sql, int flag, int prefetchSize, int paramInfoArrayCnt, TbBindparamUdt[] paramInfo)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(184, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.writeInt(flag, 4);
                __tProductWriter.writeInt(prefetchSize, 4);
                __tProductWriter.writeInt(paramInfoArrayCnt, 4);
                // Only the top-level count is written here. Each nested count is written inside
                // BINDPARAM_UDT next to its own children.
                if (paramInfo != null)
                    for (int i = 0; i < paramInfoArrayCnt; i++)
                        BINDPARAM_UDT(__tProductWriter, paramInfo[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Same order as EXECUTE: ppid raw, flag, prefetchSize, count. The parameter records are
        /// nested BINDPARAM_UDT trees instead of flat BINDPARAM records.
        /// </summary>
        public static void EXECUTE_UDT(TbStream stream, sbyte[] ppid, int flag, int prefetchSize, int paramInfoArrayCnt, TbBindparamUdt[] paramInfo)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(185, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                // ppid is written without a length, so its array length fixes the bytes it takes,
                // as in EXECUTE.
                __tProductWriter.writeBytes(ppid);
                __tProductWriter.writeInt(flag, 4);
                __tProductWriter.writeInt(prefetchSize, 4);
                __tProductWriter.writeInt(paramInfoArrayCnt, 4);
                if (paramInfo != null)
                    for (int i = 0; i < paramInfoArrayCnt; i++)
                        BINDPARAM_UDT(__tProductWriter, paramInfo[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        //RMGR_DPL_PREPARE_PARALLEL
        public static void DPL_PREPARE_PARALLEL(TbStream stream, int loggingFlag, int parallelFlag, string schemaName, string tableName, string partitionName, int colNameListArrayCnt, TbColNameList[] colNameList)
        {
            // DPL_PREPARE with parallelFlag after loggingFlag and partitionName after tableName. A
            // null partitionName is sent as an empty string, so the name list always starts after
            // three strings.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(188, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(loggingFlag, 4);
                __tProductWriter.writeInt(parallelFlag, 4);
                if (schemaName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(schemaName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (tableName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(tableName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (partitionName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(partitionName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                // As in DPL_PREPARE, the count goes out even when colNameList is null. Pass 0
                // then.
                __tProductWriter.writeInt(colNameListArrayCnt, 4);
                if (colNameList != null)
                    for (int i = 0; i < colNameListArrayCnt; i++)
                        COL_NAME_LIST(__tProductWriter, colNameList[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        // For RMGR_SET_LOCAL_SESS
        private static void VIP_LIST(TbStreamDataWriter writer, TbVipList arg)
        {
            // Writes the element's vip field as one 4-byte int.
            writer.writeInt(arg.vip, 4);
        }

        private static void PID_LIST(TbStreamDataWriter writer, TbPidList arg)
        {
            // Writes the element's pid field as one 4-byte int.
            writer.writeInt(arg.pid, 4);
        }

        /// <summary>
        /// Header-only message with a stored length of 0. It takes no arguments, so no list entries
        /// are written.
        /// </summary>
        public static void SET_LOCAL_SESS(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;
                stream.startWritingPacketData();
                __tProductWriter.writeInt(193, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_ASSIGN
        public static void TMC_ASSIGN(TbStream stream, int originalSid, int originalSessSerialNo, int coordNodeId, int coordSid, int coordSessSerialNo, int originalCoordNodeId, int originalCoordSid, int originalCoordSessSerialNo, int objId, int tbltNo, int vconHandle)
        {
            // Sends eleven ints in a fixed order: originalSid, originalSessSerialNo, coordNodeId,
            // coordSid, coordSessSerialNo, originalCoordNodeId, originalCoordSid,
            // originalCoordSessSerialNo, objId, tbltNo, vconHandle. The body is 44 bytes, so
            // BufferedDataSize is 60 after the last write and the stored length is 44.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(194, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(originalSid, 4);
                __tProductWriter.writeInt(originalSessSerialNo, 4);
                __tProductWriter.writeInt(coordNodeId, 4);
                __tProductWriter.writeInt(coordSid, 4);
                __tProductWriter.writeInt(coordSessSerialNo, 4);
                __tProductWriter.writeInt(originalCoordNodeId, 4);
                __tProductWriter.writeInt(originalCoordSid, 4);
                __tProductWriter.writeInt(originalCoordSessSerialNo, 4);
                __tProductWriter.writeInt(objId, 4);
                __tProductWriter.writeInt(tbltNo, 4);
                __tProductWriter.writeInt(vconHandle, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_RPC
        public static void TMC_RPC(TbStream stream, int fromNodeId, int fromSid, int fromSessSerialNo, int toNodeId, int toSid, int toSessSerialNo, int type, int seqno, sbyte[] arg, int argLen)
        {
            // Sends six ints identifying a source and a target (fromNodeId, fromSid,
            // fromSessSerialNo, toNodeId, toSid, toSessSerialNo), then type and seqno, then arg as
            // a byte block. With argLen 0 the body is 32 + 8 = 40 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(196, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(fromNodeId, 4);
                __tProductWriter.writeInt(fromSid, 4);
                __tProductWriter.writeInt(fromSessSerialNo, 4);
                __tProductWriter.writeInt(toNodeId, 4);
                __tProductWriter.writeInt(toSid, 4);
                __tProductWriter.writeInt(toSessSerialNo, 4);
                __tProductWriter.writeInt(type, 4);
                __tProductWriter.writeInt(seqno, 4);
                // A zero argLen writes the two-zero form without reading arg, so arg may be null
                // then.
                if (argLen != 0)
                {
                    __tProductWriter.writeInt(argLen, 4);
                    __tProductWriter.writePadBytes(arg, 0, argLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_ECHO
        public static void TMC_ECHO(TbStream stream, sbyte[] arg, int argLen)
        {
            // The body is only the arg byte block. With argLen 0 the stored length is 8; otherwise
            // it is 4 plus what writePadBytes produced for argLen bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(198, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (argLen != 0)
                {
                    __tProductWriter.writeInt(argLen, 4);
                    __tProductWriter.writePadBytes(arg, 0, argLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }


        // For RMGR_TMC_DDL_SEND
        public static void TMC_DDL_SEND(TbStream stream, int fromNodeId, int fromSid, int fromSessSerialNo, int toNodeId, int toSid, int toSessSerialNo, int internal_Renamed, string sql)
        {
            // Sends the same six source and target ints as TMC_RPC, then internal_Renamed as an
            // int, then sql as a string. The body is 28 bytes plus the sql slot.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(199, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(fromNodeId, 4);
                __tProductWriter.writeInt(fromSid, 4);
                __tProductWriter.writeInt(fromSessSerialNo, 4);
                __tProductWriter.writeInt(toNodeId, 4);
                __tProductWriter.writeInt(toSid, 4);
                __tProductWriter.writeInt(toSessSerialNo, 4);
                __tProductWriter.writeInt(internal_Renamed, 4);
                // A null sql becomes an empty string, so the seven ints are always followed by one
                // string slot.
                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }
        
        // For RMGR_TMC_MPC
        public static void TMC_MPC(TbStream stream, int fromNodeId, int fromSid, int fromSessSerialNo, int toNodeId, int toSid, int toSessSerialNo, int flags, int ec, int tsnBase, int tsnWrap)
        {
            // Sends ten ints: the six source and target ints, then flags, ec, tsnBase and tsnWrap.
            // The body is a fixed 40 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(200, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(fromNodeId, 4);
                __tProductWriter.writeInt(fromSid, 4);
                __tProductWriter.writeInt(fromSessSerialNo, 4);
                __tProductWriter.writeInt(toNodeId, 4);
                __tProductWriter.writeInt(toSid, 4);
                __tProductWriter.writeInt(toSessSerialNo, 4);
                __tProductWriter.writeInt(flags, 4);
                __tProductWriter.writeInt(ec, 4);
                __tProductWriter.writeInt(tsnBase, 4);
                __tProductWriter.writeInt(tsnWrap, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Writes ptr raw with writeBytes. With no length prefix, ptr's array length alone decides
        /// how many bytes this element adds.
        /// </summary>
        private static void GPP_CHUNK_PTR(TbStreamDataWriter writer, TbGppChunkPtr arg)
        {
            writer.writeBytes(arg.ptr);
        }


        // For RMGR_TMC_GOPT
        public static void TMC_GOPT(TbStream stream, string sql)
        {
            // Sends sql as the only body field; a null sql goes out as an empty string.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(202, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_GLOBAL_SWITCH
        public static void TMC_GLOBAL_SWITCH(TbStream stream, int onoffState)
        {
            // Sends onoffState as one 4-byte int. It is not normalized, so any nonzero value goes
            // out as given.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(204, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(onoffState, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_NEXT_TABLET
        public static void TMC_NEXT_TABLET(TbStream stream, int rowCnt, int curTabletNo, int gtId, sbyte[] sliceCtx, int sliceCtxLen)
        {
            // Sends rowCnt, curTabletNo and gtId as ints, then sliceCtx as a byte block. With an
            // empty sliceCtx the body is 12 + 8 = 20 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(205, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(rowCnt, 4);
                __tProductWriter.writeInt(curTabletNo, 4);
                __tProductWriter.writeInt(gtId, 4);
                if (sliceCtxLen != 0)
                {
                    __tProductWriter.writeInt(sliceCtxLen, 4);
                    __tProductWriter.writePadBytes(sliceCtx, 0, sliceCtxLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_CHUNK
        public static void TMC_CHUNK(TbStream stream, sbyte[] chunk, int chunkLen)
        {
            // The body is only the chunk byte block. A zero chunkLen sends the 8-byte empty form
            // and leaves chunk unread.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(207, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (chunkLen != 0)
                {
                    __tProductWriter.writeInt(chunkLen, 4);
                    __tProductWriter.writePadBytes(chunk, 0, chunkLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_SLAVE_EXEC_REQUEST
        public static void TMC_SLAVE_EXEC_REQUEST(TbStream stream, int sliceNo, int nodeNo, int subqryId, int userid, string username, sbyte[] gppid, int sliceCnt, sbyte[] sliceCtx, int sliceCtxLen, sbyte[] tsnval, int bindParamArrayCnt, TbBindparam[] bindParam)
        {
            // Sends sliceNo, nodeNo, subqryId and userid as ints, the username string, gppid raw,
            // sliceCnt, the sliceCtx block, tsnval raw, then a counted BINDPARAM list. It mixes
            // all three field kinds in this class: fixed ints, length-prefixed strings and blocks,
            // and unprefixed raw arrays.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(208, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(sliceNo, 4);
                __tProductWriter.writeInt(nodeNo, 4);
                __tProductWriter.writeInt(subqryId, 4);
                __tProductWriter.writeInt(userid, 4);
                if (username != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(username);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                // gppid has no length in front of it, so a gppid array of unexpected size shifts
                // sliceCnt and every later field for the receiver.
                __tProductWriter.writeBytes(gppid);
                __tProductWriter.writeInt(sliceCnt, 4);
                if (sliceCtxLen != 0)
                {
                    __tProductWriter.writeInt(sliceCtxLen, 4);
                    __tProductWriter.writePadBytes(sliceCtx, 0, sliceCtxLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                // tsnval is also raw, so its size has to match what the receiver expects, just
                // like gppid.
                __tProductWriter.writeBytes(tsnval);
                // The bind list follows tsnval. The same rule applies: the count is written even
                // if bindParam is null, and a non-null array must hold at least that many
                // elements.
                __tProductWriter.writeInt(bindParamArrayCnt, 4);
                if (bindParam != null)
                    for (int i = 0; i < bindParamArrayCnt; i++)
                        BINDPARAM(__tProductWriter, bindParam[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_SEND_CHUNK
        public static void TMC_SEND_CHUNK(TbStream stream, int isFetchCompleted, int rowChunkSize)
        {
            // Sends isFetchCompleted and rowChunkSize as two ints, an 8-byte body. Neither value
            // is normalized or checked.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(209, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(isFetchCompleted, 4);
                __tProductWriter.writeInt(rowChunkSize, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Writes one argument entry as two strings, key then value_Renamed, each turning null into
        /// an empty string. Every entry therefore has exactly two string slots.
        /// </summary>
        private static void HORDE_ARG_ENTRY(TbStreamDataWriter writer, TbHordeArgEntry arg)
        {
            if (arg.key != null)
                writer.writeLenAndDBEncodedPadString(arg.key);
            else
                writer.writeLenAndDBEncodedPadString("");
            if (arg.value_Renamed != null)
                writer.writeLenAndDBEncodedPadString(arg.value_Renamed);
            else
                writer.writeLenAndDBEncodedPadString("");
        }

        /// <summary>
        /// Sends seq and ret as ints, then argsArrayCnt, then one HORDE_ARG_ENTRY per argument.
        /// With one entry, the body is 12 bytes plus two string slots.
        /// </summary>
        public static void HORDE(TbStream stream, int seq, int ret, int argsArrayCnt, TbHordeArgEntry[] args)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(210, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(seq, 4);
                __tProductWriter.writeInt(ret, 4);
                __tProductWriter.writeInt(argsArrayCnt, 4);
                // A null args writes the count with no entries after it. Keep the count at 0 then.
                if (args != null)
                    for (int i = 0; i < argsArrayCnt; i++)
                        HORDE_ARG_ENTRY(__tProductWriter, args[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_SUB_DUMMY
        private static void UDF_ARG_META(TbStreamDataWriter writer, TbUdfArgMeta arg)
        {
            // Writes only the element's type field as a 4-byte int, so each element of argMetas
            // takes 4 bytes on the wire.
            writer.writeInt(arg.type, 4);
        }

        /// <summary>
        /// Header-only message with a stored length of 0.
        /// </summary>
        public static void TMC_SUB_DUMMY(TbStream stream)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(211, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_PSM_BCODE_REQUEST
        public static void TMC_PSM_BCODE_REQUEST(TbStream stream, int objId, int flags)
        {
            // Sends objId and flags as two ints, an 8-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(212, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(objId, 4);
                __tProductWriter.writeInt(flags, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_MASTER_UDF_RESOLVE_REQUEST
        public static void TMC_MASTER_UDF_RESOLVE_REQUEST(TbStream stream, int objId, int offset, int requireType, int argCnt, int flags, int argMetasArrayCnt, TbUdfArgMeta[] argMetas, string name)
        {
            // Writes objId, offset, requireType, argCnt, flags and argMetasArrayCnt as six ints,
            // then one UDF_ARG_META per entry, then name as a string. argCnt and argMetasArrayCnt
            // are separate values, and only argMetasArrayCnt controls how many entries follow.
            // With three entries, the body is 24 + 12 bytes plus the name slot.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(214, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(objId, 4);
                __tProductWriter.writeInt(offset, 4);
                __tProductWriter.writeInt(requireType, 4);
                __tProductWriter.writeInt(argCnt, 4);
                __tProductWriter.writeInt(flags, 4);
                __tProductWriter.writeInt(argMetasArrayCnt, 4);
                if (argMetas != null)
                    for (int i = 0; i < argMetasArrayCnt; i++)
                        UDF_ARG_META(__tProductWriter, argMetas[i]);
                // name comes after the entries, so the receiver finds it only when
                // argMetasArrayCnt matched the entries written.
                if (name != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(name);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_REFSUBQRY_EXEC_REQUEST
        public static void TMC_REFSUBQRY_EXEC_REQUEST(TbStream stream, int subqryId, int changeSliceNo, int dmlSliceNo, int pkFlag)
        {
            // Sends subqryId, changeSliceNo, dmlSliceNo and pkFlag as four ints, a 16-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(216, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(subqryId, 4);
                __tProductWriter.writeInt(changeSliceNo, 4);
                __tProductWriter.writeInt(dmlSliceNo, 4);
                __tProductWriter.writeInt(pkFlag, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_NEED_GPP
        public static void TMC_NEED_GPP(TbStream stream)
        {
            // Header-only message with a stored length of 0.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(217, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_SEND_GPP
        public static void TMC_SEND_GPP(TbStream stream, sbyte[] gppChunk, int gppChunkLen)
        {
            // The body is only the gppChunk block. A zero gppChunkLen sends the 8-byte empty form.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(218, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (gppChunkLen != 0)
                {
                    __tProductWriter.writeInt(gppChunkLen, 4);
                    __tProductWriter.writePadBytes(gppChunk, 0, gppChunkLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Writes idxGtid as a single 4-byte int, one per element of idxInfo.
        /// </summary>
        private static void UNIQ_CHK_IDX(TbStreamDataWriter writer, TbUniqChkIdx arg)
        {
            writer.writeInt(arg.idxGtid, 4);
        }

        /// <summary>
        /// Writes sgmtColno as a single 4-byte int, one per element of buffInfo.
        /// </summary>
        private static void BUFF_COLNO(TbStreamDataWriter writer, TbBuffColno arg)
        {
            writer.writeInt(arg.sgmtColno, 4);
        }

        /// <summary>
        /// Sends tabletNo and tableGtid, a counted UNIQ_CHK_IDX list, a counted BUFF_COLNO list,
        /// then the three original-coordinator ints. Every list element is 4 bytes. With two index
        /// entries and one buffer entry, the body is 8 + 4 + 8 + 4 + 4 + 12 = 40 bytes.
        /// </summary>
        public static void TMC_CHECK_UNIQUE(TbStream stream, int tabletNo, int tableGtid, int idxInfoArrayCnt, TbUniqChkIdx[] idxInfo, int buffInfoArrayCnt, TbBuffColno[] buffInfo, int originalCoordNodeId, int originalCoordSid, int originalCoordSessSerialNo)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(220, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(tabletNo, 4);
                __tProductWriter.writeInt(tableGtid, 4);
                __tProductWriter.writeInt(idxInfoArrayCnt, 4);
                if (idxInfo != null)
                    for (int i = 0; i < idxInfoArrayCnt; i++)
                        UNIQ_CHK_IDX(__tProductWriter, idxInfo[i]);
                // The second count comes right after the last index entry, so it is read correctly
                // only when idxInfoArrayCnt matched the entries written.
                __tProductWriter.writeInt(buffInfoArrayCnt, 4);
                if (buffInfo != null)
                    for (int i = 0; i < buffInfoArrayCnt; i++)
                        BUFF_COLNO(__tProductWriter, buffInfo[i]);
                // The three trailing ints follow both lists and depend on both counts being
                // accurate.
                __tProductWriter.writeInt(originalCoordNodeId, 4);
                __tProductWriter.writeInt(originalCoordSid, 4);
                __tProductWriter.writeInt(originalCoordSessSerialNo, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_DML_LOCK
        public static void TMC_DML_LOCK(TbStream stream, int gtId, int tabletNo, int lockmode)
        {
            // Sends gtId, tabletNo and lockmode as three ints, a 12-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(222, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(gtId, 4);
                __tProductWriter.writeInt(tabletNo, 4);
                __tProductWriter.writeInt(lockmode, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TID_VCON_CONNECT
        public static void TID_VCON_CONNECT(TbStream stream, int nodeId, int sid, int sessSerialNo, int handle, int slaveIdx)
        {
            // Sends nodeId, sid, sessSerialNo, handle and slaveIdx as five ints, a 20-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(224, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(nodeId, 4);
                __tProductWriter.writeInt(sid, 4);
                __tProductWriter.writeInt(sessSerialNo, 4);
                __tProductWriter.writeInt(handle, 4);
                __tProductWriter.writeInt(slaveIdx, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TID_VCON_CLOSE
        public static void TID_VCON_CLOSE(TbStream stream)
        {
            // Header-only message with a stored length of 0.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(226, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TID_VCON_RCV_WIN
        public static void TID_VCON_RCV_WIN(TbStream stream, int rcvWin)
        {
            // Sends rcvWin as one 4-byte int, giving a 4-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(227, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(rcvWin, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_ANON_PSM
        public static void TMC_ANON_PSM(TbStream stream, int userid, string sql, int paramInfoArrayCnt, TbBindparam[] paramInfo)
        {
            // Sends userid, the sql string, then a counted BINDPARAM list. With no parameters, the
            // body is 4 + the sql slot + 4.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(228, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(userid, 4);
                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.writeInt(paramInfoArrayCnt, 4);
                // Same count rule as the other BINDPARAM lists: a null paramInfo writes no
                // records, and a shorter array throws before flush.
                if (paramInfo != null)
                    for (int i = 0; i < paramInfoArrayCnt; i++)
                        BINDPARAM(__tProductWriter, paramInfo[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_CONN_EXEC
        public static void TMC_CONN_EXEC(TbStream stream, int nodeId, int sid, int sessSerialNo, int handle, int type, sbyte[] arg, int argLen)
        {
            // Sends nodeId, sid, sessSerialNo, handle and type as five ints, then arg as a byte
            // block. With argLen 0 the body is 20 + 8 = 28 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(229, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(nodeId, 4);
                __tProductWriter.writeInt(sid, 4);
                __tProductWriter.writeInt(sessSerialNo, 4);
                __tProductWriter.writeInt(handle, 4);
                __tProductWriter.writeInt(type, 4);
                if (argLen != 0)
                {
                    __tProductWriter.writeInt(argLen, 4);
                    __tProductWriter.writePadBytes(arg, 0, argLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_DML_RESULT
        public static void TMC_DML_RESULT(TbStream stream, sbyte[] rowCnt)
        {
            // rowCnt is a byte array written raw with no length, so its width and byte order are
            // whatever the caller already encoded. The stored length equals rowCnt's array length.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(231, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeBytes(rowCnt);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_GET_INDEX_STAT_REQUEST
        public static void TMC_GET_INDEX_STAT(TbStream stream, int tabletNo, int tGtid, int iGtid)
        {
            // Sends tabletNo, tGtid and iGtid as three ints, a 12-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(232, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(tabletNo, 4);
                __tProductWriter.writeInt(tGtid, 4);
                __tProductWriter.writeInt(iGtid, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_DUP_TX_RESET
        public static void TMC_DUP_TX_RESET(TbStream stream)
        {
            // Header-only message with a stored length of 0.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(234, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_DUP_TX_SET
        public static void TMC_DUP_TX_SET(TbStream stream, int originalSid, int originalSessSerialNo, int originalCoordNodeId, int originalCoordSid, int originalCoordSessSerialNo, int objId, int tbltNo)
        {
            // Sends seven ints: originalSid, originalSessSerialNo, the three original-coordinator
            // ints, objId and tbltNo. That is the TMC_ASSIGN field list without the coordinator
            // triple and vconHandle. The body is 28 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(235, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(originalSid, 4);
                __tProductWriter.writeInt(originalSessSerialNo, 4);
                __tProductWriter.writeInt(originalCoordNodeId, 4);
                __tProductWriter.writeInt(originalCoordSid, 4);
                __tProductWriter.writeInt(originalCoordSessSerialNo, 4);
                __tProductWriter.writeInt(objId, 4);
                __tProductWriter.writeInt(tbltNo, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /// <summary>
        /// Writes gtid then tabletNo, so each table entry takes a fixed 8 bytes.
        /// </summary>
        private static void TBL_INFO(TbStreamDataWriter writer, TbTblInfo arg)
        {
            writer.writeInt(arg.gtid, 4);
            writer.writeInt(arg.tabletNo, 4);
        }

        /// <summary>
        /// Writes blkcnt and leafblkcnt as ints, distinctkey and clufac as raw arrays with no
        /// length prefix, then blevel. The two raw arrays must have the size the receiver expects,
        /// or blevel lands in the wrong place.
        /// </summary>
        private static void IDX_INFO(TbStreamDataWriter writer, TbIdxInfo arg)
        {
            writer.writeInt(arg.blkcnt, 4);
            writer.writeInt(arg.leafblkcnt, 4);
            writer.writeBytes(arg.distinctkey);
            writer.writeBytes(arg.clufac);
            writer.writeInt(arg.blevel, 4);
        }

        /// <summary>
        /// Writes chunk as a byte block using chunkLen. A zero chunkLen writes the 8-byte empty
        /// form and does not read chunk.
        /// </summary>
        private static void SAMPLE_BLK(TbStreamDataWriter writer, TbSampleBlk arg)
        {
            if (arg.chunkLen != 0)
            {
                writer.writeInt(arg.chunkLen, 4);
                writer.writePadBytes(arg.chunk, 0, arg.chunkLen);
            }
            else
            {
                writer.writeInt(0, 4);
                writer.writeInt(0, 4);
            }
        }

        // For RMGR_TMC_GET_DSAMPLE_REQUEST
        public static void TMC_GET_DSAMPLE(TbStream stream, int tblsArrayCnt, TbTblInfo[] tbls)
        {
            // Sends tblsArrayCnt, then one TBL_INFO per table. Each entry is 8 bytes, so three
            // tables give a body of 4 + 24 = 28 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(237, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(tblsArrayCnt, 4);
                // A null tbls writes only the count. Pass 0 then, so the receiver does not look
                // for entries.
                if (tbls != null)
                    for (int i = 0; i < tblsArrayCnt; i++)
                        TBL_INFO(__tProductWriter, tbls[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_CHECK_REF
        public static void TMC_CHECK_REF(TbStream stream, int originalCoordNodeId, int originalCoordSid, int originalCoordSessSerialNo, int tabletNo, int tableGtid, int idxGtid)
        {
            // Sends the three original-coordinator ints, then tabletNo, tableGtid and idxGtid, a
            // 24-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(238, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(originalCoordNodeId, 4);
                __tProductWriter.writeInt(originalCoordSid, 4);
                __tProductWriter.writeInt(originalCoordSessSerialNo, 4);
                __tProductWriter.writeInt(tabletNo, 4);
                __tProductWriter.writeInt(tableGtid, 4);
                __tProductWriter.writeInt(idxGtid, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_SSS_CHECK_REF
        public static void TMC_SSS_CHECK_REF(TbStream stream, int originalCoordNodeId, int originalCoordSid, int originalCoordSessSerialNo, int tabletNo, int tableGtid, int idxGtid, sbyte[] blk, int blkLen, sbyte[] rdir, int rdirLen)
        {
            // The six ints of TMC_CHECK_REF, followed by two byte blocks, blk then rdir, each
            // choosing its own form from its own length. With both blocks empty the body is 24 + 8
            // + 8 = 40 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(240, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(originalCoordNodeId, 4);
                __tProductWriter.writeInt(originalCoordSid, 4);
                __tProductWriter.writeInt(originalCoordSessSerialNo, 4);
                __tProductWriter.writeInt(tabletNo, 4);
                __tProductWriter.writeInt(tableGtid, 4);
                __tProductWriter.writeInt(idxGtid, 4);
                if (blkLen != 0)
                {
                    __tProductWriter.writeInt(blkLen, 4);
                    __tProductWriter.writePadBytes(blk, 0, blkLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                // rdir's block is chosen by rdirLen alone, independently of whether blk was empty.
                if (rdirLen != 0)
                {
                    __tProductWriter.writeInt(rdirLen, 4);
                    __tProductWriter.writePadBytes(rdir, 0, rdirLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_DDL_TABLET_STR
        public static void TMC_DDL_TABLET_STR(TbStream stream, string sql)
        {
            // Sends sql as the only body field; a null sql is sent as an empty string.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(242, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_DDL_RECYCLE
        public static void TMC_DDL_RECYCLE(TbStream stream, int needRecycle)
        {
            // Sends needRecycle as one int without normalization, giving a 4-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(243, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(needRecycle, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_DD_DBLINK_GET
        public static void TMC_DD_DBLINK_GET(TbStream stream, int ownerId, string dblinkName)
        {
            // Sends ownerId as an int, then dblinkName as a string. A null name is sent as an
            // empty string.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(244, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(ownerId, 4);
                if (dblinkName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dblinkName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_GPP_GET
        private static void SYS_BIND_VAR(TbStreamDataWriter writer, TbSysBindVar arg)
        {
            // Writes one element in three parts: type as an int, the dtv byte block, and literal
            // as a string. The block and the string follow different empty rules. A zero dtvLen
            // gives two zero ints, while a null literal gives an empty string slot.
            writer.writeInt(arg.type, 4);
            if (arg.dtvLen != 0)
            {
                writer.writeInt(arg.dtvLen, 4);
                writer.writePadBytes(arg.dtv, 0, arg.dtvLen);
            }
            else
            {
                writer.writeInt(0, 4);
                writer.writeInt(0, 4);
            }
            // literal is written after the block, so the receiver reaches it only once it has
            // consumed the dtv block by its length.
            if (arg.literal != null)
                writer.writeLenAndDBEncodedPadString(arg.literal);
            else
                writer.writeLenAndDBEncodedPadString("");
        }

        /// <summary>
        /// Sends userId, csPrefix and sql as strings around pkgObjId, then a counted SYS_BIND_VAR
        /// list. The field order is userId, csPrefix, sql, pkgObjId, count, entries.
        /// </summary>
        public static void TMC_GPP_GET(TbStream stream, int userId, string csPrefix, string sql, int pkgObjId, int sysBindsArrayCnt, TbSysBindVar[] sysBinds)
        {
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(246, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(userId, 4);
                if (csPrefix != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(csPrefix);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (sql != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sql);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.writeInt(pkgObjId, 4);
                __tProductWriter.writeInt(sysBindsArrayCnt, 4);
                // A null sysBinds writes the count with no entries. Pass 0 then.
                if (sysBinds != null)
                    for (int i = 0; i < sysBindsArrayCnt; i++)
                        SYS_BIND_VAR(__tProductWriter, sysBinds[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TMC_RESET_COORD
        public static void TMC_RESET_COORD(TbStream stream, int coordNodeId, int coordSid, int coordSessSerialNo, int newCoordHandle)
        {
            // Sends coordNodeId, coordSid, coordSessSerialNo and newCoordHandle as four ints, a
            // 16-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(247, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(coordNodeId, 4);
                __tProductWriter.writeInt(coordSid, 4);
                __tProductWriter.writeInt(coordSessSerialNo, 4);
                __tProductWriter.writeInt(newCoordHandle, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For GET_LAST_EXECUTED_SQLINFO2
        public static void GET_LAST_EXECUTED_SQLINFO2(TbStream stream, int tid)
        {
            // Same single-int layout as GET_LAST_EXECUTED_SQLINFO with another leading constant.
            // The stored length is 4.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(248, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(tid, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_DS_REQ
        public static void TAS_DS_REQ(TbStream stream, string dsName)
        {
            // Sends dsName as the only body field; a null dsName becomes an empty string.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(251, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (dsName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dsName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_DS_RES
        public static void TAS_DS_RES(TbStream stream, int dsNo, sbyte[] serializedDs, int serializedDsLen)
        {
            // Sends dsNo as an int, then serializedDs as a byte block. With an empty block the
            // body is 12 bytes. TAS_DS_SYNC uses the same layout.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(252, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                if (serializedDsLen != 0)
                {
                    __tProductWriter.writeInt(serializedDsLen, 4);
                    __tProductWriter.writePadBytes(serializedDs, 0, serializedDsLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_FILE_OPEN
        public static void TAS_FILE_OPEN(TbStream stream, int dsNo, int creat, int reuse, int blksize, string filename)
        {
            // Sends dsNo, creat, reuse and blksize as four ints, then filename as a string. The
            // ints are not checked, so creat and reuse go out as whatever ints the caller uses.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(253, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(creat, 4);
                __tProductWriter.writeInt(reuse, 4);
                __tProductWriter.writeInt(blksize, 4);
                if (filename != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(filename);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_FILE_OPENED
        public static void TAS_FILE_OPENED(TbStream stream, int fileNo, sbyte[] serializedFile, int serializedFileLen, sbyte[] extmaps, int extmapsLen)
        {
            // Sends fileNo, then two byte blocks, serializedFile then extmaps, each using its own
            // length. With both empty the body is 4 + 8 + 8 = 20 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(254, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(fileNo, 4);
                if (serializedFileLen != 0)
                {
                    __tProductWriter.writeInt(serializedFileLen, 4);
                    __tProductWriter.writePadBytes(serializedFile, 0, serializedFileLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                if (extmapsLen != 0)
                {
                    __tProductWriter.writeInt(extmapsLen, 4);
                    __tProductWriter.writePadBytes(extmaps, 0, extmapsLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_FILE_RESIZE
        public static void TAS_FILE_RESIZE(TbStream stream, int dsNo, int fileNo, sbyte[] size)
        {
            // Sends dsNo and fileNo as ints, then size as a raw array with no length. The stored
            // length is 8 plus size's array length.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(255, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(fileNo, 4);
                __tProductWriter.writeBytes(size);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_FILE_RESIZED
        public static void TAS_FILE_RESIZED(TbStream stream, sbyte[] size, int extCnt)
        {
            // size goes first as a raw array, then extCnt as an int. The receiver finds extCnt
            // only if size has the length it expects.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(256, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeBytes(size);
                __tProductWriter.writeInt(extCnt, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_EM_REQ
        public static void TAS_EM_REQ(TbStream stream, int dsNo, int fileNo, int extno, int isWrite)
        {
            // Sends dsNo, fileNo, extno and isWrite as four ints, a 16-byte body. isWrite is not
            // normalized.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(257, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(fileNo, 4);
                __tProductWriter.writeInt(extno, 4);
                __tProductWriter.writeInt(isWrite, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_EM_RES
        public static void TAS_EM_RES(TbStream stream, int extmapOffset, sbyte[] extmaps, int extmapsLen)
        {
            // Sends extmapOffset as an int, then the extmaps byte block. With an empty block the
            // body is 12 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(258, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(extmapOffset, 4);
                if (extmapsLen != 0)
                {
                    __tProductWriter.writeInt(extmapsLen, 4);
                    __tProductWriter.writePadBytes(extmaps, 0, extmapsLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_REGISTER
        public static void TAS_REGISTER(TbStream stream, string sid, string dbname, int lsnrPort)
        {
            // Sends sid and dbname as strings, then lsnrPort as an int. Here sid is a string,
            // unlike the int sid parameters of other methods. A null sid or dbname is sent as an
            // empty string.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(259, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (sid != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(sid);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (dbname != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(dbname);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.writeInt(lsnrPort, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_EM_RDONLY
        public static void TAS_EM_RDONLY(TbStream stream, int dsNo, int fileNo, int extno)
        {
            // Sends dsNo, fileNo and extno as three ints, a 12-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(260, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(fileNo, 4);
                __tProductWriter.writeInt(extno, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_EM_UPDATE
        public static void TAS_EM_UPDATE(TbStream stream, int dsNo, int fileNo, int extno, int redunNo, int diskNo, int auNo)
        {
            // Sends dsNo, fileNo, extno, redunNo, diskNo and auNo as six ints, a 24-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(261, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(fileNo, 4);
                __tProductWriter.writeInt(extno, 4);
                __tProductWriter.writeInt(redunNo, 4);
                __tProductWriter.writeInt(diskNo, 4);
                __tProductWriter.writeInt(auNo, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_DS_SYNC
        public static void TAS_DS_SYNC(TbStream stream, int dsNo, sbyte[] serializedDs, int serializedDsLen)
        {
            // Same layout as TAS_DS_RES, dsNo then the serializedDs block, under a different
            // leading constant.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(262, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                if (serializedDsLen != 0)
                {
                    __tProductWriter.writeInt(serializedDsLen, 4);
                    __tProductWriter.writePadBytes(serializedDs, 0, serializedDsLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TBAS_OPEN
        public static void TBAS_OPEN(TbStream stream, string pathname, int flags, int mode)
        {
            // Sends pathname as a string first, then flags and mode as two ints. The body is the
            // pathname slot plus 8 bytes.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(264, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (pathname != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(pathname);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.writeInt(flags, 4);
                __tProductWriter.writeInt(mode, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        // For RMGR_TBAS_EM_OFFSET
        public static void TBAS_EM_OFFSET(TbStream stream, int dsNo, int fileNo, sbyte[] pos, sbyte[] count, int isRead)
        {
            // Sends dsNo and fileNo as ints, pos and count as raw arrays with no length, then
            // isRead. isRead is read correctly only if both raw arrays have the sizes the receiver
            // expects.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(266, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(fileNo, 4);
                __tProductWriter.writeBytes(pos);
                __tProductWriter.writeBytes(count);
                __tProductWriter.writeInt(isRead, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_FILE_INVAL
        public static void TAS_FILE_INVAL(TbStream stream, int dsNo, int fileNo)
        {
            // Sends dsNo and fileNo, an 8-byte body. TAS_FILE_META_REQ has the same layout with a
            // different leading constant.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(268, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(fileNo, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_FILE_META_REQ
        public static void TAS_FILE_META_REQ(TbStream stream, int dsNo, int fileNo)
        {
            // Same two-int body as TAS_FILE_INVAL. Only the leading constant differs.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(269, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(fileNo, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_FILE_META_RES
        public static void TAS_FILE_META_RES(TbStream stream, sbyte[] serializedFile, int serializedFileLen)
        {
            // The body is only the serializedFile block. A zero serializedFileLen sends the 8-byte
            // empty form.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(270, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                if (serializedFileLen != 0)
                {
                    __tProductWriter.writeInt(serializedFileLen, 4);
                    __tProductWriter.writePadBytes(serializedFile, 0, serializedFileLen);
                }
                else
                {
                    __tProductWriter.writeInt(0, 4);
                    __tProductWriter.writeInt(0, 4);
                }
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_AU_SET_STALE
        public static void TAS_AU_SET_STALE(TbStream stream, int dsNo, int diskNo, int auNo)
        {
            // Sends dsNo, diskNo and auNo as three ints, a 12-byte body.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(271, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(diskNo, 4);
                __tProductWriter.writeInt(auNo, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_DPL_PREPARE_WITH_EXP_PARALLEL
        public static void DPL_PREPARE_WITH_EXP_PARALLEL(TbStream stream, int loggingFlag, int parallelFlag, string schemaName, string tableName, string partitionName, int colNameListArrayCnt, TbColNameList[] colNameList, int colExpListArrayCnt, TbColExpList[] colExpList)
        {
            // The combination of DPL_PREPARE_PARALLEL and DPL_PREPARE_WITH_EXP. It sends
            // loggingFlag, parallelFlag, schemaName, tableName and partitionName, then the name
            // list, then the expression list. Each list is a count followed by strings, and the
            // two counts are independent.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1 가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(272, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(loggingFlag, 4);
                __tProductWriter.writeInt(parallelFlag, 4);
                if (schemaName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(schemaName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (tableName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(tableName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                if (partitionName != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(partitionName);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.writeInt(colNameListArrayCnt, 4);
                if (colNameList != null)
                    for (int i = 0; i < colNameListArrayCnt; i++)
                        COL_NAME_LIST(__tProductWriter, colNameList[i]);
                // The expression count directly follows the last name string, so an inaccurate
                // colNameListArrayCnt makes the receiver misread it.
                __tProductWriter.writeInt(colExpListArrayCnt, 4);
                if (colExpList != null)
                    for (int i = 0; i < colExpListArrayCnt; i++)
                        COL_EXP_LIST(__tProductWriter, colExpList[i]);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);

                stream.flush();
            }
        }

        // For ASM disk status
        public static void TAS_DISK_STATUS(TbStream stream, int dsNo, int diskNo, int status)
        {
            // Sends dsNo, diskNo and status as three ints, a 12-byte body. This is the same shape
            // as TAS_AU_SET_STALE with a different leading constant.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                //  가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(273, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                __tProductWriter.writeInt(diskNo, 4);
                __tProductWriter.writeInt(status, 4);
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        // For RMGR_TAS_FILE_DELETE
        public static void TAS_FILE_DELETE(TbStream stream, int dsNo, string filePath)
        {
            // Sends dsNo as an int, then filePath as a string. A null filePath is sent as an empty
            // string.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                //  가장 기본 Data는 DataLen, Ordering으로 표준화함
                __tProductWriter.writeInt(274, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen
                __tProductWriter.writeInt(dsNo, 4);
                if (filePath != null)
                    __tProductWriter.writeLenAndDBEncodedPadString(filePath);
                else
                    __tProductWriter.writeLenAndDBEncodedPadString("");
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }

        /**
         * TB_PING TAG
         */
        public static void TB_PING(TbStream stream, int flag)
        {
            // Sends flag as the only body field, a 4-byte body. The leading constant is written in
            // the same header form as every other message here.
            lock (stream.WriteStreamBuffer)
            {
                TbStreamDataWriter __tProductWriter = stream.MsgWriter;

                stream.startWritingPacketData();
                // Stage 1
                __tProductWriter.writeInt(129, 4);
                __tProductWriter.writeInt(0, 4); // HL
                __tProductWriter.writeLong(0L, 8); // DataLen

                // Stage 2-2
                __tProductWriter.writeInt(flag, 4);

                // With the single flag int, BufferedDataSize is 20 after the body and the stored
                // length is 20 - 16 = 4.
                __tProductWriter.reWriteInt(4, __tProductWriter.BufferedDataSize - 16, 4);
                stream.flush();
            }
        }
    }
}
