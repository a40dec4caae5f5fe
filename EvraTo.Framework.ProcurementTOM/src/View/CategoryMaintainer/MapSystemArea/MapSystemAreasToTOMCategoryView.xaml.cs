/*
 * Holds no logic of its own: the constructor only loads the XAML layout, so element definitions
 * and bindings belong in the markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.CategoryMaintainer.MapSystemArea
{
    /// <summary>
    /// Interaction logic for MapSystemAreasToTOMCategoryView.xaml
    /// </summary>
    public partial class MapSystemAreasToTOMCategoryView : UserControl
    {
        public MapSystemAreasToTOMCategoryView()
        {
            InitializeComponent();
        }
    }
}
