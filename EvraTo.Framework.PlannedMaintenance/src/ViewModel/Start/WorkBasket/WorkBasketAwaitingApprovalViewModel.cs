/*
 * Runs the awaiting-approval work basket screen. One raw list of approval detail records is split
 * by GroupHeader into a vessel list and an office list. The row selected in either list decides,
 * by its Category, which tab view model is placed in Context. RefreshAsync builds everything from
 * a navigation parameter. A bool message sent under this instance's ID triggers RefreshData, which
 * resets the screen and fetches the records again for the same vessel. Each tab view model is
 * built on the first selection of its category and reused until the next reset. _initialLoad
 * decides whether the first row of the list matching the current view is selected automatically.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls;
using System.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    /// <summary>
    /// Both lists and all tab caches are rebuilt on every navigation or refresh message, so state
    /// kept in a tab lasts only until then.
    /// </summary>
    public class WorkBasketAwaitingApprovalViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only from the navigation parameter and passed into most tab constructors;
        /// RefreshData keeps them, so a re-fetch stays on the same vessel.
        /// </summary>
        private string _vesselId;
        private string _vesselName;

        /// <summary>
        /// Source for both side lists and for the check in Close; it is null after RefreshData
        /// until the service call returns.
        /// </summary>
        private List<PMSAwatingApprovalDetail> _awaitingApprovalDetails;
        /// <summary>
        /// Its Identifier is the key for the service re-fetch, and it is passed to the RWO and
        /// acknowledge tabs.
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Tab caches: a null field means the tab has not been built since the last reset, and the
        /// selection handlers build it on demand.
        /// </summary>
        private CounterReadingsTabViewModel _vesselCounterNotUpdated;
        private PendingRequestRescheduleTabViewModel _vesselPendingReschedule;
        private PendingRWOApprovalTabViewModel _vesselPendingRWOApproval;
        private PendingRequestJobTabViewModel _vesselPendingRequestJob;
        private PendingRequestComponentTabViewModel _vesselPendingRequestComponent;
        private AcknowledgeRejectedRWDTabViewModel _vesselAcknowledgeRejectedRWD;
        private AwaitingApprovalJobTabViewModel _officeAwaitingApprobalJob;
        private AwaitingApprovalRescheduleTabViewModel _officeAwaitingApprovalReschedule;
        private AwaitingApprovalRWOTabViewModel _officeAwaitingApprovalRWO;
        private AwaitingApprovalComponentTabViewModel _officeAwaitingApprovalComponent;
        private PlannedForWODetailTabViewModel _officePlannedForWODetail;

        /// <summary>
        /// Rows from records whose GroupHeader is "Vessel Pending Request", ordered by SortIndex.
        /// </summary>
        private SpecialisedObservableCollection<PMSAwatingApprovalDetailViewModel> _vesselApprovalDetail;
        public SpecialisedObservableCollection<PMSAwatingApprovalDetailViewModel> VesselApprovalDetail
        {
            get => _vesselApprovalDetail;
            set => Set(() => VesselApprovalDetail, ref _vesselApprovalDetail, value);
        }

        /// <summary>
        /// Rows from records whose GroupHeader is "Awaiting Office Approvals", ordered by
        /// SortIndex.
        /// </summary>
        private SpecialisedObservableCollection<PMSAwatingApprovalDetailViewModel> _awaitingOfficeApprovalDetail;
        public SpecialisedObservableCollection<PMSAwatingApprovalDetailViewModel> AwaitingOfficeApprovalDetail
        {
            get => _awaitingOfficeApprovalDetail;
            set => Set(() => AwaitingOfficeApprovalDetail, ref _awaitingOfficeApprovalDetail, value);
        }

        private bool _isSidePanelOpen = true;
        public bool IsSidePanelOpen
        {
            get => _isSidePanelOpen;
            set => Set(() => IsSidePanelOpen, ref _isSidePanelOpen, value);
        }

        /// <summary>
        /// Set to IsVesselView after each fill, and the office expander to its opposite, so the
        /// list for the current view is the one shown open.
        /// </summary>
        private bool _isVesselExpanderOpen;
        public bool IsVesselExpanderOpen
        {
            get => _isVesselExpanderOpen;
            set => Set(() => IsVesselExpanderOpen, ref _isVesselExpanderOpen, value);
        }

        private bool _isOfficeExpanderOpen;
        public bool IsOfficeExpanderOpen
        {
            get => _isOfficeExpanderOpen;
            set => Set(() => IsOfficeExpanderOpen, ref _isOfficeExpanderOpen, value);
        }



        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// The tab view model shown beside the lists; it is replaced by each selection that matches
        /// a known category and set to null at the start of RefreshAsync.
        /// </summary>
        private BaseViewModel _context;
        public BaseViewModel Context
        {
            get => _context;
            set => Set(() => Context, ref _context, value);
        }
        /// <summary>
        /// The bool message is registered under this instance's ID as token, so only senders that
        /// know that ID reach RefreshData; Cleanup removes the registration.
        /// </summary>
        public WorkBasketAwaitingApprovalViewModel() : base("Awaiting Approval", "Awaiting Approval", null)
        {
            Messenger.Default.Register<bool>(this, ID, RefreshData);

            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Parameters that are not a PMSNavigationParameter are ignored. The order matters: the
        /// records must be stored before InitialiseData reads them, and Initialise must create the
        /// new collections before rows are added to them.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is PMSNavigationParameter param)
            {
                ExtractParameter(param);

                // A repeat navigation starts from empty panels and no cached tabs.
                VesselApprovalDetail?.Cleanup();
                AwaitingOfficeApprovalDetail?.Cleanup();
                Initialise();
                Context = null;
                _officeAwaitingApprobalJob = null;
                _officeAwaitingApprovalReschedule = null;
                _officeAwaitingApprovalRWO = null;
                _officeAwaitingApprovalComponent = null;
                _officePlannedForWODetail = null;
                _vesselAcknowledgeRejectedRWD = null;
                _vesselCounterNotUpdated = null;
                _vesselPendingRequestComponent = null;
                _vesselPendingRequestJob = null;
                _vesselPendingReschedule = null;
                _vesselPendingRWOApproval = null;
                // Resetting this flag lets InitialiseData auto-select the first row again on this
                // navigation.
                _initialLoad = true;

                // The previous cancellation token is released and a new one taken before any
                // loading starts.
                ReleaseCurrentCancelationToken();

                var token = GetCurrentCancellationToken();
                // The header load is awaited, so the lists are filled only after it finishes or
                // fails.
                await GetVesselDetail(_vesselId);

                InitialiseData();

                IsVesselExpanderOpen = IsVesselView;
                IsOfficeExpanderOpen = !IsVesselView;
            }
        }


        /// <summary>
        /// Creates empty collections and attaches the selection handlers. RefreshAsync and
        /// RefreshData call it after cleaning up the old collections, and InitialiseData needs it
        /// to have run first because it skips a null collection.
        /// </summary>
        protected override void Initialise()
        {
            VesselApprovalDetail = new SpecialisedObservableCollection<PMSAwatingApprovalDetailViewModel>(NavigationContext);
            VesselApprovalDetail.OnSelectedItemChanged += VesselApprovalSelectionChanged;

            AwaitingOfficeApprovalDetail = new SpecialisedObservableCollection<PMSAwatingApprovalDetailViewModel>(NavigationContext);
            AwaitingOfficeApprovalDetail.OnSelectedItemChanged += OfficeApprovalSelectionChanged;
        }

        /// <summary>
        /// Closing is refused while any load has raised the busy state.
        /// </summary>
        public override bool CanClose() => !IsBusy;

        /// <summary>
        /// In vessel view, while any raw record still has the VesselAcknowledgeResetWO category, an
        /// alert is shown and the screen stays open. In office view, or once no such record exists,
        /// the base close runs.
        /// </summary>
        public override void Close()
        {
            if (IsVesselView && _awaitingApprovalDetails != null && _awaitingApprovalDetails.Any(x => x.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.VesselAcknowledgeResetWO)))
            {
                VMService.DialogService.Alert("Kindly Acknowledge Rejected Report Work Orders by Office.");
            }
            else
            {
                base.Close();
            }
        }
        #region Data Fetching

        private bool _initialLoad = true;

        /// <summary>
        /// Only reads the parameter; the caller decides when the collections are rebuilt.
        /// </summary>
        private void ExtractParameter(PMSNavigationParameter param)
        {
            _vesselId = param.VesselId;
            _vesselName = param.VesselName;

            _awaitingApprovalDetails = param.AwatingApprovalDetails;
            _selectedVessel = param.SelectedVessel;
        }

        /// <summary>
        /// Records are filtered by their exact GroupHeader text, ordered by SortIndex and wrapped
        /// in row view models. For example, vessel records with SortIndex 3, 1 and 2 appear as 1,
        /// 2, 3. A record with any other GroupHeader appears in neither list.
        /// </summary>
        private void InitialiseData()
        {
            if (_awaitingApprovalDetails != null && _awaitingApprovalDetails.Any())
            {
                if (_awaitingApprovalDetails.Any(x => x.GroupHeader == "Vessel Pending Request"))
                {
                    if (VesselApprovalDetail != null)
                    {
                        // AddRange appends, so a collection that still held rows would grow;
                        // callers always pass fresh collections from Initialise.
                        VesselApprovalDetail.AddRange(_awaitingApprovalDetails
                            .Where(x => x.GroupHeader == "Vessel Pending Request")
                            .OrderBy(x => x.SortIndex)
                            .Select(x => new PMSAwatingApprovalDetailViewModel(x, NavigationContext, false)));
                        // On the first fill in vessel view, the first vessel row is selected.
                        // Through VesselApprovalSelectionChanged this builds and shows its tab
                        // without a click.
                        if (_initialLoad && IsVesselView)
                        {
                            VesselApprovalDetail.SelectedItem = VesselApprovalDetail.FirstOrDefault();
                        }
                    }
                }

                if (_awaitingApprovalDetails.Any(x => x.GroupHeader == "Awaiting Office Approvals"))
                {
                    if (AwaitingOfficeApprovalDetail != null)
                    {
                        AwaitingOfficeApprovalDetail.AddRange(_awaitingApprovalDetails
                            .Where(x => x.GroupHeader == "Awaiting Office Approvals")
                            .OrderBy(x => x.SortIndex)
                            .Select(x => new PMSAwatingApprovalDetailViewModel(x, NavigationContext, false)));
                        // Same auto-selection for office view, which opens the first office row's
                        // tab.
                        if (_initialLoad && !IsVesselView)
                        {
                            AwaitingOfficeApprovalDetail.SelectedItem = AwaitingOfficeApprovalDetail.FirstOrDefault();
                        }
                    }
                }
            }
            // Cleared even when no records came back, so a later call will not auto-select until a
            // reset sets the flag again.
            _initialLoad = false;
        }

        /// <summary>
        /// A null selection is ignored; that is what arrives when the vessel handler clears this
        /// list. A non-null selection clears the vessel list first, so at most one list holds a
        /// selection. A category that matches no branch leaves Context unchanged.
        /// </summary>
        private void OfficeApprovalSelectionChanged(PMSAwatingApprovalDetailViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                if (VesselApprovalDetail != null)
                {
                    VesselApprovalDetail.SelectedItem = null;
                }
                if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.OfficeAwaitingApprobalJob))
                {
                    if (_officeAwaitingApprobalJob == null)
                    {
                        _officeAwaitingApprobalJob = new AwaitingApprovalJobTabViewModel(NavigationContext, _vesselId);
                        // The job and component tabs are only flagged IsRequested, and the
                        // reschedule tab is only constructed, while the RWO and planned tabs are
                        // told to load through RefreshList(true).
                        _officeAwaitingApprobalJob.IsRequested = true;
                    }
                    Context = _officeAwaitingApprobalJob;
                }
                else if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.OfficeAwaitingApprovalReschedule))
                {
                    if (_officeAwaitingApprovalReschedule == null)
                    {
                        _officeAwaitingApprovalReschedule = new AwaitingApprovalRescheduleTabViewModel(NavigationContext, _vesselId, null);
                    }
                    Context = _officeAwaitingApprovalReschedule;
                }
                else if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.OfficeAwaitingApprovalRWO))
                {
                    if (_officeAwaitingApprovalRWO == null)
                    {
                        // This tab receives this screen's ID, the same token under which
                        // RefreshData is registered.
                        _officeAwaitingApprovalRWO = new AwaitingApprovalRWOTabViewModel(NavigationContext, _vesselId, _vesselName, _selectedVessel, this.ID);
                        _officeAwaitingApprovalRWO.RefreshList(true);
                    }
                    Context = _officeAwaitingApprovalRWO;
                }
                else if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.OfficeAwaitingApprovalComponent))
                {
                    if (_officeAwaitingApprovalComponent == null)
                    {
                        _officeAwaitingApprovalComponent = new AwaitingApprovalComponentTabViewModel(NavigationContext, _vesselId);
                        _officeAwaitingApprovalComponent.IsRequested = true;
                    }
                    Context = _officeAwaitingApprovalComponent;
                }
                else if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.OfficePlannedForDetail))
                {
                    if (_officePlannedForWODetail == null)
                    {
                        // The planned tab is given UpdatePlannedForDetailCount, so it can write
                        // its work order count back into the matching office row.
                        _officePlannedForWODetail = new PlannedForWODetailTabViewModel(NavigationContext, _vesselId, UpdatePlannedForDetailCount);
                        _officePlannedForWODetail.RefreshList(true);
                    }
                    Context = _officePlannedForWODetail;
                }
            }
        }

        /// <summary>
        /// Mirrors the office handler. A non-null selection clears the office list and shows the
        /// tab for the row's category, building it on first use.
        /// </summary>
        private void VesselApprovalSelectionChanged(PMSAwatingApprovalDetailViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                if (AwaitingOfficeApprovalDetail != null)
                {
                    AwaitingOfficeApprovalDetail.SelectedItem = null;
                }
                if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.VesselAcknowledgeResetWO))
                {
                    if (_vesselAcknowledgeRejectedRWD == null)
                    {
                        _vesselAcknowledgeRejectedRWD = new AcknowledgeRejectedRWDTabViewModel(NavigationContext, _selectedVessel, this.ID);
                        // The acknowledge and counter tabs load at once through Refresh(null) when
                        // first built.
                        _vesselAcknowledgeRejectedRWD.Refresh(null);
                    }
                    Context = _vesselAcknowledgeRejectedRWD;
                }
                else if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.VesselCounterNotUpdated))
                {
                    if (_vesselCounterNotUpdated == null)
                    {
                        _vesselCounterNotUpdated = new CounterReadingsTabViewModel(NavigationContext, _vesselId);
                        _vesselCounterNotUpdated.Refresh(null);
                    }
                    Context = _vesselCounterNotUpdated;
                }
                else if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.VesselPendingReschedule))
                {
                    if (_vesselPendingReschedule == null)
                    {
                        _vesselPendingReschedule = new PendingRequestRescheduleTabViewModel(NavigationContext, _vesselId);
                    }
                    Context = _vesselPendingReschedule;
                }
                else if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.VesselPendingRWOApproval))
                {
                    if (_vesselPendingRWOApproval == null)
                    {
                        _vesselPendingRWOApproval = new PendingRWOApprovalTabViewModel(NavigationContext, _vesselId, _vesselName);
                        // The job listing is started but not awaited, so Context switches
                        // immediately while the listing loads.
                        _ = _vesselPendingRWOApproval.GetJobListing();

                    }
                    Context = _vesselPendingRWOApproval;
                }
                else if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.VesselPendingRequestJob))
                {
                    if (_vesselPendingRequestJob == null)
                    {
                        _vesselPendingRequestJob = new PendingRequestJobTabViewModel(NavigationContext, _vesselId);
                        // Like the office job and component tabs, these two pending-request tabs
                        // are only flagged IsRequested when built.
                        _vesselPendingRequestJob.IsRequested = true;
                    }
                    Context = _vesselPendingRequestJob;
                }
                else if (selectedItem.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.VesselPendingRequestComponent))
                {
                    if (_vesselPendingRequestComponent == null)
                    {
                        _vesselPendingRequestComponent = new PendingRequestComponentTabViewModel(NavigationContext, _vesselId);
                        _vesselPendingRequestComponent.IsRequested = true;
                    }
                    Context = _vesselPendingRequestComponent;
                }
            }

        }



        /// <summary>
        /// The header view model is created once and reused across refreshes; only its VesselId is
        /// changed before it reloads.
        /// </summary>
        private async Task GetVesselDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            // Busy is added and removed around the await, in a finally block so an exception
            // from RefreshDetail still lowers the counter.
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
        #endregion

        #region Message
        /// <summary>
        /// The bool payload is not read. Unlike RefreshAsync, this keeps the vessel fields and
        /// VesselHeaderDetail and does not reset Context, so the header stays while the lists are
        /// rebuilt from a new service call.
        /// </summary>
        private void RefreshData(bool obj)
        {
            if (_vesselApprovalDetail != null)
            {
                _vesselApprovalDetail.Cleanup();
                // The backing fields are cleared directly, and Initialise then assigns new
                // collections through the properties.
                _vesselApprovalDetail = null;
            }
            if (_awaitingOfficeApprovalDetail != null)
            {
                _awaitingOfficeApprovalDetail.Cleanup();
                _awaitingOfficeApprovalDetail = null;
            }
            if (_awaitingApprovalDetails != null)
            {
                // Clear empties the list object itself. On the first refresh after navigation,
                // that is the list that came in the navigation parameter.
                _awaitingApprovalDetails.Clear();
                _awaitingApprovalDetails = null;
            }

            _officeAwaitingApprobalJob = null;
            _officeAwaitingApprovalReschedule = null;
            _officeAwaitingApprovalRWO = null;
            _officeAwaitingApprovalComponent = null;
            _officePlannedForWODetail = null;

            _vesselAcknowledgeRejectedRWD = null;
            _vesselCounterNotUpdated = null;
            _vesselPendingRequestComponent = null;
            _vesselPendingRequestJob = null;
            _vesselPendingReschedule = null;
            _vesselPendingRWOApproval = null;
            _initialLoad = true;

            Initialise();
            // The fetch is started without awaiting, so the message handler returns before the
            // lists are refilled.
            _ = GetPMSAwatingApprovalDetailAsync();
        }

        /// <summary>
        /// Re-fetches the records only when the selected vessel has a non-blank Identifier.
        /// Otherwise the records stay null and InitialiseData adds no rows.
        /// </summary>
        private async Task GetPMSAwatingApprovalDetailAsync()
        {
            ReleaseCurrentCancelationToken();

            // The renewed token is passed to the service call, so a later refresh releases it
            // before taking its own.
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    _awaitingApprovalDetails = await VMService.DataService.VesselPMSService.GetPMSAwatingApprovalDetail(_selectedVessel.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs after RemoveIsBusy, so CanClose already allows closing while the rows are being
            // added.
            InitialiseData();
            IsVesselExpanderOpen = IsVesselView;
            IsOfficeExpanderOpen = !IsVesselView;
        }

        /// <summary>
        /// Called by the planned tab. If the office list has a row with the planned category, the
        /// first such row's RecordCount becomes the given value; for example, 5 sets that row to 5.
        /// If there is no such row, nothing changes.
        /// </summary>
        private void UpdatePlannedForDetailCount(int noOfWorkOrders)
        {
            if (AwaitingOfficeApprovalDetail != null && AwaitingOfficeApprovalDetail.Any(x => x.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.OfficePlannedForDetail)))
            {
                AwaitingOfficeApprovalDetail.FirstOrDefault(x => x.Category == EnumsHelper.GetKeyValue(AwaitingApprovalIdentification.OfficePlannedForDetail)).RecordCount = noOfWorkOrders;
            }
        }

        #endregion

        /// <summary>
        /// Releases both side lists, the header and the raw records, then removes the message
        /// registration before the base cleanup, so no refresh message can rebuild the lists
        /// afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselApprovalDetail != null)
            {
                _vesselApprovalDetail.Cleanup();
                _vesselApprovalDetail = null;
            }
            if (_awaitingOfficeApprovalDetail != null)
            {
                _awaitingOfficeApprovalDetail.Cleanup();
                _awaitingOfficeApprovalDetail = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_awaitingApprovalDetails != null)
            {
                _awaitingApprovalDetails.Clear();
                _awaitingApprovalDetails = null;
            }
            Messenger.Default.Unregister<bool>(this, ID, RefreshData);
            base.Cleanup();
        }
    }
}
