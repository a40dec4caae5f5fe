/*
 * Loads the start view's markup and sets no data context; ModuleInit registers this view without a
 * view model.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.View
{
    public partial class PurchasingInterfacesMonitorStartView : UserControl
    {
        public PurchasingInterfacesMonitorStartView()
        {
            InitializeComponent();
        }
    }
}
