/*
 * xUnit tests of the shared library: language choice, number and date parsing, password
 * encryption, the separator finder and the CSV reader. strIN switches the thread's UI culture for
 * a single str() call. It puts the culture back in finally, so a failing call leaves no changed
 * culture for later tests.
 */
using System;
using System.Globalization;
using System.Threading;
using TSUBOSSIE_NETstandard;
using TSUBOSSIE_NETstandard.FILE_EXTENSION.CSV;
using TSUBOSSIE_NETstandard.GENERIC;
using Xunit;

namespace FITNESSMETS.Tests
{
    public class NETstandardTests
    {
        private static string strIN(string culture, languagestring text)
        {
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            try
            {
                return text.str();
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }

        [Fact]
        public void Texts_come_in_the_user_language_with_English_for_the_rest()
        {
            languagestring text = new languagestring { Japanese = "ja", English = "en", ChineseSimplified = "zh-Hans", ChineseTraditional = "zh-Hant", Spain = "es" };
            Assert.Equal("ja", strIN("ja-JP", text));
            // zh-TW is one of the names that str() maps to traditional Chinese. fr-FR has no text
            // of its own and gets English.
            Assert.Equal("zh-Hant", strIN("zh-TW", text));
            Assert.Equal("es", strIN("es-ES", text));
            Assert.Equal("en", strIN("fr-FR", text));
            text.Japanese = "";
            Assert.Equal("en", strIN("ja-JP", text));
        }

        [Fact]
        public void Number_entry_gives_the_number_or_the_error_value()
        {
            Assert.True(double.IsNaN(DOUBLE.strTOdbl("abc")));
            Assert.Equal(72.5, DOUBLE.strTOdbl("72.5"));
            Assert.Equal(int.MinValue, INTEGER.strTOint("x", int.MinValue));
            Assert.Equal(new DateTime(2019, 7, 14), DATETIME.eightnumberTOdatetime("20190714"));
            Assert.Throws<FormatException>(() => DATETIME.eightnumberTOdatetime("2019-07"));
        }

        [Fact]
        public void Encryption_needs_the_same_password()
        {
            string cipher = STRING.EncryptString("体重 60kg", "password");
            Assert.DoesNotContain("60kg", cipher);
            Assert.Equal("体重 60kg", STRING.DecryptString(cipher, "password"));
            // With the wrong password, either the AES padding check or the strict UTF-8 decoding
            // fails. So any exception type is accepted.
            Assert.ThrowsAny<Exception>(() => STRING.DecryptString(cipher, "another"));
            string text = "\u0001\u0002,abc";
            Assert.DoesNotContain(STRING.notHASstring(text).ToString(), text);
        }

        [Fact]
        public void CSV_keeps_commas_and_doubled_quotes_inside_a_quoted_field()
        {
            // The quoted field keeps its comma and reads as a, "b". The first row ends with \r\n
            // and the second with \n, and the final line end adds no third row.
            var rows = CSVTEXT.textTOrows("01,\"a, \"\"b\"\"\"\r\n02,c\n");
            Assert.Equal(new[] { "01", "a, \"b\"" }, rows[0]);
            Assert.Equal(new[] { "02", "c" }, rows[1]);
            Assert.Equal(2, rows.Count);
        }
    }
}
