/*
 * Bare WPF user control code-behind that only loads its XAML-declared layout when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for MapToInventoryView.xaml
    /// </summary>
    public partial class MapToInventoryView : UserControl
    {
        public MapToInventoryView()
        {
            // Builds the element tree from the markup.
            InitializeComponent();
        }
    }
}
