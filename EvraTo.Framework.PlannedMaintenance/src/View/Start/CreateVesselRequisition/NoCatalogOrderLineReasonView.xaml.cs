/*
 * WPF user control with no code-behind logic; its content is defined in XAML and loaded when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for NoCatalogOrderLineReasonView.xaml
    /// </summary>
    public partial class NoCatalogOrderLineReasonView : UserControl
    {
        public NoCatalogOrderLineReasonView()
        {
            // Parses and attaches the XAML content.
            InitializeComponent();
        }
    }
}
