/*
 * Collects a target calorie range and a body weight, parses them into static fields, and moves on
 * to the sport list only when all three values parse to numbers. The static fields are shared
 * state across pages. The sport-selection page and the menu page read weight, and selectsportsList
 * replaces selectedsports with its own list before it navigates to the menu page.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TSUBOSSIE_NETstandard;
using TSUBOSSIE_NETstandard.GENERIC;

namespace フィットネス_メッツ_WPF__20190714__
{
    /// <summary>
    /// addkcal.xaml の相互作用ロジック
    /// </summary>
    public partial class addkcal : Page
    {
        /// <summary>
        /// Both bounds of the target range stay NaN until Button_next_Click parses the text boxes.
        /// </summary>
        public static double targetkcalmin = double.NaN;
        public static double targetkcalmax = double.NaN;
        /// <summary>
        /// Weight is in kg. selectsportsList and sportsmenu use it in every kcal calculation, so it
        /// has to be set before those pages are shown.
        /// </summary>
        public static double weight = double.NaN;
        /// <summary>
        /// selectsportsList.button_next_Click replaces this whole list with that page's own list
        /// object; it never appends to it.
        /// </summary>
        public static List<int> selectedsports= new List<int>();


        public addkcal()
        {
            InitializeComponent();
            page_setup();
        }

        private void page_setup()
        {
            languagestring ls = new languagestring();
            ls.Japanese = "運動によって消費したいカロリーの量をkcal単位で入力してください";
            ls.English = "Please enter the amount of calories you want to consume by exercise in kcal units";
            ls.ChineseSimplified = "请kcal(以千卡)单位输入您想要消耗的卡路里量";
            ls.ChineseTraditional = "請kcal(以千卡)單位輸入您想要消耗的卡路里量";
            ls.Spain = "Ingrese la cantidad de calorías que desea consumir haciendo ejercicio en unidades de kcal";
            targetkcal_message.Text = ls.str();

            ls = new languagestring();
            ls.Japanese = "現在の体重をkg単位で入力してください。";
            ls.English = "Please enter your current weight in kg.(1kg=2.204 lb)";
            ls.ChineseSimplified = "请输入您当前的体重（千克）。。";
            ls.ChineseTraditional = "請輸入您當前的體重（千克）。";
            ls.Spain = "Por favor, introduzca su peso actual en kg.";
            weight_message.Text = ls.str();
        }

        private void targetkcal_min_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each edit of the minimum overwrites the maximum. A single typed value therefore
            // gives min equal to max, unless the maximum is edited afterward.
            targetkcal_max.Text = targetkcal_min.Text;
        }

        private void Button_back_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }
        private void Button_next_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The static fields are written before the NaN check. After rejected input they
                // hold the new NaN, not the values from an earlier valid entry.
                targetkcalmin = DOUBLE.strTOdbl(targetkcal_min.Text);
                targetkcalmax = DOUBLE.strTOdbl(targetkcal_max.Text);
                weight = DOUBLE.strTOdbl(weight_min.Text);


                // A NaN result from DOUBLE.strTOdbl counts as non-numeric text. Any one bad field
                // keeps the user on this page.
                if (double.IsNaN(targetkcalmin) || double.IsNaN(targetkcalmax) || double.IsNaN(weight))
                {
                    MessageBox.Show(
                        new languagestring
                        {
                            Japanese = "数値のみ入力できます",
                            ChineseSimplified = "您只能输入数字",
                            ChineseTraditional = "您只能輸入數字",
                            English = "Only numbers can be entered",
                            Spain = "Solo se pueden ingresar números"

                        }.str(), "");
                    return;
                }

                NavigationService.Navigate(new System.Uri("selectsportsList.xaml", System.UriKind.Relative));
            }
            catch (Exception ex)
            {
                MessageBox.Show("次へが押下されたとき、" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }
    }
}
