using ChefOrderPro.Services;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ChefOrderPro.Views;

public partial class GeneratedOrdersView : Page
{
    private readonly OrderService _orderService = new();

    /// <summary>
    /// Orders are always generated for department 1 and the week starting today; nothing in this
    /// page changes these fields.
    /// </summary>
    private int _departmentId = 1;
    private DateTime _weekStart = DateTime.Today;

    public GeneratedOrdersView()
    {
        InitializeComponent();

        // Loading on Loaded rather than in the constructor refreshes the list every time the page
        // is shown again.
        Loaded += GeneratedOrdersView_Loaded;

        btnAggiorna.Click += BtnAggiorna_Click;
        btnChiudi.Click += BtnChiudi_Click;

        btnWhatsApp.Click += BtnWhatsApp_Click;
        btnPdf.Click += BtnPdf_Click;
        btnPrint.Click += BtnPrint_Click;
    }

    private void GeneratedOrdersView_Loaded(object sender, RoutedEventArgs e)
    {
        LoadOrders();
    }

    private void LoadOrders()
    {
        // Reset to null so the control rebinds even if the same collection is returned.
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
        // NavigationService is null when the page is not hosted in a navigator; then nothing
        // happens.
        NavigationService?.GoBack();
    }

    private void BtnWhatsApp_Click(object sender, RoutedEventArgs e)
    {
        MessageBox.Show(
            "Funzione WhatsApp in sviluppo.");
    }

    private void BtnPdf_Click(object sender, RoutedEventArgs e)
    {
        MessageBox.Show(
            "Esportazione PDF in sviluppo.");
    }

    private void BtnPrint_Click(object sender, RoutedEventArgs e)
    {
        MessageBox.Show(
            "Stampa in sviluppo.");
    }
}
