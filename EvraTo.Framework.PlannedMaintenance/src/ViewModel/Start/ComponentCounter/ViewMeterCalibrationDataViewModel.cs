/*
 * Loads and shows the record of a counter meter calibration, together with the vessel header, the
 * path of the component through its hierarchy and the component's header details. RefreshAsync
 * copies the vessel, component, runtime-history and interval-type ids out of the navigation
 * parameter and derives the interval label before GetViewDataAsync starts four loads at once.
 * Those loads read the stored ids, share a single cancellation token and each set a separate
 * bindable property, so none waits on another. The busy counter is raised for the whole refresh
 * and again around the vessel header refresh, each paired with a removal in finally. Cleanup
 * releases the child view models and the command.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    public class ViewMeterCalibrationDataViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Set only by ExtractNavigationParameters; a refresh whose parameter is not a
        /// PMSNavigationParameter leaves them as they were, so the loaders then reuse the earlier
        /// ids.
        /// </summary>
        string _componentId = null;
        string _runtimeHistoryId = null;
        string _vesselId = null;
        string _intervalTypeId = null;
        VesselHeaderDetailViewModel _vesselHeaderDetail = null;
        List<ComponentHierarchyResponseViewModel> _componentHierarchy = null;
        ComponentSearchResponseViewModel _componentDetails = null;
        CounterMeterCalibrateResponseViewModel _counterMeterCalibrationDetail = null;
        /// <summary>
        /// IntervalType exposes this field without a setter, so any assignment needs a manual
        /// RaisePropertyChanged for IntervalType.
        /// </summary>
        string _intervalType = null;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            // MVVM Light's Set raises PropertyChanged only when the incoming value is different
            // from the stored one.
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public CounterMeterCalibrateResponseViewModel CounterMeterCalibrationDetail
        {
            get { return _counterMeterCalibrationDetail; }
            set { Set(() => CounterMeterCalibrationDetail, ref _counterMeterCalibrationDetail, value); }
        }

        public string IntervalType
        {
            get { return _intervalType; }
        }

        #endregion

        #region Relay Commands

        RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created lazily on first access and cached afterwards; because Cleanup nulls the
                // field, a later access creates another command.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// At runtime the constructor only calls the base with the two titles; the properties stay
        /// null until RefreshAsync loads them.
        /// </summary>
        public ViewMeterCalibrationDataViewModel() : base("View Meter Calibration Detail", "View Meter Calibration Detail", null)
        {
            if (IsInDesignMode)
            {
                // Design-mode data gives the designer something to render without navigation
                // parameters or data services.
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Main Engine" }, navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Cylinder Units" }, navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Cylinder Cover" }, navigationContext)
                };
                ComponentDetails = new ComponentSearchResponseViewModel(navigationContext)
                {
                    ComponentCode = "ME01",
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                _intervalType = "Running Hours";
                // IntervalType has no setter, so the change notification is raised here
                // explicitly.
                RaisePropertyChanged(() => IntervalType);
                CounterMeterCalibrationDetail = new CounterMeterCalibrateResponseViewModel(
                    new CounterMeterCalibrateResponse()
                    {
                        CalibrationDate = new DateTime(2021, 11, 30),
                        MeterConditionId = EnumsHelper.GetKeyValue(ComponentMeterCondition.Acceptable),
                        CurrentReading = 200,
                        CumulativeReading = 36454,
                        TotalMeterReading = 36454,
                        Remarks = "Meter calibrated with last rading retained."
                    },
                    navigationContext);
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Runs first because every loader reads the id fields that this call fills.
            ExtractNavigationParameters(parameter);
            await GetViewDataAsync();
        }

        void ExtractNavigationParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter navigationParameter)
            {
                _vesselId = navigationParameter.VesselId;
                _componentId = navigationParameter.ComponentId;
                _runtimeHistoryId = navigationParameter.ComponentRuntimeHistoryId;
                _intervalTypeId = navigationParameter.IntervalTypeId;
            }

            // Hours maps to a fixed text, while calendar and continuous use their enum
            // descriptions; an id matching none of the three keeps the previous label, which is
            // null before any match.
            if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.HOURS))
            {
                _intervalType = "Running Hours";
            }
            else if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CALENDAR))
            {
                _intervalType = EnumsHelper.GetDescription(JobIntervalType.CALENDAR);
            }
            else if (_intervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CONTINUOUS))
            {
                _intervalType = EnumsHelper.GetDescription(JobIntervalType.CONTINUOUS);
            }

            // Raised every time, even if the label is unchanged.
            RaisePropertyChanged(() => IntervalType);
        }

        async Task GetViewDataAsync()
        {
            // Raised before the token is replaced and removed in finally, so the busy state ends
            // even when a load fails.
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            // All four loads receive this same token.
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The loads run concurrently; each one swallows OperationCanceledException itself,
                // and any other exception propagates through WhenAll to the caller of
                // RefreshAsync.
                await Task.WhenAll(
                    GetVesselHeaderDetail(cancelToken),
                    GetComponentHierarchy(cancelToken),
                    GetComponentDetails(cancelToken),
                    GetCounterMeterCalibrationDetail(cancelToken)
                    );
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        async Task GetVesselHeaderDetail(System.Threading.CancellationToken cancelToken)
        {
            // Created on the first refresh and reused afterwards, with only its VesselId changing.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            // This busy marker is removed in a finally block, so it is cleared even if
            // RefreshDetail throws.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        async Task GetComponentHierarchy(System.Threading.CancellationToken cancelToken)
        {
            // Initialized empty so that missing ids or a cancelled request end up in the else
            // branch.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    },
                    cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            // A null or empty result sets the hierarchy to null instead of keeping the earlier
            // list.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorts by descending Index, so items with Index 0, 1, 2 end up as 2, 1, 0; ToList
                // returns a new list, so the property is set a second time and raises another
                // change.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        async Task GetComponentDetails(System.Threading.CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;

            try
            {
                if (!String.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            // A null result, from a blank id, a cancelled call or an empty reply, leaves the
            // previous ComponentDetails untouched.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        async Task GetCounterMeterCalibrationDetail(System.Threading.CancellationToken cancelToken)
        {
            CounterMeterCalibrateResponse counterMeterCalibrationDetail = null;

            try
            {
                // A blank runtime history id skips the request, so CounterMeterCalibrationDetail
                // keeps whatever it held.
                if (!String.IsNullOrWhiteSpace(_runtimeHistoryId))
                {
                    counterMeterCalibrationDetail = await VMService.DataService.VesselPMSService.GetCounterMeterCalibrationData(_runtimeHistoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            if (counterMeterCalibrationDetail != null)
            {
                CounterMeterCalibrationDetail = new CounterMeterCalibrateResponseViewModel(counterMeterCalibrationDetail, NavigationContext);
            }
        }

        void NavigateComponentDetail()
        {
            // Without a component id the command does nothing.
            if (!String.IsNullOrWhiteSpace(_componentId))
            {
                var navParam = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselHeaderDetail?.VesselDetail?.Name
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId, null, navParam, null);
            }
        }

        #endregion

        public override void Cleanup()
        {
            // Releases through the backing fields, so no PropertyChanged events are raised during
            // cleanup.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            // Clearing the cached command makes the getter create a new one should it be accessed
            // after cleanup.
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
    }
}
