using System.Windows;

namespace フィットネス_メッツ_WPF__20190714__
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
    }

}
