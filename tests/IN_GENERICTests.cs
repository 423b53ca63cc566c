/*
 * xUnit tests of IN_GENERIC's settings, licence end date, licence key history, PC id and licence
 * RSA key pair, read back through the current user's registry. Before each test, the constructor
 * resets the licence date and the PC id. That way no test depends on what an earlier one left.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Xunit;
using フィットネス_メッツ_WPF__20190714__;

namespace FITNESSMETS.Tests
{
    /// <summary>
    /// The settings and the licence, through the app's own IN_GENERIC. The tests of one class run
    /// one after another, since they share the registry.
    /// </summary>
    public class IN_GENERICTests
    {
        public IN_GENERICTests()
        {
            // Passing true resets. After a reset the licence date lies in the past and the PC id
            // changes.
            IN_GENERIC.licence_finishday(0, true);
            IN_GENERIC.PCname(true, "");
        }

        [Fact]
        public void Settings_round_trip_and_stay_hidden_in_the_registry()
        {
            string key = "テスト|settings";
            string value = "体重は六十キロ";
            IN_GENERIC.SETTING.add(key, value);
            Assert.True(IN_GENERIC.SETTING.containskey(key));
            Assert.Equal(value, IN_GENERIC.SETTING.item(key, "err"));
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\samplevendor\FITNESSMETS_201901"))
            {
                // Reads the raw registry values. The key must not appear as a value name, and the
                // plain value must not appear inside any stored text.
                string[] names = rk.GetValueNames();
                Assert.DoesNotContain(key, names);
                Assert.DoesNotContain(names, name => ((string)rk.GetValue(name)).Contains(value));
            }

            IN_GENERIC.SETTING.remove(key);
            Assert.False(IN_GENERIC.SETTING.containskey(key));
            Assert.Equal("err", IN_GENERIC.SETTING.item(key, "err"));
        }

        [Fact]
        public void Licence_date_extends_to_the_end_of_a_day_and_resets()
        {
            Assert.True(IN_GENERIC.licence_finishday(0, false) < DateTime.Now);
            // Today counts as the first day. So 30 days run from day 1 to the end of day 30, at
            // 23:59:59.
            Assert.Equal(DateTime.Today.AddDays(29).Add(new TimeSpan(23, 59, 59)), IN_GENERIC.licence_finishday(30, false));
            Assert.True(IN_GENERIC.licence_finishday(0, true) < DateTime.Now);
        }

        [Fact]
        public void Licence_key_history_keeps_its_order_and_a_tampered_hash_wipes_it()
        {
            List<string> err = new List<string> { "err" };
            IN_GENERIC.licencekey_history("KEY-A", err);
            // Each call adds its key and returns the whole history, oldest first.
            Assert.Equal(new[] { "KEY-A", "KEY-B" }, IN_GENERIC.licencekey_history("KEY-B", err));

            IN_GENERIC.licence_finishday(30, false);
            // Overwrites the stored history record with text that is not a valid record. The next
            // read then gives an empty list, and the licence date set just before falls back into
            // the past.
            IN_GENERIC.SETTING.add("ライセンスキー入力履歴|L+Njqtdxgn" + IN_GENERIC.PCname(false, ""), "tampered");
            Assert.Empty(IN_GENERIC.licencekey_history(null, err));
            Assert.True(IN_GENERIC.licence_finishday(0, false) < DateTime.Now);
        }

        [Fact]
        public void PC_id_is_kept_until_reset_and_the_licence_key_pair_is_kept()
        {
            string id = IN_GENERIC.PCname(false, "");
            Assert.Equal(id, IN_GENERIC.PCname(false, ""));
            Guid half;
            // Two GUIDs joined by a dash make 36 + 1 + 36 = 73 characters, with the dash at index
            // 36.
            Assert.True(id.Length == 73 && id[36] == '-' && Guid.TryParse(id.Substring(0, 36), out half) && Guid.TryParse(id.Substring(37), out half));
            Assert.NotEqual(id, IN_GENERIC.PCname(true, ""));

            string publickey = IN_GENERIC.RSAkey_forlicense(true);
            string pair = IN_GENERIC.RSAkey_forlicense(false);
            Assert.Contains("<Modulus>", publickey);
            Assert.DoesNotContain("<D>", publickey);
            Assert.Contains("<D>", pair);
            Regex modulus = new Regex("<Modulus>(.*)</Modulus>");
            // A later call gives the same modulus, so the pair is kept between calls. The public
            // XML shares the pair's modulus but has no private exponent D.
            Assert.Equal(modulus.Match(publickey).Value, modulus.Match(IN_GENERIC.RSAkey_forlicense(true)).Value);
            Assert.Equal(modulus.Match(publickey).Value, modulus.Match(pair).Value);
        }
    }
}
