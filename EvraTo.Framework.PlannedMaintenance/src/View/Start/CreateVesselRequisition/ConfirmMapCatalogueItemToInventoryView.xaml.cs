/*
 * WPF user control whose content and behaviour are declared in its XAML, with no extra code here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for ConfirmMapCatalogueItemToInventoryView.xaml
    /// </summary>
    public partial class ConfirmMapCatalogueItemToInventoryView : UserControl
    {
        public ConfirmMapCatalogueItemToInventoryView()
        {
            // Loads the XAML content into this control.
            InitializeComponent();
        }
    }
}
