namespace DllExport.Common
{
    internal static class Utils
    {
        /// <summary>
        /// The font a document starts with when no handler of OptionsFontHelper.GetOptionsFont
        /// gives another.
        /// </summary>
        internal static readonly System.Drawing.Font DefaultRtfFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10f);
    }
}
