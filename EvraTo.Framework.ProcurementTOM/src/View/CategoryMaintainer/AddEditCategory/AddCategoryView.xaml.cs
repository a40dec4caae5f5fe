/*
 * Code-behind for a WPF user control whose layout and bindings come entirely from its XAML.
 */
using System.Windows.Controls;
using System.Windows;


namespace EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer.AddEditCategory
{
    using EvraTo.Framework.ProcurementTOM.ViewModel.InventoryMaintainer;

    /// <summary>
    /// Interaction logic for AddCategoryView.xaml
    /// </summary>
    public partial class AddCategoryView : UserControl
    {
        public AddCategoryView()
        {
            // Builds the element tree declared in the XAML, so it must run before any named
            // element is used.
            InitializeComponent();
        }
    }
}
