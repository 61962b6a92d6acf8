/*
 * Edits one department's order rows for one week and saves them when the user switches department,
 * goes to the message page or closes the week. LoadOrders sets _orders and _ordersWeek together,
 * and every save uses that pair, so edits are written to the week they were loaded for. On load,
 * the page binds the departments, sets the picker to today and selects the first department. That
 * selection change triggers the first LoadOrders. Closing a week saves, archives and clears it,
 * then moves the view to the following week.
 */
using ChefOrderPro.Core;
using ChefOrderPro.Database;
using ChefOrderPro.Models;
using ChefOrderPro.Services;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ChefOrderPro.Views
{
    public partial class OrdersView : Page
    {
        private readonly DatabaseService _databaseService;
        private readonly OrderService _orderService;

        /// <summary>
        /// It starts empty, so the first department change skips the save.
        /// </summary>
        private List<OrderRow> _orders = new List<OrderRow>();

        /// <summary>
        /// The week _orders was loaded for; saves use it, since the picker may have moved since.
        /// </summary>
        private DateTime _ordersWeek = DateTime.Today;

        public OrdersView()
        {
            InitializeComponent();

            _databaseService = new DatabaseService();
            _orderService = new OrderService();

            Loaded += OrdersView_Loaded;

            cmbDepartment.SelectionChanged += CmbDepartment_SelectionChanged;

            btnGeneraOrdini.Click += BtnGeneraOrdini_Click;
            btnChiudiSettimana.Click += BtnChiudiSettimana_Click;
        }

        private void OrdersView_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDepartments();

            dpWeek.SelectedDate = DateTime.Today;

            // Setting SelectedIndex raises SelectionChanged, which loads the first orders. With no
            // departments, nothing loads.
            if (cmbDepartment.Items.Count > 0)
                cmbDepartment.SelectedIndex = 0;
        }

        private void LoadDepartments()
        {
            cmbDepartment.ItemsSource = _databaseService.GetDepartments();
        }

        private void LoadOrders()
        {
            // Returns early when no department is selected, leaving _orders and the grid as they
            // were.
            if (cmbDepartment.SelectedValue == null)
                return;

            // The cast assumes the combo's SelectedValue is an int department id.
            int departmentId = (int)cmbDepartment.SelectedValue;
            DateTime week = dpWeek.SelectedDate ?? DateTime.Today;

            // The choice is stored in the shared AppState before the orders are fetched.
            AppState.SelectedDepartmentId = departmentId;
            AppState.SelectedWeek = week;

            _orders = _orderService.GetWeeklyOrders(
                departmentId,
                week
            );
            _ordersWeek = week;

            // Clearing first makes the grid rebind even when the same list instance is assigned
            // again.
            dgOrders.ItemsSource = null;
            dgOrders.ItemsSource = _orders;
        }

        private void CmbDepartment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The rows of the department being left are saved under the week they were loaded for,
            // before LoadOrders replaces them.
            if (_orders != null && _orders.Count > 0)
            {
                _orderService.SaveWeeklyOrders(
                    _orders,
                    _ordersWeek
                );
            }

            LoadOrders();
        }

        private void BtnGeneraOrdini_Click(object sender, RoutedEventArgs e)
        {
            // Saves without checking the count, even an empty list, before navigating to
            // WhatsAppView.
            _orderService.SaveWeeklyOrders(
                _orders,
                _ordersWeek
            );

            NavigationService?.Navigate(
                new WhatsAppView()
            );
        }

        private void BtnChiudiSettimana_Click(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show(
                "Vuoi chiudere la settimana corrente?\n\n" +
                "Gli ordini verranno archiviati.",
                "Chef Order Pro",
                MessageBoxButton.YesNo,
                MessageBoxImage.Question
            );

            if (result != MessageBoxResult.Yes)
                return;

            // The week comes from the loaded rows, not from the date picker. For example, rows
            // loaded for 3 March are saved, archived and cleared for 3 March, and the view then
            // moves to 10 March.
            DateTime week =
                _ordersWeek;

            // Salva settimana corrente
            _orderService.SaveWeeklyOrders(
                _orders,
                week
            );

            // Archivia
            _orderService.ArchiveWeek(
                _orders,
                week
            );

            // Pulizia
            _orderService.ClearWeek(
                week
            );

            // Settimana successiva
            DateTime nextWeek =
                week.AddDays(7);

            dpWeek.SelectedDate = nextWeek;

            AppState.SelectedWeek = nextWeek;

            LoadOrders();

            MessageBox.Show(
                "Settimana archiviata con successo!",
                "Chef Order Pro",
                MessageBoxButton.OK,
                MessageBoxImage.Information
            );
        }
    }
}
