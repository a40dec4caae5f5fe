/*
 * Shows the maintenance history of one component on one vessel in a tab, filtered by a date range
 * and optionally by its child components. The constructor stores both ids and starts a background
 * check that sets HasChildComponents. Refresh sets a default three-month window, registers the
 * date rules and runs a search. The search command reruns it with whatever dates are bound. Each
 * search validates, creates the scroll collection on first use, hands it a request built from the
 * current fields and asks it to reload.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using Services = EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    public class HdmMaintenanceHistoryTabViewModel : TabItemViewModel
    {
        #region Properties
        private string _vesselId;
        private string _componentId;
        private DateTime? _startDate;
        private DateTime? _endDate;
        /// <summary>
        /// Filled in the background by GetChildComponents. A search sends whatever value it holds
        /// at that moment, so a search that runs before the check returns asks without child
        /// components.
        /// </summary>
        private bool _hasChildComponents;

        private HdmMaintenanceHistoryScrollCollection _hdmMaintenanceHistory;
        private RelayCommand _searchHDMCommand;

        public DateTime? StartDate
        {
            get => _startDate;
            set
            {
                Set(() => StartDate, ref _startDate, value);
            }
        }
        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                Set(() => EndDate, ref _endDate, value);
            }
        }
        public bool HasChildComponents
        {
            get
            {
                return _hasChildComponents;
            }
            set
            {
                Set(() => HasChildComponents, ref _hasChildComponents, value);
            }
        }
        public HdmMaintenanceHistoryScrollCollection HdmMaintenanceHistory
        {
            get
            {
                return _hdmMaintenanceHistory;
            }
            set
            {
                Set(() => HdmMaintenanceHistory, ref _hdmMaintenanceHistory, value);
            }
        }
        public RelayCommand SearchHDMCommand
        {
            // Created on first access and dropped in Cleanup, so an access after cleanup builds a
            // fresh command.
            get => _searchHDMCommand ?? (_searchHDMCommand = new RelayCommand(SearchHDM));
        }
        #endregion
        #region Constructor
        public HdmMaintenanceHistoryTabViewModel(INavigationContext navigationContext, string componentId, string vesselId)
            : base(navigationContext, "MAINTENANCE", true, false)
        {
            _componentId = componentId;
            _vesselId = vesselId;
            // Fire-and-forget: the constructor does not wait for the service call, and only
            // cancellation is caught inside it.
            _ = GetChildComponents();
        }
        public HdmMaintenanceHistoryTabViewModel() :
            base(Services.Default.NavigationContext.DesignContext(), "MAINTENANCE", true, false)
        {
            if (IsInDesignMode) return;
        }
        #endregion
        #region Public Methods
        public override void Refresh(object parameter)
        {
            // Start is three months back plus one day, so the window ends today without reaching
            // the day three months earlier. On the 20th, From becomes the 21st of the month three
            // back. AddMonths clamps to the last day of a shorter month before the day is added.
            StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(-3).AddDays(1);
            EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

            // Registered before the search so that Validate in SearchHDM has both date rules to
            // check.
            CreateValidations();
            SearchHDM();
        }
        #endregion
        #region Private Methods
        private void SearchHDM()
        {
            // If either date is blank or From is after To, IsValid is false. The collection is
            // still created but is not reloaded.
            Validate();
            InitialiseHDMMaintenanceHistory();
            if (_hdmMaintenanceHistory != null && IsValid)
            {
                HotelDefectMaintenanceHistoryRequest parameters = new HotelDefectMaintenanceHistoryRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    FromDate = _startDate,
                    ToDate = _endDate,
                    IncludeChildComponents = _hasChildComponents
                };
                // Parameters reach the collection before Refresh, so the reload uses this range
                // and child flag.
                _hdmMaintenanceHistory.SetParameters(parameters);
                _hdmMaintenanceHistory.Refresh();
            }
        }

        private async System.Threading.Tasks.Task GetChildComponents()
        {
            //RAISE THE CLEANUP TOKEN TO CANCEL ANY PREVIOUS
            ReleaseCurrentCancelationToken();
            //GET THE CANCELATION TOKEN FOR THIS TASK
            var token = GetCurrentCancellationToken();
            try
            {
                // Both ids are required. With either blank, no call is made and HasChildComponents
                // keeps its value.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    var componentTypes = await VMService.DataService.VesselServiceCoreAPI.CheckIfChildComponentsExist(new CheckIfChildComponentsExistRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId
                    }, token);
                    HasChildComponents = componentTypes;
                }
            }
            catch (OperationCanceledException) { }
        }
        private void InitialiseHDMMaintenanceHistory()
        {
            // Built once with the vessel id. Later searches reuse it and only change its
            // parameters.
            if (HdmMaintenanceHistory == null)
            {
                HdmMaintenanceHistory = new HdmMaintenanceHistoryScrollCollection(NavigationContext, _vesselId);
            }
        }
        #endregion
        #region Validation
        private void CreateValidations()
        {
            // Each rule returns an empty string when valid and a message otherwise. Equal dates
            // pass; only a From later than To fails.
            AddPropertyValidation(() => StartDate, () =>
            {
                if (!StartDate.HasValue)
                {
                    return "From date cannot be blank";
                }
                else if (StartDate > EndDate)
                {
                    return "From value cannot be greater than or equal to To value.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => EndDate, () =>
            {
                if (!EndDate.HasValue)
                {
                    return "To date cannot be blank";
                }
                else if (EndDate < StartDate)
                {
                    return "To Date should be greater than or equal to From Date";
                }
                return string.Empty;
            });
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            // The collection is cleaned up and released before the base cleanup runs.
            if (_hdmMaintenanceHistory != null)
            {
                _hdmMaintenanceHistory.Cleanup();
                _hdmMaintenanceHistory = null;
            }
            _searchHDMCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
