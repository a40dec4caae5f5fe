/*
 * Builds the personal-detail sub-tabs for an incident preview, choosing which sub-tabs exist from
 * the incident's accident type and a HazOcs module security permission. Refresh stores the
 * incident, rebuilds the tab collection from it, refreshes that collection with the same incident
 * and then refreshes the base tab. Cleanup drops the incident and cleans up and releases the
 * sub-tabs.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel
{
    public class PersonalDetailTabViewModel : TabItemViewModel<IncidentPreviewViewModel>
    {
        #region Member
        private TabCollectionViewModel _tabs;
        #endregion
        #region Property
        /// <summary>
        /// Holds the incident last passed to Refresh, which InitialiseTabs reads; it is null before
        /// the first Refresh and after Cleanup.
        /// </summary>
        private IncidentPreviewViewModel _incident { get; set; }
        public TabCollectionViewModel Tabs
        {
            get { return _tabs; }
            set
            {
                this.Set(() => this.Tabs, ref _tabs, value);
            }
        }
        #endregion
        #region Constructor
        public PersonalDetailTabViewModel(INavigationContext navigationContext) : base(navigationContext, "PERSONAL DETAILS", false)
        {
        }
        public PersonalDetailTabViewModel()
        {
        }
        #endregion
        #region Method
        private void InitialiseTabs()
        {
            // A passenger accident whose user holds the security key permission gets all three
            // tabs, including the doctors' report.
            if (this._incident.IncidentCommon.IsPassengerAccident && base.VMService.ModuleService.GetSecurityKey("HazOcs", "7CFDEA7C-E380-4DF6-9EFD-EE1884CEC18A").Permission)
            {
                Tabs = new TabCollectionViewModel(base.NavigationContext,
                    new PersonalDetailViewModel(base.NavigationContext),
                    new TreatmentDetailViewModel(base.NavigationContext),
                    new DoctorsReportViewModel(base.NavigationContext));
            }
            else if (this._incident.IncidentCommon.IsCrewAccident || (this._incident.IncidentCommon.IsPassengerAccident && !base.VMService.ModuleService.GetSecurityKey("HazOcs", "7CFDEA7C-E380-4DF6-9EFD-EE1884CEC18A").Permission))
            {
                // Crew accidents, and passenger accidents without the permission, get personal and
                // treatment tabs only; for example, a passenger accident with the permission false
                // lands here with two tabs.
                Tabs = new TabCollectionViewModel(base.NavigationContext,
                    new PersonalDetailViewModel(base.NavigationContext),
                    new TreatmentDetailViewModel(base.NavigationContext));
            }
            else
            {
                // Incidents that are neither crew nor passenger accidents get only the personal
                // detail tab.
                Tabs = new TabCollectionViewModel(base.NavigationContext,
                    new PersonalDetailViewModel(base.NavigationContext));
            }
        }
        public override void Refresh(IncidentPreviewViewModel parameter)
        {
            _incident = parameter;
            // Must run after _incident is assigned, because InitialiseTabs reads it to pick the
            // tabs.
            InitialiseTabs();
            if (this.Tabs != null)
            {
                this.Tabs.Refresh(parameter);
            }
            base.Refresh(parameter);
        }
        private void CleanupTabs()
        {
            if (this.Tabs != null)
            {
                this.Tabs.Cleanup();
                // Clears the backing field directly, so no change notification goes through the
                // Tabs setter.
                this._tabs = null;
            }
        }
        public override void Cleanup()
        {
            this._incident = null;
            CleanupTabs();
            base.Cleanup();
        }
        #endregion
    }
}
