/*
 * Code-behind with no logic of its own; layout, named elements and any bindings are declared in
 * the matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.InventoryMaintainer.MapCategoryType
{
    /// <summary>
    /// Interaction logic for MapCategoryAndTypeToPartsView.xaml
    /// </summary>
    public partial class MapCategoryAndTypeToPartsView : UserControl
    {
        public MapCategoryAndTypeToPartsView()
        {
            InitializeComponent();
        }
    }
}
