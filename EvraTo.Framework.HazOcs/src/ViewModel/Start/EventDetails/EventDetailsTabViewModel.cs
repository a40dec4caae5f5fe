/*
 * Builds the event-details tab as a set of sub-tabs chosen for each occurrence. Each Refresh
 * stores the preview parameter and replaces Items with a new collection. Accidents get the
 * overview, statement, witness and environment sub-tabs, while other occurrences leave out the
 * statement sub-tab, and each sub-tab is added only when its own security key grants permission.
 * The first visible sub-tab is then selected, and the whole collection is refreshed with the same
 * parameter.
 */
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    public class EventDetailsTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region public fields

        /// <summary>
        /// Holds the preview parameter from the last Refresh rather than a child view model;
        /// Cleanup also cleans it up.
        /// </summary>
        private HazOccPreviewResponseViewModel _incident;

        private bool _isVesselInManagement;

        private TabCollectionViewModel _items;

        public TabCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        #endregion

        /// <summary>
        /// isVesselInManagement is passed unchanged to every sub-tab this tab creates.
        /// </summary>
        public EventDetailsTabViewModel(INavigationContext navigationContext,
            bool isVesselInManagement) : base(navigationContext, "EVENT DETAILS", false, false)
        {
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Design-time constructor; only in design mode does it fill all four sub-tabs, each built
        /// with its own design-time constructor.
        /// </summary>
        public EventDetailsTabViewModel() : base(NavigationContext.DesignContext(), "EVENT DETAILS", false, false)
        {
            if (!IsInDesignMode) return;

            Items = new TabCollectionViewModel(NavigationContext.DesignContext(),
                new EventDetailOverviewSubTabViewModel(),
                new StatementDetailSubTabViewModel(),
                new WitnessDetailSubTabViewModel(),
                new EnvironmentSubTabViewModel());
        }

        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            _incident = parameter;
            InitialiseTabs();
        }

        #region private methods

        /// <summary>
        /// A new collection is built on every call, and the security keys are queried again each
        /// time.
        /// </summary>
        private void InitialiseTabs()
        {
            Items = new TabCollectionViewModel(NavigationContext, false);

            // A null parameter takes the else branch, so the overview, witness and environment
            // sub-tabs can still be added and then refreshed with null.
            if (_incident != null && _incident.IncidentCommon.IsAccident)
            {
                if (VMService.ModuleService.GetSecurityKey("HazOcs",
                    "9C2FBF3E-82A1-4752-8598-977B44A52845").Permission)
                    Items.Add(new EventDetailOverviewSubTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs",
                    "DADB6826-C70A-4203-B5DC-0B7A0545EBC9").Permission)
                    Items.Add(new StatementDetailSubTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs",
                    "71CDA82E-6255-45E6-8133-ED8C2425F1FC").Permission)
                    Items.Add(new WitnessDetailSubTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs",
                    "299F2B76-6C85-4BE9-9B24-EA4A7E533442").Permission)
                    Items.Add(new EnvironmentSubTabViewModel(NavigationContext, _isVesselInManagement));
            }
            else
            {
                if (VMService.ModuleService.GetSecurityKey("HazOcs",
                    "9C2FBF3E-82A1-4752-8598-977B44A52845").Permission)
                    Items.Add(new EventDetailOverviewSubTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs",
                    "71CDA82E-6255-45E6-8133-ED8C2425F1FC").Permission)
                    Items.Add(new WitnessDetailSubTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs",
                    "299F2B76-6C85-4BE9-9B24-EA4A7E533442").Permission)
                    Items.Add(new EnvironmentSubTabViewModel(NavigationContext, _isVesselInManagement));
            }

            // Runs only if at least one key check passed; SelectedItem becomes null when no
            // sub-tab is visible, but every sub-tab is refreshed with the same parameter
            // regardless.
            if (Items is not null && Items.Any())
            {
                Items.SelectedItem = Items.FirstOrDefault(x => x.IsVisible);
                Items.Refresh(_incident);
            }

        }

        #endregion

        /// <summary>
        /// Cleans up the sub-tab collection first, then the stored parameter, and finally the base
        /// class.
        /// </summary>
        public override void Cleanup()
        {
            if (_items is not null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_incident is not null)
            {
                _incident.Cleanup();
                _incident = null;
            }

            base.Cleanup();
        }
    }
}
