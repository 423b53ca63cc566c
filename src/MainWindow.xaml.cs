/*
 * Code-behind of the navigation window that hosts the pages; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using フィットネス_メッツ_WPF__20190714__;
using TSUBOSSIE_WPF;

namespace フィットネス_メッツ_WPF__20190714__
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : NavigationWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
