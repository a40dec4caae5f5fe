/*
 * Builds a side list of daily engine logbook entries for one vessel, with one item per calendar
 * day from ToDate back to FromDate. Setting VesselId, or calling SetParameters, starts
 * GetLogbookPrerequisites, which fetches the logbook's setup status and initiated date and then
 * calls Refresh. GetItems reads those stored prerequisites to mark each day selectable or to flag
 * the initiate-date text. When the logbook is generated but has no initiated date, users whose
 * security key grants permission are sent to the initiate-logbook navigation with a callback that
 * re-runs the fetch, and other users get an alert.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    public class EngineLogBookSideListViewModel : SideListViewModel<BaseScrollItem<VesselVoyagePreview>>
    {
        /// <summary>
        /// Set only by SetParameters; when it has a value, GetItems selects the item whose LogDate
        /// equals it instead of the first, newest item.
        /// </summary>
        private DateTime? _selectedDate;
        private DateTime _fromDate;

        public DateTime FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // Stripping the time and kind keeps the day loop in GetItems and the date equality
                // checks on whole dates; for example, 14:30 local becomes 00:00 unspecified.
                // Refresh runs only when Set reports a real change.
                value = DateTime.SpecifyKind(value.Date, DateTimeKind.Unspecified);

                if (Set(() => FromDate, ref _fromDate, value))
                {
                    Refresh();
                }

            }
        }
        private DateTime _toDate;
        public DateTime ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                value = DateTime.SpecifyKind(value.Date, DateTimeKind.Unspecified);
                // Same normalization as FromDate; ToDate is the first, newest day that GetItems
                // emits.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    Refresh();
                }
            }
        }
        private string _vesselId;

        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                if (Set(() => VesselId, ref _vesselId, value))
                {
                    // Empty or whitespace ids fetch nothing; the fetch is not awaited, so the
                    // setter returns at once.
                    if (!string.IsNullOrWhiteSpace(VesselId))
                    {
                        _ = GetLogbookPrerequisites();
                    }
                }
            }
        }

        /// <summary>
        /// Holds the last result of GetEngineLogBookInitiatedDate; while it is null, GetItems marks
        /// no day selectable and leaves InitiatedDate at default(DateTime).
        /// </summary>
        private EngineLogBookPrerequisites _logbookPrerequisites;
        private User _loggedInUser;
        /// <summary>
        /// Reset to false at the start of every prerequisite fetch and set to true once navigation
        /// to the initiate-logbook step starts.
        /// </summary>
        private bool _isInitiateDateNotSet;

        public bool IsInitiateDateNotSet
        {
            get
            {
                return _isInitiateDateNotSet;
            }
            set
            {
                Set(() => IsInitiateDateNotSet, ref _isInitiateDateNotSet, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }

        }

        /// <summary>
        /// Backing fields are assigned directly so no setter triggers Refresh during construction.
        /// With today as 10 Mar, the range is 8 Feb to 10 Mar, which gives 31 items.
        /// </summary>
        public EngineLogBookSideListViewModel(INavigationContext navigationContext) : base(navigationContext, "")
        {
            _toDate = DateTime.Now.Date;
            _fromDate = ToDate.AddDays(-30);
            _toDate = DateTime.SpecifyKind(_toDate, DateTimeKind.Unspecified);
            _fromDate = DateTime.SpecifyKind(_fromDate, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Assigning VesselId through the property here starts a prerequisite fetch at design time.
        /// </summary>
        public EngineLogBookSideListViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            _toDate = DateTime.Now.Date;
            _fromDate = ToDate.AddDays(-30);
            VesselId = "GLAS00000432";
        }

        protected override async Task<ScrollResult<System.Collections.Generic.List<BaseScrollItem<VesselVoyagePreview>>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Awaiting a completed task keeps the signature async; the items themselves are built
            // synchronously.
            await Task.FromResult<object>(null);

            var engineLogDetails = new System.Collections.Generic.List<BaseScrollItem<VesselVoyagePreview>>();

            var dt = ToDate;
            // Walks backwards a day at a time, inclusive of both ends, so the list is newest
            // first. It yields nothing if FromDate is after ToDate or either bound is
            // DateTime.MinValue. The paging request is not consulted.
            while (FromDate.Date <= dt.Date && FromDate.Date != DateTime.MinValue && ToDate.Date != DateTime.MinValue)
            {
                var engineLogDetail = new BaseScrollItem<VesselVoyagePreview>(new VesselVoyagePreview(), NavigationContext);
                engineLogDetail.Entity.LogDate = dt;
                engineLogDetail.Entity.VesselId = VesselId;
                // A day is selectable only when an initiated date is known and the day falls on or
                // after it; with an initiated date of 5 Mar, 4 Mar stays unselectable.
                engineLogDetail.Entity.IsLogDateSelectable = _logbookPrerequisites != null && _logbookPrerequisites.InitiatedDate.HasValue && dt.Date >= _logbookPrerequisites.InitiatedDate.Value.Date;
                engineLogDetail.Entity.InitiatedDate = _logbookPrerequisites == null || !_logbookPrerequisites.InitiatedDate.HasValue
                    ? default(DateTime)
                    : _logbookPrerequisites.InitiatedDate.Value.Date;

                // The flag needs a generated logbook, no initiated date and a granted permission;
                // the security key is checked again for each day.
                if (_logbookPrerequisites != null && _logbookPrerequisites.LogBookStatus == LogbookSetupStatus.Generated && !_logbookPrerequisites.InitiatedDate.HasValue && this.VMService.ModuleService.GetSecurityKey("EngineLogBook", "DA443F53-9989-4998-B5D6-4AC7B859239B").Permission)
                {
                    engineLogDetail.Entity.ShowInitiatedDateText = true;
                }

                engineLogDetails.Add(engineLogDetail);
                dt = dt.AddDays(-1);
            }

            // If _selectedDate lies outside the built range, no item matches and SelectedItem
            // becomes null.
            if (_selectedDate.HasValue)
            {
                SelectedItem = engineLogDetails.FirstOrDefault(x => x.Entity != null && x.Entity.LogDate == _selectedDate.Value);
            }
            else
            {
                SelectedItem = engineLogDetails.FirstOrDefault();
            }

            // Both the page size and the total are the item count, with a floor of 15; 31 items
            // give 31 and 2 items give 15. The result describes a single page.
            var totalRecordsPageSize = engineLogDetails.Count > 15 ? engineLogDetails.Count : 15;
            return new ScrollResult<System.Collections.Generic.List<BaseScrollItem<VesselVoyagePreview>>>(engineLogDetails, 1, totalRecordsPageSize, totalRecordsPageSize, 1);
        }

        private async Task GetLogbookPrerequisites()
        {
            // The previous token is released before a new one is created and passed to the service
            // call.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            IsInitiateDateNotSet = false;

            if (_loggedInUser == null)
            {
                _loggedInUser = await VMService.UserSessionData.GetCurrentUser();
            }

            _logbookPrerequisites = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookInitiatedDate(VesselId, cancelToken);

            // Each branch ends in Refresh so GetItems sees the new prerequisites; a null result or
            // any status other than Generated shows an alert instead.
            if (_logbookPrerequisites != null && _logbookPrerequisites.LogBookStatus == LogbookSetupStatus.Generated)
            {
                if (_logbookPrerequisites.InitiatedDate.HasValue)
                {
                    Refresh();
                }
                else
                {
                    if (VMService.ModuleService.GetSecurityKey("EngineLogBook", "DA443F53-9989-4998-B5D6-4AC7B859239B").Permission)
                    {
                        // The callback re-runs this method, which lets the list pick up the
                        // initiated date once it has been set.
                        VMService.ModuleNavigationService.EngineLogBook.NavigateInitiateLogbook(
                            NavigationContext, VesselId, async () => await GetLogbookPrerequisites());
                        IsInitiateDateNotSet = true;
                        await GetVesselHeader();

                        Refresh();
                    }
                    else
                    {
                        VMService.DialogService.Alert("Logbook cannot be accessed because the start date has not been set.");
                        Refresh();

                    }
                }
            }
            else
            {
                VMService.DialogService.Alert("Logbook has not been generated for this vessel.");
                Refresh();

            }
        }

        private async Task GetVesselHeader()
        {
            // The header view model is created once and reused; only its VesselId changes on later
            // calls.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = VesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Writes the backing fields and raises change notifications by hand, which bypasses the
        /// setters' Refresh and fetch logic, then starts one fetch. For example, 10 Mar 15:00 gives
        /// FromDate 10 Mar and ToDate 11 Mar, two items, with 10 Mar selected.
        /// </summary>
        public void SetParameters(string vesselId, DateTime fromDate)
        {
            _vesselId = vesselId;
            RaisePropertyChanged(() => VesselId);

            _selectedDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
            _fromDate = _selectedDate.Value;
            RaisePropertyChanged(() => FromDate);

            _toDate = _fromDate.AddDays(1);
            RaisePropertyChanged(() => ToDate);

            _ = GetLogbookPrerequisites();
        }

        /// <summary>
        /// Starts the navigation without awaiting it, so callers return immediately.
        /// </summary>
        public void NavigateToSetInitailData()
        {
            _ = NavigateToSetInitailDataAsync();
        }

        private async Task NavigateToSetInitailDataAsync()
        {
            // Same sequence as the permission branch of GetLogbookPrerequisites, but no security
            // key is checked here.
            VMService.ModuleNavigationService.EngineLogBook.NavigateInitiateLogbook(NavigationContext, VesselId, async () => await GetLogbookPrerequisites());
            IsInitiateDateNotSet = true;
            await GetVesselHeader();

            Refresh();
        }

        public override void Cleanup()
        {
            // The header view model is cleaned up and dropped before the base class cleanup runs.
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            base.Cleanup();
        }
    }
}
