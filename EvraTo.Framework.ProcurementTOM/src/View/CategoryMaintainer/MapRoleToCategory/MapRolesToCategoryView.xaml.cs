/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;


namespace EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer.MapRoleToCategory
{
    /// <summary>
    /// Interaction logic for MapRolesToCategoryView.xaml
    /// </summary>
    public partial class MapRolesToCategoryView : UserControl
    {
        public MapRolesToCategoryView()
        {
            // Builds the element tree declared in the XAML markup.
            InitializeComponent();
        }
    }
}
