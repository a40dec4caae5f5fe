/*
 * User control shell; everything it shows comes from the markup loaded in its constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer.Tabs
{
    /// <summary>
    /// Interaction logic for CategoryMappedSystemAreaTabView.xaml
    /// </summary>
    public partial class CategoryMappedSystemAreaTabView : UserControl
    {
        public CategoryMappedSystemAreaTabView()
        {
            // Without this call the control would render empty.
            InitializeComponent();
        }
    }
}
