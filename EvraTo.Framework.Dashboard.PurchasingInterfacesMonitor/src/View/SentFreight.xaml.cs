/*
 * Loads the SentFreight markup and binds it to a new SendFreightModel, created separately for each
 * instance of the control.
 */
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.View
{
    public partial class SentFreight : UserControl
    {
        public SentFreight()
        {
            InitializeComponent();

            this.DataContext = new SendFreightModel();
        }
    }
}
