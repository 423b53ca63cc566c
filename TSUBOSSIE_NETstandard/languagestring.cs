using System;
using System.Globalization;

namespace TSUBOSSIE_NETstandard
{
    /// <summary>
    /// One text in five languages; str() picks the one for the user's UI language.
    /// </summary>
    public class languagestring
    {
        public string Japanese { get; set; }
        public string English { get; set; }
        public string ChineseSimplified { get; set; }
        public string ChineseTraditional { get; set; }
        public string Spain { get; set; }

        /// <summary>
        /// The text for CultureInfo.CurrentUICulture; English for any other language, or where the
        /// chosen text is empty.
        /// </summary>
        public string str()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            string name = culture.Name;
            string text;
            switch (culture.TwoLetterISOLanguageName)
            {
                case "ja":
                    text = Japanese;
                    break;
                case "zh":
                    if (name.StartsWith("zh-Hant") || name == "zh-TW" || name == "zh-HK" || name == "zh-MO")
                    {
                        text = ChineseTraditional;
                    }
                    else
                    {
                        text = ChineseSimplified;
                    }
                    break;
                case "es":
                    text = Spain;
                    break;
                default:
                    text = English;
                    break;
            }
            return string.IsNullOrEmpty(text) ? English : text;
        }
    }


    /// <summary>
    /// A range of numbers, such as the low and high estimates of kcal.
    /// </summary>
    public class minmaxdbl
    {
        public double min = 0;
        public double max = 0;

        /// <summary>
        /// Both ends rounded to digits, joined by "～", unit behind; e.g. 210 and 220.5 with
        /// (1, "kcal") give "210～220.5kcal".
        /// </summary>
        public string minmax(int digits, string unit)
        {
            return Math.Round(min, digits) + "～" + Math.Round(max, digits) + unit;
        }
    }


    public class minmaxstr
    {
        public string min;
        public string max;
    }
}
