/*
 * Reads integer ranks for bool, byte, int16, int32 and int64 from the application's appSettings on
 * first use, keeps each in its own field, and collects the ranks that are present in precList in
 * that fixed order. IsVaild triggers the one-time load and checks that the collected ranks rise
 * strictly from bool toward int64. The rank getters read the fields directly without loading, so
 * they report -1 until IsVaild has run.
 */
using System;
using System.Configuration;
using ixnefen.err;
using System.Collections.Generic;

namespace ixnefen
{
    internal static class TbTypeMapper
    {
        private static void init()
        {
            // The flag stops repeat calls from appending the same ranks to precList again.
            if (TbTypeMapper.initialized == false)
            {
                TbTypeMapper.forBool = ConfigurationManager.AppSettings["bool"];
                TbTypeMapper.forByte = ConfigurationManager.AppSettings["byte"];
                TbTypeMapper.forInt16 = ConfigurationManager.AppSettings["int16"];
                TbTypeMapper.forInt32 = ConfigurationManager.AppSettings["int32"];
                TbTypeMapper.forInt64 = ConfigurationManager.AppSettings["int64"];

                // An absent key leaves its rank at -1 and out of precList; a present value that is
                // not an integer makes int.Parse throw FormatException.
                if (TbTypeMapper.forBool != null)
                {
                    TbTypeMapper.boolPre = int.Parse(TbTypeMapper.forBool);
                    TbTypeMapper.precList.Add(TbTypeMapper.boolPre);
                }
                if (TbTypeMapper.forByte != null)
                {
                    TbTypeMapper.bytePre = int.Parse(TbTypeMapper.forByte);
                    TbTypeMapper.precList.Add(TbTypeMapper.bytePre);
                }
                if (TbTypeMapper.forInt16 != null)
                {
                    TbTypeMapper.int16Pre = int.Parse(TbTypeMapper.forInt16);
                    TbTypeMapper.precList.Add(TbTypeMapper.int16Pre);
                }
                if (TbTypeMapper.forInt32 != null)
                {
                    TbTypeMapper.int32Pre = int.Parse(TbTypeMapper.forInt32);
                    TbTypeMapper.precList.Add(TbTypeMapper.int32Pre);
                }
                if (TbTypeMapper.forInt64 != null)
                {
                    TbTypeMapper.int64Pre = int.Parse(TbTypeMapper.forInt64);
                    TbTypeMapper.precList.Add(TbTypeMapper.int64Pre);
                }
                TbTypeMapper.initialized = true;
            }
        }

        /*if it is vaild return true, else return false*/
        internal static bool IsVaild()
        {
            TbTypeMapper.init();
            // With no configured keys there is no mapping, and the method returns false rather
            // than throwing.
            if (TbTypeMapper.precList.Count == 0)
            {
                return false;
            }
            else if (TbTypeMapper.precList.Count == 1)
            {
                return true;
            }
            // Compares neighbours only among configured types: with bool=1 and int32=3 the list is
            // [1, 3] and passes, while int16=4 followed by int32=4 throws because ranks must rise
            // strictly.
            for (int start = 1; start < TbTypeMapper.precList.Count; start++)
            {
                if (TbTypeMapper.precList[start - 1] >= TbTypeMapper.precList[start])
                {
                    throw new Exception("Invalid Number Type Mapping");
                }
            }
            return true;
        }
        internal static int BoolPre
        {
            get { return boolPre; }
        }
        internal static int BytePre
        {
            get { return bytePre; }
        }
        internal static int Int16Pre
        {
            get { return int16Pre; }
        }
        internal static int Int32Pre
        {
            get { return int32Pre; }
        }
        internal static int Int64Pre
        {
            get { return int64Pre; }
        }

        private static string forBool;
        private static string forByte;
        private static string forInt16;
        private static string forInt32;
        private static string forInt64;

        /// <summary>
        /// -1 marks a type whose key was not configured.
        /// </summary>
        private static int boolPre = -1;
        private static int bytePre = -1;
        private static int int16Pre = -1;
        private static int int32Pre = -1;
        private static int int64Pre = -1;
        private static bool initialized = false;
        private static List<int> precList = new List<int>();
    }
}
