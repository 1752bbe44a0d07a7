/*
 * Parses the fixed 250-byte messenger header into typed properties that the endpoint's receive
 * check compares against its own type and ids. Each field sits at a fixed offset. Type fields are
 * checked against fixed lists of allowed values, id fields are trimmed and must not be empty, and
 * numeric fields must parse. The first bad field throws, and because parsing runs in the
 * constructor, no partially filled header is ever returned.
 */
using System;
using System.Globalization;
using System.Text;

namespace FenlaVan.Msnger
{
    public class Big2MsngerHeader
    {
        public Big2MsngerHeader(byte[] buff, int buffLen)
        {
            Initialize(buff, buffLen);
        }

        public string MessageType { get; private set; }
        public string MessageDate { get; private set; }
        public string MessageTime { get; private set; }
        public DateTime MessageDateTime { get; private set; }
        public int MessageNo { get; private set; }
        public string SourceType { get; private set; }
        public string SourceUpperId { get; private set; }
        public string SourceId { get; private set; }
        public string TargetType { get; private set; }
        public string TargetUpperId { get; private set; }
        public string TargetId { get; private set; }
        public int BodyLength { get; private set; }
        public string RsCode { get; private set; }

        /// <summary>
        /// The array's own length must be 250, and the field map ends exactly there: prefix 0–4,
        /// message type 5–7, date 8–15, time 16–21, number 22–27, source type 28–30, source upper
        /// id 31–80, source id 81–130, target type 131–133, target upper id 134–183, target id
        /// 184–233, body length 234–240, result code 241–249.
        /// </summary>
        private void Initialize(byte[] buff, int buffLen)
        {
            if (buff == null || buff.Length != Big2MsngerConstant.MSG_HEADER_SIZE)
            {
                throw new System.Exception("Message Header Size Error");
            }

            if (Encoding.UTF8.GetString(buff, 0, 5) != Big2MsngerConstant.MSG_PREFIX)
            {
                throw new System.Exception("Message Header Prefix Error");
            }

            // Five message types are accepted. Big2MsngerEndPoint.RecvMsgCheck narrows this
            // further: it requires LGN while the endpoint is still in the Accept state, and MSG or
            // RSM after the handshake.
            this.MessageType = Encoding.UTF8.GetString(buff, 5, 3);
            switch (this.MessageType)
            {
                case "LBM":
                case "MSG":
                case Big2MsngerConstant.HEADER_TARGET_LGN:
                case "RSM":
                case "RSL":
                    // ok
                    break;
                default:
                    throw new System.Exception("Message Header MessageType Error");
            }
            this.MessageDate = Encoding.UTF8.GetString(buff, 8, 8);
            this.MessageTime = Encoding.UTF8.GetString(buff, 16, 6);
            DateTime messageDateTime;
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
            if (!int.TryParse(Encoding.UTF8.GetString(buff, 22, 6), out messageNo))
            {
                throw new System.Exception("Message Header MessageNo Integer Error");
            }
            this.MessageNo = messageNo;

            // WEB is accepted as a source but not as a target; the TargetType check below leaves
            // it out.
            this.SourceType = Encoding.UTF8.GetString(buff, 28, 3);
            switch (this.SourceType)
            {
                case Big2MsngerConstant.HEADER_TARGET_SVR:
                case Big2MsngerConstant.HEADER_TARGET_USR:
                case "WEB":
                case Big2MsngerConstant.HEADER_TARGET_MSN:
                    // ok
                    break;
                default:
                    throw new System.Exception("Message Header SourceType Error");
            }
            // The 50-byte ids are trimmed, so a field made only of spaces becomes empty and is
            // rejected.
            this.SourceUpperId = Encoding.UTF8.GetString(buff, 31, 50).Trim();
            if (this.SourceUpperId.Length < 1)
            {
                throw new System.Exception("Message Header SourceUpperId is Null");
            }
            this.SourceId = Encoding.UTF8.GetString(buff, 81, 50).Trim();
            if (this.SourceId.Length < 1)
            {
                throw new System.Exception("Message Header SourceId is Null");
            }

            this.TargetType = Encoding.UTF8.GetString(buff, 131, 3);
            switch (this.TargetType)
            {
                case Big2MsngerConstant.HEADER_TARGET_SVR:
                case Big2MsngerConstant.HEADER_TARGET_USR:
                case Big2MsngerConstant.HEADER_TARGET_MSN:
                    // ok
                    break;
                default:
                    throw new System.Exception("Message Header TargetType Error");
            }

            this.TargetUpperId = Encoding.UTF8.GetString(buff, 134, 50).Trim();
            // Target ids are required only for SVR and USR targets. An MSN target may leave both
            // id fields blank and still parse, in which case they become empty strings.
            switch (this.TargetType)
            {
                case Big2MsngerConstant.HEADER_TARGET_SVR:
                case Big2MsngerConstant.HEADER_TARGET_USR:
                    if (this.TargetUpperId.Length < 1)
                    {
                        throw new System.Exception("Message Header TargetUpperId is Null");
                    }
                    break;
            }
            this.TargetId = Encoding.UTF8.GetString(buff, 184, 50).Trim();
            switch (this.TargetType)
            {
                case Big2MsngerConstant.HEADER_TARGET_SVR:
                case Big2MsngerConstant.HEADER_TARGET_USR:
                    if (this.TargetId.Length < 1)
                    {
                        throw new System.Exception("Message Header TargetId is Null");
                    }
                    break;
            }

            int bodyLength;
            // The 7 digits match MSG_LENGTH_SIZE, so the largest value is 9999999, which fits in
            // an int. A sign or surrounding spaces within those 7 characters are still accepted by
            // int.TryParse.
            if (!int.TryParse(Encoding.UTF8.GetString(buff, 234, 7), out bodyLength))
            {
                throw new System.Exception("Message Header BodyLength Integer Error");
            }
            this.BodyLength = bodyLength;

            // The result code fills the last 9 bytes. It is trimmed but not validated, so it may
            // be empty.
            this.RsCode = Encoding.UTF8.GetString(buff, 241, 9).Trim();
        }
    }
}
