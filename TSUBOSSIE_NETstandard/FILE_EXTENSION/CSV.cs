/*
 * Splits CSV text into rows, each a list of field strings, in one pass over its characters. One
 * flag tracks whether the scan is inside double quotes, where commas and line ends count as text.
 * A StringBuilder collects the current field until a comma or a line end closes it.
 */
using System.Collections.Generic;
using System.Text;

namespace TSUBOSSIE_NETstandard.FILE_EXTENSION.CSV
{
    public static class CSVTEXT
    {
        /// <summary>
        /// CSV text to rows of fields. A field in double quotes may hold commas, and "" inside it
        /// is one quote; \r\n and \n both end a row.
        /// </summary>
        public static List<List<string>> textTOrows(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // Looked at here so that a doubled quote inside quotes can be read as one literal
                // quote.
                bool nextisquote = i + 1 < text.Length && text[i + 1] == '"';
                if (quoted)
                {
                    if (c != '"')
                    {
                        field.Append(c);
                    }
                    else if (nextisquote)
                    {
                        field.Append('"');
                        // Skips the second quote of the pair, so the next step starts after it.
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else if (c != '\r' || i + 1 >= text.Length || text[i + 1] != '\n')
                {
                    field.Append(c);
                }
            }
            // The last row may have no line end.
            if (field.Length != 0 || row.Count != 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
