/*
 * Declares a packed struct and a method that receives two struct arrays from native callers, each
 * array's length taken from the int parameter after it.
 */
namespace DllExport.Test
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    public static class SendReceiveArray
    {
        /// <summary>
        /// Pack = 1 puts Champ2 straight after the first string pointer with no padding, so native
        /// code must declare the struct with the same packing.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InternalStruct
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string Champ1;
            public int Champ2;
            [MarshalAs(UnmanagedType.LPStr)]
            public string Champ3;
        }

        /// <summary>
        /// SizeParamIndex values 1 and 3 point at count1 and count2, so the marshaler copies that
        /// many elements from each native pointer.
        /// </summary>
        public static void SendStructArray(
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Struct, SizeParamIndex = 1)][In] InternalStruct[] ptr1, int count1,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Struct, SizeParamIndex = 3)][In] InternalStruct[] ptr2, int count2)
        {
            // A negative count1 makes this constructor throw ArgumentOutOfRangeException.
            List<InternalStruct> test = new List<InternalStruct>(count1);

        }
    }
}
