/*
 * Loads the SentRFQs markup, then sets a fresh SendRFQsModel as its data context, so each control
 * instance has its own model.
 */
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.View
{
    public partial class SentRFQs : UserControl
    {
        public SentRFQs()
        {
            InitializeComponent();

            this.DataContext = new SendRFQsModel();
        }
    }
}
