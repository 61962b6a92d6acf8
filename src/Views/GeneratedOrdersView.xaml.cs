/*
 * Shows the orders that OrderService generates for one department and week, and lets the user
 * refresh, go back, open the WhatsApp page or print them. Department and week are copied from
 * AppState when the page loads, and then LoadOrders binds the generated result to the day list.
 * Both print buttons render that same list control as a visual.
 */
using ChefOrderPro.Core;
using ChefOrderPro.Services;
using System;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace ChefOrderPro.Views;

public partial class GeneratedOrdersView : Page
{
    private readonly OrderService _orderService = new();

    /// <summary>
    /// Read from AppState on every load, so the page shows the department and week last chosen in
    /// the orders page.
    /// </summary>
    private int _departmentId;
    private DateTime _weekStart;

    public GeneratedOrdersView()
    {
        InitializeComponent();

        Loaded += GeneratedOrdersView_Loaded;

        btnAggiorna.Click += BtnAggiorna_Click;
        btnChiudi.Click += BtnChiudi_Click;

        btnWhatsApp.Click += BtnWhatsApp_Click;
        btnPdf.Click += BtnPdf_Click;
        btnPrint.Click += BtnPrint_Click;
    }

    private void GeneratedOrdersView_Loaded(object sender, RoutedEventArgs e)
    {
        _departmentId = AppState.SelectedDepartmentId;
        _weekStart = AppState.SelectedWeek;

        LoadOrders();
    }

    private void LoadOrders()
    {
        // Resetting to null before reassigning makes the list rebuild even when the new result
        // equals the old one.
        icDays.ItemsSource = null;

        icDays.ItemsSource =
            _orderService.GenerateOrders(
                _departmentId,
                _weekStart
            );
    }

    private void BtnAggiorna_Click(object sender, RoutedEventArgs e)
    {
        LoadOrders();
    }

    private void BtnChiudi_Click(object sender, RoutedEventArgs e)
    {
        // NavigationService is null when the page is not hosted by a navigator, and the button
        // then does nothing.
        NavigationService?.GoBack();
    }

    private void BtnWhatsApp_Click(object sender, RoutedEventArgs e)
    {
        NavigationService?.Navigate(
            new WhatsAppView());
    }

    private void BtnPdf_Click(object sender, RoutedEventArgs e)
    {
        // The PDF printer asks where to save the file.
        var dialog = new PrintDialog
        {
            PrintQueue = new LocalPrintServer().GetPrintQueue("Microsoft Print to PDF")
        };

        // PrintVisual is called without ShowDialog, so the preset queue is used with no printer
        // choice offered.
        dialog.PrintVisual(icDays, "Ordini generati");
    }

    private void BtnPrint_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new PrintDialog();

        // Prints only when the user confirms the dialog; cancelling or closing it prints nothing.
        if (dialog.ShowDialog() == true)
            dialog.PrintVisual(icDays, "Ordini generati");
    }
}
