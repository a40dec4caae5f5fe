/*
 * WPF user control code-behind whose only job is building its element tree from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer
{
    public partial class CategoryMaintainerView : UserControl
    {
        public CategoryMaintainerView()
        {
            InitializeComponent();
        }

    }
}
