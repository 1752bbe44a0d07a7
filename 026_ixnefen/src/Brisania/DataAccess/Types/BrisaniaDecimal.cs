using System;
using ixnefen.err;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Reflection;

namespace Brisania.DataAccess.Types
{
    //
    // 요약:
    //     Brisania 데이터베이스 숫자 타입과 매핑되는 Brisania 전용 신뢰할 수 있는 형식 표현합니다.
    //
    [Serializable]
    [XmlSchemaProvider("GetXsdType")]
    public struct BrisaniaDecimal : IComparable, INullable, IXmlSerializable
    {
        public static readonly byte MaxPrecision;           // Max precision
        public static readonly byte MaxScale;               // Max scale
        public static readonly BrisaniaDecimal MaxValue = new BrisaniaDecimal(Decimal.MaxValue);
        public static readonly int MinScale;
        public static readonly BrisaniaDecimal MinValue = new BrisaniaDecimal(Decimal.MinValue);
        public static readonly BrisaniaDecimal NegativeOne = new BrisaniaDecimal(-1);
        public static readonly BrisaniaDecimal Null = new BrisaniaDecimal((String)null);
        public static readonly BrisaniaDecimal One = new BrisaniaDecimal(1);
        public static readonly BrisaniaDecimal Pi = new BrisaniaDecimal(Math.PI);
        public static readonly BrisaniaDecimal Zero = new BrisaniaDecimal(0);
        private byte[] binData;
        private String format;
        private Boolean isInt;
        private Boolean isNull;
        private Boolean isPositive;
        private Boolean isZero;
        private Decimal value;

        /// <summary>
        /// Decimal값의 0의 여부, 음양여부, Null여부 설정
        /// </summary>
        /// <param name="val"></param>
        private void SeperateVal(Decimal val)
        {
            if (val > 0.0m)
            {
                IsNull = false;
                IsZero = false;
                IsPositive = true;
            }
            else if(val == 0.0m)
            {
                IsNull = false;
                IsZero = true;
                IsPositive = false;
            }
        }

        //////////////////////////////////////////////////////////////////
        //
        //     Constructor.
        //
        //////////////////////////////////////////////////////////////////
        public BrisaniaDecimal(byte[] bytes)
        {
            this = default(BrisaniaDecimal);
            binData = bytes;
            format = null;
            isInt = false;

            value = 0;
            SeperateVal(value);

            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, bytes);
        }


