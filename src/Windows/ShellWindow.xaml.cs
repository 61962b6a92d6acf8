/*
 * Hosts the app's main frame and switches its page from the navigation buttons. Each button
 * creates a fresh page instance, so a page reloads its data every time it is opened and keeps
 * nothing from an earlier visit. The dashboard is shown first.
 */
using ChefOrderPro.Views;
using System.Windows;

namespace ChefOrderPro.Windows;

public partial class ShellWindow : Window
{
    public ShellWindow()
    {
        InitializeComponent();

        // The dashboard is created at construction so the frame already has content when the
        // window appears.
        MainFrame.Navigate(
            new DashboardView());
    }

    private void BtnDashboard_Click(
        object sender,
        RoutedEventArgs e)
    {
        MainFrame.Navigate(
            new DashboardView());
    }

    private void BtnDepartments_Click(
        object sender,
        RoutedEventArgs e)
    {
        MainFrame.Navigate(
            new DepartmentsView());
    }

    private void BtnSuppliers_Click(
        object sender,
        RoutedEventArgs e)
    {
        MainFrame.Navigate(
            new SuppliersView());
    }

    private void BtnProducts_Click(
        object sender,
        RoutedEventArgs e)
    {
        MainFrame.Navigate(
            new ProductsView());
    }

    private void BtnOrders_Click(
        object sender,
        RoutedEventArgs e)
    {
        MainFrame.Navigate(
            new OrdersView());
    }

    private void BtnGeneratedOrders_Click(
        object sender,
        RoutedEventArgs e)
    {
        // A new instance reads department and week from AppState when it loads, so it reflects the
        // selection stored there at that moment.
        MainFrame.Navigate(
            new GeneratedOrdersView());
    }

    private void BtnWhatsApp_Click(
        object sender,
        RoutedEventArgs e)
    {
        MainFrame.Navigate(
            new WhatsAppView());
    }

    private void BtnHistory_Click(
        object sender,
        RoutedEventArgs e)
    {
        MainFrame.Navigate(
            new HistoryView());
    }

    private void BtnSettings_Click(
        object sender,
        RoutedEventArgs e)
    {
        MainFrame.Navigate(
            new SettingsView());
    }
}
