/*
 * Shows archived orders in a grid and, when one is picked, fills text blocks with its week,
 * department, supplier, closing time and product count. Each step creates its own OrderService.
 */
using ChefOrderPro.Core;
using ChefOrderPro.Models;
using ChefOrderPro.Services;
using System.Windows.Controls;

namespace ChefOrderPro.Views
{
    public partial class HistoryView : Page
    {
        public HistoryView()
        {
            InitializeComponent();
            LoadHistory();
        }

        private void LoadHistory()
        {
            var service = new OrderService();

            // Items is cleared before ItemsSource is set. This method runs only from the
            // constructor, before any source has been assigned.
            dgHistory.Items.Clear();
            dgHistory.ItemsSource = service.GetHistoryOrders();
        }

        private void dgHistory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedOrder = dgHistory.SelectedItem as HistoryOrder;
            // A deselection, or a row that is not a HistoryOrder, leaves the text blocks showing
            // the previous order.
            if (selectedOrder == null) return;

            var service = new OrderService();

            var details = service.GetHistoryOrderDetails(selectedOrder);

            txtWeek.Text = $"📅 Settimana: {selectedOrder.WeekStart:dd/MM/yyyy}";
            txtDepartment.Text = $"🏢 Reparto: {selectedOrder.DepartmentName}";
            txtSupplier.Text = $"🚚 Fornitore: {selectedOrder.SupplierName}";
            txtClosed.Text = $"✅ Chiuso il: {selectedOrder.ClosedDate:dd/MM/yyyy HH:mm}";
            txtProduct.Text = $"📦 Prodotti: {details.Count}";
        }
    }
}
