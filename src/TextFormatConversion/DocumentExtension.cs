/*
 * Maps positions between Document.Text and document positions by counting '\r' characters.
 * Document positions here exclude each '\r', so converting from text subtracts the count and
 * converting to text adds it back.
 */
using DevExpress.XtraRichEdit.API.Native;

namespace DllExport.TextFormatConversion
{
    internal static class DocumentExtension
    {
        /// <summary>
        /// pos 3 in "ab\r\ncd" steps across 'a', 'b' and '\r', so delta is 1 and the result is 4.
        /// </summary>
        public static int GetTextPositionFromDocumentPosition(this Document document, DocumentPosition pos)
        {
            int position = pos.ToInt();
            return position + GetDeltaBetweenPositions(document.Text, position, true);
        }

        /// <summary>
        /// textPosition 4 in "ab\r\ncd" counts one '\r' in its first four characters, giving
        /// document position 3.
        /// </summary>
        public static DocumentPosition GetDocumentPositionFromTextPosition(this Document document, int textPosition)
        {
            int delta = GetDeltaBetweenPositions(document.Text, textPosition, false);
            return document.CreatePosition(textPosition - delta);
        }

        private static int GetDeltaBetweenPositions(string text, int length, bool useDelta)
        {
            int delta = 0;
            for (int i = 0; i < length; i++)
            {
                // When useDelta is set, the index moves ahead by each '\r' already found, so a
                // length measured in document positions still covers the matching stretch of text.
                char current = useDelta ? text[i + delta] : text[i];
                if (current == '\r')
                {
                    delta++;
                }
            }
            return delta;
        }
    }
}
