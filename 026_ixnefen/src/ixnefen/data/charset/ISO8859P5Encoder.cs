using System;

namespace ixnefen.data.charset
{    
    
    /**
     * <pre>
     * ISO8859P5Converter에 대한 Encoder Class
     * *ServerCharset이 ISO8859P5일 경우만 사용
     * </pre>
     */
    public class ISO8859P5Encoder :  CharsetEncoder
    {
        private ISO8859P5CharToByteConverter conv;
        private int maxBytesPerChar;
    
        public virtual int MaxBytesPerChar
        {
            get
            {
                return maxBytesPerChar; 
            }
        }
    
        /**
         * <pre>
         *  ISO8859P5CharToByteConverter에 대한 인스턴스 생성
         * </pre>
         */
        public ISO8859P5Encoder()
        {
            conv = new ISO8859P5CharToByteConverter();
            maxBytesPerChar = conv.MaxBytesPerChar;
        }
    
        /**
         * <pre>
         * 문자 배열을 byte 배열로 변환
         * </pre>
         * @return srcChars 변환해야 할 문자열
         * @return srcStart 변환할 문자열의 시작 위치
         * @return srcLen 문자열에서 변환할 길이
         * @return destBytes 변환 후 담길 byte 배열
         * @return destStart 변환 후 byte배열의 시작 위치
         * @return destLen 변환 후 갯수
         */
        public virtual int charsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
        {
            return conv.convCharArr(srcChars, srcStart, srcStart + srcLen, destBytes, destStart, destStart + destLen);
        }
    
        /**
         * <pre>
         * 사용하지 않음.
         * </pre>
         */
        public virtual int charsToFixedBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
        {
            return 0;
        }
    
    
        /**
         * <pre>
         * 사용하지 않음.
         * </pre>
         */
        public virtual int getEndingBytePos(sbyte[] byteArr, int offset)
        {
            return offset;
        }
    
        /**
         * <pre>
         * 사용하지 않음.
         * </pre>
         */
        public virtual int getLeadingBytePos(sbyte[] srcBytes, int offset)
        {
            return offset;
        }
    
        /**
         * <pre>
         * 사용하지 않음.
         * </pre>
         */
        public virtual bool isEndingByte(sbyte[] byteArr, int offset)
        {
            return true;
        }


        /**
         * 사용하지 않음.
         */
        public virtual bool isLeadingByte(sbyte[] byteArr, int offset)
        {
            return true;
        }
    
        /**
         * <pre>
         * 문자열을 byte형 배열로 변환
         * </pre>
         * @return byte로 변환한 배열
         *
         */
        public virtual sbyte[] stringToBytes(string src)
        {
            // src를 UniCode로 바꾸고 소스캐릭터셋에 따라서 인코딩 해준다.
            sbyte[] bytes = new sbyte[src.Length * MaxBytesPerChar];
            int len = conv.convString(src, 0, src.Length, bytes, 0, bytes.Length); 
            sbyte[] buf = new sbyte[len];
            System.Array.Copy(bytes, 0, buf, 0, len);
            return buf;
        }
    
        /**
         * <pre>
         * val 문자열을 인코딩하여 buf에 담는다.
         * </pre>
         * @param buf 변경해야 할 문자열
         * @param offset 변경한 문자열이 담길 byte배열의 시작 위치
         * @param val byte로 변경해야 할 문자열
         * @return 변경된 문자열 요소의 갯수
         */
        public virtual int stringToBytes(sbyte[] buf, int offset, string val)
        {
            return conv.convString(val, 0, val.Length, buf, offset, buf.Length);
        }
    }
}
