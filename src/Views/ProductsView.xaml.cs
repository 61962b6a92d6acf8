/*
 * Maintains the product catalogue. A grid lists the products, and a form with name, notes,
 * department, supplier and unit either creates a new product or edits or deletes the one picked in
 * the grid. _selectedProduct links the grid to the form: picking a row copies it into the form.
 * Each successful add, update or delete ends in LoadProducts, which reloads the grid, empties the
 * form and forgets the selection. Each change is written through DatabaseService and then recorded
 * with ActivityService.
 */
using ChefOrderPro.Database;
using ChefOrderPro.Models;
using ChefOrderPro.Services;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ChefOrderPro.Views
{
    public partial class ProductsView : Page
    {
        private readonly DatabaseService _databaseService =
            new DatabaseService();

        /// <summary>
        /// Null whenever no grid row is being edited. Edit and delete show a message instead of
        /// acting while it is null.
        /// </summary>
        private Product? _selectedProduct;

        public ProductsView()
        {
            InitializeComponent();

            // The combo sources are bound before LoadProducts, which then clears their selection.
            LoadDepartments();
            LoadSuppliers();
            LoadProducts();
        }

        private void LoadDepartments()
        {
            cmbDepartment.ItemsSource =
                _databaseService.GetDepartments();
        }

        private void LoadSuppliers()
        {
            cmbSupplier.ItemsSource =
                _databaseService.GetSuppliers();
        }

        private void LoadProducts()
        {
            // Setting ItemsSource to null first forces a rebind. The resulting selection change
            // finds no Product and is ignored.
            dgProducts.ItemsSource = null;

            dgProducts.ItemsSource =
                _databaseService.GetProducts();

            txtName.Clear();
            txtNotes.Clear();

            cmbDepartment.SelectedIndex = -1;
            cmbSupplier.SelectedIndex = -1;
            cmbUnit.SelectedIndex = -1;

            _selectedProduct = null;
        }

        private void btnNuovo_Click(
            object sender,
            RoutedEventArgs e)
        {
            // New reuses the full reset, so it also reloads the grid from the database.
            LoadProducts();
        }

        private void btnSalva_Click(
            object sender,
            RoutedEventArgs e)
        {
            // The checks run in the order name, department, supplier, unit, and only the first
            // missing field is reported.
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                MessageBox.Show(
                    "Inserisci il nome del prodotto."
                );
                return;
            }

            if (cmbDepartment.SelectedValue == null)
            {
                MessageBox.Show(
                    "Seleziona un reparto."
                );
                return;
            }

            if (cmbSupplier.SelectedValue == null)
            {
                MessageBox.Show(
                    "Seleziona un fornitore."
                );
                return;
            }

            if (cmbUnit.SelectedItem == null)
            {
                MessageBox.Show(
                    "Seleziona l'unità di misura."
                );
                return;
            }

            // Always creates a new active product, even if a row is selected. The unit is the text
            // content of the chosen ComboBoxItem, so the unit combo must hold ComboBoxItem
            // entries.
            var product = new Product
            {
                Name = txtName.Text.Trim(),

                DepartmentId =
                    (int)cmbDepartment.SelectedValue,

                SupplierId =
                    (int)cmbSupplier.SelectedValue,

                Unit =
                    ((ComboBoxItem)
                    cmbUnit.SelectedItem)
                    .Content
                    .ToString()!,

                Notes =
                    txtNotes.Text.Trim(),

                IsActive = true
            };

            _databaseService.AddProduct(product);

            ActivityService.Log(
                "ProductAdded",
                product.Name
            );

            LoadProducts();
        }

        private void btnModifica_Click(
            object sender,
            RoutedEventArgs e)
        {
            if (_selectedProduct == null)
            {
                MessageBox.Show(
                    "Seleziona un prodotto."
                );
                return;
            }

            // All three combos must have a value. The name is taken as typed, after trimming.
            if (cmbDepartment.SelectedValue == null ||
                cmbSupplier.SelectedValue == null ||
                cmbUnit.SelectedItem == null)
            {
                MessageBox.Show(
                    "Compila tutti i campi."
                );
                return;
            }

            // The grid's own object is changed in place before UpdateProduct is called, so the row
            // already holds the new values when the database call runs.
            _selectedProduct.Name =
                txtName.Text.Trim();

            _selectedProduct.DepartmentId =
                (int)cmbDepartment.SelectedValue;

            _selectedProduct.SupplierId =
                (int)cmbSupplier.SelectedValue;

            _selectedProduct.Unit =
                ((ComboBoxItem)
                cmbUnit.SelectedItem)
                .Content
                .ToString()!;

            _selectedProduct.Notes =
                txtNotes.Text.Trim();

            _databaseService.UpdateProduct(
                _selectedProduct
            );

            ActivityService.Log(
                "ProductUpdated",
                _selectedProduct.Name
            );

            LoadProducts();
        }

        private void btnElimina_Click(
            object sender,
            RoutedEventArgs e)
        {
            if (_selectedProduct == null)
            {
                MessageBox.Show(
                    "Seleziona un prodotto."
                );
                return;
            }

            var result = MessageBox.Show(
                "Eliminare il prodotto selezionato?",
                "Conferma",
                MessageBoxButton.YesNo,
                MessageBoxImage.Question
            );

            if (result == MessageBoxResult.Yes)
            {
                // The name is read before the delete so that the log entry still has it.
                string productName =
                    _selectedProduct.Name;

                _databaseService.DeleteProduct(
                    _selectedProduct.Id
                );

                ActivityService.Log(
                    "ProductDeleted",
                    productName
                );

                LoadProducts();
            }
        }

        private void dgProducts_SelectionChanged(
            object sender,
            SelectionChangedEventArgs e)
        {
            // A deselection or a non-Product item leaves the form as it was.
            if (dgProducts.SelectedItem
                is Product product)
            {
                _selectedProduct = product;

                txtName.Text = product.Name;

                txtNotes.Text =
                    product.Notes;

                cmbDepartment.SelectedValue =
                    product.DepartmentId;

                cmbSupplier.SelectedValue =
                    product.SupplierId;

                // Finds the unit by comparing each item's text with product.Unit. For example,
                // Unit "kg" selects the item whose content is "kg". If nothing matches, the unit
                // combo keeps its previous selection.
                foreach (ComboBoxItem item
                    in cmbUnit.Items)
                {
                    if (item.Content?.ToString()
                        == product.Unit)
                    {
                        cmbUnit.SelectedItem = item;
                        break;
                    }
                }
            }
        }
    }
}
