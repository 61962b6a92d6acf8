/*
 * Splash window that App shows for two seconds during startup.
 */
using System.Windows;

namespace ChefOrderPro.Windows
{
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();
        }
    }
}
