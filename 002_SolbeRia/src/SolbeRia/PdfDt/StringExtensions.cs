/*
 * Static text helpers: counting words, and shortening a backslash path to fit a width by replacing
 * its middle folders with "...".
 */
using System.Windows.Forms;
using System.Drawing;

namespace SolbeRia.PdfDt
{
    public class StringExtensions
    {
        /// <summary>
        /// Separators are space, period and question mark, with empty pieces dropped: "Hi. How are
        /// you?" gives 4.
        /// </summary>
        public static int WordCount(string str)
        {
            return str.Split(new char[] { ' ', '.', '?' }, System.StringSplitOptions.RemoveEmptyEntries).Length;
        }

        public static string ComputeEllipsis(string path, Font font, Rectangle clientRectangle)
        {
            string combo = "";

            // 20 pixels of the width are kept free as a margin.
            int sW = clientRectangle.Width - 20;

            if (TextRenderer.MeasureText(path, font).Width < sW)
            {
                combo = path;
            }
            else
            {
                int w = 0;
                char[] separators = new char[] { '\\' };
                // At most 100 parts; anything beyond stays joined in the last part.
                string[] parts = path.Split(separators, 100);
                string tmp;
                int start, stop;
                string partStart;
                string partEnd;

                start = 0;
                stop = parts.Length - 1;
                partStart = "";
                partEnd = @"\" + parts[stop];
                combo = partEnd;
                // Grows a kept head and tail by one folder each per round and keeps the last
                // candidate that measured narrower than sW. Trace for C:\a\b\c\f.pdf: first
                // "...\f.pdf", then "C:\...\c\f.pdf", then start meets stop and the loop ends. If
                // even "...\f.pdf" does not fit, the result is "\f.pdf".
                while (stop > start && w < sW)
                {
                    tmp = partStart + "..." + partEnd;
                    w = TextRenderer.MeasureText(tmp, font).Width;
                    if (w < sW)
                    {
                        combo = tmp;
                    }
                    start++;
                    stop--;
                    if(start>=stop) break;
                    partStart = partStart + parts[start - 1] + @"\";
                    partEnd = @"\" + parts[stop] + partEnd;
                }
            }
            return combo;
        }
    }
}
