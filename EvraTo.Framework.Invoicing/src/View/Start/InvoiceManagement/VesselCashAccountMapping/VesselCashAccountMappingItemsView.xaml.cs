using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping;
using Telerik.Windows.Controls;
using System.Windows;
using EvraTo.Framework.Resource.Controls.Behavior;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountMapping
{
    /// <summary>
    /// Interaction logic for Vessel Cash Account Mapping List 
    /// It derive from UserControl.
    /// </summary>
    public partial class VesselCashAccountMappingItemsView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VesselCashAccountMappingItemsView()
        {
            // InitializeComponent creates the company list, vessel lookup and vessel tree declared
            // in the XAML. Any handler wiring must come after this call.
            InitializeComponent();
        }
    }
}
