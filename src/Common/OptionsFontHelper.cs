/*
 * Supplies the default font for plain text that is converted without an explicit font.
 * GetOptionsFontEventArgs carries the caller and a font that starts as Utils.DefaultRtfFont.
 * OptionsFontHelper keeps a static list of GetOptionsFont handlers. GetOptionsDefaultFont passes
 * one args object to every subscriber, so a handler can replace DefaultFont, and the value left
 * after the last handler runs is the one the converter reads.
 */
using System;

namespace DllExport.Common
{
    internal class GetOptionsFontEventArgs : EventArgs
    {
		internal object Caller
        {
            get;
            private set;
        }        
                
        internal System.Drawing.Font DefaultFont
        {
            get;
            set;
        }

		/// <summary>
		/// The caller is carried through unchanged, so handlers can pick a font per caller.
		/// DefaultFont stays at Utils.DefaultRtfFont unless a handler sets it.
		/// </summary>
		internal GetOptionsFontEventArgs(object caller)
		{
           Caller = caller;
           DefaultFont = Utils.DefaultRtfFont;           
		}
    }

	internal static class OptionsFontHelper
    {
        private static object syncRoot = new object();

        private static EventHandler<GetOptionsFontEventArgs> getOptionsFontEventHandler;
        /// <summary>
        /// Adding a delegate that is already in the invocation list does nothing, so a handler runs
        /// at most once per raise. The lock keeps the check and the add together.
        /// </summary>
        internal static event EventHandler<GetOptionsFontEventArgs> GetOptionsFont
        {
            add
            {
                lock (syncRoot)
                {
                    if (getOptionsFontEventHandler != null)
                    {
                        Delegate[] delegates = getOptionsFontEventHandler.GetInvocationList();

                        if (delegates != null)
                        {
                            for (int i = 0; i < delegates.Length; i++)
                            {
                                if (delegates[i].Equals(value))
                                {
                                    return;
                                }
                            }
                        }
                    }

                    getOptionsFontEventHandler += value;
                }
            }
            // A handler that was never added is ignored. Removal runs under the same lock as add.
            remove
            {
                lock (syncRoot)
                {
                    if (getOptionsFontEventHandler != null)
                    {
                        Delegate[] delegates = getOptionsFontEventHandler.GetInvocationList();

                        if (delegates != null)
                        {
                            for (int i = 0; i < delegates.Length; i++)
                            {
                                if (delegates[i].Equals(value))
                                {
                                    getOptionsFontEventHandler -= value;
                                }
                            }
                        }
                    }
                }
            }
        }

        internal static void GetOptionsDefaultFont(object sender, GetOptionsFontEventArgs e)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = getOptionsFontEventHandler;
            if (handler != null)
            {
                handler(sender, e);
            }            
		}
    }	
}
