/*
 * Edits the WhatsApp signature stored under the "WhatsAppSignature" setting and offers a database
 * reset behind two confirmations. The signature is read once when the page is built, and saving
 * writes the trimmed text back under the same key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ChefOrderPro.Database;

namespace ChefOrderPro.Views
{
    public partial class SettingsView : Page
    {
        private readonly DatabaseService _databaseService =
            new DatabaseService();

        public SettingsView()
        {
            InitializeComponent();

            // The field shows whatever GetSetting returns for the key.
            txtSignature.Text =
                _databaseService.GetSetting(
                    "WhatsAppSignature"
                );
        }

        private void BtnSaveSignature_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Leading and trailing whitespace is trimmed before saving. The text box itself keeps
            // the untrimmed text.
            _databaseService.SaveSetting(
                "WhatsAppSignature",
                txtSignature.Text.Trim()
            );

            MessageBox.Show(
                "Impostazioni salvate correttamente.",
                "Chef Order Pro",
                MessageBoxButton.OK,
                MessageBoxImage.Information
            );
        }

        private void BtnResetDatabase_Click(
    object sender,
    RoutedEventArgs e)
        {
            // The warning text says that weekly orders and order history are removed, while
            // products, suppliers and departments are kept.
            var result = MessageBox.Show(

                "ATTENZIONE!\n\n" +
                "Questa operazione eliminerà:\n\n" +
                "• Tutti gli ordini della settimana\n" +
                "• Tutto lo storico degli ordini\n\n" +
                "Prodotti, Fornitori e Reparti NON saranno eliminati.\n\n" +
                "Vuoi continuare?",

                "Reset Database",

                MessageBoxButton.YesNo,

                MessageBoxImage.Warning
            );

            // Both dialogs must be answered Yes. A No at either one stops before ResetDatabase is
            // called.
            if (result != MessageBoxResult.Yes)
                return;

            var confirm = MessageBox.Show(

                "Questa operazione è IRREVERSIBILE.\n\n" +

                "Confermi di voler azzerare il database?",

                "Conferma definitiva",

                MessageBoxButton.YesNo,

                MessageBoxImage.Warning
            );

            if (confirm != MessageBoxResult.Yes)
                return;

            // Any exception from ResetDatabase is caught and its message is shown. In that case no
            // success box appears and the page stays open.
            try
            {
                _databaseService.ResetDatabase();

                MessageBox.Show(

                    "Reset del database completato con successo.",

                    "Chef Order Pro",

                    MessageBoxButton.OK,

                    MessageBoxImage.Information
                );
            }
            catch (Exception ex)
            {
                MessageBox.Show(

                    "Si è verificato un errore durante il reset:\n\n" +
                    ex.Message,

                    "Errore",

                    MessageBoxButton.OK,

                    MessageBoxImage.Error
                );
            }
        }
    }
}
