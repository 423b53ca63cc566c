using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using TSUBOSSIE_NETstandard;
using GENERIC = TSUBOSSIE_NETstandard.GENERIC;

namespace TSUBOSSIE_WPF
{
    public static class WPF_GENERIC
    {
        /// <summary>
        /// A small modal window with the prompt and a text box: the text on OK, null on Cancel or
        /// when it is closed.
        /// </summary>
        public static string InputBox(string prompt, string defaulttext)
        {
            Window window = new Window
            {
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            TextBox textbox = new TextBox { Text = defaulttext, MinWidth = 300, Margin = new Thickness(0, 8, 0, 8) };
            Button ok = new Button { Content = "OK", IsDefault = true, Width = 80 };
            // IsCancel closes the window with no DialogResult.
            Button cancel = new Button { Content = "Cancel", IsCancel = true, Width = 80, Margin = new Thickness(8, 0, 0, 0) };
            ok.Click += (sender, e) => window.DialogResult = true;
            window.Loaded += (sender, e) => textbox.Focus();

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = prompt, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(textbox);
            panel.Children.Add(buttons);
            window.Content = panel;

            return window.ShowDialog() == true ? textbox.Text : null;
        }


        public static class BOOL
        {
            /// <summary>
            /// The first-start notice; true when OK is pressed.
            /// </summary>
            public static bool E_START()
            {
                languagestring notice = new languagestring
                {
                    Japanese = "このプログラムは、運動による消費カロリーをMETs（メッツ）から推定します。結果は目安としてご利用ください。",
                    English = "This program estimates the calories burned by exercise from METs. Please use the results as a guide.",
                    ChineseSimplified = "本程序根据METs（梅脱）估算运动消耗的卡路里。结果仅供参考。",
                    ChineseTraditional = "本程式根據METs（梅脫）估算運動消耗的卡路里。結果僅供參考。",
                    Spain = "Este programa estima las calorías quemadas con el ejercicio a partir de los METs. Utilice los resultados como referencia."
                };
                return MessageBox.Show(notice.str(), "", MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK;
            }
        }


        public static class VOID
        {
            /// <summary>
            /// Asks whether to open the store edition's page, and opens url on Yes.
            /// </summary>
            public static void UWP_induction(string url)
            {
                languagestring question = new languagestring
                {
                    Japanese = "Microsoft Store版のページを開きますか？",
                    English = "Would you like to open the page of the Microsoft Store edition?",
                    ChineseSimplified = "要打开Microsoft Store版的页面吗？",
                    ChineseTraditional = "要開啟Microsoft Store版的頁面嗎？",
                    Spain = "¿Desea abrir la página de la edición de Microsoft Store?"
                };
                if (MessageBox.Show(question.str(), "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
                }
            }

            /// <summary>
            /// Asks the sum of two random whole numbers from 1 to 9 until the answer is right.
            /// </summary>
            public static void Quiz()
            {
                int a = (int)(GENERIC.DOUBLE.random0to1() * 9) + 1;
                int b = (int)(GENERIC.DOUBLE.random0to1() * 9) + 1;
                string answer;
                do
                {
                    answer = InputBox(a + " + " + b + " = ?", "");
                }
                while (GENERIC.INTEGER.strTOint(answer, int.MinValue) != a + b);
            }
        }


        public static class STRING
        {
            public static class RSA
            {
                /// <summary>
                /// The XML of the key pair kept in the named key container, so the same pair comes
                /// back on every call: the public part only when ispublic, else the whole pair.
                /// </summary>
                public static string CreateKey(string containername, bool ispublic)
                {
                    System.Security.Cryptography.CspParameters parameters = new System.Security.Cryptography.CspParameters();
                    parameters.KeyContainerName = containername;
                    using (System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider(parameters))
                    {
                        return rsa.ToXmlString(!ispublic);
                    }
                }
            }
        }
    }
}
