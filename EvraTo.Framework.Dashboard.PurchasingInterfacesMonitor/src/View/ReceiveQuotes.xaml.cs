/*
 * Loads the ReceiveQuotes markup, then makes a new ReceiveQuotesModel its data context, with one
 * model per control instance.
 */
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.View
{
    public partial class ReceiveQuotes : UserControl
    {
        public ReceiveQuotes()
        {
            InitializeComponent();

            this.DataContext = new ReceiveQuotesModel();
        }
    }
}
