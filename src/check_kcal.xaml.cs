/*
 * Calorie check page. The user picks an exercise category and subcategory, enters a weight and a
 * duration across four panels shown one at a time, and the result text is recomputed after each
 * change. The category lists and MET values come from METS helpers given the folder from
 * IN_GENERIC.CENTRAL, which prompts the user when no folder is set. Choosing a category refills
 * the subcategory list, and selecting a subcategory, like editing the weight or minutes, triggers
 * the calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using TSUBOSSIE_NETstandard;
using TSUBOSSIE_WPF;
using フィットネス_メッツ_WPF__20190714__;
using GENERIC = TSUBOSSIE_NETstandard.GENERIC;
using SPORTS = TSUBOSSIE_NETstandard.SPORTS;
using METS = TSUBOSSIE_WPF.WPF_SPORTS.METS;


namespace フィットネス_メッツ_WPF__20190714__
{
    /// <summary>
    /// check_kcal.xaml の相互作用ロジック
    /// </summary>
    public partial class check_kcal : Page
    {
        public check_kcal()
        {
            InitializeComponent();

            page_setup();
        }

        /// <summary>
        /// Labels the panels, shows the first one, then loads the categories and selects the first;
        /// that selection runs Bigcategory_SelectionChanged, which fills the subcategory list.
        /// </summary>
        private async void page_setup()
        {

            string central = IN_GENERIC.CENTRAL(false);


            this.panel_1_info.Text = GENERIC.STRING.LANGUAGE.運動の種類().str() + "（1/2)";
            this.panel_2_info.Text = GENERIC.STRING.LANGUAGE.運動の種類().str() + "（2/2)";
            this.panel_3_info.Text = GENERIC.STRING.LANGUAGE.体重().str();
            this.panel_4_info.Text = GENERIC.STRING.LANGUAGE.時間_分_().str();
            PanelShow(1);


            string[] bigcategories = METS.BIGKINDtoSMLKIND(central).Keys.ToArray();

            this.bigcategory.Items.Clear();
            for (int a = 0; a <= bigcategories.Length - 1; a++)
            {
                this.bigcategory.Items.Add(bigcategories[a]);
            }
            this.bigcategory.SelectedIndex = 0;
        }

        /// <summary>
        /// Collapses all four panels and then shows the one numbered 1 to 4; any other number
        /// leaves all of them hidden.
        /// </summary>
        private void PanelShow(int number)
        {

            this.panel_1.Visibility = Visibility.Collapsed;
            this.panel_2.Visibility = Visibility.Collapsed;
            this.panel_3.Visibility = Visibility.Collapsed;
            this.panel_4.Visibility = Visibility.Collapsed;


            if (number == 1)
            {
                this.panel_1.Visibility = Visibility.Visible;
            }
            else if (number == 2)
            {
                this.panel_2.Visibility = Visibility.Visible;
            }
            else if (number == 3)
            {
                this.panel_3.Visibility = Visibility.Visible;
            }
            else if (number == 4)
            {
                this.panel_4.Visibility = Visibility.Visible;
            }

        }


        /// <summary>
        /// Sets "？？？" first, so any early return or exception leaves that text. The slider gives
        /// minutes, so 45 becomes 0.75 hours. Weight text that cannot be parsed becomes NaN. The
        /// result shows the duration rounded to whole minutes and the kcal range produced by
        /// metsTOkcal.
        /// </summary>
        private async void answer_calc()
        {
            string central = IN_GENERIC.CENTRAL(false);

            try
            {
                this.answer.Text = "？？？";


                String selected_big = "";
                String selected_sml = "";
                if (this.bigcategory.SelectedIndex != -1)
                {
                    selected_big = this.bigcategory.SelectedValue.ToString();
                }
                if (this.smlcategory.SelectedIndex != -1)
                {
                    selected_sml = this.smlcategory.SelectedValue.ToString();
                }
                double times_hour = this.minute.Value / 60;
                double weight_kg = GENERIC.DOUBLE.strTOdbl(this.weight_kg.Text, double.NaN);
                // The lookup key joins both names with the same ";" separator that is passed to
                // BIGSMLtoCODE.
                int code = METS.BIGSMLtoCODE(central, ";")[selected_big + ";" + selected_sml];
                // int.MinValue marks a pair without a code.
                if (code == int.MinValue)
                {
                    this.answer.Text = "？？？";
                    return;
                }
                double mets = METS.codeTOmets(central, code, double.NaN);
                minmaxdbl minmaxkcal = SPORTS.METSCALC.metsTOkcal(mets, times_hour, weight_kg);

                List<string> answer = new List<string>();

                answer.Add(Math.Round(times_hour * 60, 0).ToString() + "Minutes");
                answer.Add(minmaxkcal.minmax(1, "kcal"));

                this.answer.Text = string.Join("\r\n", answer.ToArray());
            }
            catch
            {
                this.answer.Text = "？？？";
            }

        }

        private void goto_panel_1(object sender, RoutedEventArgs e)
        {
            PanelShow(1);
        }

        private void goto_panel_2(object sender, RoutedEventArgs e)
        {
            PanelShow(2);
        }

        private void goto_panel_3(object sender, RoutedEventArgs e)
        {
            PanelShow(3);
        }

        private void goto_panel_4(object sender, RoutedEventArgs e)
        {
            PanelShow(4);
        }

        /// <summary>
        /// Also runs for the first selection made in page_setup. It rebuilds the subcategory list
        /// from the mapping, leaving it empty for an unknown category, and then selects the first
        /// entry, which triggers answer_calc.
        /// </summary>
        private async void Bigcategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string central = IN_GENERIC.CENTRAL(false);


            string selected = this.bigcategory.SelectedValue.ToString();

            var sml_kinds = METS.BIGKINDtoSMLKIND(central);


            List<string> sml_list = new List<string>();
            if (sml_kinds != null && sml_kinds.ContainsKey(selected))
            {
                sml_list = sml_kinds[selected];
            }


            this.smlcategory.Items.Clear();
            for (int a = 0; a <= sml_list.Count - 1; a++)
            {
                this.smlcategory.Items.Add(sml_list[a]);
            }
            this.smlcategory.SelectedIndex = 0;

        }

        private void Smlcategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Recalculates whenever the subcategory changes, including the automatic selection
            // after a category change.
            answer_calc();
        }

        private void Weight_kg_TextChanged(object sender, TextChangedEventArgs e)
        {
            answer_calc();
        }

        private void Minute_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            answer_calc();
        }

        /// <summary>
        /// Goes back one step in the navigation journal.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
