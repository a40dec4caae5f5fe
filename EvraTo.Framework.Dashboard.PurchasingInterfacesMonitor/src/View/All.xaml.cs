/*
 * Loads the ALL control's markup, then gives it a new ALLModel, so no two instances share state.
 */
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.View
{
    public partial class ALL : UserControl
    {
        public ALL()
        {
            InitializeComponent();

            this.DataContext = new ALLModel();
        }
    }
}
