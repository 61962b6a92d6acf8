/*
 * Lets the user add, rename and delete departments through one text box and a grid backed by
 * DatabaseService. Selecting a grid row copies it into _selectedDepartment and into the text box.
 * Modifica and Elimina act on that remembered row, while Salva always inserts a new department
 * from the text. After every change the grid is reloaded from the database and the form is
 * cleared.
 */
using ChefOrderPro.Database;
using ChefOrderPro.Models;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ChefOrderPro.Views
{
    public partial class DepartmentsView : Page
    {
        private readonly DatabaseService _databaseService = new DatabaseService();

        /// <summary>
        /// The row that the edit and delete buttons act on. Null means nothing is chosen, and both
        /// buttons then refuse with a message.
        /// </summary>
        private Department? _selectedDepartment;

        public DepartmentsView()
        {
            InitializeComponent();
            LoadDepartments();
        }

        private void LoadDepartments()
        {
            // Clearing ItemsSource first makes the grid rebind even if the new list matches the
            // old one. Reloading also empties the text box and the selection field, so each change
            // leaves a blank form.
            dgDepartments.ItemsSource = null;
            dgDepartments.ItemsSource = _databaseService.GetDepartments();

            txtDepartment.Clear();
            _selectedDepartment = null;
        }

        private void btnSalva_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtDepartment.Text))
            {
                MessageBox.Show("Inserisci il nome del reparto.");
                return;
            }

            // The name is trimmed before it is stored; text made only of spaces was already
            // rejected above.
            _databaseService.AddDepartment(txtDepartment.Text.Trim());
            LoadDepartments();
        }

        /// <summary>
        /// A cleared selection (SelectedItem null) is ignored here. The remembered department
        /// therefore stays set until LoadDepartments or Nuovo resets it.
        /// </summary>
        private void dgDepartments_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dgDepartments.SelectedItem is Department department)
            {
                _selectedDepartment = department;
                txtDepartment.Text = department.Name;
            }
        }

        private void btnModifica_Click(object sender, RoutedEventArgs e)
        {
            if (_selectedDepartment == null)
            {
                MessageBox.Show("Seleziona un reparto.");
                return;
            }

            if (string.IsNullOrWhiteSpace(txtDepartment.Text))
            {
                MessageBox.Show("Inserisci il nome del reparto.");
                return;
            }

            // The name is set on the selected object itself, and that whole object is then passed
            // to UpdateDepartment.
            _selectedDepartment.Name = txtDepartment.Text.Trim();
            _databaseService.UpdateDepartment(_selectedDepartment);
            LoadDepartments();
        }

        private void btnElimina_Click(object sender, RoutedEventArgs e)
        {
            if (_selectedDepartment == null)
            {
                MessageBox.Show("Seleziona un reparto.");
                return;
            }

            if (MessageBox.Show(
                    "Eliminare il reparto selezionato?",
                    "Conferma",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Deletes by Id only after the user answers Yes; any other answer leaves the data
                // unchanged.
                _databaseService.DeleteDepartment(_selectedDepartment.Id);
                LoadDepartments();
            }
        }

        private void btnNuovo_Click(object sender, RoutedEventArgs e)
        {
            txtDepartment.Clear();
            dgDepartments.SelectedItem = null;
            _selectedDepartment = null;
        }
    }
}
