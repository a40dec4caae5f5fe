using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountMapping
{
    /// <summary>
    /// Vessel Cash Account Mapping Start View.
    /// It derive from UserControl.
    /// </summary>
    public partial class VesselCashAccountMappingStartView : UserControl
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public VesselCashAccountMappingStartView()
        {
            // InitializeComponent creates the ribbon and the empty grid from the XAML, so it must
            // run first.
            InitializeComponent();
        }
    }
}
