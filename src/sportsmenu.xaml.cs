/*
 * Shows how much energy each chosen sport uses when the exercise time from the slider is split
 * evenly among them, followed by a total. The sport codes and the weight come from the static
 * fields on addkcal. The minute field mirrors the slider, and each slider change reruns kcal_show
 * to rebuild the whole text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TSUBOSSIE_NETstandard;
using TSUBOSSIE_NETstandard.FILE_EXTENSION.CSV;
using TSUBOSSIE_NETstandard.GENERIC;
using TSUBOSSIE_NETstandard.SPORTS;
using TSUBOSSIE_WPF;
namespace フィットネス_メッツ_WPF__20190714__
{
    /// <summary>
    /// sportsmenu.xaml の相互作用ロジック
    /// </summary>
    public partial class sportsmenu : Page
    {
        /// <summary>
        /// Total exercise minutes, shared equally by all chosen sports in kcal_show.
        /// </summary>
        private double minute;

        public sportsmenu()
        {
            InitializeComponent();
            page_setup();
        }

        private void page_setup()
        {
            languagestring information = new languagestring();
            information.Japanese = "運動する時間（分）を指定してください";
            information.English = "Please specify the time(minute) to exercise";
            information.ChineseSimplified = "请输入锻炼时间（分鐘）";
            information.ChineseTraditional = "請輸入鍛煉時間（分钟）";
            information.Spain = "Por favor, especifique el tiempo para hacer ejercicio（minutos）";
            time_information.Text = information.str();

            // The slider runs from 0 to 180 minutes, so the page starts at 0 minutes.
            minute = time_input.Value;
            kcal_show();
        }

        async private void kcal_show()
        {
            string currentnode = IN_GENERIC.CENTRAL(false);
            List<int> codes = addkcal.selectedsports;
            double weight = addkcal.weight;
            minmaxdbl sum = new minmaxdbl();

            List<string> temp = new List<string>();
            for (int i = 0; i <= codes.Count - 1; i++)
            {
                try
                {
                    //名前とエクセサイズ
                    string str;

                    str = WPF_SPORTS.METS.codeTOkind(currentnode, codes[i], true);
                    str += "\r\n" + WPF_SPORTS.METS.codeTOkind(currentnode, codes[i], false);
                    temp.Add(str);

                    double mets = WPF_SPORTS.METS.codeTOmets(currentnode, codes[i]);
                    temp.Add("(" + mets.ToString() + "Mets)");

                    // Each sport gets minute / codes.Count minutes, passed in hours. For example,
                    // 60 minutes over 3 sports gives 20 minutes, or 1/3 hour, per sport. Inside
                    // the loop Count is at least 1, so an empty list never reaches the division.
                    double exercise_ex = METSCALC.metsTOex(mets,minute / 60 / codes.Count);
                    temp.Add("(" + Math.Round(exercise_ex,1) + "ex)");

                    temp.Add(METSCALC.metsTOkcal(mets, minute / 60 / codes.Count, weight).minmax(1, "kcal") + "/" + Math.Round(minute / codes.Count, 0) + "minutes(分)");

                    //合計計算
                    sum.min += METSCALC.metsTOkcal(mets, minute / 60 / codes.Count, weight).min;
                    // Per-sport minimums and maximums are summed separately, so the total is a
                    // range as well.
                    sum.max += METSCALC.metsTOkcal(mets, minute / 60 / codes.Count, weight).max;

                    //空行
                    temp.Add("");
                }
                catch
                {
                    // A sport whose lookup or calculation throws gets this placeholder and adds
                    // nothing to the total. Any lines added for it before the failure stay in the
                    // text.
                    temp.Add("？？？");
                    continue;
                }
            }

            // The total line shows the unrounded minute value, while each sport line rounds its
            // share to whole minutes.
            time_text.Text = "【TOTAL(合計) " + sum.minmax(1, "kcal") + "(" + minute + "minutes(分))】" + "\r\n～～～～～～\r\n" + string.Join("\r\n", temp.ToArray());
        }

        private void Time_input_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            minute = time_input.Value;
            kcal_show();
        }

        private void button_back_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
