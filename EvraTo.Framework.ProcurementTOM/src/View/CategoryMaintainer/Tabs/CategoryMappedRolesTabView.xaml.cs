/*
 * Thin WPF user control that builds its XAML-declared visual tree and has no other behaviour.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer.Tabs
{
    /// <summary>
    /// Interaction logic for CategoryMappedRolesTabView.xaml
    /// </summary>
    public partial class CategoryMappedRolesTabView : UserControl
    {
        public CategoryMappedRolesTabView()
        {
            InitializeComponent();
        }
    }
}
