/*
 * A WPF page that lists per-supplier WhatsApp orders for the department and week held in AppState.
 * Orders are rebuilt by OrderService when the page loads and on Refresh, and are kept in _orders
 * so that SendAll works through the same list the grid shows. Each row's buttons find their order
 * through the row's DataContext and either show the message text or open the order's Url with the
 * shell's default handler.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using ChefOrderPro.Core;
using ChefOrderPro.Models;
using ChefOrderPro.Services;

namespace ChefOrderPro.Views
{
    public partial class WhatsAppView : Page
    {
        private readonly OrderService _orderService;

        /// <summary>
        /// Starts as an empty list, so SendAll does nothing before the first load.
        /// </summary>
        private List<WhatsAppOrder> _orders =
            new List<WhatsAppOrder>();

        public WhatsAppView()
        {
            InitializeComponent();

            _orderService =
                new OrderService();

            // Loading waits for the Loaded event, so AppState is read when the page is shown
            // rather than when it is constructed.
            Loaded +=
                WhatsAppView_Loaded;
        }

        private void WhatsAppView_Loaded(
            object sender,
            RoutedEventArgs e)
        {
            LoadOrders();
        }

        private void LoadOrders()
        {
            _orders =
                _orderService.GenerateWhatsAppOrders(
                    AppState.SelectedDepartmentId,
                    AppState.SelectedWeek);

            // Clearing the source first makes the grid drop its old binding before the new list is
            // attached.
            dgWhatsApp.ItemsSource = null;

            dgWhatsApp.ItemsSource = _orders;
        }

        private void Refresh_Click(
            object sender,
            RoutedEventArgs e)
        {
            LoadOrders();
        }

        private void PreviewMessage_Click(
            object sender,
            RoutedEventArgs e)
        {
            // A button inside a grid row inherits that row's item as its DataContext; any other
            // sender or item is ignored.
            if (sender is Button button)
            {
                if (button.DataContext is WhatsAppOrder order)
                {
                    MessageBox.Show(
                        order.Message,
                        order.SupplierName,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information);
                }
            }
        }

        private void OpenWhatsApp_Click(
            object sender,
            RoutedEventArgs e)
        {
            if (sender is Button button)
            {
                if (button.DataContext is WhatsAppOrder order)
                {
                    // UseShellExecute lets the operating system open the Url with its registered
                    // handler instead of treating it as an executable.
                    System.Diagnostics.Process.Start(
                        new System.Diagnostics.ProcessStartInfo
                        {
                            FileName = order.Url,
                            UseShellExecute = true
                        });
                }
            }
        }

        private void SendAll_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Starts one shell launch per order in list order, without waiting for any of them.
            foreach (var order in _orders)
            {
                System.Diagnostics.Process.Start(
                    new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = order.Url,
                        UseShellExecute = true
                    });
            }
        }

    }
}
