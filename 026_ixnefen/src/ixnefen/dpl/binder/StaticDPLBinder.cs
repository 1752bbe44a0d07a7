/*
 * Holds one shared binder instance per parameter kind in public static fields, so callers pick a
 * binder by field rather than constructing one. Each instance is created when the class is first
 * initialized and reused for every bind call afterwards.
 */
using ixnefen.data;

namespace ixnefen.dpl.binder
{
    public class StaticDPLBinder
    {
        /// <summary>
        /// Instances carry nothing; only the static fields are used.
        /// </summary>
        public StaticDPLBinder()
        {
        }

        /// <summary>
        /// These fields are not readonly, so any code can replace a shared binder for all callers.
        /// </summary>
        public static DPLBinder nullDPLBinder = new DPLNullBinder();
        public static DPLBinder stringDPLBinder = new DPLStringBinder();
        public static DPLBinder intDPLBinder = new DPLIntBinder();
        public static DPLBinder longDPLBinder = new DPLLongBinder();
        public static DPLBinder floatDPLBinder = new DPLFloatBinder();
        public static DPLBinder doubleDPLBinder = new DPLDoubleBinder();
        public static DPLBinder DecimalDPLBinder = new DPLDecimalBinder();
        public static DPLBinder dateTimeDPLBinder = new DPLDateTimeBinder();
        public static DPLBinder timeSpanDPLBinder = new DPLTimeSpanBinder();
        public static DPLBinder bytesDPLBinder = new DPLBytesBinder();
        public static DPLBinder emptyLOBDPLBinder = new DPLEmptyLOBBinder();
    }
}
