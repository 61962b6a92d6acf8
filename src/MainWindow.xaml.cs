/*
 * Window whose code only loads its XAML markup.
 */
using System.Windows;

namespace ChefOrderPro
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
