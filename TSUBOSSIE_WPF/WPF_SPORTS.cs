using System.Collections.Generic;
using System.IO;
using System.Linq;
using TSUBOSSIE_NETstandard.FILE_EXTENSION.CSV;
using GENERIC = TSUBOSSIE_NETstandard.GENERIC;

namespace TSUBOSSIE_WPF
{
    public static class WPF_SPORTS
    {
        /// <summary>
        /// The METs table, read from node\METS.csv: code, METs, big kind and small kind of each
        /// activity.
        /// </summary>
        public static class METS
        {
            /// <summary>
            /// The rows below the header. A node without METS.csv first gets the table that ships
            /// inside this library.
            /// </summary>
            private static List<List<string>> rows(string node)
            {
                string path = Path.Combine(node, "METS.csv");
                if (!File.Exists(path))
                {
                    using (Stream table = typeof(METS).Assembly.GetManifestResourceStream("METS.csv"))
                    using (FileStream file = File.Create(path))
                    {
                        table.CopyTo(file);
                    }
                }
                return CSVTEXT.textTOrows(File.ReadAllText(path)).Skip(1).ToList();
            }

            private static int rowTOcode(List<string> row)
            {
                return GENERIC.INTEGER.strTOint(row[0], int.MinValue);
            }

            /// <summary>
            /// Each big kind with its small kinds, both in file order.
            /// </summary>
            public static Dictionary<string, List<string>> BIGKINDtoSMLKIND(string node)
            {
                Dictionary<string, List<string>> kinds = new Dictionary<string, List<string>>();
                foreach (List<string> row in rows(node))
                {
                    if (!kinds.ContainsKey(row[2]))
                    {
                        kinds.Add(row[2], new List<string>());
                    }
                    kinds[row[2]].Add(row[3]);
                }
                return kinds;
            }

            /// <summary>
            /// The code of each activity, under big kind + separator + small kind.
            /// </summary>
            public static Dictionary<string, int> BIGSMLtoCODE(string node, string separator = ";")
            {
                Dictionary<string, int> codes = new Dictionary<string, int>();
                foreach (List<string> row in rows(node))
                {
                    codes[row[2] + separator + row[3]] = rowTOcode(row);
                }
                return codes;
            }

            /// <summary>
            /// The big kind (isbig) or the small kind of the code; an unknown code throws.
            /// </summary>
            public static string codeTOkind(string node, int code, bool isbig)
            {
                List<string> row = rows(node).First(r => rowTOcode(r) == code);
                return isbig ? row[2] : row[3];
            }

            /// <summary>
            /// The METs of the code, or err when there is no such code.
            /// </summary>
            public static double codeTOmets(string node, int code, double err = double.NaN)
            {
                List<string> row = rows(node).FirstOrDefault(r => rowTOcode(r) == code);
                return row == null ? err : GENERIC.DOUBLE.strTOdbl(row[1], err);
            }
        }
    }
}
