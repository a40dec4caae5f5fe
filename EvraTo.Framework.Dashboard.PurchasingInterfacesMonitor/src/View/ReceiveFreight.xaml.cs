/*
 * Loads the ReceiveFreight markup and binds it to a newly created ReceiveFreightModel, so every
 * instance of the control gets its own model.
 */
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.View
{
    public partial class ReceiveFreight : UserControl
    {
        public ReceiveFreight()
        {
            InitializeComponent();

            this.DataContext = new ReceiveFreightModel();
        }
    }
}
