/*
 * Code-behind for the About window; clicking the link passes a fixed web address to Process.Start,
 * which hands it to the shell.
 */
using System.Windows;

namespace WpfDemo1
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
        }

        void Url_Click( object sender , RoutedEventArgs e )
        {
            System.Diagnostics.Process.Start( "http://www.blog.example" );
        }
    }
}
