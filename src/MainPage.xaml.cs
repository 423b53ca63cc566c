/*
 * Main menu page. On construction it records a first-start date once, may open a store page
 * depending on how long ago that date was, and fills a combo box with three localised entries.
 * Selecting an entry first checks the licence expiry and then navigates to the matching page.
 * Entries are matched by their localised text held in the three fields, so filling and comparing
 * must use the same strings.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using GENERIC = TSUBOSSIE_NETstandard.GENERIC;
using TSUBOSSIE_WPF;
using フィットネス_メッツ_WPF__20190714__;
using TSUBOSSIE_NETstandard;



namespace フィットネス_メッツ_WPF__20190714__
{
    /// <summary>
    /// MainPage.xaml の相互作用ロジック
    /// </summary>
    public partial class MainPage : Page
    {
        /// <summary>
        /// Localised captions of the menu entries, kept so the selection handler can compare
        /// SelectedValue against them.
        /// </summary>
        string ADD_SPORTSMENU;
        string CHECK_KCAL;
        string EXTRA;

        public MainPage()
        {
            InitializeComponent();

            page_setup();
        }

        private void page_setup()
        {

            // The flag and the first start date (yyyyMMdd, read below) are written only when
            // E_START returns true, so it is attempted again on later starts until then.
            if (!IN_GENERIC.SETTING.containskey("E START実行履歴|WPm;rxln;") && TSUBOSSIE_WPF.WPF_GENERIC.BOOL.E_START())
            {
                IN_GENERIC.SETTING.add("E START実行履歴|WPm;rxln;", "E START実行履歴|WPm;rxln;");
                IN_GENERIC.SETTING.add("起動=|NWOPhtpixogti", DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
            }


            try
            {
                // When reading the start date throws, kidou stays at DateTime.MinValue, which
                // makes the elapsed time so large that the threshold below is passed.
                var kidou = DateTime.MinValue;
                try
                {
                    kidou = TSUBOSSIE_NETstandard.GENERIC.DATETIME.eightnumberTOdatetime(IN_GENERIC.SETTING.item("起動=|NWOPhtpixogti", ""));
                }
                catch { }

                var plus = DateTime.Now - kidou;


                try
                {
                    // stars runs from 100 to 5000 minutes for a factor from 0 to 1; a threshold of
                    // 2500, for example, is passed about 41.7 hours after the first start. It is
                    // drawn again on every page load.
                    var stars = GENERIC.DOUBLE.random0to1() * 4900 + 100;
                    if (stars <= plus.TotalMinutes)
                    {
                        TSUBOSSIE_WPF.WPF_GENERIC.VOID.UWP_induction("https://www.microsoft.com/store/productid/STORE_PRODUCT_ID");
                    }
                }
                catch { }
            }
            catch { }


            this.menu_select.Items.Clear();
            // Blank first entry, which matches no branch in the selection handler.
            this.menu_select.Items.Add("");

            TSUBOSSIE_NETstandard.languagestring menuname = new languagestring();
            menuname.Japanese = "運動メニュー作成";
            menuname.ChineseSimplified = "创建练习菜单";
            menuname.ChineseTraditional = "創建練習菜單";
            menuname.English = "Create exercise menu";
            menuname.Spain = "Crear menú de ejercicios";
            this.ADD_SPORTSMENU = menuname.str();
            this.menu_select.Items.Add(this.ADD_SPORTSMENU);

            menuname = new languagestring();
            menuname.Japanese = "消費カロリーを確認（チェック）する";
            menuname.English = "Check calories burned";
            menuname.ChineseSimplified = "检查卡路里消耗量";
            menuname.ChineseTraditional = "檢查卡路里消耗量";
            menuname.Spain = "Comprueba el consumo de calorías.";
            this.CHECK_KCAL = menuname.str();
            this.menu_select.Items.Add(this.CHECK_KCAL);

            menuname = new languagestring();
            menuname.Japanese = "特殊操作";
            menuname.ChineseSimplified = "特别行动";
            menuname.ChineseTraditional = "特別行動";
            menuname.English = "Special operation";
            menuname.Spain = "Operación especial";
            this.EXTRA = menuname.str();
            this.menu_select.Items.Add(this.EXTRA);

        }



        /// <summary>
        /// An expired licence calls Quiz before any navigation. The EXTRA entry and the blank entry
        /// have no branch, so selecting them only runs the licence check. Items are cleared before
        /// navigating.
        /// </summary>
        private void Menu_select_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                String selected = "";
                if (this.menu_select.SelectedIndex != -1)
                {
                    selected = this.menu_select.SelectedValue.ToString();
                }

                if (IN_GENERIC.licence_finishday(0, false) < DateTime.Now)
                {
                    TSUBOSSIE_WPF.WPF_GENERIC.VOID.Quiz();
                }

                if (selected.Equals(this.ADD_SPORTSMENU))
                {
                    this.menu_select.Items.Clear();
                    this.NavigationService.Navigate(new Uri("addkcal.xaml", UriKind.Relative));
                }
                else if (selected.Equals(this.CHECK_KCAL))
                {
                    this.menu_select.Items.Clear();
                    this.NavigationService.Navigate(new Uri("check_kcal.xaml", UriKind.Relative));
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("メニューの選択状態が変更されたとき、" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

    }
}
