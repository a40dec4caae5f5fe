/*
 * Partial class completed by the half defined in its XAML, which supplies this control's contents
 * and InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer
{
    /// <summary>
    /// Interaction logic for CategoryStartItemView.xaml
    /// </summary>
    public partial class CategoryStartItemView : UserControl
    {
        public CategoryStartItemView()
        {
            InitializeComponent();
        }
    }
}
