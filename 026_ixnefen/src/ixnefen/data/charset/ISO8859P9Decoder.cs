namespace ixnefen.data.charset
{    
    /**
     * <pre>
     * ISO8859P9Converter에 대한 Decoder Class
     * * servercharset이 ISO8859P9일 경우에만 사용
     * </pre>
     */
    public class ISO8859P9Decoder :  CharsetDecoder
    {
        private ISO8859P9ByteToCharConverter conv;
    
        /**
         * <pre>
         * ISO8859P9ByteToCharConverter에 대한 인스턴스 생성
         * </pre>
         */
        public ISO8859P9Decoder()
        {
            conv = new ISO8859P9ByteToCharConverter();
        }
        
        /**
         * @return 변환해야 할 대상 byte 배열
         * @return srcStart 변환할 소스 배열의 시작 위치
         * @return srcLen 소스 배열에서 변환할 갯수
         * @return destChars 변환 후 담길 배열
         * @return destStart 변환 후 시작 위치
         * @return destLen 변환 후 갯수
         */
        public virtual int bytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
        {
            return conv.convert(srcBytes, srcStart, srcStart + srcLen, destChars, destStart, destStart + destLen);
        }
    
        /**
         * @return srcBytes 문자열로 변환해야 할 byte 배열
         * @return srcStart 변환할 소스 배열의 시작 위치
         * @return srcLen 소스 배열에서 변환할 갯수
         */
        public virtual string bytesToString(sbyte[] srcBytes, int srcStart, int srcLen)
        {
            int charSize = srcLen;
            char[] destChars = new char[charSize];
            int len = bytesToChars(srcBytes, srcStart, srcLen, destChars, 0, charSize);
            return new string(destChars, 0, len);
        }

        /**
         * @return srcBytes 문자열로 변환해야 할 byte 배열
         */
        public virtual string bytesToString(sbyte[] srcBytes) 
        {
           return bytesToString(srcBytes, 0, srcBytes.Length);
        }
    
        public virtual int fixedBytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
        {
            int i = destStart;
            for (int j = srcStart; j < srcStart + srcLen; j += 2)
            {
                if (srcBytes[j] == '\x0000')
                {
                    if (srcBytes[j + 1] < 0)
                    {
                        destChars[i++] = (char)(srcBytes[j + 1] + 256);
                    }
                    else
                    {
                        destChars[i++] = (char)srcBytes[j + 1];
                    }
                }
                else
                {
                    i += conv.convert(srcBytes, j, j + 2, destChars, i, i + 2);
                }
            }
            return i - destStart;
        }
    
        public virtual string fixedBytesToString(sbyte[] srcBytes, int srcStart, int srcLen)
        {
            return null;
        }
    
        public virtual string fixedBytesToString(sbyte[] srcBytes)
        {
            return null;
        }
    }
}
