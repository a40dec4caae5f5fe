/*
 * Loads the MainView markup, then sets a new MainViewModel as its data context, so each instance
 * keeps separate state.
 */
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.View
{
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();

            this.DataContext = new MainViewModel();
        }
    }
}
