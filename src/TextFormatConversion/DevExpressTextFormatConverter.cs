/*
 * Converts text between RTF, HTML and plain text through a DevExpress RichEditDocumentServer that
 * is created lazily for each thread. Every conversion takes the per-thread lock and loads the
 * input into the server's single Document. It then reads the result back in the target format, so
 * no two steps on a thread interleave on that document. Inputs that fail the StringIsRtf or
 * StringIsHtml check are mostly returned unchanged. When no explicit font is given, plain-text
 * conversions ask OptionsFontHelper for a default font. DisposeComponents frees the calling
 * thread's server, and the next access builds a new one.
 */
using System;
using System.Threading;
using DevExpress.Office.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Export.Html;
using DllExport.Common;

namespace DllExport.TextFormatConversion
{
    internal class DevExpressTextFormatConverter
    {
        /// <summary>
        /// ThreadLocal hands each thread its own lock object. Together with the ThreadStatic server
        /// field, each thread has its own server and lock, so different threads never share a
        /// document. Monitor locks are reentrant, so the getter can lock again while a method
        /// already holds the lock.
        /// </summary>
        private static readonly ThreadLocal<object> richEditLock = new ThreadLocal<object>(() => new object());

        [ThreadStatic]
        private static RichEditDocumentServer richEditDocumentServer;

        /// <summary>
        /// The first access on a thread creates the server. It sets HTML export to style-block CSS,
        /// a body root tag and embedded images. Every HtmlText read on that thread uses these
        /// settings.
        /// </summary>
        private static RichEditDocumentServer RichEditDocumentServer
        {
            get
            {
                lock (richEditLock.Value)
                {
                    if (richEditDocumentServer == null)
                    {
                        richEditDocumentServer = new RichEditDocumentServer();
                        richEditDocumentServer.Options.Export.Html.CssPropertiesExportType = CssPropertiesExportType.Style;
                        richEditDocumentServer.Options.Export.Html.ExportRootTag = ExportRootTag.Body;
                        richEditDocumentServer.Options.Export.Html.EmbedImages = true;
                    }
                }
                return richEditDocumentServer;
            }
        }

        /// <summary>
        /// Each use goes through the getter above, so the first Document access on a thread also
        /// creates the server.
        /// </summary>
        private static Document Document => RichEditDocumentServer.Document;

