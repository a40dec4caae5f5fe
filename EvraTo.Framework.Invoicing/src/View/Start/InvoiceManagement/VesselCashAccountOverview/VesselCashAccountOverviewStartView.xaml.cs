using System.Windows.Controls;
using System.Windows;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountOverview
{
    /// <summary>
    /// VesselCashAccountOverview Start View (Loaded for Start invoke).
    /// It derive from UserControl.
    /// </summary>
    public partial class VesselCashAccountOverviewStartView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VesselCashAccountOverviewStartView()
        {
            // InitializeComponent builds the busy indicator, ribbon, side view and detail view
            // from the XAML. Named elements stay null until it has run.
            InitializeComponent();
        }
    }
}
