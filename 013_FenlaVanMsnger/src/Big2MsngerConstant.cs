using System;

namespace FenlaVan.Msnger
{
    public class Big2MsngerConstant
    {
        public const string MSG_PREFIX = "BIG2:";       // 명령 헤더 Prefix
        public const int MSG_HEADER_SIZE = 250;         // 명령 헤더 총 사이즈
        public const int MSG_LENGTH_SIZE = 7;           // 명령 헤더 중 Message Length( Header 제외 ) Byte 문자열
        public const string HEADER_TARGET_SVR = "SVR";  // Header TargetType : 서버 (Server)
        public const string HEADER_TARGET_USR = "USR";  // Header TargetType : 사용자 (User)
        public const string HEADER_TARGET_MSN = "MSN";  // Header TargetType : 메시지서버 (Message Server)
        public const string HEADER_TARGET_LGN = "LGN";  // Header MessageType : 로그온 (Logon)
        public const int HEADER_TARGET_ID_SIZE = 50;    // 명령 헤더 중 TargetId 문자열
        public const int HEADER_RESERVED_SIZE = 5;      // 명령 헤더 중 Reserved
        public const int ENC_MSG_LENGTH_SIZE = 7;       // Encoded Message의 길이를 나타내는 문자열 ( 7 Byte 숫자 )
        public const int MAX_RETRY_CNT = 3;             // SyncRecv Timeout 시 최대 재시도 횟수
        public const int MAX_BUFF_SIZE = 1000000;       // 전송 버퍼 최대 크기
    }
}