        /// <summary>
        /// Null input and input that StringIsRtf rejects come back unchanged. Only RTF is loaded
        /// and reduced to Document.Text.
        /// </summary>
        public static string RtfToPlainText(string rtf)
        {
            string res = rtf;
            if (rtf != null)
            {
                if (Common.Utils.StringIsRtf(res))
                {
                    lock (richEditLock.Value)
                    {
                        Document.RtfText = res;
                        res = Document.Text;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// The explicit font is used only when fontName is non-empty and fontSize has a value. For
        /// example, fontName "Arial" with fontSize null takes the fallback path, and both name and
        /// size then come from the GetOptionsFont handlers. RtfText is read after EndUpdate, so it
        /// reflects the applied font.
        /// </summary>
        public static string PlainTextToRtf(string text, string fontName, float? fontSize, object caller)
        {
            string res = text;
            if (res != null)
            {
                lock (richEditLock.Value)
                {
                    Document.BeginUpdate();
                    try
                    {
                        Document.Text = text;
                        // The range covers the whole document, so the font applies to every
                        // character of the text.
                        var props = Document.BeginUpdateCharacters(Document.Range);

                        try
                        {
                            if (!string.IsNullOrEmpty(fontName) && fontSize.HasValue)
                            {
                                props.FontName = fontName;
                                props.FontSize = fontSize;
                            }
                            else
                            {
                                var eventArgs = new GetOptionsFontEventArgs(caller);
                                OptionsFontHelper.GetOptionsDefaultFont(null, eventArgs);

                                props.FontName = eventArgs.DefaultFont.Name;
                                props.FontSize = eventArgs.DefaultFont.Size;
                            }
                        }
                        finally
                        {
                            // EndUpdateCharacters runs in a finally block, so the character update
                            // is closed even if a font assignment throws.
                            Document.EndUpdateCharacters(props);
                        }
                    }
                    finally
                    {
                        Document.EndUpdate();
                    }
                    res = Document.RtfText;
                }
            }
            return res;
        }

        /// <summary>
        /// Removes the last length characters. For non-RTF input, "abcdef" with length 2 gives
        /// "abcd". The shorter-than-length test compares against the raw input string, and such
        /// input yields an empty string. The RTF branch returns Document.Text, which is plain text,
        /// not RTF.
        /// </summary>
        public static string TruncateRtf(string input, int length)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            if (input.Length < length)
            {
                return string.Empty;
            }

            if (!Common.Utils.StringIsRtf(input))
            {
                return input.Substring(0, input.Length - length);
            }

            lock (richEditLock.Value)
            {
                Document.BeginUpdate();
                try
                {
                    Document.RtfText = input;
                    Document.Replace(Document.CreateRange(Document.Range.Length - length, length), string.Empty);
                    return Document.Text;
                }
                finally
                {
                    Document.EndUpdate();
                }
            }
        }

        /// <summary>
        /// index and length are positions in plain text. For non-RTF input, "hello world" with
        /// replacement "there", index 6 and length 5 gives "hello there". In the RTF branch, index
        /// is mapped through GetDocumentPositionFromTextPosition so that '\r' characters are
        /// skipped, while length is used as given.
        /// </summary>
        public static string ReplaceSelectionInRtf(string input, string replacement, int index, int length)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            if (!Common.Utils.StringIsRtf(input))
            {
                return input.Substring(0, index) + replacement + input.Substring(index + length);
            }

            lock (richEditLock.Value)
            {
                Document.BeginUpdate();
                try
                {
                    Document.RtfText = input;
                    if (Common.Utils.StringIsRtf(replacement))
                    {
                        // An RTF replacement cannot go through Replace, so the range is deleted
                        // first. The RTF is then inserted at the same mapped position, keeping its
                        // own formatting.
                        Document.Replace(Document.CreateRange(Document.GetDocumentPositionFromTextPosition(index), length), string.Empty);
                        Document.InsertRtfText(Document.GetDocumentPositionFromTextPosition(index), replacement, InsertOptions.KeepSourceFormatting);
                    }
                    else
                    {
                        Document.Replace(Document.CreateRange(Document.GetDocumentPositionFromTextPosition(index), length), replacement);
                    }
                }
                finally
                {
                    Document.EndUpdate();
                }

                return Document.RtfText;
            }
        }

        /// <summary>
        /// Empty input gives null, and non-RTF input comes back unchanged. With inlineCss, the
        /// BeforeExport handler is attached only for this export and is detached in finally, so
        /// later exports on the thread keep the style-block setting.
        /// </summary>
        public static string RtfToHtml(string rtf, bool inlineCss = false)
        {
            if (string.IsNullOrEmpty(rtf)) return null;

            if (!Common.Utils.StringIsRtf(rtf)) return rtf;

            string res;

            lock (richEditLock.Value)
            {
                try
                {
                    if (inlineCss)
                    {
                        RichEditDocumentServer.BeforeExport += RichEditDocumentServerOnBeforeExport;
                    }

                    Document.RtfText = rtf;
                    res = Document.HtmlText;
                }
                finally
                {
                    if (inlineCss)
                    {
                        RichEditDocumentServer.BeforeExport -= RichEditDocumentServerOnBeforeExport;
                    }
                }
            }

            // The server exports with a body root tag, so stripping "<body>" and "</body>" leaves
            // only the inner markup.
            if (!string.IsNullOrEmpty(res))
            {
                res = res.Replace("<body>", "");
                if (!string.IsNullOrEmpty(res))
                {
                    res = res.Replace("</body>", "");
                }
            }
            return res;
        }

        /// <summary>
        /// Changes only HTML export options, switching this export to inline CSS. Other formats and
        /// other option types pass through untouched.
        /// </summary>
        private static void RichEditDocumentServerOnBeforeExport(object sender, BeforeExportEventArgs beforeExportEventArgs)
        {
            if (beforeExportEventArgs.DocumentFormat == DocumentFormat.Html)
            {
                var export = beforeExportEventArgs.Options as HtmlDocumentExporterOptions;
                if (export != null)
                {
                    export.CssPropertiesExportType = CssPropertiesExportType.Inline;
                }
            }
        }

        /// <summary>
        /// Empty input gives null. Text that StringIsHtml rejects is returned as is, without being
        /// loaded.
        /// </summary>
        public static string HtmlToRtf(string html)
        {
            if (string.IsNullOrEmpty(html)) return null;

            string res;

            if (Common.Utils.StringIsHtml(html))
            {
                lock (richEditLock.Value)
                {
                    Document.HtmlText = html;
                    res = Document.RtfText;
                }
            }
            else
            {
                return html;
            }

            return res;
        }

        /// <summary>
        /// Unlike HtmlToRtf, empty or null input is returned as given rather than turned into null.
        /// </summary>
        public static string HtmlToPlainText(string htmlInput)
        {
            if (string.IsNullOrEmpty(htmlInput))
            {
                return htmlInput;
            }

            string res;
            if (Common.Utils.StringIsHtml(htmlInput))
            {
                lock (richEditLock.Value)
                {
                    Document.HtmlText = htmlInput;
                    res = Document.Text;
                }
            }
            else
            {
                return htmlInput;
            }

            return res;
        }

        /// <summary>
        /// Follows the same font selection as PlainTextToRtf but returns HtmlText. Here the body
        /// tags are not stripped, unlike in RtfToHtml.
        /// </summary>
        public static string PlainTextToHtml(string text, string fontName, float? fontSize, object caller)
        {
            string res = text;
            if (res != null)
            {
                lock (richEditLock.Value)
                {
                    Document.BeginUpdate();
                    try
                    {
                        Document.Text = text;
                        var props = Document.BeginUpdateCharacters(Document.Range);

                        try
                        {
                            if (!string.IsNullOrEmpty(fontName) && fontSize.HasValue)
                            {
                                props.FontName = fontName;
                                props.FontSize = fontSize;
                            }
                            else
                            {
                                var eventArgs = new GetOptionsFontEventArgs(caller);
                                OptionsFontHelper.GetOptionsDefaultFont(null, eventArgs);

                                props.FontName = eventArgs.DefaultFont.Name;
                                props.FontSize = eventArgs.DefaultFont.Size;
                            }
                        }
                        finally
                        {
                            Document.EndUpdateCharacters(props);
                        }
                    }
                    finally
                    {
                        Document.EndUpdate();
                    }
                    res = Document.HtmlText;
                }
            }
            return res;
        }

        /// <summary>
        /// Only the calling thread's server is disposed, because the field is ThreadStatic. The
        /// field is nulled so that the next access on this thread creates a fresh server.
        /// </summary>
        internal static void DisposeComponents()
        {
            lock (richEditLock.Value)
            {
                if (richEditDocumentServer != null)
                {
                    richEditDocumentServer.Dispose();
                    richEditDocumentServer = null;
                }
            }
        }
    }
}
