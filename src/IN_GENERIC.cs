/*
 * Keeps the app's per-user state in one registry subkey under HKEY_CURRENT_USER through the nested
 * SETTING class, and builds small services on top of it. SETTING turns each plain setting name
 * into a hashed value name and encrypts each value with a hash of that name, so callers only ever
 * pass plain names. PCname creates and keeps a random identifier, which licencekey_history uses
 * both in its own setting names and as the password of the stored key list. licence_finishday
 * reads and extends a stored expiry date, CENTRAL asks the user for a data folder until an
 * existing one is given, and RSAkey_forlicense fetches a named RSA key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Win32;
using System.IO;
using System.Windows;
using TSUBOSSIE_NETstandard;
using GENERIC = TSUBOSSIE_NETstandard.GENERIC;
using SPORTS = TSUBOSSIE_NETstandard.SPORTS;
using TSUBOSSIE_WPF;
using WPF_GENERIC = TSUBOSSIE_WPF.WPF_GENERIC;
using System.Windows.Controls;
using System.Windows.Documents;

namespace フィットネス_メッツ_WPF__20190714__
{
    /// <summary>
    /// Static helpers shared by the pages; every one of them persists its state through SETTING.
    /// </summary>
    public static class IN_GENERIC
    {

        /// <summary>
        /// Returns the stored identifier, first creating it when it is missing or isreset is true;
        /// it is two GUID strings joined by a hyphen, so 36 + 1 + 36 = 73 characters. Any exception
        /// gives err. A reset changes the setting names and password that licencekey_history
        /// derives from it, so the earlier key history is no longer found.
        /// </summary>
        public static string PCname(bool isreset, string err)
        {
            try
            {
                if (isreset || !SETTING.containskey("PCname|l;nfahuserncgboterhm"))
                {
                    string id = Guid.NewGuid().ToString();

                    id = id + "-" + Guid.NewGuid().ToString();

                    SETTING.add("PCname|l;nfahuserncgboterhm", id);
                }

                // Both paths read back through SETTING.item, so a value that cannot be decrypted
                // yields err.
                return SETTING.item("PCname|l;nfahuserncgboterhm", err);
            }
            catch
            {
                return err;
            }
        }


        /// <summary>
        /// Returns the stored expiry at 23:59:59 of the stored day; a missing or unreadable part,
        /// or any exception, returns the fallback instead. reset deletes the three parts first. A
        /// positive plusdays adds that many days to the stored date, or to the fallback, saves the
        /// result and returns it re-read. For example, with nothing stored and plusdays 30, the
        /// fallback of 24 hours ago plus 30 days is saved as a day 29 days from today and returned
        /// at 23:59:59.
        /// </summary>
        public static DateTime licence_finishday(int plusdays, bool reset)
        {
            // Fallback for every failure path: exactly 24 hours before now, so comparing it with
            // DateTime.Now always treats it as expired.
            var dt0000 = DateTime.Now.Add(new TimeSpan(-1 * 24, 0, 0));
            var returndt = dt0000;

            if (reset)
            {
                try
                {
                    SETTING.remove("ライセンス有効期限|sjtxgiodjnioe");
                    SETTING.remove("ライセンス有効期限|ENfjkhuvnuhe");
                    SETTING.remove("ライセンス有効期限|WOPtxjdhowr");
                }
                catch
                {
                    return dt0000;
                }
            }

            string year = SETTING.item("ライセンス有効期限|sjtxgiodjnioe", "");
            string month = SETTING.item("ライセンス有効期限|ENfjkhuvnuhe", "");
            string day = SETTING.item("ライセンス有効期限|WOPtxjdhowr", "");
            try
            {
                int year_int = GENERIC.INTEGER.strTOint(year, int.MinValue);
                int month_int = GENERIC.INTEGER.strTOint(month, int.MinValue);
                int day_int = GENERIC.INTEGER.strTOint(day, int.MinValue);
                // int.MinValue, passed as the fallback of strTOint, marks a part that could not be
                // read; an impossible combination such as month 13 instead throws in the DateTime
                // constructor and ends in the catch.
                if (((year_int == int.MinValue) || (month_int == int.MinValue)) || (day_int == int.MinValue))
                {
                    returndt = dt0000;
                }
                else
                {
                    returndt = new DateTime(year_int, month_int, day_int, 23, 59, 59);
                }

                if (0 < plusdays)
                {
                    returndt = returndt.Add(new TimeSpan(24 * (plusdays), 0, 0));
                    SETTING.add("ライセンス有効期限|sjtxgiodjnioe", returndt.Year.ToString());
                    SETTING.add("ライセンス有効期限|ENfjkhuvnuhe", returndt.Month.ToString());
                    SETTING.add("ライセンス有効期限|WOPtxjdhowr", returndt.Day.ToString());
                    // Recurses with plusdays 0 so the caller gets what was actually stored,
                    // normalised to 23:59:59.
                    return licence_finishday(0, false);
                }
                else
                {
                    return returndt;
                }
            }
            catch
            {
                return dt0000;
            }
        }


        /// <summary>
        /// Returns the licence keys entered so far, appending HStext when it is non-empty. The list
        /// is kept as an encrypted string plus its hash under two setting names that end with
        /// PCname. If only one of the pair is present, or the hash does not match, the expiry is
        /// reset, both are deleted and the method starts over. Any exception returns err.
        /// </summary>
        public static List<string> licencekey_history(string HStext, List<string> err)
        {
            string PCname_keykey = "ライセンスキー入力履歴|.,cbghalnq" + PCname(false, "");
            string hash_keykey = "ライセンスキー入力履歴|L+Njqtdxgn" + PCname(false, "");
            try
            {

                string ataikey = "";
                string hashkey = "";
                if (SETTING.containskey(PCname_keykey) && SETTING.containskey(hash_keykey))
                {
                    ataikey = SETTING.item(PCname_keykey, "");
                    hashkey = SETTING.item(hash_keykey, "");
                }


                if (((ataikey != null) && !ataikey.Equals("")) || ((hashkey != null) && !hashkey.Equals("")))
                {
                    // Exactly one non-empty value of the pair counts as an inconsistent pair.
                    if (((ataikey == null) || ataikey.Equals("")) || ((hashkey == null) || hashkey.Equals("")))
                    {
                        licence_finishday(0, true);
                        SETTING.remove(PCname_keykey);
                        SETTING.remove(hash_keykey);
                        // Recurses with null, so HStext is dropped; both values now read empty and
                        // an empty list comes back.
                        return licencekey_history(null, err);
                    }
                }


                // The stored hash must equal the hash of the encrypted string itself.
                if (((ataikey != null) && !ataikey.Equals("")) && !GENERIC.STRING.textTOhash(ataikey).Equals(hashkey))
                {
                    licence_finishday(0, true);
                    SETTING.remove(PCname_keykey);
                    SETTING.remove(hash_keykey);
                    return licencekey_history(null, err);
                }


                List<string> returnlist = new List<string>();

                if ((ataikey != null) && !ataikey.Equals(""))
                {

                    string decryptedString = GENERIC.STRING.DecryptString(ataikey, PCname(false, ""));
                    // The first decrypted character is the separator written when saving; the rest
                    // is split on it, so "|a|b" yields a and b.
                    string decrypted_sepkey = decryptedString.Substring(0, 1);
                    string[] decrypted_list = decryptedString.Substring(1).Split(decrypted_sepkey.ToCharArray());
                    for (int a = 0; a <= decrypted_list.Length - 1; a++)
                    {
                        try
                        {
                            returnlist.Add(decrypted_list[a]);
                        }
                        catch
                        {
                        }
                    }
                }

                if ((HStext != null) && !HStext.Equals(""))
                {
                    returnlist.Add(HStext);
                }


                if (HStext != null && !HStext.Equals(""))
                {

                    string[] newlist = returnlist.ToArray();

                    // The separator comes from notHASstring over all entries joined, and it is
                    // stored as the first character so the decrypting branch can recover it.
                    char cutter = GENERIC.STRING.notHASstring(string.Join("", newlist));

                    string savestring = GENERIC.STRING.EncryptString(cutter.ToString() + string.Join(cutter.ToString(), newlist), PCname(false, ""));

                    string hashstring = GENERIC.STRING.textTOhash(savestring);

                    SETTING.add(PCname_keykey, savestring);
                    SETTING.add(hash_keykey, hashstring);
                    // Recurses with an empty HStext so the saved data is re-read and hash-checked
                    // rather than returning the in-memory list.
                    return licencekey_history("", err);
                }
                else
                {
                    return returnlist;
                }
            }
            catch
            {
                return err;
            }
        }


        /// <summary>
        /// Returns the stored data folder path. When none is stored or isreset is true, it informs
        /// the user and keeps showing an input box, prefilled with a folder under the user's
        /// Documents folder, until an existing directory is entered. That path is then stored and
        /// re-read.
        /// </summary>
        public static string CENTRAL(bool isreset)
        {
            string central = "";
            try
            {
                central = SETTING.item("中央フォルダ|Snglhdlitlmeionh", "");
            }
            catch { }
            if ((central == null || central.Equals("")) || isreset)
            {
                MessageBox.Show("データの保存先（中央フォルダ）を設定します。");
                string answer;
                while (true)
                {
                    answer = WPF_GENERIC.InputBox(GENERIC.STRING.LANGUAGE.フォルダ名を指定してください().str(), Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + "samplevendor");
                    // The loop ends only when the entered path exists; every other answer,
                    // including null, shows the warning and asks again.
                    if (answer != null && Directory.Exists(answer))
                    {
                        break;
                    }
                    else
                    {
                        MessageBox.Show(GENERIC.STRING.LANGUAGE.このフォルダは存在しません().str(), "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                SETTING.add("中央フォルダ|Snglhdlitlmeionh", answer);
                // Recursing with false returns the value just stored.
                return CENTRAL(false);
            }
            return central;
        }


        /// <summary>
        /// Delegates to a library helper with a fixed key name, passing ispublic through.
        /// </summary>
        public static string RSAkey_forlicense(bool ispublic)
        {
            return TSUBOSSIE_WPF.WPF_GENERIC.STRING.RSA.CreateKey("ライセンスキー用の鍵|NWxmfejr binh", ispublic);
        }


        /// <summary>
        /// Registry store under HKCU\KEYTEXT. The value name is the hash of the key written twice,
        /// and the value is encrypted with the hash of the key written once, so the same key yields
        /// two different derived strings.
        /// </summary>
        public static class SETTING
        {
            private const string KEYTEXT = "Software\\samplevendor\\FITNESSMETS_201901";


            private static string keyTOkey(string key)
            {
                return GENERIC.STRING.textTOhash(key + key);
            }

            private static string ataiANDango(bool toango, string key, string atai)
            {
                string passcheck = GENERIC.STRING.textTOhash(key);
                string newatai;
                if (toango)
                {
                    newatai = GENERIC.STRING.EncryptString(atai, passcheck);
                }
                else
                {
                    newatai = GENERIC.STRING.DecryptString(atai, passcheck);
                }
                return newatai;
            }

            public static void add(string key, string atai)
            {
                // CreateSubKey opens the subkey for writing, creating it when it is missing;
                // SetValue replaces any earlier value under the same name.
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(KEYTEXT);
                rk.SetValue(keyTOkey(key), ataiANDango(true, key, atai));
                rk.Close();
            }

            public static bool containskey(string key)
            {
                // Uses CreateSubKey as well, so the subkey exists after this check even when it
                // returns false.
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(KEYTEXT);
                string reg_key = keyTOkey(key);
                string[] regvalues = rk.GetValueNames();
                rk.Close();
                return regvalues.Contains(reg_key);
            }

            public static string item(string key, string err)
            {
                RegistryKey rk = null;
                try
                {
                    // Opened read-only; when the subkey does not exist, OpenSubKey returns null,
                    // GetValue then throws and err is returned.
                    rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KEYTEXT, false);
                    string reg_key = keyTOkey(key);
                    string reg_value = (string)rk.GetValue(reg_key);
                    reg_value = ataiANDango(false, key, reg_value);
                    return reg_value;
                }
                catch
                {
                    return err;
                }
                finally
                {
                    // Closed here, so also when the value is missing or decryption throws.
                    if (rk != null)
                    {
                        rk.Close();
                    }
                }
            }

            public static void remove(string key)
            {
                RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KEYTEXT);
                string reg_key = keyTOkey(key);
                // false makes a missing value a no-op instead of an exception.
                rk.DeleteValue(reg_key, false);
                rk.Close();
            }

        }
    }
}