        //
        // SUMMARY: 
        //       BrisaniaDecimal Structure에 Decimal URSE 입력
        //
        // <param name="decimalX"> : Decimal or decimal형 값
        //
        public BrisaniaDecimal(Decimal decimalX)
        {
            this = default(BrisaniaDecimal);
            binData = new byte[0];
            format = null;
            isInt = false;

            value = decimalX;
            SeperateVal(value);

             if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, decimalX);
        }

        //
        // SUMMARY: 
        //      BrisaniaDecimal Structure에 Double URSE 입력
        //
        // <param name="doubleX"> : Double or double형 값
        //
        public BrisaniaDecimal(Double doubleX)
        {
            this = default(BrisaniaDecimal);
            binData = new byte[0];
            format = null;
            isInt = false;

            value = Convert.ToDecimal(doubleX);
            SeperateVal(value);

            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, doubleX);
        }

        //
        // SUMMARY: 
        //      BrisaniaDecimal Structure에 Float URSE 입력
        //
        // <param name="floatX"> : Float or float형 값
        //
        public BrisaniaDecimal(float floatX)
        {
            this = default(BrisaniaDecimal);
            binData = new byte[0];
            format = null;
            isInt = false;

            value = Convert.ToDecimal(floatX);
            SeperateVal(value);

            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, floatX);
        }

        //
        // SUMMARY: 
        //      BrisaniaDecimal Structure에 Integer URSE 입력
        //
        // <param name="intX"> : Int or int형 값
        //
        public BrisaniaDecimal(int intX)
        {
            this = default(BrisaniaDecimal);
            binData = new byte[0];
            format = null;
            isInt = true;

            value = Convert.ToDecimal(intX);
            SeperateVal(value);

            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, intX);
        }

        //
        // SUMMARY: 
        //      BrisaniaDecimal Structure에 Integer URSE 입력
        //
        // <param name="longX"> : Long or long형 값
        //
        public BrisaniaDecimal(long longX)
        {
            this = default(BrisaniaDecimal);
            binData = new byte[0];
            format = null;
            isInt = false;

            value = Convert.ToDecimal(longX);
            SeperateVal(value);

            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, longX);
        }

        //
        // SUMMARY: 
        //      BrisaniaDecimal Structure에 Varchar2나 String, Char URSE 입력
        //
        // <param name="numStr"> : String, Varchar2 or char값
        //
        public BrisaniaDecimal(String numStr)
        {
            this = default(BrisaniaDecimal);
            binData = new byte[0];
            format = null;
            isInt = false;

            value = Convert.ToDecimal(numStr);
            SeperateVal(value);

            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, numStr);

            if (numStr == null)
            {
                isNull = true;
            }
        }

        public BrisaniaDecimal(String numStr, String format)
        {
            this = default(BrisaniaDecimal);
            binData = new byte[0];
            this.format = format;
            isInt = false;

            value = Convert.ToDecimal(numStr);
            SeperateVal(value);

            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, numStr, format);
        }

        private static Boolean Compare(BrisaniaDecimal value1, BrisaniaDecimal value2, String CompareType)
        {
            Boolean comparedValue = false;

            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value, CompareType);

            int compareTo = Decimal.Compare(value1.value, value2.value);

            switch (CompareType)
            {
                // EQ => value1 과 value2가 같으면 True
                case "EQ": comparedValue = ((compareTo == 0) ? true : false); break;

                // LT => value1 과 value2와 비교해서 value1 < value2 일경우 True
                case "LT": comparedValue = ((compareTo < 0) ? true : false); break;

                // LE => value1 과 value2와 비교해서 value1 <= value2 일경우 True
                case "LE": comparedValue = ((compareTo <= 0) ? true : false); break;

                // GT => value1 과 value2와 비교해서 value1 > value2 일경우 True
                case "GT": comparedValue = ((compareTo > 0) ? true : false); break;

                // GE => value1 과 value2와 비교해서 value1 >= value2 일경우 True
                case "GE": comparedValue = ((compareTo >= 0) ? true : false); break;

                default: throw new BrisaniaTypeException("Invalid Expected Result");
            }
            return comparedValue;
        }

        //
        // SUMMARY: BrisaniaDecimal에 -1을 곱하는 단항 연산자
        public static BrisaniaDecimal operator -(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return value1 * (BrisaniaDecimal)(-1);
        }

        //
        // 연산자(뺄셈)
        //
        public static BrisaniaDecimal operator -(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
            
            return (BrisaniaDecimal)(value1.Value - value2.Value);
        }

        //
        // 연산자(같지 않음)
        // 
        public static Boolean operator !=(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return !Compare(value1, value2, "EQ");
        }

        //
        // 연산자(modulo)
        //
        public static BrisaniaDecimal operator %(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return (BrisaniaDecimal)(value1.Value % value2.Value);
        }

        //
        // 연산자(곱하기)
        //
        public static BrisaniaDecimal operator *(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return (BrisaniaDecimal)(value1.Value * value2.Value);
        }

        //
        // 연산자(나누기)
        //
        public static BrisaniaDecimal operator /(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return (BrisaniaDecimal)(value1.Value / value2.Value);
        }

        //
        // 연산자(더하기)
        //
        public static BrisaniaDecimal operator +(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return (BrisaniaDecimal)(value1.Value + value2.Value);
        }

        //
        // 연산자(작음)
        //
        public static Boolean operator <(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return Compare(value1, value2, "LT");
        }

        //
        // 연산자(작거나 같음)
        //
        public static Boolean operator <=(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);

            return Compare(value1, value2, "LE");
        }

        //
        // 연산자(같음)
        //
        public static Boolean operator ==(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return Compare(value1, value2, "EQ");
        }

        //
        // 연산자(큼)
        //
        public static Boolean operator >(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return Compare(value1, value2, "GT");
        }

        //
        // 연산자(크거나 같음)
        //
        public static Boolean operator >=(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return Compare(value1, value2, "GE");
        }

        public static explicit operator BrisaniaDecimal(double value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);

            return new BrisaniaDecimal(value1);
        }

        public static explicit operator Decimal(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return value1.value;
        }

        public static explicit operator double(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return Convert.ToDouble(value1.value);
        }

        public static explicit operator float(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return Convert.ToSingle(value1.value);
        }

        public static explicit operator long(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return Convert.ToInt64(value1.value);
        }

        public static explicit operator int(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return Convert.ToInt32(value1.value);
        }

        public static explicit operator short(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return Convert.ToInt16(value1.value);
        }

        public static explicit operator byte(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return Convert.ToByte(value1.value);
        }

        public static explicit operator BrisaniaDecimal(String numStr)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, numStr);

            return new BrisaniaDecimal(numStr);
        }

        public static implicit operator BrisaniaDecimal(decimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);

            return new BrisaniaDecimal(value1);
        }

        public static implicit operator BrisaniaDecimal(int value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);

            return new BrisaniaDecimal(value1);
        }

        public static implicit operator BrisaniaDecimal(long value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);

            return new BrisaniaDecimal(value1);
        }

        //////////////////////////////////////////////////////////////////
        //   Public Instance Properties
        //////////////////////////////////////////////////////////////////

        //
        // SUMMARY: binary형식의 Data 얻기.
        public byte[] BinData
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name);

                if (IsNull)
                    throw new BrisaniaNullValueException();

                return binData;
            }
        }
        //
        // SUMMARY: 현재 Data의 format형식 얻기.
        public String Format
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name);

                return format;
            }
            set
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name);

                format = value;
            }
        }
        //
        // SUMMARY: 현재 Data 형식이 Integer인지 여부 알기.
        public Boolean IsInt
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name);

                return isInt;
            }
        }

        //
        // SUMMARY: 현재 Data가 null인지 여부 알기.
        public Boolean IsNull
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name);
                
                return isNull;
            }
            set
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name, value);

                isNull = value;
            }
        }

        //
        // SUMMARY: 현재 Data가 양수인지 여부 알기.
        public Boolean IsPositive
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name);

                return isPositive;
            }
            set
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name, value);

                isPositive = value;
            }
        }

        //
        // SUMMARY: 현재 Data가 0인지 여부 알기.
        public Boolean IsZero
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name);

                return isZero;
            }
            set
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name, value);

                isZero = value;
            }
        }

        //
        // SUMMARY: 현재 Data가 Value타입.
        public Decimal Value
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod(GetType().Name, GetType().Name, MethodBase.GetCurrentMethod().Name);

                return value;
            }
        }

        //
        // SUMMARY: 절대 값을 구함
        //
        // <param name="value1"> : 절대 값을 구하려는 값
        //
        // RETURN : value1의 절대 값
        public static BrisaniaDecimal Abs(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            if (!value1.isInt)
            {
                return new BrisaniaDecimal(Math.Abs(value1.value));
            }
            else
            {
                return new BrisaniaDecimal(Math.Abs((int)(value1.value)));
            }
        }

        //
        // SUMMARY: 역코사인 함수의 근사값을 구함
        //
        // <param name="value1"> : 역코사인 값
        //
        // RETURN : value1의 역코사인
        public static BrisaniaDecimal Acos(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return new BrisaniaDecimal(Math.Acos((double)value1.value));
        }

        //
        // SUMMARY: 덧셈
        //
        // <param name="value1"> : 더할 값
        //
        // RETURN : value1과 value2를 더한 값
        public static BrisaniaDecimal Add(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return value1 + value2;
        }

        //
        // SUMMARY: 정확도를 변경
        //
        // <param name="value1"> :  정확도를 변경하는 값
        // <param name="digits"> :  줄이려는 양
        // <param name="fRound"> :  반올림 여부
        //
        // RETURN : digits만큼 줄인 value1의 값
        public static BrisaniaDecimal AdjustScale(BrisaniaDecimal value1, int digits, Boolean fRound)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, digits, fRound, "Not implemented.");

            return new BrisaniaDecimal();
        }

        //
        // SUMMARY: 역사인 함수의 근사값을 구함
        //
        // <param name="value1"> : 역사인 함수의 값
        //
        // RETURN : value1의 역사인
        public static BrisaniaDecimal Asin(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return new BrisaniaDecimal(Math.Asin(value1.ToDouble()));
        }

        //
        // SUMMARY: 역탄젠트 함수를 구함
        //
        // <param name="value1"> : 역탄젠트 함수의 값
        //
        // RETURN : value1의 역탄젠트
        public static BrisaniaDecimal Atan(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return new BrisaniaDecimal(Math.Atan(value1.ToDouble()));
        }

        //
        // SUMMARY: 역탄젠트 함수를 구함
        //
        // <param name="value1"> : 역탄젠트 함수의 값
        // <param name="value2"> : 역탄젠트 함수의 값
        //
        // RETURN : 두 값의 역탄젠트
        public static BrisaniaDecimal Atan2(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return new BrisaniaDecimal(Math.Atan2(value1.ToDouble(), value2.ToDouble()));
        }

        //
        // SUMMARY: 올림
        //
        // <param name="value1"> : 올림할 값
        //
        // RETURN : 올림 된 value1의 값
        public static BrisaniaDecimal Ceiling(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return new BrisaniaDecimal(Math.Ceiling(value1.value));
        }

        //
        // SUMMARY              현재 인스턴스를 지정된 개체와 비교하고 두 개의 값의 관계를 나타내는 32비트 부호 있는 정수를 반환
        //
        // <param name="obj">   : 비교할 개체
        //
        // RETURN               : 이 인스턴스에 지정된 obj의 관계
        public int CompareTo(Object obj)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, obj);

            return 0;
        }

        // SUMMBARY             decimal형식의 프리시젼, 스케일을 Brisania format으로 재설정하는 함수.
        public static BrisaniaDecimal ConvertToPrecScale(BrisaniaDecimal value1, int precision, int scale)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, precision, scale);

            value1.value = ConvertToPrecScaleInternal(value1.value, precision, scale);
            return value1;
        }

        internal static Decimal ConvertToPrecScaleInternal(Decimal dec_val, int precision, int scale)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, dec_val, precision, scale);

            int precWholeLen = 0;
            int scaleFracLen = 0;
            String str_val;
            Decimal d_cut_val;
            Decimal v1;        //for cut
            Decimal v2 = 0;        //left
            Decimal v4 = 0;
            Decimal reVal = 0; //return value

            // 소수점 이전 길이 구하기
            d_cut_val = Math.Truncate(dec_val);
            str_val = d_cut_val.ToString();
            precWholeLen = str_val.Length;
            if (str_val.StartsWith("-"))
            {
                precWholeLen--;
            }
            if (str_val.Equals("0"))
            {
                precWholeLen--;
            }

            // 소수점 이후 길이 구하기
            d_cut_val = dec_val - Math.Truncate(dec_val);
            str_val = d_cut_val.ToString();
            scaleFracLen = str_val.Length;
            if (str_val.StartsWith("-"))
            {
                scaleFracLen--;
            }

            if (str_val.Equals("0"))        // 소숫점 이하가 0인 경우
            {                               // 예)  100
                scaleFracLen--;
            }
            else
            {
                scaleFracLen -= 2;          // 소숫점 이하가 0이 아닌 경우(일반적인 경우)
            }                               // 예)  100.01 or 0.01 or 0.0   -> 1 or 2 or 1

            if (precision != 250 && scale != 250)
            {
                if (precision < 0 || precision > 38 ||
                    scale < -84 || scale > 127)
                {
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_NUMBER_RANGE);
                }
            }
            else if (precision != 250 && scale == 250)
            {
                if (precision < 0 || precision > 38)
                {
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_NUMBER_RANGE);
                }
            }

            if (precision != 250 && scale != 250 && (precWholeLen + scale) > precision)
                throw new ArgumentException("truncated result");

            if ((precision != 250 && precWholeLen <= precision)
                || (precision == 250 && scale != 250))
            {

                if (scale == 250)
                    scale = precision - precWholeLen;

                if (scale > 0 && scale > scaleFracLen)
                    scale = scaleFracLen;


                if (scale < 0)
                    return Math.Round(dec_val / (decimal)Math.Pow(10.0, -scale)) * (decimal)Math.Pow(10.0, -scale);

                return Math.Round(dec_val, scale);

            }
            else
            {
                v1 = Math.Truncate(dec_val);
                v4 = (decimal)Math.Pow(10.0, precWholeLen - precision);
                v2 = v1 % v4;
                reVal = (v1 - v2) / v4;

                if (Math.Abs(v2) >= (decimal)Math.Pow(10.0, precWholeLen - precision - 1) * (decimal)5.0)
                {
                    if (dec_val < 0)
                    {
                        reVal = reVal - (decimal)1.0;
                    }
                    else
                    {
                        reVal = reVal + (decimal)1.0;
                    }
                }

                return reVal * (decimal)Math.Pow(10.0, precWholeLen - precision);
            }
        }

        //
        // SUMMARY: 코사인 함수의 근사값을 구함
        //
        // <param name="value1"> : 코사인 함수의 값
        //
        // RETURN : value1의 코사인
        public static BrisaniaDecimal Cos(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return new BrisaniaDecimal(Math.Cos(value1.ToDouble()));
        }

        //
        // SUMMARY: 쌍곡선 코사인 함수의 근사값을 구함
        //
        // <param name="value1"> : 쌍곡선 함수 값
        //
        // RETURN : value1의 쌍곡선 코사인
        public static BrisaniaDecimal Cosh(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return new BrisaniaDecimal(Math.Cosh(value1.ToDouble()));
        }

        //
        // SUMMARY: 나누기
        //
        // <param name="value1"> : 나눌 값
        //
        // RETURN : value1과 value2를 나눈 값
        public static BrisaniaDecimal Divide(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return value1 / value2;
        }

        //
        // SUMMARY: 같은지 비교
        //
        // <param name="obj">: 비교할 값 ( 어떠한 타입도 가능 )
        //
        // RETURN : 같으면 True, 다르면 False
        public override Boolean Equals(Object obj)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, obj);

            if (!(obj is BrisaniaDecimal))
                return false;

            return Compare(this, (BrisaniaDecimal) obj, "EQ");
        }

        //
        // SUMMARY: 같으면 True
        //
        // <param name="value1"> : value1
        // <param name="value2"> : value2
        //
        // RETURN : value1 == value2일경우 True
        public static Boolean Equals(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value); 
            
            return Compare(value1, value2, "EQ");
        }
        
        //
        // SUMMARY: 이 인스턴스를 반환
        //
        // <param name="value1"> : 이 인스턴스의 값
        //
        // RETURN : value1와 밑이 e인 value1의 e의 승수를 더한 값을 환산 해서 나옴
        public static BrisaniaDecimal Exp(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return (BrisaniaDecimal) Math.Exp(value1.ToDouble());
        }

        //
        // SUMMARY: 내림
        //
        // <param name="value1"> : 내림할 값
        //
        // RETURN : 내림 된 value1의 값
        public static BrisaniaDecimal Floor(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return new BrisaniaDecimal(Math.Floor(value1.value));
        }

        public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, schemaSet);

            return new XmlQualifiedName("decimal", "http://www.w3.org/2001/XMLSchema");
        }

        //
        // SUMMARY: value1이 value2가 큰지 확인
        //
        // <param name="value1"> : 비교 값
        // <param name="value2"> : 비교 값
        //
        // RETURN : value1 >  value2일경우, True
        public static Boolean GreaterThan(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return value1 > value2;
        }

        //
        // SUMMARY: value1이 value2보다 크거나 같은지 확인
        //
        // <param name="value1"> : 비교 값
        // <param name="value2"> : 비교 값
        //
        // RETURN : value1 >= value2일경우, True
        public static Boolean GreaterThanOrEqual(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return value1 >= value2;
        }

        //
        // SUMMARY: value1이 value2보다 작은경우
        //
        // <param name="value1"> : 비교 값
        // <param name="value2"> : 비교 값
        //
        // RETURN : value1 <  value2일경우, True
        public static Boolean LessThan(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return value1 < value2;
        }

        //
        // SUMMARY: value1이 value2보다 작거나 같을 경우
        //
        // <param name="value1"> : 비교 값
        // <param name="value2"> : 비교 값
        //
        // RETURN : value1 <= value2일경우, True
        public static Boolean LessThanOrEqual(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
            
            return value1 <= value2;
        }

        //
        // SUMMARY: 특정 수의 로그값 을 반환
        //
        // <param name="value1"> : 로그를 취할 값
        //
        // RETURN : value1의 log값.
        public static BrisaniaDecimal Log(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return new BrisaniaDecimal(Math.Log(value1.ToDouble()));
        }

        //
        // SUMMARY: 특정 수의 지정된 밑의 로그값을 반환
        //
        // <param name="value1"> :  로그를 취할 값
        // <param name="logBase"> :  밑
        //
        // RETURN : 밑이 logBase인 value1의 log
        public static BrisaniaDecimal Log(BrisaniaDecimal value1, int logBase)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, logBase);

            return new BrisaniaDecimal(Math.Log(value1.ToDouble(), logBase));
        }

        //
        // SUMMARY: 특정 수의 지정된 밑의 로그값을 반환
        //
        // <param name="value1"> :  로그를 취할 값
        // <param name="logBase"> :  밑
        //
        // RETURN : 밑이 logBase인 value1의 log
        public static BrisaniaDecimal Log(BrisaniaDecimal value1, BrisaniaDecimal logBase)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, logBase.value);

            return new BrisaniaDecimal(Math.Log(value1.ToDouble(), (double)(logBase)));
        }

        //
        // SUMMARY: 상대적으로 더 큰 수를 반환
        //
        // <param name="value1"> :  비교할 수
        // <param name="value2"> :  비교할 수
        //
        // RETURN : Max(value1, value2)
        public static BrisaniaDecimal Max(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return new BrisaniaDecimal(Math.Max(value1.Value, value2.value));
        }

        //
        // SUMMARY: 상대적으로 더 작은 수를 반환
        //
        // <param name="value1"> :  비교할 수
        // <param name="value2"> :  비교할 수
        //
        // RETURN : Min(value1, value2)
        public static BrisaniaDecimal Min(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return new BrisaniaDecimal(Math.Min(value1.Value, value2.value));
        }

        //
        // SUMMARY: modulo 연산 value1 = q * Value2 + r을 만족하는 r을 반환
        //
        // <param name="value1"> :  value1
        // <param name="value2"> :  value2
        //
        // RETURN : value1 = q * value2 + r 의 r
        public static BrisaniaDecimal Mod(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return value1 % value2;
        }

        //
        // SUMMARY: 곱하기 연산
        //
        // <param name="value1"> :  value1
        // <param name="value2"> :  value2
        //
        // RETURN : value1 * value2
        public static BrisaniaDecimal Multiply(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return value1 * value2;
        }

        //
        // SUMMARY: 부정
        //
        // <param name="value1"> :  value
        //
        // RETURN : -value1의 값
        public static BrisaniaDecimal Negate(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return new BrisaniaDecimal(Decimal.Negate(value1.value));
        }

        //
        // SUMMARY: 같지 않음
        //
        // <param name="value1"> :  value1
        // <param name="value2"> :  value2
        //
        // RETURN : value1 != value2
        public static Boolean NotEquals(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return value1 != value2;
        }

        //
        // SUMMARY: 형식 변환
        //
        // <param name="numStr"> :  숫자를 나타낸 String
        //
        // RETURN : numStr을 BrisaniaDecimal형식으로 변환
        public static BrisaniaDecimal Parse(String numStr)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, numStr);

            return new BrisaniaDecimal(Decimal.Parse(numStr));
        }

        //
        // SUMMARY: value1을 power승 하는 값을 반환
        //
        // <param name="value1"> :  거듭제곱할 값
        // <param name="power"> :  제곱승 수
        //
        // RETURN : value1^(power)의 결과 값
        public static BrisaniaDecimal Pow(BrisaniaDecimal value1, int power)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, power);

            return new BrisaniaDecimal(Math.Pow((double)value1, power));
        }

        //
        // SUMMARY: value1을 power승 하는 값을 반환
        //
        // <param name="value1"> :  거듭제곱할 값
        // <param name="power"> :  제곱승 수
        //
        // RETURN : value1^(power)의 결과 값
        public static BrisaniaDecimal Pow(BrisaniaDecimal value1, BrisaniaDecimal power)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, power.value);

            return new BrisaniaDecimal(Math.Pow((double)value1, (double)power));
        }

        //
        // SUMMARY: 지정된 소수 수만큼만 표시
        //
        // <param name="value1"> :  변경할 값
        // <param name="decplace"> :  표시할 숫자
        //
        // RETURN : value1을 decplace만큼 자른 값을 반환, 반올림 수행
        public static BrisaniaDecimal Round(BrisaniaDecimal value1, int decplace)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, decplace);

            return new BrisaniaDecimal(Math.Round((decimal)value1, decplace));
        }

        //
        // SUMMARY: 숫자의 소수 부분 자리 수를 변경
        //
        // <param name="value1"> :  변경할 값
        // <param name="precision"> :  정확한 수
        // 
        //
        // RETURN : value1의 precision을 변경한 값을 반환
        public static BrisaniaDecimal SetPrecision(BrisaniaDecimal value1, int precision)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, precision, "Not implemented.");

            return new BrisaniaDecimal();
        }

        //
        // SUMMARY: 이진수 변경
        //
        // <param name="value1"> :  변경할 값
        // <param name="decplace"> :  변경할 size
        // 
        //
        // RETURN : value1의 decplace만큼 이진수를 변경한 값 반환
        public static BrisaniaDecimal Shift(BrisaniaDecimal value1, int decplace)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, decplace, "Not implemented.");

            return new BrisaniaDecimal();
        }

        //
        // SUMMARY: 수의 음수, 0 또는 양수 확인
        //
        // <param name="value1"> :  음수, 0 또는 양수인지에 관해 조사하는 value 값
        // 
        //
        // RETURN : value1의 -1, 0 또는 1을 반환
        public static int Sign(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return Math.Sign(value1.Value);
        }

        //
        // SUMMARY: sine함수 반환
        //
        // <param name="value1"> :  BrisaniaDecimal Value을 넘김
        // 
        //
        // RETURN : value1의 sine값 반환
        public static BrisaniaDecimal Sin(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return (BrisaniaDecimal) Math.Sin(value1.ToDouble());
        }

        //
        // SUMMARY: Synbolic hyperbolic sine of value함수 반환
        //
        // <param name="value1"> :  BrisaniaDecimal Value을 넘김
        // 
        //
        // RETURN : e^x-e^-x/2를 반환
        public static BrisaniaDecimal Sinh(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return (BrisaniaDecimal)Math.Sinh(value1.ToDouble());
        }

        //
        // SUMMARY: 제곱근 값을 구함
        //
        // <param name="value1"> :  BrisaniaDecimal Value을 넘김
        // 
        //
        // RETURN : 제곱근 값을 반환
        public static BrisaniaDecimal Sqrt(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return (BrisaniaDecimal)Math.Sqrt(value1.ToDouble());
        }

        //
        // SUMMARY: 빼기 연산
        //
        // <param name="value1"> :  BrisaniaDecimal
        // <param name="value2"> :  BrisaniaDecimal
        //
        // RETURN : 두 값의 Subtract값을 계산
        public static BrisaniaDecimal Subtract(BrisaniaDecimal value1, BrisaniaDecimal value2)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);

            return value1 - value2;
        }
        
        //
        // SUMMARY: Tangent함수 반환
        //
        // <param name="value1"> :  BrisaniaDecimal Value을 넘김
        // 
        //
        // RETURN : value1의 tangent값 반환
        public static BrisaniaDecimal Tan(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return (BrisaniaDecimal)System.Math.Tan(value1.ToDouble());
        }

        //
        // SUMMARY: Hyperbolic Tangent함수 반환
        //
        // <param name="value1"> :  BrisaniaDecimal Value을 넘김
        // 
        //
        // RETURN : 쌍곡 정접 값을 반환
        public static BrisaniaDecimal Tanh(BrisaniaDecimal value1)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);

            return (BrisaniaDecimal)Math.Tanh(value1.ToDouble());
        }

        //
        // SUMMARY: 현재 인스턴스 값을 8bit바이트 형식으로 변경
        //
        // RETURN : 현재 인스턴스의 Type을 BYTE로 반환, 실패시 Error
        public byte ToByte()
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);

            return Decimal.ToByte(value);
        }

        //
        // SUMMARY: 현재 인스턴스 값을 double 형식으로 변경
        //
        // RETURN : 현재 인스턴스의 Type을 Double 반환, 실패시 Error
        public double ToDouble()
        {

            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);

            return Decimal.ToDouble(value);
        }

        //
        // SUMMARY: 현재 인스턴스 값을 16bit형식으로 변경
        //
        // RETURN : 현재 인스턴스의 Type을 Int16 반환, 실패시 Error
        public short ToInt16()
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);

            return Decimal.ToInt16(value);
        }
        
        //
        //  SUMMARY: Convert current instance to 32bit integer type. 
        //
        //  RETURN :
        //      Converted instance
        //
        public int ToInt32()
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);

            return Decimal.ToInt32(value);
        }

        //
        //  SUMMARY: Convert current instance to 64bit integer type. 
        //
        //  RETURN :
        //      Converted instance
        //      
        public long ToInt64()
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);

            return Decimal.ToInt64(value);
        }

        //
        //  SUMMARY: Convert current instance to float type. 
        //
        //  RETURN :
        //      Converted instance   
        //
        public float ToSingle()
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);

            return Decimal.ToSingle(value);
        }

        //
        //  SUMMARY: 값을 지정된 소수 자릿수로 자릅니다.
        //
        //  PARAMS : 
        //        value1 - [IN}  라운드 수를 숫자
        //        postion - [IN]  라운드 오프 수
        //  
        //  RETURN : 
        //      자른 숫자
        //
        public static BrisaniaDecimal Truncate(BrisaniaDecimal value1, int position)
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, position, "Not implemented.");

            return new BrisaniaDecimal();
        }

        //
        // SUMMARY: 문자열로 값 얻기
        //
        // RETURN: Value(String type)
        //
        public override String ToString()
        {
            if (ixnefen.Debug.TRACE)
                ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
                
            return value.ToString();
        }
        
        //////////////////////////////////////////////////////////////////
        //   IXmlSerializable Interface Methods
        //////////////////////////////////////////////////////////////////
        
        // This method is reserved and should not be used.
        public XmlSchema GetSchema()
        {
            return null;
        }

        // Read XML
        public void ReadXml(XmlReader reader)
        {
            string nil = reader.GetAttribute("nil", XmlSchema.InstanceNamespace);
            if (nil != null && XmlConvert.ToBoolean(nil))
            {
                reader.ReadElementContentAsString();
                this = Null;
                return;
            }
            value = XmlConvert.ToDecimal(reader.ReadElementContentAsString());
            SeperateVal(value);
        }

        // Write XML
        public void WriteXml(XmlWriter writer)
        {
            if (IsNull)
                writer.WriteAttributeString("xsi", "nil", XmlSchema.InstanceNamespace, "true");
            else
                writer.WriteString(XmlConvert.ToString(value));
        }
    }
}
