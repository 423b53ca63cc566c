/*
 * Lets the user pick sports from a two-level category tree, shows each sport's METs and hourly
 * kcal, and builds the list of chosen sport codes that goes to the menu page. Choosing a big
 * category fills smlcategory_code and the smlcategory items in the same order. Choosing a small
 * item asks whether to add its code to selectedsports_code, and choosing a selected item asks
 * whether to remove it. Both item lists are rebuilt by position, so each item's index must match
 * its position in the matching code list. barobj shows step progress inside each handler, and
 * every handler resets it to 0 in finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TSUBOSSIE_NETstandard;
using TSUBOSSIE_NETstandard.GENERIC;
using TSUBOSSIE_NETstandard.FILE_EXTENSION;
using TSUBOSSIE_NETstandard.FILE_EXTENSION.CSV;
using System;
using System.Diagnostics.Eventing.Reader;
using TSUBOSSIE_WPF;

namespace フィットネス_メッツ_WPF__20190714__
{
    /// <summary>
    /// selectsportslist.xaml の相互作用ロジック
    /// </summary>
    public partial class selectsportsList : Page
    {
        /// <summary>
        /// Holds the codes of the small categories under the current big category, in the same
        /// order as smlcategory's items, so smlcategory.SelectedIndex indexes this list directly.
        /// </summary>
        List<int> smlcategory_code = new List<int>();
        /// <summary>
        /// Holds the chosen sport codes in selection order; duplicates are allowed. On Next, this
        /// same list object is handed to addkcal.selectedsports.
        /// </summary>
        List<int> selectedsports_code = new List<int>();

        public selectsportsList()
        {
            InitializeComponent();
            page_setup();
        }

        private void page_setup()
        {
            try
            {
                // The value from IN_GENERIC.CENTRAL(false) is passed as the first argument of
                // every WPF_SPORTS.METS lookup on this page, and each handler fetches it again.
                string currentnode = IN_GENERIC.CENTRAL(false);

                try
                {

                    bigcategory_text.Text = 
                        new languagestring
                    {
                        Japanese = "運動の大分類を選択してください",
                        English = "Please select the type of exercise.",
                        ChineseSimplified = "请选择运动类型。",
                        ChineseTraditional = "請選擇運動類型。",
                        Spain = "Por favor seleccione el tipo de ejercicio"
                    }.str();

                    smlcategory_information.Text =
                        new languagestring
                        {
                            Japanese = "行いたい運動を選択してください。",
                            English = "Please select the sports you want.",
                            ChineseSimplified = "请选择您要进行的运动。",
                            ChineseTraditional = "請選擇您要進行的運動。",
                            Spain = "Por favor seleccione el ejercicio que desea hacer."
                        }.str();

                }
                catch (Exception ex)
                {
                    MessageBox.Show("selectsportsList.xamlを開始中に、（翻訳）" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error); NavigationService.GoBack();
                    return;
                }

                try
                {
                    
                    // Only the keys of the big-to-small map are used here. Their order sets the
                    // order of bigcategory's items.
                    List<string> bigkeys = WPF_SPORTS.METS.BIGKINDtoSMLKIND(currentnode).Keys.ToList();

                    bigcategory.Items.Clear();
                    for (int i = 0; i <= bigkeys.Count - 1; i++)
                    {
                        bigcategory.Items.Add(bigkeys[i]);
                    }
                    if (bigcategory.Items.Count != 0)
                    {
                        // Selecting the first big category raises bigcategory's SelectionChanged
                        // event. When bigcategory_SelectionChanged handles it, the small-category
                        // list is filled before the user does anything.
                        bigcategory.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("selectsportsList.xamlを開始中に、（大分類）" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                    // NavigationService is still null in the constructor, so go back once the
                    // page is loaded.
                    Loaded += (sender, args) => NavigationService.GoBack();
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("selectsportsList.xamlを開始中に、" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

      

        async private void bigcategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string currentnode = IN_GENERIC.CENTRAL(false);

                // Progress runs in sevenths: steps 1 to 3 come before the loop, step 4 comes after
                // it, and finally resets the bar to 0.
                barobj.Value = barobj.Maximum / 7 * 1;
                string selectedbig = bigcategory.SelectedValue.ToString();

                barobj.Value = barobj.Maximum / 7 * 2;
                // A null selection or a name that is not a key throws here, before
                // smlcategory_code is replaced. The catch reports the error, and the small list
                // keeps its old items.
                List<string> smlkeys = WPF_SPORTS.METS.BIGKINDtoSMLKIND(currentnode)[selectedbig];

                barobj.Value = barobj.Maximum / 7 * 3;
                // Codes are keyed by the big name and the small name joined with ';'.
                Dictionary<string, int> dics = WPF_SPORTS.METS.BIGSMLtoCODE(currentnode);

                // A fresh list replaces the old one, so the code list and the items rebuilt by
                // smlcategory_show match position for position.
                smlcategory_code = new List<int>();
                for (int i = 0; i <= smlkeys.Count - 1; i++)
                {
                    // (i + 1) / smlkeys.Count is integer division. It is 0 until the last item,
                    // where it becomes 1. With 5 keys, the bar sits at 3/7 for i = 0 to 3 and
                    // reaches 4/7 at i = 4.
                    barobj.Value = barobj.Maximum / 7 * (3 + (i + 1) / smlkeys.Count);
                    minmaxstr mmstr = new minmaxstr();
                    // minmaxstr only carries the two names used to build the key: max holds the
                    // big name and min holds the small one.
                    mmstr.max = selectedbig;
                    mmstr.min = smlkeys[i];
                    int code = dics[mmstr.max + ";" + mmstr.min];
                    smlcategory_code.Add(code);
                }

                barobj.Value = barobj.Maximum / 7 * 4;
                smlcategory_show();
            }
            catch (Exception ex)
            {
                MessageBox.Show("運動の大分類が変更されたとき、" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                barobj.Value = 0;
            }
        }

        /// <summary>
        /// Rebuilds the items from smlcategory_code. Clearing the items resets SelectedIndex to
        /// -1, which raises smlcategory_SelectionChanged. No item is selected again, as selecting
        /// one asks whether to add it.
        /// </summary>
        private void smlcategory_show()
        {
            string currentnode = IN_GENERIC.CENTRAL(false);

            smlcategory.Items.Clear();
            for (int i = 0; i <= smlcategory_code.Count - 1; i++)
            {
                // A failed lookup still adds an item holding this placeholder, so item positions
                // stay aligned with smlcategory_code.
                string str = "？？？";
                try
                {
                    str = WPF_SPORTS.METS.codeTOkind(currentnode, smlcategory_code[i], true);
                    str += "\r\n" + WPF_SPORTS.METS.codeTOkind(currentnode, smlcategory_code[i], false);
                }
                catch { }
                smlcategory.Items.Add(str);
            }
        }
        /// <summary>
        /// Rebuilds the items from selectedsports_code. No item is selected again, as selecting
        /// one asks whether to delete it.
        /// </summary>
        private void selectedsports_show()
        {
            string currentnode = IN_GENERIC.CENTRAL(false);

            selectedsports.Items.Clear();
            for (int i = 0; i <= selectedsports_code.Count - 1; i++)
            {
                // The placeholder keeps item positions aligned with selectedsports_code when a
                // lookup fails.
                string str = "？？？";
                try
                {
                    str = WPF_SPORTS.METS.codeTOkind(currentnode, selectedsports_code[i], true);
                    str += "\r\n" + WPF_SPORTS.METS.codeTOkind(currentnode, selectedsports_code[i], false);
                }
                catch { }
                selectedsports.Items.Add(str);
            }
        }

        private void button_back_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                NavigationService.GoBack();
            }
            catch (Exception ex)
            {
                MessageBox.Show("前へが押下されたとき、" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void button_next_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //これは直接経由で対応する
                addkcal.selectedsports = selectedsports_code;

                // The assignment above shares this list object rather than copying it. sportsmenu
                // reads addkcal.selectedsports while it is being constructed, so it sees the codes
                // as they are at this point.
                NavigationService.Navigate(new System.Uri("sportsmenu.xaml", System.UriKind.Relative));
            }
            catch (Exception ex)
            {
                MessageBox.Show("次へが押下されたとき、" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void smlcategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<string> temp = new List<string>();
            string currentnode = IN_GENERIC.CENTRAL(false);
            try
            {
                barobj.Value = barobj.Maximum / 8 * 1;
                // When smlcategory_show clears the items, the selection resets to -1 and control
                // lands here. The detail text is blanked, and nothing is offered for adding.
                if (smlcategory.SelectedIndex == -1) { smlcategory_text.Text = "？？？"; return; }

                barobj.Value = barobj.Maximum / 8 * 2;
                int code = smlcategory_code[smlcategory.SelectedIndex];

                barobj.Value = barobj.Maximum / 8 * 3;
                temp.Add(WPF_SPORTS.METS.codeTOkind(currentnode, code, true));
                temp.Add(WPF_SPORTS.METS.codeTOkind(currentnode, code, false));

                barobj.Value = barobj.Maximum / 8 * 4;
                temp.Add(WPF_SPORTS.METS.codeTOmets(currentnode, code).ToString() + "Mets");

                barobj.Value = barobj.Maximum / 8 * 5;

                // The hourly figure uses 1 as the time argument, with the weight stored by
                // addkcal. metsTOkcal returns a min-max pair, which is shown as a range.
                minmaxdbl dbl = TSUBOSSIE_NETstandard.SPORTS.METSCALC.metsTOkcal(WPF_SPORTS.METS.codeTOmets(currentnode,code), 1, addkcal.weight);
                temp.Add(dbl.minmax(1, "kcal/1hour"));

                barobj.Value = barobj.Maximum / 8 * 6;

                smlcategory_text.Text = string.Join("\r\n", temp.ToArray());


                barobj.Value = barobj.Maximum / 8 * 7;

                languagestring question = new languagestring();
                question.Japanese = "上記のスポーツを追加しますか？";
                question.ChineseSimplified = "你想加上上面的练习吗？";
                question.ChineseTraditional = "你想加上上面的運動嗎？";
                question.English = "Would you like to add the above dish?";
                question.Spain = "¿Te gustaría añadir los deportes anteriores?";

                // Only a No answer returns early. The details stay shown, and the code is not
                // added.
                if (MessageBox.Show(WPF_SPORTS.METS.codeTOkind(currentnode, code, true) + "\r\n" + WPF_SPORTS.METS.codeTOkind(currentnode, code, false) + "\r\n" + question.str(), "", MessageBoxButton.YesNo) == MessageBoxResult.No) { return; }

                barobj.Value = barobj.Maximum / 8 * 8;

                // Add does not check for duplicates. The same sport can be chosen twice, and it
                // then gets two shares of the exercise time on the menu page.
                selectedsports_code.Add(code);
                selectedsports_show();
                return;
            }
            catch (Exception ex)
            {
                smlcategory_text.Text = "？？？";
                MessageBox.Show("小分類の選択状態が変わったとき、" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                barobj.Value = 0;
            }
        }

        private void selectedsports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<string> temp = new List<string>();
            string currentnode = IN_GENERIC.CENTRAL(false);
            try
            {
                barobj.Value = barobj.Maximum / 7 * 1;
                // After a removal, rebuilding selectedsports clears its items, which brings this
                // handler back here with -1.
                if (selectedsports.SelectedIndex == -1) { selectedsports_text.Text = "？？？"; return; }

                barobj.Value = barobj.Maximum / 7 * 2;
                int code = selectedsports_code[selectedsports.SelectedIndex];

                barobj.Value = barobj.Maximum / 7 * 3;
                temp.Add(WPF_SPORTS.METS.codeTOkind(currentnode, code, true));
                temp.Add(WPF_SPORTS.METS.codeTOkind(currentnode, code, false));

                barobj.Value = barobj.Maximum / 7 * 4;
                temp.Add(WPF_SPORTS.METS.codeTOmets(currentnode, code).ToString() + "Mets");

                barobj.Value = barobj.Maximum / 7 * 5;
                selectedsports_text.Text = string.Join("\r\n", temp.ToArray());

                barobj.Value = barobj.Maximum / 7 * 6;

                languagestring question = new languagestring();
                question.Japanese = "上記のスポーツを削除しますか？";
                question.ChineseSimplified = "你想删除以上的运动吗？";
                question.ChineseTraditional = "你想刪除以上的運動嗎？";
                question.English = "Would you like to delete the above sports?";
                question.Spain = "¿Te gustaría eliminar los deportes anteriores?";

                if (MessageBox.Show(WPF_SPORTS.METS.codeTOkind(currentnode, code, true) + "\r\n" + WPF_SPORTS.METS.codeTOkind(currentnode, code, false) + "\r\n" + question.str(), "", MessageBoxButton.YesNo) == MessageBoxResult.No) { return; }

                barobj.Value = barobj.Maximum / 7 * 7;
                // SelectedIndex still points at the chosen item here, because selectedsports_show,
                // which clears the items, runs only after RemoveAt.
                selectedsports_code.RemoveAt(selectedsports.SelectedIndex);
                selectedsports_show();
                return;
            }
            catch (Exception ex)
            {
                selectedsports_text.Text = "？？？";
                MessageBox.Show("選択されたスポーツが変更されたとき、" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                barobj.Value = 0;
            }
        }


    }
}
