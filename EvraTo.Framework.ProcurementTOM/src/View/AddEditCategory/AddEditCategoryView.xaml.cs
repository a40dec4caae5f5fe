/*
 * Code-behind for a WPF user control that adds nothing beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.AddEditCategory
{
    /// <summary>
    /// Interaction logic for AddEditCategoryView.xaml
    /// </summary>
    public partial class AddEditCategoryView : UserControl
    {
        public AddEditCategoryView()
        {
            InitializeComponent();
        }
    }
}
