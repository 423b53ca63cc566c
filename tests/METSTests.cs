/*
 * xUnit tests that run the METs table lookups and the kcal maths the way the pages call them. Each
 * test gets its own empty temp folder as the data node. The constructor creates it, and Dispose
 * deletes it with its contents. The first lookup in every test therefore writes the bundled
 * METS.csv into that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TSUBOSSIE_NETstandard;
using TSUBOSSIE_NETstandard.SPORTS;
using Xunit;
using METS = TSUBOSSIE_WPF.WPF_SPORTS.METS;

namespace FITNESSMETS.Tests
{
    /// <summary>
    /// The METs table and the kcal maths, as the pages call them, on a fresh data folder.
    /// </summary>
    public class METSTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the new GUID keeps each test's folder
        /// apart.
        /// </summary>
        private readonly string node = Path.Combine(Path.GetTempPath(), "FITNESSMETS.Tests." + Guid.NewGuid());

        public METSTests()
        {
            Directory.CreateDirectory(node);
        }

        public void Dispose()
        {
            Directory.Delete(node, true);
        }

        [Fact]
        public void Calorie_check_gives_the_kcal_range()
        {
            int code = METS.BIGSMLtoCODE(node, ";")["running;jogging, general"];
            Assert.Equal(12020, code);
            double mets = METS.codeTOmets(node, code, double.NaN);
            Assert.Equal(7.0, mets);
            // 30 minutes is 0.5 h. That gives 7.0 × 0.5 × 60 = 210 kcal, and 1.05 × 210 = 220.5;
            // rounding to 1 digit keeps both values.
            Assert.Equal("210～220.5kcal", METSCALC.metsTOkcal(mets, 30 / 60.0, 60).minmax(1, "kcal"));
        }

        [Fact]
        public void Exercise_menu_splits_the_minutes_over_the_chosen_activities()
        {
            Dictionary<string, List<string>> kinds = METS.BIGKINDtoSMLKIND(node);
            Assert.Equal("bicycling", kinds.Keys.First());
            Assert.Equal("jogging, general", kinds["running"][0]);

            List<int> codes = new List<int> { METS.BIGSMLtoCODE(node)["running;jogging, general"], METS.BIGSMLtoCODE(node)["sports;tennis, general"] };
            Assert.Equal("sports", METS.codeTOkind(node, codes[1], true));
            Assert.Equal("tennis, general", METS.codeTOkind(node, codes[1], false));

            // 60 minutes over two activities, as sportsmenu adds them up.
            double hours = 60 / 60.0 / codes.Count;
            minmaxdbl sum = new minmaxdbl();
            foreach (int code in codes)
            {
                // Each activity gets 0.5 h. The minimum sums to 7.0 × 0.5 × 60 + 7.3 × 0.5 × 60 =
                // 210 + 219 = 429, which is (7.0 + 7.3) × 30.
                sum.min += METSCALC.metsTOkcal(METS.codeTOmets(node, code), hours, 60).min;
                sum.max += METSCALC.metsTOkcal(METS.codeTOmets(node, code), hours, 60).max;
            }
            // The last argument compares to 6 decimal places, since the sums are floating point.
            Assert.Equal(3.5, METSCALC.metsTOex(METS.codeTOmets(node, codes[0]), hours), 6);
            Assert.Equal((7.0 + 7.3) * 30, sum.min, 6);
            Assert.Equal((7.0 + 7.3) * 30 * 1.05, sum.max, 6);
        }

        [Fact]
        public void Table_is_written_to_the_folder_and_unknown_codes_fail()
        {
            // codeTOkind uses First, which throws on a missing code, while codeTOmets returns the
            // err value. The throwing call has still written METS.csv before the lookup.
            Assert.Throws<InvalidOperationException>(() => METS.codeTOkind(node, 99999, true));
            Assert.True(File.Exists(Path.Combine(node, "METS.csv")));
            Assert.Equal(-1, METS.codeTOmets(node, 99999, -1));
        }
    }
}
