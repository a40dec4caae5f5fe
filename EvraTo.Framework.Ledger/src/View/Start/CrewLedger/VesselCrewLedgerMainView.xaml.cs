/*
 * Code-behind for a WPF user control that holds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.CrewLedger
{
    /// <summary>
    /// Interaction logic for VesselCrewLedgerMainView.xaml
    /// </summary>
    public partial class VesselCrewLedgerMainView : UserControl
    {
        public VesselCrewLedgerMainView()
        {
            // Builds the content declared in XAML; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
