/*
 * Drives the inspection start screen, a list of vessel inspections beside a detail pane. Each
 * Refresh turns its parameter into InspectionsStartParameters, loads the vessel-mapping flag from
 * the marine API, and passes the dates, the current selection and that flag to the side list and
 * detail before handing off to the base refresh. The detail pane receives the Refresh(string)
 * overload as a callback, so it can reload the screen for one inspection. The landing-page command
 * opens the inspection dashboard for the selected item, using the side list's dates and the filter
 * kept from the last refresh.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Inspection.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using VesselSpecificAttributeType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselSpecificAttributeType;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public class StartViewModel : ListDetailViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// Last transformed parameters; Refresh(string) edits this object in place, so a successful
        /// Refresh(object) must run before that overload is called.
        /// </summary>
        private InspectionsStartParameters _startParameters;
        /// <summary>
        /// Filter taken from the last non-null start parameters; it is passed on unchanged when
        /// navigating to the dashboard.
        /// </summary>
        private UserMenuItem _filter;
        /// <summary>
        /// Keeps its previous value when the lookup is cancelled or returns no matching entry.
        /// </summary>
        private bool _vesselMappingEnabled;
        private PeriodFilter _periodFilter;
        private string _inspectionId;

        #region Properties

        public PeriodFilter PeriodFilter
        {
            get { return _periodFilter; }
            set { Set(() => PeriodFilter, ref _periodFilter, value); }
        }
        private RelayCommand _navigateLandingPageCommand;

        #endregion

        #region Constructor

        public StartViewModel()
            : base("Inspection", "Inspection Manager", new ResourceIcon("InspectionGeometry"))
        {
            // In the designer there is no real navigation, so an empty parameter set is used to
            // fill the view.
            if (IsInDesignMode)
            {
                NavigateTo(new NavigationInfo(NavigationContext.DesignContext()),
                    new InspectionsStartParameters());
            }
            PropertyChanged += StartViewModel_PropertyChanged;
        }
        #endregion

        #region PropertyChanges

        private void StartViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
            }
        }

        #endregion
        #region Commands
        public string InspectionId
        {
            get { return _inspectionId; }
            set { Set(() => InspectionId, ref _inspectionId, value); }
        }
        public RelayCommand NavigateLandingPageCommand
        {
            get
            {
                return _navigateLandingPageCommand ??
                       (_navigateLandingPageCommand = new RelayCommand(NavigateLandingPage));
            }
        }
        private void NavigateLandingPage()
        {
            // Navigation needs the side list's own type for its dates, so the command does nothing
            // unless the side list is a StartItemsViewModel with a selected item.
            StartItemsViewModel sideList = SideList as StartItemsViewModel;
            string vesselId = "";
            string inspectionId = "";
            if (sideList != null && sideList.SelectedItem!=null)
            {
                vesselId = sideList.SelectedItem.Entity.VesselId;
                inspectionId = sideList.SelectedItem.Entity.InspectionId;
                // The dates come from the side list rather than _startParameters, so any date
                // change made in the list since the last refresh is included.
                VMService.ModuleNavigationService.Inspection.NavigateInspectionDashboard(new InspectionsStartParameters(sideList.FromDate, sideList.ToDate, vesselId, inspectionId, InspectionsFilter.Landing, filter: _filter));                
            }            
        }
        #endregion

        #region Overrides

        protected override async void Refresh(object parameter)
        {
            // If the transform returns null, all setup is skipped and base.Refresh is still called
            // with null.
            _startParameters = await InspectionViewModelLocator.ParameterTransform.Transform(parameter);
            if(_startParameters != null)
            {
                // This is awaited before the side list is updated so that SetVesselMappingFlag
                // gets the value from this lookup, not the previous one.
                await GetVesselMappingEnabledFlag();
                StartItemsViewModel sideList = SideList as StartItemsViewModel;
                if (sideList != null)
                {
                    sideList.SetFromAndToDate(_startParameters.FromDate, _startParameters.ToDate);
                    ((StartItemViewModel)Detail).SelectedItem = sideList.SelectedItem;
                    sideList.SetVesselMappingFlag(_vesselMappingEnabled);
                }
                _filter = _startParameters.Filter;
            }
            
            base.Refresh(_startParameters);
        }

        private async Task GetVesselMappingEnabledFlag()
        {
            // AddIsBusy is paired with the RemoveIsBusy in the finally block, so the busy state is
            // released even when the call is cancelled or throws.
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            var enumList = new List<string>
            {
                EnumsHelper.GetKeyValue(VesselAttributeLookupCodes.VESSEL_MAPPING_FLAG)
            };
            var response = new List<VesselAttributeLookupResponse>();
            try
            {
                // A cancellation is swallowed and leaves response as the empty list, so the flag
                // below keeps its old value; any other exception passes to the caller.
                response = await VMService.DataService.SSMarineAPI.GetVesselAttributeLookup(enumList, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // The request asks for the VESSEL_MAPPING_FLAG lookup, but the entry used is the
                // one whose VlkId matches the INSPECTIONS key.
                var inspectionResponse = response.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.INSPECTIONS));
                if (inspectionResponse != null)
                {
                    // Convert.ToBoolean accepts "True" or "False" in any letter case, returns
                    // false for null, and throws FormatException for any other text.
                    _vesselMappingEnabled =
                        Convert.ToBoolean(inspectionResponse.Name);
                }
            }
        }

        /// <summary>
        /// Passed to the detail pane as its refresh callback; throws if no earlier refresh has set
        /// _startParameters.
        /// </summary>
        public void Refresh(string inspectionId)
        {
            _startParameters.InspectionId = inspectionId;
            // Both dates are cleared so that the reload is driven by the inspection id rather than
            // a date range.
            _startParameters.FromDate = null;
            _startParameters.ToDate = null;
            // The argument's static type is InspectionsStartParameters, so this resolves to
            // Refresh(object) and goes through the transform again.
            Refresh(_startParameters);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new StartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            // The Refresh method group binds to the string overload, which is the one the detail
            // calls back with an inspection id.
            return new StartItemViewModel(NavigationContext, Refresh);
        }

        public override void Cleanup()
        {
            // Removing the handler added in the constructor stops the event from keeping this
            // instance reachable.
            PropertyChanged -= StartViewModel_PropertyChanged;
            _navigateLandingPageCommand = null;
            _startParameters = null;
            base.Cleanup();
        }

        #endregion
    }
}
