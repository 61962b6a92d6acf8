/*
 * Collects a license key and signature, hands them to LicenseService for activation, and shows
 * this machine's ID with a copy button. On success it sets DialogResult to true, which is what
 * App's startup checks. The Exit button closes without setting DialogResult, so the caller's
 * ShowDialog does not return true and the app shuts down. Validation and activation errors appear
 * in the status text.
 */
using ChefOrderPro.Licensing;
using System;
using System.Windows;

namespace ChefOrderPro.Windows;

public partial class ActivationWindow : Window
{
    public ActivationWindow()
    {
        InitializeComponent();

        LoadMachineId();
    }

    /// <summary>
    /// If the ID cannot be read, the box holds an error message instead. The copy handler checks
    /// for that message's first word so the message is never copied.
    /// </summary>
    private void LoadMachineId()
    {
        try
        {
            txtMachineId.Text = MachineIdService.GetMachineId();
        }
        catch
        {
            txtMachineId.Text = "Impossibile recuperare il Machine ID.";
        }
    }

    private void BtnCopyMachineId_Click(
        object sender,
        RoutedEventArgs e)
    {
        if (string.IsNullOrWhiteSpace(txtMachineId.Text) ||
            txtMachineId.Text.StartsWith("Impossibile"))
        {
            return;
        }

        Clipboard.SetText(txtMachineId.Text);

        txtStatus.Foreground = System.Windows.Media.Brushes.Green;

        txtStatus.Text =
            "Machine ID copiato negli appunti.";
    }

    private void BtnActivate_Click(
        object sender,
        RoutedEventArgs e)
    {
        // The status is cleared first so an earlier message does not linger beside a new result.
        txtStatus.Text = "";

        string licenseKey = txtLicenseKey.Text.Trim();

        if (string.IsNullOrWhiteSpace(licenseKey))
        {
            txtStatus.Foreground = System.Windows.Media.Brushes.DarkRed;
            txtStatus.Text = "Inserisci il codice di licenza.";
            return;
        }

        string signature = txtSignature.Text.Trim();

        if (string.IsNullOrWhiteSpace(signature))
        {
            txtStatus.Foreground = System.Windows.Media.Brushes.DarkRed;
            txtStatus.Text = "Inserisci la firma della licenza.";
            return;
        }

        // Key and signature go in alongside fixed values for the other arguments. On failure, the
        // out parameter carries the text shown in the status line.
        bool success =
            LicenseService.ActivateLicense(
                licenseKey,
                "",
                "Lifetime",
                null,
                signature,
                out string activationError);

        if (success)
        {
            MessageBox.Show(
                "Licenza attivata correttamente!",
                "Chef Order Pro",
                MessageBoxButton.OK,
                MessageBoxImage.Information);

            // Setting DialogResult to true is what makes App's ShowDialog call return true.
            DialogResult = true;
            Close();
            return;
        }

        txtStatus.Foreground = System.Windows.Media.Brushes.DarkRed;

        txtStatus.Text =
            activationError;
    }

    private void BtnExit_Click(
        object sender,
        RoutedEventArgs e)
    {
        Close();
    }
}
