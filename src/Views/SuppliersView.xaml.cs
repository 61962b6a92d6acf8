/*
 * Maintains the supplier list. A grid shows the suppliers, and a form with name, phone, WhatsApp,
 * email and notes adds new ones or edits or deletes the row picked in the grid. Picking a row
 * copies it into the form and into _selectedSupplier. Each completed add, update or delete reloads
 * through LoadSuppliers, which also empties the form and forgets the selection.
 */
using ChefOrderPro.Database;
using ChefOrderPro.Models;
using ChefOrderPro.Services;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ChefOrderPro.Views
{
    public partial class SuppliersView : Page
    {
        private readonly DatabaseService _databaseService = new DatabaseService();
        /// <summary>
        /// Null when no row is being edited. Edit and delete show a message instead of acting.
        /// </summary>
        private Supplier? _selectedSupplier;

        public SuppliersView()
        {
            InitializeComponent();
            LoadSuppliers();
        }

        private void LoadSuppliers()
        {
            // Nulling ItemsSource first forces the grid to rebind to the fresh list.
            dgSuppliers.ItemsSource = null;
            dgSuppliers.ItemsSource = _databaseService.GetSuppliers();

            txtName.Clear();
            txtPhone.Clear();
            txtWhatsApp.Clear();
            txtEmail.Clear();
            txtNotes.Clear();

            _selectedSupplier = null;
        }

        /// <summary>
        /// Clears the form without reloading. Setting SelectedItem to null raises a selection
        /// change, which the handler ignores.
        /// </summary>
        private void btnNuovo_Click(object sender, RoutedEventArgs e)
        {
            txtName.Clear();
            txtPhone.Clear();
            txtWhatsApp.Clear();
            txtEmail.Clear();
            txtNotes.Clear();

            dgSuppliers.SelectedItem = null;
            _selectedSupplier = null;
        }

        private void btnSalva_Click(object sender, RoutedEventArgs e)
        {
            // Only the name is required. The other fields may be empty and are stored trimmed.
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                MessageBox.Show("Inserisci la ragione sociale del fornitore.");
                return;
            }

            // Always inserts a new active supplier, whether or not a row is selected.
            var supplier = new Supplier
            {
                Name = txtName.Text.Trim(),
                Phone = txtPhone.Text.Trim(),
                WhatsApp = txtWhatsApp.Text.Trim(),
                Email = txtEmail.Text.Trim(),
                Notes = txtNotes.Text.Trim(),
                IsActive = true
            };

            _databaseService.AddSupplier(supplier);

            LoadSuppliers();
        }

        private void btnModifica_Click(object sender, RoutedEventArgs e)
        {
            if (_selectedSupplier == null)
            {
                MessageBox.Show("Seleziona un fornitore.");
                return;
            }

            // The selected object from the grid is changed in place, then UpdateSupplier persists
            // it.
            _selectedSupplier.Name = txtName.Text.Trim();
            _selectedSupplier.Phone = txtPhone.Text.Trim();
            _selectedSupplier.WhatsApp = txtWhatsApp.Text.Trim();
            _selectedSupplier.Email = txtEmail.Text.Trim();
            _selectedSupplier.Notes = txtNotes.Text.Trim();

            _databaseService.UpdateSupplier(_selectedSupplier);

            LoadSuppliers();
        }

        private void btnElimina_Click(object sender, RoutedEventArgs e)
        {
            if (_selectedSupplier == null)
            {
                MessageBox.Show("Seleziona un fornitore.");
                return;
            }

            var result = MessageBox.Show(
                "Eliminare il fornitore selezionato?",
                "Conferma",
                MessageBoxButton.YesNo,
                MessageBoxImage.Question
            );

            // Only a Yes deletes by Id and reloads. A No leaves the selection and the form
            // unchanged.
            if (result == MessageBoxResult.Yes)
            {
                _databaseService.DeleteSupplier(_selectedSupplier.Id);
                LoadSuppliers();
            }
        }

        private void dgSuppliers_SelectionChanged(
            object sender,
            SelectionChangedEventArgs e)
        {
            // A null or non-Supplier selection leaves the form and _selectedSupplier as they were.
            if (dgSuppliers.SelectedItem is Supplier supplier)
            {
                _selectedSupplier = supplier;

                txtName.Text = supplier.Name;
                txtPhone.Text = supplier.Phone;
                txtWhatsApp.Text = supplier.WhatsApp;
                txtEmail.Text = supplier.Email;
                txtNotes.Text = supplier.Notes;
            }
        }
    }
}
