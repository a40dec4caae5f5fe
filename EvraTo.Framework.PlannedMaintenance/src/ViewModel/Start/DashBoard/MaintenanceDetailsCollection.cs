/*
 * Holds the work basket detail rows of the planned-maintenance dashboard, filtered by a request
 * object supplied at construction. GetWorkBasketDetails fetches every page of that request, 600
 * rows at a time, into a staging collection and records the total count from the first page. It
 * then copies the staged rows into this collection. Three commands act on an already loaded
 * result: show all rows (criticality -1), show critical rows (criticality 1), or open the
 * insufficient-spares screen for the current month. Each of them publishes a criticality value
 * under one messenger token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.EventAggregator.IntertabPMSEvents;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard
{
    public class MaintenanceDetailsCollection : BaseScrollCollection<EvraTo.Framework.Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel>
    {
        #region Fields
        public List<string> _jobTypeIds = null;
        public List<string> _workOrderStatusIds = null;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _jobTypeDetail;
        /// <summary>
        /// Staging collection of the latest load. A non-empty one is the precondition for every
        /// command action, and its reference identity tells GetWorkBasketDetails whether its own
        /// load is still the current one.
        /// </summary>
        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel> _completeResult;

        private String _commandName;
        /// <summary>
        /// The request object is changed in place (Criticality, OfficeApproval, PageNumber,
        /// PageSize), so whoever passed it in sees those changes as well.
        /// </summary>
        private EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailRequest _request;
        /// <summary>
        /// Taken from the first page's TotalRecords, not counted from the rows received.
        /// </summary>
        private int _totalWorkOrders;
        #endregion


        #region Properties
        public int TotalWorkOrders
        {
            get { return _totalWorkOrders; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The parameter dictionary is not kept; only the command name and the request are stored.
        /// </summary>
        public MaintenanceDetailsCollection(EvraTo.Framework.Common.Services.INavigationContext navigationContext, Dictionary<string, object> parameter, string commandName, EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailRequest request = null) :
            base(navigationContext, false)
        {
            _commandName = commandName;
            _request = request;
        }
        #endregion

        protected override Task<ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel>>>
            GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, System.Threading.CancellationToken token)
        {
            return null;
        }

        /// <summary>
        /// A blank name shows all rows, "CriticalComponent" shows critical rows, and "ShowSpare"
        /// opens the spares screen. The comparison is ordinal and case-sensitive, any other name
        /// does nothing, and the name is cleared so it acts only once.
        /// </summary>
        private void SetDetails()
        {
            AddIsBusy();

            if (string.IsNullOrWhiteSpace(_commandName))
            {
                ShowAll();
            }

            else if (!string.IsNullOrWhiteSpace(_commandName) && _commandName.Equals("CriticalComponent"))
            {
                ShowCriticalComponent();

            }
            else if (!string.IsNullOrWhiteSpace(_commandName) && _commandName.Equals("ShowSpare"))
            {
                ShowSpares();
            }

            RemoveIsBusy();
            _commandName = null;
        }

        /// <summary>
        /// Navigates away without reloading and publishes -1 on the criticality token.
        /// </summary>
        private void ShowSpares()
        {
            if (_completeResult != null && _completeResult.Any())
            {
                ViewInsufficientSparesWorkOrder();
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<int>(-1, "CriticalFilterFromPMSLandingPageToken");
            }
        }

        private void ShowCriticalComponent()
        {
            if (_completeResult != null && _completeResult.Any())
            {
                // Set before the reload so that the request asks only for critical rows.
                _request.Criticality = 1;
             
                #region getListData
                // The load's task is not awaited, so the message below is sent while pages are
                // still being fetched.
                var filteredList = GetWorkBasketDetails();
                #endregion
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<int>(1, "CriticalFilterFromPMSLandingPageToken");
            }
        }
        /// <summary>
        /// The date range runs from the first to the last day of the current month, both at
        /// midnight; in a 30-day month that is day 1 to day 30.
        /// </summary>
        private void ViewInsufficientSparesWorkOrder()
        {
            List<string> jobTypeIds = _request.JobTypeIds;
            string vesselId = _request.VesselId;
            // Get start date of current month
            var today = DateTime.Now;
            var fromDate = new DateTime(today.Year, today.Month, 1);
            // Get end date of current month
            var toDate = fromDate.AddMonths(1).AddDays(-1);

            // Vessel and job types come from the shared request, but the four statuses are fixed
            // here and do not follow the request's own status filter.
            var parameter = new PMSNavigationParameter()
            {
                VesselId = vesselId,
                FromDate = fromDate,
                ToDate =toDate,
                StatusIds = new List<string>
                    {
                        EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Final),
                        EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Carried),
                        EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.OverdueAfterPass),
                        EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.OverdueAfterFail)                                
                    },
                JobTypeIds = jobTypeIds,
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateInsufficientSparesWorkOrderView(NavigationContext, parameter);


        }
        private void ShowAll()
        {
            if (_completeResult != null && _completeResult.Any())
            {
                // Empties the visible rows at once, before the reload starts.
                Clear();
                _request.Criticality = -1;
                #region getListData
                var result = GetWorkBasketDetails();
                #endregion

                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<int>(_request.Criticality, "CriticalFilterFromPMSLandingPageToken");
            }
        }
        /// <summary>
        /// Pages are fetched in order until the page number passes the first response's TotalPages.
        /// With TotalPages 3, pages 1, 2 and 3 are fetched; after page 3 the number becomes 4 and
        /// the loop ends. A response that is null or has a null Result sets the page count to 0,
        /// which stops the loop even after earlier pages have arrived.
        /// </summary>
        public async Task GetWorkBasketDetails()
        {
            Clear();

            AddIsBusy();
            #region CommandName Based
            var completeResult = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel>();
            // Installing a new staging collection makes this load the current one; an older load
            // that is still running then sees a different reference and adds none of its rows.
            _completeResult = completeResult;
            #endregion
            // Cancellation ends the loop either through the exception caught below or through the
            // IsCancellationRequested check in the loop condition.
            var token = CreateCurrentCancelationToken();

            var totalPages = default(int?);

            try
            {
                var pageRequest = new PagedRequest { PageNumber = 1, PageSize = 600 };
                var request = _request;
                // OfficeApproval is forced to -1 on every load, whatever value the caller set.
                request.OfficeApproval = -1;
                do
                {
                    request.PageNumber = pageRequest.PageNumber;
                    request.PageSize = pageRequest.PageSize;

                    var result = await VMService.DataService.SSMarineWorkBasketAPI.GetVesselWorkBasketDetail(request, token);

                    // Rows from each page are appended to the staging collection, while page and
                    // record totals are read only from the first successful page.
                    if (result != null && result.Result != null)
                    {
                        completeResult.AddRange(result.Result.Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.WorkBasketDetailResponseViewModel(x, NavigationContext)));

                        if (totalPages == null)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                            _totalWorkOrders = result.TotalRecords;
                            RaisePropertyChanged(() => TotalWorkOrders);
                        }
                    }
                    else totalPages = 0; ;
                    pageRequest.PageNumber++;

                }
                // Continues while the page count is known and not yet exceeded and no cancellation
                // has been requested.
                while ((totalPages != null && pageRequest.PageNumber <= totalPages)
                       && !token.IsCancellationRequested);
            }
            catch (OperationCanceledException)
            { }

            finally
            {
                RemoveIsBusy();
            }

            // The rows are added after busy is removed, and they are also added when the load was
            // cancelled partway, unless a newer load has started since.
            if (ReferenceEquals(completeResult, _completeResult))
            {
                AddRange(completeResult);
            }
        }
        /// <summary>
        /// Lists are emptied in place before their references are dropped, so any other holder of
        /// the same list objects sees them empty.
        /// </summary>
        public override void Cleanup()
        {
            if (_allCommand != null)
            {
                _allCommand = null;
            }
            if (_completeResult != null)
            {
                _completeResult.Clear();
                _completeResult = null;
            }

            if (_jobTypeIds != null)
            {
                _jobTypeIds.Clear();
                _jobTypeIds = null;
            }
            if (_workOrderStatusIds != null)
            {
                _workOrderStatusIds.Clear();
                _workOrderStatusIds = null;
            }
            if (_jobTypeDetail != null)
            {
                _jobTypeDetail.Clear();
                _jobTypeDetail = null;
            }

            base.Cleanup();
        }

        #region Command
        private GalaSoft.MvvmLight.Command.RelayCommand _allCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand AllCommand
        {
            // Commands are created lazily on first access and cached; they are built without a
            // can-execute predicate, so they are always enabled.
            get { return _allCommand ?? (_allCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowAll)); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _criticalComponentCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand CriticalComponentCommand
        {
            get
            {
                return _criticalComponentCommand ??
                       (_criticalComponentCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowCriticalComponent));
            }
        }
        private GalaSoft.MvvmLight.Command.RelayCommand _sparesCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SparesCommand
        {
            get
            {
                return _sparesCommand ??
                       (_sparesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowSpares));
            }
        }
        #endregion

    }
}
