using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountMapping
{
    /// <summary>
    /// Vessel Cash Account Mapping Item control.
    /// </summary>
    public partial class VesselCashAccountMappingItemView : UserControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselCashAccountMappingItemView" /> class.
        /// </summary>
        public VesselCashAccountMappingItemView()
        {
            // InitializeComponent attaches the grid selection behavior and builds the toolbar from
            // the XAML. It must run before any named element is used.
            InitializeComponent();
        }
    }
}
