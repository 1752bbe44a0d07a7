/*
 * Parses the fixed 80-byte header of an E2E message into typed, read-only properties. The constant
 * class supplies the prefix and the total size that the parser checks against. Each field is read
 * from a fixed offset and validated in order, and the first failing field throws. Because parsing
 * runs inside the constructor, a header object exists only if every check has passed.
 */
using System;
using System.Globalization;
using System.Text;

namespace FenlaVan.Msnger
{
    /// <summary>
    /// E2E(End to End) 모듈 Constant + Message Header 
    /// </summary>
    public class Big2MsngerE2EMsgConstant
    {
        public const string MSG_PREFIX = "BIG2:";       // 명령 헤더 Prefix
        public const int MSG_HEADER_SIZE = 80;          // 명령 헤더 총 사이즈
    }
    /// <summary>
    /// E2E(End to End) 모듈 Message Header
    /// </summary>
    public class Big2MsngerE2EMsgHeader
    {
        /// <summary>
        /// All parsing happens here, so callers must catch the exception that any malformed field
        /// raises.
        /// </summary>
        public Big2MsngerE2EMsgHeader(byte[] buff, int buffLen)
        {
            Initialize(buff, buffLen);
        }

        public string MessageType { get; private set; }
        public string MessageDate { get; private set; }
        public string MessageTime { get; private set; }
        public DateTime MessageDateTime { get; private set; }
        public int MessageNo { get; private set; }
        public string MsgCommand { get; private set; }
        public string MsgSender { get; private set; }
        public string MsgType { get; private set; }
        public string MsgRsCode { get; private set; }
        public long BodyLength { get; private set; }
        public long FileLength { get; private set; }

        private void Initialize(byte[] buff, int buffLen)
        {
            // The length argument must be exactly 80. The slices below run from offset 0 through
            // 79 and leave no gap: 5 prefix, 8 date, 6 time, 6 number, 20 command, 1 sender, 3
            // type, 6 result code, 10 body length and 15 file length.
            if (buff == null || buffLen != Big2MsngerE2EMsgConstant.MSG_HEADER_SIZE)
            {
                throw new System.Exception("Message Header Size Error");
            }

            if (Encoding.UTF8.GetString(buff, 0, 5) != Big2MsngerE2EMsgConstant.MSG_PREFIX)
            {
                throw new System.Exception("Message Header Prefix Error");
            }

            this.MessageDate = Encoding.UTF8.GetString(buff, 5, 8);
            this.MessageTime = Encoding.UTF8.GetString(buff, 13, 6);
            DateTime messageDateTime;
            // The 8-character date and 6-character time are joined and must match yyyyMMddHHmmss
            // exactly, so a blank or space-padded date or time fails here.
            if (!DateTime.TryParseExact(this.MessageDate + this.MessageTime,
                                        "yyyyMMddHHmmss",
                                        null,
                                        DateTimeStyles.None,
                                        out messageDateTime))
            {
                throw new System.Exception("Message Header MessageDateTime Error");
            }
            this.MessageDateTime = messageDateTime;

            int messageNo;
            if (!int.TryParse(Encoding.UTF8.GetString(buff, 19, 6), out messageNo))
            {
                throw new System.Exception("Message Header MessageNo Integer Error");
            }
            this.MessageNo = messageNo;

            // Only the command has its padding trimmed; MsgSender, MsgType and MsgRsCode keep
            // their raw bytes, so the sender and type must match the listed values exactly.
            this.MsgCommand = Encoding.UTF8.GetString(buff, 25, 20).Trim();

            this.MsgSender = Encoding.UTF8.GetString(buff, 45, 1);
            switch (this.MsgSender)
            {
                case "S":   // BATCH
                case "C":   // CICS
                    // ok
                    break;
                default:
                    throw new System.Exception("Message Header MsgSender Error");
            }
            this.MsgType = Encoding.UTF8.GetString(buff, 46, 3);
            switch (this.MsgType)
            {
                case "REQ":
                case "RES":
                    // ok
                    break;
                default:
                    throw new System.Exception("Message Header MsgType Error");
            }

            this.MsgRsCode = Encoding.UTF8.GetString(buff, 49, 6);

            long bodyLength;
            // Both lengths are parsed as long. The 15-digit file length can reach 999999999999999,
            // which is beyond int's range.
            if (!long.TryParse(Encoding.UTF8.GetString(buff, 55, 10), out bodyLength))
            {
                throw new System.Exception("Message Header BodyLength Integer Error");
            }
            this.BodyLength = bodyLength;

            long fileLength;
            if (!long.TryParse(Encoding.UTF8.GetString(buff, 65, 15), out fileLength))
            {
                throw new System.Exception("Message Header FileLength Integer Error");
            }
            this.FileLength = fileLength;
        }

    }
}
