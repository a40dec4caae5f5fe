/*
 * A tab headed "ALERTS" that hosts a port alert collection. Each Refresh creates the collection if
 * none exists, then refreshes it. Cleanup releases the collection and nulls it, so a later Refresh
 * builds a new one. In design mode the constructor supplies an empty collection.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public class PortServiceAlertsTabViewModel : TabItemViewModel<string>
    {
        private PortAlertCollection _alertsList;

        public PortAlertCollection AlertsList
        {
            get { return _alertsList; }
            set { Set(() => AlertsList, ref _alertsList, value); }
        }

        public PortServiceAlertsTabViewModel(INavigationContext context) : base(context, "ALERTS", false)
        {
            if (IsInDesignMode)
            {
                AlertsList = new PortAlertCollection();
            }
        }

        public override void Refresh(string parameter)
        {
            InitialiseAlertsList();
            RefreshAlertsList();
        }

        private void InitialiseAlertsList()
        {
            if (_alertsList == null)
            {
                // Built from the Parameter property, not the argument given to Refresh, and only
                // once, so later refreshes reuse this collection until Cleanup runs.
                AlertsList = new PortAlertCollection(NavigationContext, Parameter);
            }
        }

        private void RefreshAlertsList()
        {
            if (_alertsList != null)
            {
                AlertsList.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (_alertsList != null)
            {
                _alertsList.Cleanup();
                _alertsList = null;
            }
            base.Cleanup();
        }
    }
}
