using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace TSUBOSSIE_NETstandard.GENERIC
{
    public static class DOUBLE
    {
        private static readonly Random RANDOM = new Random();

        /// <summary>
        /// The number in the text, or NaN when it is not one.
        /// </summary>
        public static double strTOdbl(string text)
        {
            return strTOdbl(text, double.NaN);
        }

        public static double strTOdbl(string text, double err)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : err;
        }

        /// <summary>
        /// A random number from 0 up to, but not including, 1.
        /// </summary>
        public static double random0to1()
        {
            return RANDOM.NextDouble();
        }
    }


    public static class INTEGER
    {
        public static int strTOint(string text, int err)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : err;
        }
    }


    public static class DATETIME
    {
        /// <summary>
        /// "20190714" gives 2019-07-14; any other form throws.
        /// </summary>
        public static DateTime eightnumberTOdatetime(string text)
        {
            return DateTime.ParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }


    public static class STRING
    {
        private static readonly byte[] SALT = Encoding.UTF8.GetBytes("TSUBOSSIE_NETstandard.GENERIC.STRING");

        // Throws on bytes that are not UTF-8, so a wrong password does not pass as text.
        private static readonly Encoding STRICTUTF8 = new UTF8Encoding(false, true);

        /// <summary>
        /// SHA-256 of the UTF-8 text, in lowercase hex.
        /// </summary>
        public static string textTOhash(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder hex = new StringBuilder();
                foreach (byte b in hash)
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }

        /// <summary>
        /// AES whose key and IV are both derived from the password.
        /// </summary>
        private static Aes passwordTOaes(string password)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, SALT, 1000))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }

        /// <summary>
        /// The text encrypted with the password, in Base64.
        /// </summary>
        public static string EncryptString(string text, string password)
        {
            using (Aes aes = passwordTOaes(password))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// The text back from EncryptString; a wrong password or a mangled text throws.
        /// </summary>
        public static string DecryptString(string cipher, string password)
        {
            using (Aes aes = passwordTOaes(password))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(cipher);
                return STRICTUTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// A character that does not occur in the text, for use as a separator.
        /// </summary>
        public static char notHASstring(string text)
        {
            for (char c = '\u0001'; c < char.MaxValue; c++)
            {
                if (text.IndexOf(c) < 0)
                {
                    return c;
                }
            }
            throw new ArgumentException("every character is in the text");
        }


        /// <summary>
        /// Texts shared by several programs, each named by its Japanese text.
        /// </summary>
        public static class LANGUAGE
        {
            public static languagestring フォルダ名を指定してください()
            {
                return new languagestring
                {
                    Japanese = "フォルダ名を指定してください",
                    English = "Please specify the folder",
                    ChineseSimplified = "请指定文件夹",
                    ChineseTraditional = "請指定資料夾",
                    Spain = "Por favor, especifique la carpeta"
                };
            }

            public static languagestring このフォルダは存在しません()
            {
                return new languagestring
                {
                    Japanese = "このフォルダは存在しません",
                    English = "This folder does not exist",
                    ChineseSimplified = "该文件夹不存在",
                    ChineseTraditional = "該資料夾不存在",
                    Spain = "Esta carpeta no existe"
                };
            }

            public static languagestring 運動の種類()
            {
                return new languagestring
                {
                    Japanese = "運動の種類",
                    English = "Type of exercise",
                    ChineseSimplified = "运动类型",
                    ChineseTraditional = "運動類型",
                    Spain = "Tipo de ejercicio"
                };
            }

            public static languagestring 体重()
            {
                return new languagestring
                {
                    Japanese = "体重（kg）",
                    English = "Weight (kg)",
                    ChineseSimplified = "体重（公斤）",
                    ChineseTraditional = "體重（公斤）",
                    Spain = "Peso (kg)"
                };
            }

            public static languagestring 時間_分_()
            {
                return new languagestring
                {
                    Japanese = "時間（分）",
                    English = "Time (minutes)",
                    ChineseSimplified = "时间（分钟）",
                    ChineseTraditional = "時間（分鐘）",
                    Spain = "Tiempo (minutos)"
                };
            }
        }
    }
}
