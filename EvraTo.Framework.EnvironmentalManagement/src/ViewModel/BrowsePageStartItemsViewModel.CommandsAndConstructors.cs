/*
 * Backs a paged side list of vessel discharge records, with lazily created commands to approve,
 * sign off, view the log of and reopen each record book (ORB Part B, garbage, sewage, ODS and its
 * annexure, water ballast), plus submit and copy. The real constructor subscribes to Messenger
 * tokens; the design-time constructor only fills sample rows. GetItems builds one filter request
 * from _startParameter, the filter lists and SideFilter dates, calls SetDischargeStatistic, then
 * fetches one page and wraps each response row in a view model. When the last page arrives it
 * picks SelectedItem, using the pending _dischargeId and _dischargeType pair once and then
 * clearing it. Nothing loads until _startParameter has a MenuItem.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.DataServices.Shared;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Each command property builds its RelayCommand on the first get and caches it in its
        /// backing field. Every later get, and so every binding, shares one instance whose
        /// CanExecute calls the paired Can method.
        /// </summary>
        public RelayCommand ApproveORBPartBCommand
        {
            get
            {
                return _approveORBPartBCommand ??
                       (_approveORBPartBCommand = new RelayCommand(ApproveORBPartB, CanApprovePartB));
            }
        }

        public RelayCommand LogSignOffORbPartBCommand
        {
            get
            {
                return _logSignOffORBPartBCommand ??
                       (_logSignOffORBPartBCommand = new RelayCommand(LogSignOffORBPartB, CanLogSignOffORBPartB));
            }
        }

        /// <summary>
        /// The log-view commands for ORB Part B, garbage, sewage and ODS all run the same LogView
        /// and CanLogView pair, so a change to either method affects all four.
        /// </summary>
        public RelayCommand LogViewORBPartBCommand
        {
            get
            {
                return _logViewORBPartBCommand ??
                       (_logViewORBPartBCommand = new RelayCommand(LogView, CanLogView));
            }
        }

        public RelayCommand ReopenORBPartBCommand
        {
            get
            {
                return _reopenORBPartBCommand ??
                       (_reopenORBPartBCommand = new RelayCommand(ReopenORBPartB, CanReopenORBPartB));
            }
        }

        #region ApproveGarbageRBCommand

        /// <summary>
        /// The garbage commands follow the same pattern, each with its own execute and can-execute
        /// methods except the shared log view.
        /// </summary>
        public RelayCommand ApproveGarbageRBCommand
        {
            get
            {
                return _approveGarbageRBCommand ??
                       (_approveGarbageRBCommand = new RelayCommand(ApproveGarbageRB, CanApproveGarbageRB));
            }
        }

        public RelayCommand LogSignOffGarbageRBCommand
        {
            get
            {
                return _logSignOffGarbageRBCommand ??
                   (_logSignOffGarbageRBCommand = new RelayCommand(LogSignOffGarbageRB, CanLogSignOffGarbageRB));
            }
        }

        public RelayCommand LogViewGarbageRBCommand
        {
            get
            {
                return _logViewGarbageRBCommand ??
                       (_logViewGarbageRBCommand = new RelayCommand(LogView, CanLogView));
            }
        }

        public RelayCommand ReopenGarbageRBCommand
        {
            get
            {
                return _reopenGarbageRBCommand ??
                       (_reopenGarbageRBCommand = new RelayCommand(ReopenGarbageRB, CanReopenGarbageRB));
            }
        }

        #endregion ApproveGarbageRBCommand

        #region ApproveSewageRBCommand

        public RelayCommand ApproveSewageRBCommand
        {
            get
            {
                return _approveSewageRBCommand ??
                       (_approveSewageRBCommand = new RelayCommand(ApproveSewageRB, CanApproveSewageRB));
            }
        }

        public RelayCommand LogSignOffSewageRBCommand
        {
            get
            {
                return _logSignOffSewageRBCommand ??
                       (_logSignOffSewageRBCommand = new RelayCommand(LogSignOffSewageRB, CanLogSignOffSewageRB));
            }
        }

        public RelayCommand LogVieSewageRBCommand
        {
            get
            {
                return _logViewSewageRBCommand ??
                       (_logViewSewageRBCommand = new RelayCommand(LogView, CanLogView));
            }
        }

        public RelayCommand ReopenSewageRBCommand
        {
            get
            {
                return _reopenSewageRBCommand ??
                       (_reopenSewageRBCommand = new RelayCommand(ReopenSewageRB, CanReopenSewageRB));
            }
        }

        #endregion ApproveSewageRBCommand

        #region ODS Commands
        public RelayCommand ApproveODSRBCommand
        {
            get
            {
                return _approveODSRBCommand ??
                       (_approveODSRBCommand = new RelayCommand(ApproveODSRB, CanApproveODSRB));
            }
        }
        /// <summary>
        /// The ODS annexure has its own approve, sign-off, log-view and reopen methods, separate
        /// from the main ODS record book commands.
        /// </summary>
        public RelayCommand ApproveODSRBAnnexureCommand
        {
            get
            {
                return _approveODSRBAnnexureCommand ??
                       (_approveODSRBAnnexureCommand = new RelayCommand(ApproveODSRBAnnexure, CanApproveODSRBAnnexure));
            }
        }

        public RelayCommand LogSignOffODSRBCommand
        {
            get
            {
                return _logSignOffODSRBCommand ??
                   (_logSignOffODSRBCommand = new RelayCommand(LogSignOffODSRB, CanLogSignOffODSRB));
            }
        }

        public RelayCommand LogSignOffODSRBAnnexureCommand
        {
            get
            {
                return _logSignOffODSRBAnnexureCommand ??
                   (_logSignOffODSRBAnnexureCommand = new RelayCommand(LogSignOffODSRBAnnexure, CanLogSignOffODSRBAnnexure));
            }
        }

        public RelayCommand LogVieODSRBCommand
        {
            get
            {
                return _logViewODSRBCommand ??
                       (_logViewODSRBCommand = new RelayCommand(LogView, CanLogView));
            }
        }
        /// <summary>
        /// The annexure log view uses LogViewAnnexure and CanLogViewAnnexure, not the shared
        /// LogView pair.
        /// </summary>
        public RelayCommand LogVieODSRBAnnexureCommand
        {
            get
            {
                return _logViewODSRBAnnexureCommand ??
                       (_logViewODSRBAnnexureCommand = new RelayCommand(LogViewAnnexure, CanLogViewAnnexure));
            }
        }


        public RelayCommand ReopenODSRBAnnexureCommand
        {
            get
            {
                return _reopenODSRBAnnexureCommand ??
                       (_reopenODSRBAnnexureCommand = new RelayCommand(ReopenODSRBAnnexure, CanReopenODSRBAnnexure));
            }
        }

        public RelayCommand ReopenODSRBCommand
        {
            get
            {
                return _reopenODSRBCommand ??
                       (_reopenODSRBCommand = new RelayCommand(ReopenODSRB, CanReopenODSRB));
            }
        }
        #endregion

        #region ApproveWaterBallastCommand

        public RelayCommand ApproveWaterBallastCommand
        {
            get
            {
                return _approveWaterBallastCommand ??
                       (_approveWaterBallastCommand = new RelayCommand(ApproveWaterBallast, CanApproveWaterBallast));
            }
        }

        public RelayCommand LogSignOffWaterBallastCommand
        {
            get
            {
                return _logSignOffWaterBallastCommand ??
                    (_logSignOffWaterBallastCommand = new RelayCommand(LogSignOffWaterBallast, CanLogSignOffWaterBallast));
            }
        }

        /// <summary>
        /// Water ballast uses its own LogViewWaterBallast pair rather than the shared LogView.
        /// </summary>
        public RelayCommand LogViewWaterBallastCommand
        {
            get
            {
                return _logViewWaterBallastCommand ??
                       (_logViewWaterBallastCommand = new RelayCommand(LogViewWaterBallast, CanLogViewWaterBallast));
            }
        }

        public RelayCommand ReopenWaterBallastCommand
        {
            get
            {
                return _reopenWaterBallastCommand ??
                       (_reopenWaterBallastCommand = new RelayCommand(ReopenWaterBallast, CanReopenWaterBallast));
            }
        }

        #endregion ApproveWaterBallastCommand

        public RelayCommand SubmitDischargeCommand
        {
            get
            {
                return _submitDischargeCommand ??
                       (_submitDischargeCommand = new RelayCommand(Submit, CanSubmit));
            }
        }

        public RelayCommand CopyCommand
        {
            get
            {
                return _copyCommand ??
                       (_copyCommand = new RelayCommand(Copy, CanCopy));
            }
        }

        /// <summary>
        /// The tokens built from ID reach only this instance. The plain string tokens reach every
        /// instance registered with that token. DischargeEntityChangeMessage has no token, so every
        /// message of that type sent without a token arrives here.
        /// </summary>
        public BrowsePageStartItemsViewModel(INavigationContext context) : base(context, "Environment Manager")
        {
            AutoPage = true;
            Messenger.Default.Register<EnvironmentalManagementParameter>(this, "NavigateCopyToken", NavigateToCopyGarbage);
            Messenger.Default.Register<EnvironmentLandingPageDetails>(this, ID + "RefreshSideList", RefreshSideList);
            Messenger.Default.Register<DischargeEntityChangeMessage>(this, OnDischargeEntityChangeRefreshCollection);
            // The interpolated string has no holes, so it is the same token as the literal
            // "RefreshEnvBrowsePage".
            Messenger.Default.Register<bool>(this, $"RefreshEnvBrowsePage", RefreshList);
            Messenger.Default.Register<string>(this, ID + "NavigateService", NavigateServiceView);
            Messenger.Default.Register<string>(this, ID + "NavigateDefectRWD", NavigateDefectRwd);
            Messenger.Default.Register<EnvironmentalManagementParameter>(this, "EnvLogBookDateChange", RefreshEnvLogBook);
            Messenger.Default.Register<ChangeWasteDischargeStatusRequest>(this, "SubmitForApprovalToken", SubmitForApproval);
            Messenger.Default.Register<DeleteWasteDischargeRecordRequest>(this, ID + "Delete", DeleteFinal);
            Messenger.Default.Register<List<VesselOrderSearchResponseViewModel>>(this, ID + "LinkRequisition", OnRequisitionLinked);
            // These two tokens are built from NavigationContext.ID rather than ID.
            Messenger.Default.Register<EnvironmentalManagementParameter>(this, NavigationContext.ID + Constants.ODSGasLandingLogConfirmView, NavigateToODSGasLandingLogConfirmView);
            Messenger.Default.Register<EnvironmentalManagementParameter>(this, NavigationContext.ID + Constants.ODSGasLandingLogView, NavigateToODSGasLandingLogView);
        }

        /// <summary>
        /// The parameterless constructor runs on a design context. It adds rows only when
        /// IsInDesignMode is true; otherwise the list starts empty.
        /// </summary>
        public BrowsePageStartItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Environment Manager")
        {
            if (IsInDesignMode)
            {
                // The four sample rows cover automatic and manual methods, the ODS, GTG and
                // ChemicalTanker types, one row with approver names and one marked deleted.
                Add(new VesselDischargeDetailsResponseViewModel(new VesselDischargeDetailsResponse
                {
                    DischargeMethod = DischargeMethod.Automatic,
                    DischargeType = DischargeType.ODS,
                    StartDate = DateTime.Now,
                    CategoryDesc = DischargeWasteType.Incinerator.GetDescription()
                },NavigationContext));

                Add(new VesselDischargeDetailsResponseViewModel(new VesselDischargeDetailsResponse
                {
                    DischargeMethod = DischargeMethod.Automatic,
                    DischargeType = DischargeType.ODS,
                    StartDate = DateTime.Now,
                    CategoryDesc = DischargeWasteType.Incinerator.GetDescription(),
                    ApproverFirstName = "First Name",
                    ApproverLastName = "Last Name"
                }, NavigationContext));

                Add(new VesselDischargeDetailsResponseViewModel(new VesselDischargeDetailsResponse
                {
                    DischargeMethod = DischargeMethod.Manual,
                    DischargeType = DischargeType.GTG,
                    StartDate = DateTime.Now,
                    CategoryDesc = DischargeWasteType.Incinerator.GetDescription()

                }, NavigationContext));

                Add(new VesselDischargeDetailsResponseViewModel(new VesselDischargeDetailsResponse
                {
                    DischargeMethod = DischargeMethod.Automatic,
                    DischargeType = DischargeType.ChemicalTanker,
                    StartDate = DateTime.Now,
                    CategoryDesc = DischargeWasteType.Incinerator.GetDescription()
                },NavigationContext){IsDeleted = true});
            }
        }

        /// <summary>
        /// These callbacks start as null, so each must be assigned before anything invokes it.
        /// </summary>
        private Action OnTotalDischargeCountSelected = null;
        private Action OnAtSeaDischargeCountSelected = null;
        private Action OnAtPortDischargeCountSelected = null;

        /// <summary>
        /// Returns one page for the scroll list. It returns EmptyResult when there is no MenuItem,
        /// when the fetch is cancelled, or when the page has no rows.
        /// </summary>
        protected override async Task<ScrollResult<List<VesselDischargeDetailsResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var serviceRequest = new VesselDischargeDetailsRequest();
            PagedResponse<List<VesselDischargeDetailsResponse>> response = null;
            // Without a MenuItem no service call is made and the empty result is returned.
            if ( _startParameter.MenuItem != null)
            {
                serviceRequest.VesselId = _startParameter.MenuItem.Identifier;

                // DischargeTypeCodes is filled only when _eventTypeList has entries. Otherwise the
                // request keeps its default value.
                if (_eventTypeList != null && _eventTypeList.Any())
                {
                    // For the Oil logbook, an empty or null EventTypeIdList sends every
                    // DischargeEventCode in _eventTypeList; otherwise the chosen IDs are
                    // converted, so ["3","7"] becomes [3, 7]. Other logbooks use the parameterless
                    // GetSelectetDischargeTypes overload.
                    serviceRequest.DischargeTypeCodes = _startParameter.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Oil)
                            ? EventTypeIdList == null || !EventTypeIdList.Any()
                                ? _eventTypeList.Select(t => t.DischargeEventCode).ToList()
                                : GetSelectetDischargeTypes(EventTypeIdList)
                            : GetSelectetDischargeTypes();
                }
                serviceRequest.StatusIds = GetSelectedStatusIds();
                serviceRequest.Inactive = GetInactiveStatus();
                serviceRequest.AttachmentRequired = AttachmentRequired;
                serviceRequest.DischargeMethod = _dischargeMethod;

                // The range spans whole days: FromDate is cut to midnight, and ToDate is moved to
                // 23:59:59 of its own day. A ToDate of 08:00 on day D therefore sends D at
                // 23:59:59, so records later that day still match.
                if (SideFilter != null)
                {
                    serviceRequest.StartDate = new DateTime(SideFilter.FromDate.Year, SideFilter.FromDate.Month,
                        SideFilter.FromDate.Day);
                    serviceRequest.EndDate = new DateTime(SideFilter.ToDate.Year, SideFilter.ToDate.Month,
                        SideFilter.ToDate.Day, 23, 59, 59);
                }

                // The statistics request copies the vessel, type codes, statuses, inactive flag
                // and dates. It sets DischargeMethod to null and leaves AttachmentRequired unset,
                // so those two filters do not narrow the counts. It is started before the page
                // fetch and gets the same token.
                var tasks = SetDischargeStatistic(new VesselDischargeDetailsRequest
                {
                    VesselId = serviceRequest.VesselId,
                    DischargeTypeCodes = serviceRequest.DischargeTypeCodes,
                    StatusIds = serviceRequest.StatusIds,
                    Inactive = serviceRequest.Inactive,
                    DischargeMethod = null,
                    StartDate = serviceRequest.StartDate,
                    EndDate = serviceRequest.EndDate
                },token);

                // A cancelled fetch is swallowed and leaves response null, so the method falls
                // through to the empty result. Other exceptions propagate to the caller.
                try
                {
                    // CorePagedRequest pairs the scroll paging data with the filter request for
                    // the core API call.
                    var corePageRequest = new CorePagedRequest<VesselDischargeDetailsRequest>(request, serviceRequest);

                    response =
                            await VMService.DataService.VesselServiceCoreAPI.GetVesselDischargeDetailsPaged(corePageRequest, token);
                }
                catch (OperationCanceledException)
                {
                }

                // A null response, a null Result and an empty Result all take the same
                // empty-result path.
                if (response != null &&
                        response.Result != null &&
                    response.Result.Any())
                {
                    // Each row gets the current vessel, the logbook type and this list's ID as
                    // ParentNavId. Its tank type list and template id are computed from that row's
                    // own response.
                    var data = response.Result.Select(x => new VesselDischargeDetailsResponseViewModel(x, NavigationContext)
                    {
                        SelectedVessel = _startParameter.MenuItem,
                        LogbookTypeId = _startParameter.LogbookTypeId,
                        ParentNavId = ID,
                        TankTypeList = SetTankTypeLists(x),
                        TemplateId = GetTemplateId(x)
                    }).ToList();

                    // Selection runs only when the reported page number equals the total page
                    // count. With three pages this is when page 3 loads; with one page, on the
                    // first load.
                    if (response.TotalPages == response.PageNumber && data != null)
                    {
                        // A targeted selection needs both a non-blank _dischargeId and a
                        // _dischargeType value. If either is missing, the first row is selected
                        // instead.
                        if (!string.IsNullOrWhiteSpace(_dischargeId) && _dischargeType.HasValue)
                        {
                            // When earlier pages are already in Items the pending record is
                            // searched there first; the page just fetched is searched when Items
                            // holds no match, so a record only on this last page is still found.
                            SelectedItem = (Items != null && Items.Any()
                                ? Items.FirstOrDefault(entity =>
                                    entity.DischargeId == _dischargeId &&
                                    entity.DischargeType == _dischargeType.Value)
                                : null) ?? data.FirstOrDefault(entity =>
                                    entity.DischargeId == _dischargeId &&
                                    entity.DischargeType == _dischargeType.Value);

                            // If the pending record is in neither Items nor this page, selection
                            // falls back to the first row already listed, or else the first row of
                            // this page.
                            if (SelectedItem == null)
                            {
                                SelectedItem = Items != null && Items.Any() ? Items.FirstOrDefault() : data.FirstOrDefault();
                            }

                            // The pending pair is cleared after one use, so later reloads do not
                            // jump back to that record.
                            _dischargeId = null;
                            _dischargeType = null;
                        }
                        else
                        {
                            // Rows already in Items take precedence, so the selection stays at the
                            // top of the list rather than moving to the newly fetched page.
                            SelectedItem = Items != null && Items.Any() ? Items.FirstOrDefault() : data.FirstOrDefault();
                        }
                    }

                    // The paging numbers come from the response as reported, so the scroll list
                    // can decide whether more pages remain.
                    return new ScrollResult<List<VesselDischargeDetailsResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            return ScrollResult<List<VesselDischargeDetailsResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// _dischargeId and _dischargeType together name a record to select when loading reaches
        /// the last page; GetItems reads and clears them.
        /// </summary>
        private string _dischargeId = null;
        private DischargeType? _dischargeType = null;
        /// <summary>
        /// _dischargeMethod is sent as the method filter on page requests, while the statistics
        /// request always sends null.
        /// </summary>
        private DischargeMethod? _dischargeMethod = null;
        /// <summary>
        /// This public callback starts as null and is not invoked in this part of the class.
        /// </summary>
        public Action OnStartDatePopupClosed = null;

        /// <summary>
        /// _startParameter must be set before GetItems runs, because GetItems reads MenuItem and
        /// LogbookTypeId from it.
        /// </summary>
        private EnvironmentalManagementParameter _startParameter = null;
        /// <summary>
        /// Each ID string is parsed with Convert.ToInt32. A null entry becomes 0, and a non-numeric
        /// entry throws FormatException, which aborts the page load.
        /// </summary>
        private List<int> GetSelectetDischargeTypes(List<string> eventTypeIdList)
        {
            return eventTypeIdList.Select(obj => Convert.ToInt32(obj)).ToList();
        }
    }
}
