/*
 * Plain WPF user control whose visuals live in XAML; construction just loads them.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for MapToInventoryWithTreeView.xaml
    /// </summary>
    public partial class MapToInventoryWithTreeView : UserControl
    {
        public MapToInventoryWithTreeView()
        {
            // Named elements from the XAML are set only after this call.
            InitializeComponent();
        }
    }
}
