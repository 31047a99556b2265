/*
 * Holds shared static settings: a fixed calling convention and two flags that stay false until
 * their setters are called.
 */
using System.Runtime.InteropServices;

namespace DllExport
{
	public class Config
	{
		public const CallingConvention CallingConventionDefined = CallingConvention.StdCall;
        public static bool IsDebug = false;
        public static bool IsRemoteAppEnabled = false;

        /// <summary>
        /// I1 marshals the bool as a single byte, where zero means false and nonzero means true.
        /// </summary>
        public static void SetIsDebug([MarshalAs(UnmanagedType.I1)]bool isDebug)
        {
            Config.IsDebug = isDebug;
        }
        public static void SetIsRemoteAppEnabled([MarshalAs(UnmanagedType.I1)]bool isRemoteAppEnabled)
        {
            Config.IsRemoteAppEnabled = isRemoteAppEnabled;
        }
	}
}
