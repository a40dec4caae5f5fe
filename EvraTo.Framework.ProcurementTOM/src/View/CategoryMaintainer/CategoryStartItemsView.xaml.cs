/*
 * Plain WPF user control; its constructor parses the associated XAML and creates the named
 * elements declared there.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer
{
    /// <summary>
    /// Interaction logic for CategoryStartItemsView.xaml
    /// </summary>
    public partial class CategoryStartItemsView : UserControl
    {
        public CategoryStartItemsView()
        {
            InitializeComponent();
        }
    }
}
