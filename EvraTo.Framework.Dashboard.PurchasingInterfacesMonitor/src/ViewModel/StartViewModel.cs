/*
 * Acts as the dashboard's start view model: its constructor creates a MainViewModel and exposes it
 * through InterfaceSummary, a property that raises change notification whenever it is replaced.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel
{
    public class StartViewModel : BaseNavigationViewModel
    {
        private MainViewModel _interfaceSummary;

        public StartViewModel() : base("Purchasing Interfaces Monitor Dashboard", "Purchasing Interfaces Monitor Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            InterfaceSummary = new MainViewModel();
        }

        public MainViewModel InterfaceSummary
        {
            get => _interfaceSummary;
            set
            {
                Set(() => InterfaceSummary, ref _interfaceSummary, value);
            }
        }
    }
}
