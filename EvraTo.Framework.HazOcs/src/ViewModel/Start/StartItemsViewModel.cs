/*
 * Shows a pageable list of hazardous-occurrence reports for one vessel and runs the actions that
 * can be taken on the selected report: send, close, reopen, delete, restore and print. Refresh
 * runs a fixed sequence: it reads the start parameter, builds the filters, loads the vessel header
 * and attributes, and loads the user's roles, and then the base refresh pages in rows through
 * GetItems. Changing the selection clears the action menu and starts three parallel lookups:
 * control rights, applicable workflow and sign-off details. The Can* checks and the close flow
 * read the fields those lookups set, together with _isVesselInManagement. Constructor Messenger
 * registrations drive reloads and navigation from other views. The write operations share one
 * tracked cancellation token, so starting one cancels another that is still running.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.HazOcs.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using System.Threading;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using System.Dynamic;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;


namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    public sealed class StartItemsViewModel : SideListViewModel<HazOccPreviewResponseViewModel>
    {
        /// <summary>
        /// Current user from the session. Its PrimaryRole supplies the role id that the close flow
        /// compares with the workflow's closure roles.
        /// </summary>
        private User _user;
        /// <summary>
        /// Roles mapped to the user by the shared API. The first primary mapping is the fallback
        /// when the user record has no primary role.
        /// </summary>
        private List<MappingDetails> _mappings;
        /// <summary>
        /// Status keys returned as control rights for the selected report. CanCloseReport,
        /// CanSubmitForReview and CanReopen look for the Closed, Send and ReOpen keys in this list.
        /// It is emptied at the start of every rights load.
        /// </summary>
        private List<string> _availableActionRights;
        /// <summary>
        /// Identifier to reselect after the next reload. GetItems clears it only when the row is
        /// found in the loaded page, so an id that is not on that page stays for a later load.
        /// </summary>
        private string _reportId;
        /// <summary>
        /// Incident filter for the query. Its UserMenuItem identifier is the vessel id sent to the
        /// preview service, and its IncidentDeleted flag chooses deleted or live reports.
        /// </summary>
        private IncidentFilter _filter;
        /// <summary>
        /// Parameter passed to the last Refresh. FilterChanged and ResetFilter change it in place
        /// and pass it back to Refresh.
        /// </summary>
        private HazOcsParameter _startParameter;
        /// <summary>
        /// First vessel id of the start filter. The header, attribute, side-filter and dialog calls
        /// use it, while the list query takes its vessel from _filter.UserMenuItem.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Start of the date range. It comes from the start filter first; FilterChanged then takes
        /// it from the side filter panel.
        /// </summary>
        private DateTime _startDate;
        /// <summary>
        /// End of the date range, stored as a date. GetHazOccsPreviewRequest extends it to 23:59 of
        /// that day.
        /// </summary>
        private DateTime _endDate;
        /// <summary>
        /// Incident ids that narrow only the first load. GetItems sets this to null in its finally
        /// block.
        /// </summary>
        private List<string> _incidentIds;
        private string _vesselName;
        /// <summary>
        /// Starts false, so the create, delete, close, send, reopen and restore checks deny until
        /// GetVesselHeaderDetail finds an active management period. When no vessel detail comes
        /// back, the previous value stays.
        /// </summary>
        private bool _isVesselInManagement;
        /// <summary>
        /// GetVesselAccessList overwrites this on every Refresh, in both of its branches. The
        /// initial true is only seen before the first Refresh completes.
        /// </summary>
        private bool _hasAccessToMedicalManager = true;
        /// <summary>
        /// Copied onto the row that is reselected through _reportId.
        /// </summary>
        private bool _isFromPendingActions;
        /// <summary>
        /// Workflow for the selected report's type and severity. Its NoOfApprovalsRequired value
        /// chooses the single or multiple approval path when closing.
        /// </summary>
        private HazOccApplicableWorkflowDetail _applicableWorkflowDetail;
        /// <summary>
        /// Workflow roles mapped to the Closed status. The user's primary role must be in this list
        /// before a close can start.
        /// </summary>
        private List<HazOccApplicableWorkflowRoles> _hazoccApplicableWorkflowRoles;
        /// <summary>
        /// Sign-offs already recorded for the selected report. How many there are, and which role
        /// signed, decide the close branch.
        /// </summary>
        private List<HazoccReportCompletedByUserDetail> _hazoccReportCompletedByUserDetails;
        /// <summary>
        /// Role id compared with the closure roles and with the role of the single recorded signer.
        /// </summary>
        private string _loggedInUserPrimaryRoleId;

        #region "public properties"
        /// <summary>
        /// Side filter panel. It is created once by InitialiseSideFilters with FilterChanged as its
        /// change callback, and ResetFilter drops it so it is built again.
        /// </summary>
        private SideFilterViewModel _sideFilters;
        public SideFilterViewModel SideFilters
        {
            get { return _sideFilters; }
            set { Set(() => SideFilters, ref _sideFilters, value); }
        }

        private MenuItem _reports;
        public MenuItem Reports
        {
            // Built on the first read only. Cleanup clears the field, so a later read builds a new
            // menu.
            get { return _reports ?? (_reports = GetReports()); }
            set { Set(() => Reports, ref _reports, value); }
        }

        /// <summary>
        /// Progress of the running export. CreateProgess makes one and CleanupProgess drops it.
        /// </summary>
        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }
        /// <summary>
        /// Actions for the selected report. It is null between a selection change and the end of
        /// the rights load.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _reportActions;
        public SpecialisedObservableCollection<MenuItem> ReportActions
        {
            get { return _reportActions; }
            set { Set(() => ReportActions, ref _reportActions, value); }
        }

        private MenuItem _refreshHazocsList;
        public MenuItem RefreshHazocsList
        {
            // Built on the first read and there is no setter.
            get { return _refreshHazocsList ?? (_refreshHazocsList = GetRefresh()); }
        }

        private RelayCommand _closeReportCommand;
        public RelayCommand CloseReportCommand
        {
            // Created on first use. RaiseCommandChange asks the view to check CanCloseReport again
            // after the rights or the management flag change.
            get { return _closeReportCommand ?? (_closeReportCommand = new RelayCommand(CloseReport, CanCloseReport)); }
        }

        private RelayCommand _deleteReportCommand;
        public RelayCommand DeleteReportCommand
        {
            get { return _deleteReportCommand ?? (_deleteReportCommand = new RelayCommand(DeleteReport, CanDeleteReport)); }
        }

        private RelayCommand _submitForReviewCommand;
        public RelayCommand SubmitForReviewCommand
        {
            get { return _submitForReviewCommand ?? (_submitForReviewCommand = new RelayCommand(SubmitForReview, CanSubmitForReview)); }
        }

        private RelayCommand _reopenCommand;
        public RelayCommand ReopenCommand
        {
            get { return _reopenCommand ?? (_reopenCommand = new RelayCommand(ReopenReport, CanReopen)); }
        }

        private RelayCommand _restoreReportCommand;
        public RelayCommand RestoreReportCommand
        {
            get { return _restoreReportCommand ?? (_restoreReportCommand = new RelayCommand(RestoreReport, CanRestore)); }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            // No CanExecute check, so Refresh stays enabled while the vessel is out of management.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails)); }
        }

        private RelayCommand _createNewHazoccReportCommand;
        public RelayCommand CreateNewHazoccReportCommand
        {
            // CanCreateNewHazoccReport depends only on the vessel management flag.
            get { return _createNewHazoccReportCommand ?? (_createNewHazoccReportCommand = new RelayCommand(CreateNewHazoccReport, CanCreateNewHazoccReport)); }
        }

        private RelayCommand _clearFilterCommand;
        public RelayCommand ClearFilterCommand
        {
            // Resets the start parameter and rebuilds the page through ResetFilter.
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand(ResetFilter)); }
        }

        #endregion

        /// <summary>
        /// Most tokens include ID, so only messages addressed to this list instance reach it. The
        /// plain string tokens and the untokened EntityChangedMessage registration receive messages
        /// from any sender.
        /// </summary>
        public StartItemsViewModel(INavigationContext context) : base(context, "HazOcc")
        {
            // The new-report popup reports its close here. The handler clears the dirty flag and
            // does not reload.
            Messenger.Default.Register<string>(this, "HazOccNewReport", OnNewReportPoupClosed);
            Messenger.Default.Register<string>(this, ID + "RefreshAfterClose", RefreshList);
            Messenger.Default.Register<HazOccReportViewModel>(this, ID, AddHazOccReport);
            // A bool sent on this list's ID reloads the list and keeps the current selection.
            Messenger.Default.Register<bool>(this, ID, RefreshListing);
            // No token, so every untokened change message for a HazOcc preview reloads the list
            // and reselects the changed entity.
            Messenger.Default.Register<EntityChangedMessage<HazOccPreviewResponse>>(this, HazOccListingChanged);
            Messenger.Default.Register<Dictionary<string, object>>(this, ID + "NavigateToHierarchyExplorer", NavigateToHierarchyExplorer);
            Messenger.Default.Register<AddDefectNavigationViewParameters>(this, ID + "NavigateToAddDefect", NavigateToCreateDefect);
            // The dictionary carries the component tree selection and the HazOcc id that
            // NavigateAddDefect reads by key.
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Register<bool>(this, "RefreshChildRecords", RefreshListing);
            Messenger.Default.Register<bool>(this, "RefreshHazOcc", RefreshListing);
        }
        /// <summary>
        /// Parameterless constructor for the designer, on a design navigation context. It only
        /// fills ReportActions in design mode.
        /// </summary>
        public StartItemsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "Haz Occs")
        {
            if (IsInDesignMode)
            {
                ReportActions = CreateReportActions();
            }
        }
        #region "public Methods"
        /// <summary>
        /// async void, so callers cannot await the refresh. FilterChanged and ResetFilter call it
        /// and return before it finishes.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Only a HazOcsParameter carries default filters. Any other parameter gives null, and
            // the side filters build their items without defaults.
            IncidentFilter defaultFilters = null;
            if (parameter != null && parameter is HazOcsParameter)
            {
                defaultFilters = (parameter as HazOcsParameter).IncidentFilter;
            }

            // Clears the dirty flag on both this view model and the navigation context before
            // reloading, so a reload does not ask to discard changes.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // The order matters here. ExtractParameters sets the vessel id and the dates, and
            // InitialiseSideFilters, GetVesselHeaderDetail and GetVesselAccessList all read them.
            ExtractParameters(parameter);
            // Makes sure _filter exists, because GetHazOccsPreviewRequest reads
            // _filter.IncidentDeleted without a null check.
            InitialseFilter();
            await InitialiseSideFilters();

            // This sets _isVesselInManagement. Every Can* check below reads that flag, so
            // RaiseCommandChange runs only after it.
            await GetVesselHeaderDetail();
            await GetVesselAccessList();

            // Loads the user and then the role mappings, which need the user's id, and settles the
            // primary role id used by the close flow.
            await GetUserMapping();

            // The medical manager flag comes from GetVesselAccessList. It has to reach the side
            // filters before they build their filter items.
            if (SideFilters != null)
            {
                SideFilters.HasAccessToMedicalManager = _hasAccessToMedicalManager;
                await SideFilters.InitialseFilterItems(defaultFilters);
            }
            RaiseCommandChange();

            // The base refresh is called last, so the paged GetItems call sees the final filter
            // state and the user's role mapping.
            base.Refresh(parameter);
        }
        #endregion

        #region "overrides"
        /// <summary>
        /// This loads one page of reports. With no vessel id the service is never called, and the
        /// method returns an empty result instead of querying every vessel.
        /// </summary>
        protected override async Task<ScrollResult<List<HazOccPreviewResponseViewModel>>> GetItems(PagedRequest request, object parameter, System.Threading.CancellationToken token)
        {
            // Built before the busy flag is set. The side filter selections are read at this
            // moment, so each page reflects the panel's current state.
            var requestParameter = GetHazOccsPreviewRequest();

            // A missing or other parameter becomes an empty HazOcsParameter, so the
            // SelectedIncidentId check below needs no type test.
            HazOcsParameter queryParameters = parameter as HazOcsParameter ?? new HazOcsParameter();
            // Each AddIsBusy is paired with a RemoveIsBusy in finally, so the busy count comes
            // back down when the call fails or is cancelled.
            AddIsBusy();
            PagedResponse<List<HazOccPreviewResponse>> response = null;
            try
            {
                // The vessel id is read from _filter.UserMenuItem. ExtractParameters or
                // FilterChanged fill that in, not _vesselId.
                if (requestParameter != null && !String.IsNullOrWhiteSpace(requestParameter.VesselId))
                {
                    // The search box text is sent as the reference number filter. A blank box
                    // sends no reference filter.
                    if (SideFilters != null && !String.IsNullOrWhiteSpace(SideFilters.SearchText))
                    {
                        requestParameter.HazOccReferenceNumber = SideFilters.SearchText;
                    }
                    // A cancelled request leaves response null, and the method then returns the
                    // empty result below.
                    response = await VMService.DataService.VesselHazoccService.GetHazOccPreviewPaged(requestParameter, request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Incident ids from the start parameter apply to the first load only. They are
                // cleared even when the call fails, so later pages and refreshes go back to the
                // normal filters.
                if (_incidentIds != null)
                {
                    _incidentIds = null;
                }
                RemoveIsBusy();
            }

            if (response != null && response.Result != null && response.Result.Any())
            {
                // Each row gets this list's ID as ParentId and a callback that forwards a daughter
                // craft change to the side filters.
                var result = response.Result
                    .Select(x => new HazOccPreviewResponseViewModel(x, NavigationContext)
                    {
                        ParentId = ID,
                        OnSelectedCraftChanged = OnSelectedCraftChanged
                    }).ToList();

                // Which item gets selected, in order: the incident named by the navigation
                // parameter, then the id remembered before a refresh (_reportId, which is used
                // once and then cleared), then the first row, but only if nothing is selected yet.
                if (queryParameters != null && !string.IsNullOrEmpty(queryParameters.SelectedIncidentId) && result.Any(x => x.Identifier == queryParameters.SelectedIncidentId))
                {
                    // Safe to read without a null check here, because the Any test in the
                    // condition already found a row with this id.
                    var data = result.FirstOrDefault(x => x.Identifier == queryParameters.SelectedIncidentId);
                    // The pending-actions flag comes from the navigation parameter on this path,
                    // and from _isFromPendingActions on the _reportId path.
                    data.IsFromPendingActions = queryParameters.IsFromPendingActions;
                    SelectedItem = data;
                }
                else if (!String.IsNullOrWhiteSpace(_reportId) && result.Any(x => x.Identifier == _reportId))
                {
                    var data = result.FirstOrDefault(x => x.Identifier == _reportId);
                    data.IsFromPendingActions = _isFromPendingActions;
                    SelectedItem = data;
                    _reportId = null;
                }
                else if (SelectedItem == null)
                {
                    // Only the first row of this page is chosen. An existing selection stays when
                    // its id is not matched.
                    SelectedItem = result.FirstOrDefault();
                }
                // Paging numbers are passed through from the service, so the base list can tell
                // when more pages remain.
                return new ScrollResult<List<HazOccPreviewResponseViewModel>>(result, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else
            {
                return ScrollResult<List<HazOccPreviewResponseViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// The Report button is added only when the user holds the create permission key. Without
        /// it the menu comes back empty.
        /// </summary>
        protected override MenuItem CreateActions()
        {
            // Actions menu for the list as a whole. The per-report actions are built separately in
            // CreateReportActions.
            MenuItem menu = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("HazOcs", "EB23E867-C205-49FC-A178-70F3497F51C7").Permission)
            {
                // Wired to CreateNewHazoccReportCommand, which stays disabled while the vessel is
                // out of management.
                MenuItem reportAdd = new MenuItem(label: "Report", toolTip: "Create a new HazOcc Report.", icon: IconPreset.PlusGeometry, relayCommand: CreateNewHazoccReportCommand) { DisplaySize = DisplaySize.IconWithText };
                menu.Items.Add(reportAdd);
            }



            return menu;
        }

        /// <summary>
        /// The old action menu is removed before the new selection's rights arrive, so actions from
        /// the previous report never show. GetHazoccControlRights rebuilds the menu once the rights
        /// are loaded.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (ReportActions != null)
            {
                // Cleanup is called before the reference is dropped so the old menu items release
                // what they hold.
                ReportActions.Cleanup();
                ReportActions = null;
            }

            // Runs before the workflow lookups, so the saved page URL follows the new selection
            // straight away. With no selection, the URL parameter is null.
            SetURL();
            if (SelectedItem != null)
            {
                // Fire and forget. The workflow lookups run in parallel while the selection change
                // finishes.
                _ = GetHazoccWorkflowForSelectedItem();
            }


            base.OnSelectedItemChanged();
        }

        #endregion

        private async Task GetVesselHeaderDetail()
        {
            // The busy flag is set even when no vessel id exists, and finally removes it again.
            AddIsBusy();
            // A default CancellationToken can never be cancelled, so this call cannot be stopped
            // by a later refresh.
            var cancelToken = new System.Threading.CancellationToken();
            VesselPreview vesselDetail = null;

            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    // Skipped when no vessel id was extracted. vesselDetail then stays null and
                    // the management flag keeps its previous value.
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                // Stored for AddHazOccReport and the defect dialogs, which pass the vessel name
                // on.
                _vesselName = vesselDetail.Name;
                // A vessel counts as out of management when it has no start and no end, when the
                // end is already past, or when the start is still in the future. For example,
                // start in the past with no end is in management; an end of yesterday is not. When
                // the vessel is out, every write command is disabled.
                if ((vesselDetail.MangagementEnd == null && vesselDetail.MangagementStart == null) || (vesselDetail.MangagementEnd != null && vesselDetail.MangagementEnd < DateTime.Now) || vesselDetail.MangagementStart > DateTime.Now)
                {
                    _isVesselInManagement = false;
                    // The alert is raised during every Refresh while the vessel is out of
                    // management, including refreshes after a filter change.
                    VMService.DialogService.Alert("To add Hazocc report, vessel management should be full management or technical management, and in active state.");
                }
                else
                {
                    _isVesselInManagement = true;
                }
            }
        }

        private void OnSelectedCraftChanged(Common.Module.ViewModel.DaughterCraft.CraftHeaderDetailsResponseViewModel vessel)
        {
            // Both values are checked, since rows can outlive the side filters after
            // CleanupSideFilters sets them to null.
            if (SideFilters != null && vessel != null)
            {
                SideFilters.OnSelectedCraftChanged(vessel);
            }
        }

        private async Task GetVesselAccessList()
        {
            AddIsBusy();
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();
            // Only the medical manager attribute is requested, so the list holds at most entries
            // of that type.
            List<VesselSpecificAttributeType> permissionList = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.MedicalManagerAccess };

            List<VesselSpecificAttribute> attributeList = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    // Skipped without a vessel id. attributeList then stays null and the flag
                    // below becomes false.
                    attributeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest() { VesselId = _vesselId, AttributeType = permissionList }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The flag is true only when the vessel has the medical manager attribute and its bool
            // value is set. If the attribute is missing or the lookup fails, it is false.
            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.MedicalManagerAccess)))
            {
                // The entry is matched by its lookup code against the enum's key value.
                var medicalManager = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.MedicalManagerAccess));
                // A matching entry with no AttributeDetail also gives false.
                _hasAccessToMedicalManager = medicalManager != null && medicalManager.AttributeDetail != null ? medicalManager.AttributeDetail.AttributeBoolValue : false;
            }
            else
            {
                _hasAccessToMedicalManager = false;
            }
        }

        private async Task GetHazoccControlRights()
        {
            // GetHazoccWorkflowForSelectedItem also holds a busy count, so the indicator stays on
            // until all three parallel lookups end.
            AddIsBusy();

            // Old rights are cleared first, so the Can* checks deny actions while the new rights
            // are loading.
            if (_availableActionRights != null)
            {
                _availableActionRights.Clear();
            }

            // This releases the shared cancellation token. Starting any other tracked operation,
            // such as delete, print or submit, cancels a rights load that is still running.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            // Built from the selection at the moment of the call. With no selection the request is
            // null and the rights stay empty.
            var request = GetHazOccFlowRequest();

            try
            {
                // With nothing selected the rights stay empty. CreateReportActions then builds an
                // empty menu.
                if (request != null && !String.IsNullOrWhiteSpace(request.ImrId))
                {
                    // A cancelled load leaves the list cleared. The Can* checks then deny until
                    // the next selection change reloads the rights.
                    _availableActionRights = await VMService.DataService.VesselHazoccService.GetHazOccControlRights(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The menu is rebuilt after the rights arrive, even when the load failed, so the
            // actions shown match the current selection.
            ReportActions = CreateReportActions();

            // Re-evaluates every created command now that both the rights and the selection have
            // changed.
            RaiseCommandChange();
        }

        private void SetURL()
        {
            // Null when nothing is selected. It is passed to both the source tags and the
            // navigation details.
            HazOcsParameter param = GetHazOccSetUrlParameter();
            SetURL(new PageSourceParameters()
            {
                PageTags = Common.Helpers.ContextDataHelper.GenerateSourceTags(param),
                NavigationDetails = new Common.Model.PageSourceNavigationDetails()
                {
                    ModuleName = "HazOcs",
                    ViewName = "HazOcsStartView",
                    Param = param
                }
            });
        }

        /// <summary>
        /// This builds the parameter that is saved as the page URL, so the page can reopen on this
        /// exact report. It returns null when nothing is selected.
        /// </summary>
        private HazOcsParameter GetHazOccSetUrlParameter()
        {
            if (_selectedItem == null)
            {
                return null;
            }
            else
            {
                // Narrows the saved filter to the selected report's own severity, status and type,
                // so reopening the URL shows that report.
                var incidentFilterParameter = new HazOcsParameter()
                {
                    IncidentId = _selectedItem.Identifier,
                    VesselId = _vesselId,
                    IncidentFilter = new IncidentFilter()
                    {
                        IncidentDeleted = _selectedItem.IsDeleted,
                        IncidentSeverity = _selectedItem.PotentialSeverityId != null ? new List<string> { _selectedItem.PotentialSeverityId } : null,
                        IncidentStatus = _selectedItem.StatusId != null ? new List<string> { _selectedItem.StatusId } : null,
                        IncidentTypes = _selectedItem.TypeId != null ? new List<string> { _selectedItem.TypeId } : null
                    },
                    IsStatusFilterAll = !_selectedItem.IsDeleted,
                    IsSeverityFilterAll = true,
                    IsTypeFilterAll = true
                };

                return incidentFilterParameter;
            }

        }

        private HazOccWorkflowRequest GetHazOccFlowRequest()
        {
            if (_selectedItem != null)
            {
                // Observations and near misses are judged by potential severity, and all other
                // reports by actual severity.
                return new HazOccWorkflowRequest()
                {
                    ImrId = _selectedItem.Identifier,
                    VesselId = _vesselId,
                    SeverityId = _selectedItem.IncidentCommon != null && _selectedItem.IncidentCommon.IsObservationOrNearMs ? _selectedItem.PotentialSeverityId : _selectedItem.ActualSeverityId,
                    StatusId = _selectedItem.StatusId,
                    TypeId = _selectedItem.TypeId
                };
            }
            else
                return null;
        }

        /// <summary>
        /// Deleted reports get only Restore. Live reports get Send, Close (unless closed already),
        /// Reopen, and Delete when the user has the delete key. Whether each one can run is decided
        /// by the Can* methods.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> CreateReportActions()
        {

            // With no selection the collection stays empty, and the view shows no report actions.
            var reportMenu = new SpecialisedObservableCollection<MenuItem>();

            if (SelectedItem != null)
            {
                if (SelectedItem.IsDeleted)
                {
                    // Restore uses the same permission key as Delete.
                    if (VMService.ModuleService.GetSecurityKey("HazOcs", "A1C43B42-AB92-42B0-B708-9061733597AD").Permission)
                    {
                        reportMenu.Add(new MenuItem(Reportinglabels.RestoreRpt.GetDescription(), Reportinglabels.RestoreRpt.GetDescription(), IconPreset.RollbackGeometry, RestoreReportCommand) { DisplaySize = DisplaySize.IconWithText });
                    }
                }
                else
                {
                    // Send is always listed for a live report. CanSubmitForReview decides whether
                    // it can run.
                    reportMenu.Add(new MenuItem(Reportinglabels.SendRpt.GetDescription(), Reportinglabels.SendRpt.GetDescription(), IconPreset.SubmitForApprovalJobGeometry, SubmitForReviewCommand) { DisplaySize = DisplaySize.IconWithText });

                    // This reads IncidentCommon without a null check. Any live item shown here
                    // must have IncidentCommon set.
                    if (!SelectedItem.IncidentCommon.IsClosed)
                    {
                        reportMenu.Add(new MenuItem(Reportinglabels.Close.GetDescription(), Reportinglabels.Close.GetDescription(), IconPreset.CloseJobGeometry, CloseReportCommand) { DisplaySize = DisplaySize.IconWithText });
                    }

                    // Reopen is listed even for open reports. CanReopen disables it unless the
                    // status is Closed or Send.
                    reportMenu.Add(new MenuItem(Reportinglabels.ReOpen.GetDescription(), Reportinglabels.ReOpen.GetDescription(), IconPreset.ReIssueGeometry, ReopenCommand) { DisplaySize = DisplaySize.IconWithText });

                    if (VMService.ModuleService.GetSecurityKey("HazOcs", "A1C43B42-AB92-42B0-B708-9061733597AD").Permission)
                    {
                        reportMenu.Add(new MenuItem(Reportinglabels.DeleteRpt.GetDescription(), Reportinglabels.DeleteRpt.GetDescription(), IconPreset.DeleteGeometry, DeleteReportCommand) { DisplaySize = DisplaySize.IconWithText });
                    }
                }
            }
            return reportMenu;
        }

        private void RaiseCommandChange()
        {
            // Close and Delete are read through their properties, which create the commands if
            // they do not exist yet. The others below are raised only when already created.
            if (CloseReportCommand != null)
            {
                CloseReportCommand.RaiseCanExecuteChanged();
            }
            if (DeleteReportCommand != null)
            {
                DeleteReportCommand.RaiseCanExecuteChanged();
            }
            // The backing fields are used so that commands never bound by the view are not created
            // here.
            if (_submitForReviewCommand != null)
            {
                _submitForReviewCommand.RaiseCanExecuteChanged();
            }

            if (_reopenCommand != null)
            {
                _reopenCommand.RaiseCanExecuteChanged();
            }
            if (_restoreReportCommand != null)
            {
                _restoreReportCommand.RaiseCanExecuteChanged();
            }

            if (_createNewHazoccReportCommand != null)
            {
                _createNewHazoccReportCommand.RaiseCanExecuteChanged();
            }

        }
        #region "child events"

        /// <summary>
        /// The bool payload is ignored. Every message on these tokens reloads the list in the same
        /// way.
        /// </summary>
        private void RefreshListing(bool obj)
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // The current selection is remembered, so GetItems can select it again after the
            // reload.
            _reportId = SelectedItem != null ? SelectedItem.Identifier : null;
            // base.Refresh reloads the list only. Parameters, side filters, vessel header and
            // roles are not read again.
            base.Refresh();
        }

        private void AddHazOccReport(HazOccReportViewModel selectedReportType)
        {
            // Shared parameter for most add dialogs. The safe condition and illness dialogs take
            // the list ID and a vessel id instead.
            HazOcsParameter setUrlParameter = new HazOcsParameter()
            {
                VesselId = _vesselId,
                VesselName = _vesselName,
                ParentId = ID,
                CanLinkChildHazoccReports = selectedReportType.EnableLinkChildReport,
            };

            // The report type is matched against the enum key value. An identifier that matches no
            // type does nothing.
            if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.Accident))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddAccidentReportDialog(NavigationContext, setUrlParameter);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.Incident))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddIncidentReportDialog(NavigationContext, setUrlParameter);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.NearMiss))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddNearMissDialog(NavigationContext, setUrlParameter);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.SafeAct))
            {
                // Only the safe act dialog receives the report type id, sent as ReportId.
                setUrlParameter.ReportId = selectedReportType.ReportTypeId;

                VMService.ModuleNavigationService.HazOcs.NavigateAddSafeActDialog(NavigationContext, setUrlParameter);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.SafeCondition))
            {
                // Safe condition and illness dialogs take the vessel id directly. When _vesselId
                // is empty it falls back to the vessel view or the filter's vessel.
                VMService.ModuleNavigationService.HazOcs.NavigateAddSafeConditionDialog(NavigationContext, ID, !String.IsNullOrWhiteSpace(_vesselId) ? _vesselId : GetVesselId());
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.UnsafeAct))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddUnsafeActDialog(NavigationContext, setUrlParameter);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.UnsafeCondition))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddUnsafeConditionDialog(NavigationContext, setUrlParameter);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.Illness))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddIllnessDialog(NavigationContext, ID, !String.IsNullOrWhiteSpace(_vesselId) ? _vesselId : GetVesselId());
            }
        }

        /// <summary>
        /// Returns null when the page is neither a vessel view nor filtered to a single vessel.
        /// </summary>
        private string GetVesselId()
        {
            // A vessel view takes its vessel from the module's vessel details before looking at
            // the filter.
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else if (_filter != null && _filter.UserMenuItem != null && _filter.UserMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                // Only a filter item of vessel type gives an id. Other menu item types fall
                // through to null.
                return _filter.UserMenuItem.Identifier;
            }
            else
                return null;
        }

        /// <summary>
        /// The refresh selects the given report again when it is in the reloaded page.
        /// </summary>
        private void RefreshList(string reportId)
        {
            // Also called after a successful submit, so the submitted report is selected again
            // with its new status.
            _reportId = reportId;
            base.Refresh();
        }

        private bool CanDeleteReport()
        {
            // Delete depends only on management status and the permission key. It does not use the
            // workflow rights from the server.
            return _isVesselInManagement && VMService.ModuleService.GetSecurityKey("HazOcs", "A1C43B42-AB92-42B0-B708-9061733597AD").Permission;
        }

        private void DeleteReport()
        {
            // The delete starts only from the confirmation handler. Closing the dialog without an
            // answer passes null, which does nothing.
            VMService.DialogService.Confirm("Are you sure you want to delete this report?", ConfirmDeleteReport);
        }

        private void ConfirmDeleteReport(bool? confirm)
        {
            if (confirm.HasValue && confirm.Value)
            {
                // Fire and forget. The handler returns at once, and the delete reports its own
                // result.
                _ = DeleteReportAsync();
            }
        }

        private async Task DeleteReportAsync()
        {
            AddIsBusy();
            // Starting the delete cancels any other tracked operation still running, such as a
            // rights load or an export.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            try
            {
                if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.Identifier))
                {
                    // Deletes the report that is selected when the call starts. The id is read
                    // before the await.
                    response = await VMService.DataService.VesselHazoccService.DeleteIncident(SelectedItem.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A failed or cancelled delete shows no message and does not reload the list.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Report deleted successfully.");
                // Reloads the list only. The selection handling in GetItems decides which row is
                // selected afterwards.
                base.Refresh();
            }
        }

        private bool CanCloseReport()
        {
            // Close is allowed only when the server's control rights include the Closed status
            // key.
            return _isVesselInManagement && _availableActionRights != null && _availableActionRights.Any(action => action == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed));
        }

        private bool ShowCloseReportButton()
        {
            if (IsVesselView)
            {
                if (SelectedItem.IncidentCommon.IsObservationOrNearMs)
                {
                    return SelectedItem.PotentialSeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.Significant) || String.IsNullOrEmpty(SelectedItem.PotentialSeverityId);
                }
                return false;
            }
            else
            {
                return VMService.ModuleService.GetSecurityKey("HazOcs", "69F22A50-4BA2-4321-AF00-BFCD18AF021E").Permission;
            }
        }

        /// <summary>
        /// This asks the server to check the report before it is closed or submitted. A failure or
        /// cancellation counts as invalid, so nothing goes ahead.
        /// </summary>
        private async Task<bool> ValidateClosedIncident()
        {
            // Starts false, so the result stays invalid when nothing is selected, when the call is
            // cancelled, or when the server says no.
            bool isValid = false;
            AddIsBusy();
            // Close and submit both call this check first, so it cancels any tracked operation
            // that is still running.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                if (SelectedItem != null)
                {
                    isValid = await VMService.DataService.VesselHazoccService.ValidateClosedIncident(SelectedItem.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return isValid;
        }

        private void CloseReport()
        {
            // Fire and forget, because RelayCommand actions are synchronous.
            _ = CloseReportAsync();

        }

        /// <summary>
        /// The close flow only starts when the report is valid and the user's primary role is one
        /// of the workflow's closure roles.
        /// </summary>
        private async Task CloseReportAsync()
        {
            // Validation runs first and may show its own busy state. The workflow fields are read
            // only after it returns.
            bool isValid = await ValidateClosedIncident();

            if (isValid && CheckIfMappedUserHasWorkflowRole())
            {
                // The approval count comes from the applicable workflow. If it is missing, neither
                // branch runs and nothing happens.
                bool isSingleApproval = false, isMultiApproval = false;

                if (_applicableWorkflowDetail != null && !String.IsNullOrWhiteSpace(_applicableWorkflowDetail.NoOfApprovalsRequired))
                {
                    isSingleApproval = _applicableWorkflowDetail.NoOfApprovalsRequired == EnumsHelper.GetKeyValue(HazoccRequiredNumberOfClosureApproval.Single);
                    isMultiApproval = _applicableWorkflowDetail.NoOfApprovalsRequired == EnumsHelper.GetKeyValue(HazoccRequiredNumberOfClosureApproval.Multiple);
                }

                // For multiple approvals: if there are no MSQ or fleet manager comments yet, the
                // close dialog opens. If exactly one role has signed off and it is the user's own
                // role, the user is told which other roles must still sign. Any other single
                // signer lets the dialog open. Two or more signers do nothing here.
                if (isMultiApproval)
                {
                    if (SelectedItem.MsqCommentDate == null && SelectedItem.FleetManagerCommentDate == null)
                    {
                        // Opens the close dialog with the report id, its common incident detail,
                        // this list's ID and the vessel.
                        VMService.ModuleNavigationService.HazOcs.NavigateToCloseReport(NavigationContext, new HazOcsParameter() { ReportId = SelectedItem.Identifier, IncidentCommonDetail = SelectedItem.IncidentCommon, ParentId = ID, VesselId = _vesselId });

                    }
                    else if (_hazoccReportCompletedByUserDetails != null && _hazoccReportCompletedByUserDetails.Count == 1)
                    {
                        // The earlier role check guarantees a non-empty roles list here. Example:
                        // closure roles A and B, A has signed, user role A: the alert lists B. If
                        // the user's role is B, the close dialog opens instead.
                        if (_loggedInUserPrimaryRoleId == _hazoccReportCompletedByUserDetails.FirstOrDefault().RoleId && _hazoccApplicableWorkflowRoles.Any(x => x.RoleId != _hazoccReportCompletedByUserDetails.FirstOrDefault().RoleId))
                        {
                            var awaitingClosureByRoles = String.Join(",", _hazoccApplicableWorkflowRoles.Where(x => x.RoleId != _hazoccReportCompletedByUserDetails.FirstOrDefault().RoleId).Select(r => r.RoleName));

                            // When both comment dates are set, neither the alert nor the dialog is
                            // shown, and the click does nothing.
                            if (!String.IsNullOrWhiteSpace(awaitingClosureByRoles) && (SelectedItem.MsqCommentDate == null || SelectedItem.FleetManagerCommentDate == null))
                            {
                                VMService.DialogService.Alert($"This Report Is Awaiting final Sign-Off from any one of the roles: {awaitingClosureByRoles}");
                            }
                        }
                        else
                        {
                            VMService.ModuleNavigationService.HazOcs.NavigateToCloseReport(NavigationContext, new HazOcsParameter() { ReportId = SelectedItem.Identifier, IncidentCommonDetail = SelectedItem.IncidentCommon, ParentId = ID, VesselId = _vesselId });
                        }
                    }
                }
                else if (isSingleApproval && (_hazoccReportCompletedByUserDetails == null || _hazoccReportCompletedByUserDetails.Count == 0))
                {
                    VMService.ModuleNavigationService.HazOcs.NavigateToCloseReport(NavigationContext, new HazOcsParameter() { ReportId = SelectedItem.Identifier, IncidentCommonDetail = SelectedItem.IncidentCommon, ParentId = ID, VesselId = _vesselId });
                }
            }
        }

        private bool IsMajorAccidentOrIncidentOrIllness()
        {
            if (_selectedItem != null && _selectedItem.IncidentCommon != null && (_selectedItem.IncidentCommon.IsAccidentIncident || _selectedItem.IncidentCommon.IsIllnessReport))
            {
                return _selectedItem.ActualSeverityId != EnumsHelper.GetKeyValue(HazOccReportSeverity.MajorAccident);
            }
            return false;
        }
        private bool IsOfRole(HazOccClosureRoles role)
        {
            // False when the mappings are not loaded. Otherwise any mapping whose identifier
            // equals the role's key value matches.
            return _mappings != null && _mappings.Any(x => x.Identifier == role.GetKeyValue());
        }
        private bool CheckIfMappedUserHasWorkflowRole()
        {
            // The user's primary role must appear among the roles mapped to the workflow's Closed
            // status.
            return !String.IsNullOrWhiteSpace(_loggedInUserPrimaryRoleId) && _hazoccApplicableWorkflowRoles != null && _hazoccApplicableWorkflowRoles.Any() && _hazoccApplicableWorkflowRoles.Any(x => x.RoleId == _loggedInUserPrimaryRoleId);
        }

        /// <summary>
        /// The user's primary role is preferred. If it is absent, the first primary mapping is
        /// used. If neither exists, the role id stays null and closing is blocked.
        /// </summary>
        private async Task GetUserMapping()
        {
            // The user is loaded first, because the role lookup needs the user's id.
            await GetCurrentUserAsync();
            // A default token cannot be cancelled, so the role lookup always runs to completion.
            await GetMappedRolesForUser(new CancellationToken());

            if (_user != null && _user.PrimaryRole != null)
            {
                // The user's primary role takes precedence over any mapped primary role.
                _loggedInUserPrimaryRoleId = _user.PrimaryRole.RoleId;
            }
            else if (_mappings != null && _mappings.Any(x => x.IsPrimary))
            {
                // The FirstOrDefault result is not null here, because Any already found a primary
                // mapping.
                _loggedInUserPrimaryRoleId = _mappings.FirstOrDefault(x => x.IsPrimary).Identifier;
            }
        }
        private async Task GetCurrentUserAsync()
        {
            AddIsBusy();
            try
            {
                // A cancelled lookup leaves _user as it was, and the role lookup then uses that
                // value.
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetMappedRolesForUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Without a user id the call is skipped and _mappings keeps its previous value.
                if (_user != null && !String.IsNullOrWhiteSpace(_user.UserId))
                {
                    _mappings = await VMService.DataService.SSSharedAPI.GetMappedRolesForUser(_user.UserId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanSubmitForReview()
        {
            // Send is allowed only when the server's control rights include the Send status key.
            return _isVesselInManagement && _availableActionRights != null && _availableActionRights.Any(action => action == EnumsHelper.GetKeyValue(HazOccReportStatus.Send));
        }

        private void SubmitForReview()
        {
            // Fire and forget, because RelayCommand actions are synchronous.
            _ = ValidateAndSubmitForReview();
        }
        /// <summary>
        /// Submitting uses the same server check as closing. An invalid report is dropped without a
        /// message.
        /// </summary>
        private async Task ValidateAndSubmitForReview()
        {
            bool isValid = await ValidateClosedIncident();

            if (isValid)
            {
                await SubmitForReviewAsync();
            }
        }

        private async Task SubmitForReviewAsync()
        {
            UpdateResponse<bool> canSubmit = null;
            // The token is released before the busy flag is set, which cancels the validation's
            // token if that is still held.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                if (SelectedItem != null && !String.IsNullOrWhiteSpace(SelectedItem.Identifier))
                {
                    // The id is read from the current selection before the await. The refresh
                    // after success reads SelectedItem again.
                    canSubmit = await VMService.DataService.VesselHazoccService.SendHazOccReportForReview(SelectedItem.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A failed or cancelled submit shows no message and leaves the list as it is.
            if (canSubmit != null && canSubmit.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Report submitted for review successfully.");
                // This refreshes and selects the submitted report again, so its new status shows.
                RefreshList(SelectedItem.Identifier);
            }
        }

        private HazOccPreviewRequest GetHazOccsPreviewRequest()
        {
            // Built fresh for every page request, so filter changes apply to the next page without
            // a reset.
            return new HazOccPreviewRequest()
            {
                VesselId = _filter != null && _filter.UserMenuItem != null ? _filter.UserMenuItem.Identifier : null,
                StartDate = _startDate,
                EndDate = _endDate.AddHours(23).AddMinutes(59),
                IncidentStatus = SideFilters != null ? SideFilters.GetIncidentStatuses() : null,
                IncidentSeverity = SideFilters != null ? SideFilters.GetIncidentSeverities() : null,
                TypeDetails = SideFilters != null ? SideFilters.GetIncidentTypeAndClassification() : null,
                IncidentDeleted = _filter.IncidentDeleted,
                IncidentIds = _incidentIds
            };
        }
        /// <summary>
        /// This takes the vessel, dates, preset incident ids and pending-actions flag from the
        /// start filter. A filter for one vessel also becomes the vessel menu item that
        /// GetHazOccsPreviewRequest reads.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves every field from the previous refresh unchanged.
            if (parameter != null && parameter is HazOcsParameter)
            {
                _startParameter = parameter as HazOcsParameter;

                // A start parameter without an IncidentFilter is still stored, but vessel, dates
                // and ids keep their previous values.
                if (_startParameter != null && _startParameter.IncidentFilter != null)
                {
                    _filter = _startParameter.IncidentFilter;
                    // Only the first vessel id is used. A null list gives an empty string, which
                    // the IsNullOrWhiteSpace checks treat as no vessel.
                    _vesselId = _startParameter.IncidentFilter.VesselIds != null ? _startParameter.IncidentFilter.VesselIds.FirstOrDefault() : "";
                    // Both dates are copied as given. The end date is extended to the end of the
                    // day only when the request is built.
                    _startDate = _startParameter.IncidentFilter.StartDateTime;
                    _endDate = _startParameter.IncidentFilter.EndDateTime;
                    _incidentIds = _startParameter.IncidentFilter.IncidentIds;
                    _isFromPendingActions = _startParameter.IsFromPendingActions;

                    if (!String.IsNullOrWhiteSpace(_vesselId))
                    {
                        // Replaces any menu item the filter already carried. With no vessel id,
                        // the filter's own item stays.
                        _filter.UserMenuItem = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    }
                }
            }
        }

        private void InitialseFilter()
        {
            // Only a missing filter is replaced. An existing one, with its UserMenuItem, is kept
            // across refreshes.
            if (_filter == null)
            {
                _filter = new IncidentFilter();
            }
        }
        /// <summary>
        /// The side filters are created once. ResetFilter sets _sideFilters to null so they are
        /// built again with new dates.
        /// </summary>
        private async Task InitialiseSideFilters()
        {
            if (_sideFilters == null)
            {
                // FilterChanged is passed as the callback, so changes in the panel update the
                // dates and the vessel and then reload.
                SideFilters = new SideFilterViewModel(NavigationContext, FilterChanged);
                // The dates are set before Initialise so the panel starts with the range from the
                // start parameter.
                SideFilters.SetDates(_startDate, _endDate);
                await SideFilters.Initialise(_vesselId);
            }

            if (_sideFilters != null && _startParameter != null && !String.IsNullOrWhiteSpace(_startParameter.HazOccSearchText))
            {
                // A search text in the start parameter is applied on every refresh, including
                // refreshes where the panel already existed.
                _sideFilters.SearchText = _startParameter.HazOccSearchText;
            }

            //VesselView
            if (IsVesselView && IsDaughterCraftApplicable && SideFilters != null && _startParameter != null && _startParameter.IncidentFilter != null)
            {
                // In a vessel view with daughter craft, the panel shows the vessel or craft chosen
                // in the start filter.
                SideFilters.SelectedVesselFilter = _startParameter.IncidentFilter.UserMenuItem;
                SideFilters.SetSelectedVesselName();
            }

            // This reads SideFilters without a null check. The block above always creates it when
            // it was null.
            SideFilters.Refresh(_startParameter);
        }

        public void OnNewReportPoupClosed(string message)
        {
            // Clears only this view model's dirty flag. The list is not reloaded.
            ClearIsDirty();
        }

        /// <summary>
        /// The dates are read through .Value, so the side filters must always give both dates. When
        /// the vessel changes, the start parameter's type, status and severity selections are
        /// cleared and a full refresh runs. Otherwise only the list reloads.
        /// </summary>
        private void FilterChanged()
        {
            if (SideFilters != null)
            {
                // Takes the panel's dates as the new range for the next request.
                _startDate = SideFilters.FromDate.Value;
                _endDate = SideFilters.ToDate.Value;

                // A list opened without a vessel (ExtractParameters makes the item only for one)
                // gets an item for the vessel it has, so the first vessel chosen is written here.
                _filter.UserMenuItem = _filter.UserMenuItem ?? new UserMenuItem { Identifier = _vesselId };
                if (SideFilters.SelectedVesselFilter != null && SideFilters.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    // A vessel chosen in the panel overwrites the filter item's type, text and id.
                    // A non-vessel selection leaves the item as it was.
                    _filter.UserMenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                    _filter.UserMenuItem.DisplayText = SideFilters.SelectedVesselFilter.DisplayText;
                    _filter.UserMenuItem.Identifier = SideFilters.SelectedVesselFilter.Identifier;
                }

                // Example: _vesselId is A and the user picks B. The ids differ, so the old
                // selections are cleared, VesselIds becomes [B], and Refresh makes B the new
                // _vesselId.
                if (_vesselId != _filter.UserMenuItem.Identifier)
                {
                    if (_startParameter.IncidentFilter != null)
                    {
                        _startParameter.IncidentFilter.IncidentSeverity = null;
                        _startParameter.IncidentFilter.IncidentStatus = null;
                        _startParameter.IncidentFilter.IncidentTypes = null;
                        _startParameter.IncidentFilter.VesselIds = new List<string> { _filter.UserMenuItem.Identifier };
                        _startParameter.TypeClassificationIds = null;
                    }

                    // A full Refresh reloads the vessel header, the attributes and the side filter
                    // items for the new vessel.
                    Refresh(_startParameter);
                }
                else
                {
                    // Same vessel: only the list reloads, with the new dates and selections.
                    base.Refresh();
                }
            }
        }

        private MenuItem GetReports()
        {
            MenuItem menu = new MenuItem();
            // The man-hours item uses the start filter's dates through MEHrsAction.
            menu.Items.Add(new MenuItem(Reportinglabels.MEHRs.GetDescription(), Reportinglabels.MEHRs.GetDescription(), IconPreset.MEHoursGeometry, new RelayCommand(MEHrsAction)) { DisplaySize = DisplaySize.IconWithText });

            menu.Items.Add(new MenuItem("Charter/Cruise", "View list of Charter/Cruise", IconPreset.VoyageCruiseListGeometry, new RelayCommand(ViewCharterDetails)) { DisplaySize = DisplaySize.IconWithText });

            var vesselIncMenu = new MenuItem(ReportNames.VesInc.GetDescription(), ReportNames.VesInc.GetDescription(), IconPreset.RightGeometry, new RelayCommand(VessIncReportAction), null);

            var vesselInvMenu = new MenuItem(ReportNames.InvInc.GetDescription(), ReportNames.InvInc.GetDescription(), IconPreset.RightGeometry, new RelayCommand(VessInvReportAction), null);

            var vesselWtnMenu = new MenuItem(ReportNames.WtnInc.GetDescription(), ReportNames.WtnInc.GetDescription(), IconPreset.RightGeometry, new RelayCommand(VessWtnReportAction), null);

            var vesselPasMenu = new MenuItem(ReportNames.PasInc.GetDescription(), ReportNames.PasInc.GetDescription(), IconPreset.RightGeometry, new RelayCommand(PrintPassengerAccidentReport), null);

            // Groups the four printable reports under one print drop-down. Each handler checks for
            // a selection first.
            var vesselIsnReport = new MenuItemDropDownButton("HazOcc", IconPreset.PrintGeometry, new MenuItem[]
            {
                vesselIncMenu, vesselInvMenu, vesselWtnMenu, vesselPasMenu
            }) { DisplaySize = DisplaySize.IconWithText,EllipseSize=18} ;

            menu.Items.Add(vesselIsnReport);
            return menu;
        }
        private MenuItem GetRefresh()
        {
            // Holds the refresh button, bound to RefreshCommand.
            MenuItem menu = new MenuItem();
            menu.Items.Add(new MenuItem("Refresh", "Refresh", IconPreset.RefreshGeometry, RefreshCommand) { DisplaySize = DisplaySize.IconWithText });
            return menu;
        }
        private bool CanCreateNewHazoccReport()
        {
            return _isVesselInManagement;
        }

        /// <summary>
        /// With unsaved changes, a discard confirmation is shown first. Its handler opens the add
        /// dialog only on Yes.
        /// </summary>
        private void CreateNewHazoccReport()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                // The dialog's Closed handler is OnAddPopupConfirmationClosed, which opens the add
                // popup only on Yes.
                VMService.DialogService.Confirm(GetDiscardChangesConfirmation(false));
            }
            else
            {
                OpenAddPopup();
            }
        }

        private void OpenAddPopup()
        {
            // Passes the medical manager flag from the vessel attributes, together with this
            // list's ID as parent.
            HazOcsParameter parameter = new HazOcsParameter() { ParentId = ID, HasAccessToMedicalManager = _hasAccessToMedicalManager };
            VMService.ModuleNavigationService.HazOcs.NavigateAddHazOccDialog(NavigationContext, parameter);
        }

        private void VessIncReportAction()
        {
            // Checks for a selection first, because PrintReportAsync reads SelectedItem after its
            // await.
            if(SelectedItem!=null)
                _ = PrintReportAsync(ReportNames.VesInc);
        }

        private void VessInvReportAction()
        {
            if(SelectedItem!=null)
                _ = PrintReportAsync(ReportNames.InvInc);
        }

        private void VessWtnReportAction()
        {
            if(SelectedItem!=null)
                _ = PrintReportAsync(ReportNames.WtnInc);
        }

        private void PrintPassengerAccidentReport()
        {
            if(SelectedItem!=null)
                _ = PrintPassengerAccidentReportAsync();
        }
        private async Task PrintPassengerAccidentReportAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            ReportLight reportRequest = null;

            try
            {
                // The report definition is found by its filename key. A null result shows a
                // not-found message.
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.PassengerAccidentInjuryListImrReport.GetKeyValue(), token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (reportRequest != null)
            {
                // The passenger accident report is always exported as PDF.
                reportRequest.ReportFormat = ReportExportTypes.PDF;
                foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                {
                    // Contains matches any parameter whose name includes the marker, so each such
                    // parameter receives the report id.
                    if (reportParameter.ParameterName.Contains("@IMR_ID"))
                    {
                        reportParameter.ValueToSet = new List<object>() { SelectedItem.Identifier };
                    }

                }
                // Fire and forget. The export manages its own busy state and progress.
                _ = GetVesselReports(reportRequest);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "No details found");
            }
        }

        private async Task PrintReportAsync(ReportNames rptName)
        {
            // Only the three names mapped in GetFileName are passed here, so the filename is set.
            string filename = GetFileName(rptName);
            ReportLight reportRequest = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(filename, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (reportRequest != null)
            {
                // The investigation report exports as Word, and the others as PDF.
                reportRequest.ReportFormat = GetExpFormat(rptName);
                foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                {
                    if (reportParameter.ParameterName.Contains("@IMR_ID"))
                    {
                        reportParameter.ValueToSet = new List<object>() { SelectedItem.Identifier };
                    }

                    if (reportParameter.ParameterName.Contains("@sVES_ID"))
                    {
                        // The vessel parameter gets the row's own vessel id, not _vesselId.
                        reportParameter.ValueToSet = new List<object>() { SelectedItem.VesselId };
                    }
                }

                _ = GetVesselReports(reportRequest);
            }
            else
            {
                // A cancelled lookup also leaves the request null and shows this message.
                VMService.DialogService.AlertOnUI(MessageType.Information, "Report details not found.");
            }

        }

        /// <summary>
        /// ExportVesselReport reports progress through Progress. The indicator is removed when the
        /// export finishes or when ProgressComplete fires.
        /// </summary>
        private async Task GetVesselReports(ReportLight reportRequest)
        {
            AddIsBusy();
            // Starting an export cancels any other tracked operation, including a previous export
            // still running.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            CreateProgess();

            try
            {
                // A new export service is made for each export. It reports through the Progress
                // indicator created just before.
                await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Drops the indicator and its handler once the export returns, whether it finished,
            // failed or was cancelled.
            CleanupProgess();
        }

        private void CreateProgess()
        {
            // An existing indicator is reused, so its handler is attached only once.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private string GetFileName(ReportNames rptName)
        {
            if (rptName == ReportNames.VesInc)
                return ReportMaster.HaozccVesselIncidentImrReport.GetKeyValue();
            else if (rptName == ReportNames.InvInc)
                return ReportMaster.HaozccInvestigationIncidentImrReport.GetKeyValue();
            else if (rptName == ReportNames.WtnInc)
                return ReportMaster.HazoccWitnessIncidentImrReport.GetKeyValue();

            // Any name other than the three mapped here gives null.
            return null;
        }

        /// <summary>
        /// Investigation reports export as Word. Everything else exports as PDF.
        /// </summary>
        private ReportExportTypes GetExpFormat(ReportNames rptName)
        {
            if (rptName == ReportNames.VesInc)
                return ReportExportTypes.PDF;
            else if (rptName == ReportNames.InvInc)
                return ReportExportTypes.Word;
            else if (rptName == ReportNames.WtnInc)
                return ReportExportTypes.PDF;
            return ReportExportTypes.PDF;
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // CleanupProgess checks for null, so the call after the export returns does nothing
            // when this handler has already run.
            CleanupProgess();
        }

        private void MEHrsAction()
        {
            // Man-hours uses the dates from the original start filter, not the dates the user
            // picked later in the side filters.
            var parameter = new HazOcsParameter() { VesselId = !String.IsNullOrWhiteSpace(_vesselId) ? _vesselId : GetVesselId(), StartDate = _filter.StartDateTime, EndDate = _filter.EndDateTime };
            VMService.ModuleNavigationService.Common.NavigateMexpHrsView(NavigationContext, parameter);
        }

        private void ReopenReport()
        {
            // Reads SelectedItem without a null check. CanReopen requires a selection before the
            // command can run.
            var parameter = new HazOcsParameter() { VesselId = !String.IsNullOrWhiteSpace(_vesselId) ? _vesselId : GetVesselId(), ReportId = SelectedItem.Identifier, ParentId = ID };
            VMService.ModuleNavigationService.HazOcs.NavigateReopenReport(NavigationContext, parameter);
        }

        private bool CanReopen()
        {
            // Reopen needs the report to be Closed or Sent, and the ReOpen right from the server.
            return _isVesselInManagement && SelectedItem != null && (SelectedItem.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed) || SelectedItem.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Send)) && _availableActionRights != null && _availableActionRights.Any(action => action == EnumsHelper.GetKeyValue(HazOccReportStatus.ReOpen));
        }

        private bool CanRestore()
        {
            // Restore needs the permission key and a deleted selection. Server rights are not
            // checked.
            return _isVesselInManagement && VMService.ModuleService.GetSecurityKey("HazOcs", "A1C43B42-AB92-42B0-B708-9061733597AD").Permission && SelectedItem != null && SelectedItem.IsDeleted;
        }

        private void RestoreReport()
        {
            // The restore starts only from the confirmation handler, and only on a true answer.
            VMService.DialogService.Confirm("Are you sure you want to restore this deleted Report?", ConfirmRestoreReport);
        }

        private void ConfirmRestoreReport(bool? confirm)
        {
            if (confirm.HasValue && confirm.Value)
            {
                _ = RestoreReportAsync();
            }
        }

        private async Task RestoreReportAsync()
        {
            AddIsBusy();
            // Starting the restore cancels any other tracked operation still running.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<bool> restoreReport = null;

            try
            {
                if (SelectedItem != null && !String.IsNullOrWhiteSpace(SelectedItem.Identifier))
                {
                    restoreReport = await VMService.DataService.VesselHazoccService.RestoreHazOccReport(SelectedItem.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A failed or cancelled restore shows no message and does not reload.
            if (restoreReport != null && restoreReport.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Report Restored successfully.");
                base.Refresh();
            }
        }

        private void HazOccListingChanged(EntityChangedMessage<HazOccPreviewResponse> message)
        {
            // A null message or entity still reloads, without a row to reselect.
            if (message != null && message.Entity != null)
            {
                _reportId = message.Entity.Identifier;
            }

            base.Refresh();
        }

        private void RefreshPageDetails()
        {
            // With unsaved changes the refresh waits for the discard confirmation.
            // OnRefreshConfirmationClosed then reapplies the filters.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm(GetDiscardChangesConfirmation(true));
            }
            else
            {
                RefreshFilters();
            }
        }

        private DialogParameters GetDiscardChangesConfirmation(bool isRefreshParameter)
        {
            // The same text is used for refresh and add. Only the Closed handler differs.
            DialogParameters parameters = new DialogParameters
            {

                Content = "Are you sure you want to navigate away from the tab?\nYou will lose any unsaved data",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",

            };
            // true routes Yes to the refresh handler, and false to the add popup handler.
            if (isRefreshParameter)
            {
                parameters.Closed = OnRefreshConfirmationClosed;
            }
            else
            {
                parameters.Closed = OnAddPopupConfirmationClosed;
            }

            return parameters;
        }

        private void RefreshFilters()
        {

            if (SideFilters != null)
            {
                // Puts the stored dates back into the panel before applying it, so a refresh uses
                // the range last taken by FilterChanged.
                SideFilters.SetDates(_startDate, _endDate);
                SideFilters.ApplyFilterAction();
            }
        }

        private void OnAddPopupConfirmationClosed(bool? shouldOpen)
        {
            // Only an explicit Yes opens the popup. No or closing the dialog, which gives false or
            // null, does nothing.
            if (shouldOpen == true)
            {
                ClearPageDirty();
                OpenAddPopup();
            }
        }

        private void OnRefreshConfirmationClosed(bool? shouldRefresh)
        {
            if (shouldRefresh == true)
            {
                // Clears the dirty flags before reapplying the filters, so the refresh does not
                // ask again.
                ClearPageDirty();
                RefreshFilters();
            }
        }

        private void ClearPageDirty()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }
        private void NavigateToHierarchyExplorer(Dictionary<string, object> parameter)
        {
            // Passes the message's dictionary on unchanged to the component tree view.
            VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameter);
        }

        private void NavigateToCreateDefect(AddDefectNavigationViewParameters defectParameters)
        {

            // The global defect form name is used when set, otherwise the TEC01 form. This list's
            // ID and the HazOcc id are passed on as well.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(NavigationContext, defectParameters.SystemAreaId, defectParameters.ComponentId, defectParameters.VesselId, defectParameters.VesselName, null, VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "TEC01", defectParameters.ParentComponentIdKey, false, defectParameters.Description, defectParameters.Rank, defectParameters.RankId, defectParameters.AssignedTo, defectParameters.DateIssued, defectParameters.DateDue, defectParameters.FindingsId, ID, defectParameters.HazoccId);
        }

        private void NavigateAddDefect(Dictionary<string, object> parameterValue)
        {
            if (parameterValue != null)
            {
                // The dictionary indexer throws when a key is missing, and the bool cast throws on
                // a null value, so senders must supply all three keys.
                var componentTreeResponse = parameterValue["ComponentTreeResponse"] as Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel;
                bool componentSelectionMandatory = (bool)parameterValue["ComponentSelectionMandatory"];
                string hazOccId = (string)parameterValue["HazOccId"];
                var defectForm = string.Empty;

                if (VMService != null && VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName))
                {
                    defectForm = VMService.ModuleService.GlobalSettings.DefectFormName;
                }
                else
                {
                    // Falls back to the Tec01 constant when no global defect form is configured.
                    defectForm = Constant.Tec01;
                }


                // Nothing opens without a vessel id or a component tree selection.
                if (!string.IsNullOrWhiteSpace(_vesselId) && componentTreeResponse != null)
                {
                    
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, componentTreeResponse.CategoryId, componentTreeResponse.ComponentId, _vesselId, _vesselName, null, defectForm, componentTreeResponse.ParentComponentId, componentSelectionMandatory, false, hazOccId);
                }
            }
        }

        private void ViewCharterDetails()
        {
            // Uses the current side-filter dates, unlike the man-hours view, which uses the start
            // filter's dates.
            var parameter = new VoyageListParameter()
            {
                VesselId = _vesselId,
                FilterStartDate = _startDate,
                FilterEndDate = _endDate,
                ParentId = ID
            };
            VMService.ModuleNavigationService.VoyageReporting.OpenCharterCruiseList(NavigationContext, parameter);
        }

        private void ResetFilter()
        {
            // Without a start parameter there is nothing to reset, and the page stays as it is.
            if (_startParameter != null)
            {
                // Keeps the current vessel, so the reset only clears filters and dates.
                _startParameter.VesselId = _vesselId;
                // Resets the range to the last year up to today. For example, with today 10 May,
                // the range is 11 May of the previous year to 10 May.
                _startParameter.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddYears(-1).AddDays(1);
                _startParameter.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                _startParameter.SelectedIncidentId = null;
                _startParameter.SelectedNotification = null;
                _startParameter.TypeClassificationIds = null;
                _startParameter.HazOccSearchText = null;
                if (_startParameter.IncidentFilter != null)
                {
                    // Goes back to live reports with no severity, status, type, landing page or
                    // reference filters.
                    _startParameter.IncidentFilter.IncidentDeleted = false;
                    _startParameter.IncidentFilter.IncidentIds = null;
                    _startParameter.IncidentFilter.IncidentSeverity = null;
                    _startParameter.IncidentFilter.IncidentStatus = null;
                    _startParameter.IncidentFilter.IncidentTypes = null;
                    _startParameter.IncidentFilter.LandingPageStatus = null;
                    _startParameter.IncidentFilter.ShipRefno = null;
                    _startParameter.IncidentFilter.StartDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddYears(-1).AddDays(1);
                    _startParameter.IncidentFilter.EndDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                }

                if (_sideFilters != null)
                {

                    _sideFilters.SearchText = null;
                    // Dropping the side filters makes Refresh build them again with the reset
                    // dates.
                    _sideFilters = null;
                }

                // A full Refresh rebuilds the side filters with the reset dates and reloads the
                // header, roles and list.
                Refresh(_startParameter);
            }
        }

        /// <summary>
        /// Rights, workflow detail and sign-off details load in parallel. Each sets its own field,
        /// and the close logic reads all three.
        /// </summary>
        async Task GetHazoccWorkflowForSelectedItem()
        {
            AddIsBusy();
            try
            {
                // Each task starts when the list is built, so the three lookups run at the same
                // time. WhenAll waits for all of them.
                var taskList = new List<Task>()
                {
                    GetHazoccControlRights(),
                    GetHazoccApplicableWorkflowDetail(),
                    GetHazoccReportCompletedByUserDetail()
                };
                // Each lookup sets its own field, so they do not interfere. The close flow reads
                // all three after a click.
                await Task.WhenAll(taskList);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The workflow is looked up by type and by actual severity, falling back to potential
        /// severity. A report with no type or severity keeps the previous workflow detail.
        /// </summary>
        public async Task GetHazoccApplicableWorkflowDetail()
        {
            AddIsBusy();
            // A default token cannot be cancelled, so a newer selection does not stop this lookup.
            var cancellationToken = new System.Threading.CancellationToken();
            // Reads SelectedItem without a null check. The only call in this class runs after a
            // null check in OnSelectedItemChanged.
            var request = new HazOccWorkflowRequest()
            {
                TypeId = SelectedItem.TypeId,
                SeverityId = SelectedItem.ActualSeverityId ?? SelectedItem.PotentialSeverityId
            };

            if (_hazoccApplicableWorkflowRoles != null)
            {
                // Emptied before the lookup, so CheckIfMappedUserHasWorkflowRole denies while the
                // workflow is loading.
                _hazoccApplicableWorkflowRoles.Clear();
            }

            try
            {
                // Without both a type and a severity the lookup is skipped, and the previous
                // workflow detail stays.
                if (request != null && !String.IsNullOrWhiteSpace(request.TypeId) && !String.IsNullOrWhiteSpace(request.SeverityId))
                {
                    _applicableWorkflowDetail = await VMService.DataService.VesselHazoccService.GetHazoccApplicableWorkflowDetail(request, cancellationToken);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (SelectedItem != null)
            {
                // Copied onto the row so the detail view can read the workflow.
                SelectedItem.ApplicableWorkflowDetail = _applicableWorkflowDetail;
            }

            if (_applicableWorkflowDetail != null)
            {
                // When the workflow has no Closed entries, the roles list stays empty from the
                // clear above, and no user passes the close check.
                if (_applicableWorkflowDetail.ApplicableRolesStatusPriority != null && _applicableWorkflowDetail.ApplicableRolesStatusPriority.Any(x => x.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed)))
                {
                    // Only roles mapped to the Closed status are kept. These are the roles allowed
                    // to sign off the closure.
                    _hazoccApplicableWorkflowRoles = _applicableWorkflowDetail.ApplicableRolesStatusPriority.Where(x => x.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed)).Select(y => y).Distinct().ToList();
                }
            }
        }

        private async Task GetHazoccReportCompletedByUserDetail()
        {
            AddIsBusy();
            // A default token cannot be cancelled, so this lookup is not stopped by other
            // operations.
            var cancellationToken = new System.Threading.CancellationToken();

            try
            {
                if (SelectedItem != null && !String.IsNullOrWhiteSpace(SelectedItem.Identifier))
                {
                    // Without an id the call is skipped and the previous sign-off details stay.
                    _hazoccReportCompletedByUserDetails = await VMService.DataService.VesselHazoccService.GetHazoccReportCompletedByUserDetail(SelectedItem.Identifier, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (SelectedItem != null)
            {
                // Copied onto the row so its view can show who has signed off.
                SelectedItem.HazoccReportCompletedByUserDetails = _hazoccReportCompletedByUserDetails;
            }
        }
        private void CleanupSideFilters()
        {
            if (SideFilters != null)
            {
                // The panel is cleaned up before being dropped, and setting the property raises a
                // change for the view.
                SideFilters.Cleanup();
                SideFilters = null;
            }
        }

        /// <summary>
        /// Each handler registered in the constructor is unregistered here, so the shared Messenger
        /// releases this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Each Unregister uses the same message type, token and handler as its registration.
            Messenger.Default.Unregister<string>(this, "HazOccNewReport", OnNewReportPoupClosed);
            Messenger.Default.Unregister<string>(this, ID + "RefreshAfterClose", RefreshList);
            Messenger.Default.Unregister<HazOccReportViewModel>(this, ID, AddHazOccReport);
            Messenger.Default.Unregister<bool>(this, "RefreshHazOcc", RefreshListing);
            Messenger.Default.Unregister<EntityChangedMessage<HazOccPreviewResponse>>(this, HazOccListingChanged);
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID + "NavigateToHierarchyExplorer", NavigateToHierarchyExplorer);
            Messenger.Default.Unregister<AddDefectNavigationViewParameters>(this, ID + "NavigateToAddDefect", NavigateToCreateDefect);
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Unregister<bool>(this, "RefreshChildRecords", RefreshListing);

            // The side filters and the progress indicator are cleaned up before the fields are
            // cleared.
            CleanupSideFilters();
            CleanupProgess();

            if (_user != null)
            {
                _user = null;
            }

            if (_mappings != null)
            {
                // Cleared first so anything that still holds the list sees it empty.
                _mappings.Clear();
                _mappings = null;
            }

            if (_reports != null)
            {
                _reports.Cleanup();
                _reports = null;
            }

            if (_reports != null)
            {
                _reports.Cleanup();
                _reports = null;
            }

            if (_startParameter != null)
            {
                _startParameter = null;
            }

            if (_filter != null)
            {
                _filter = null;
            }

            if (_reportActions != null)
            {
                // Menu items are cleaned up through their backing fields, so no menu is created
                // here just to be cleaned up.
                _reportActions.Cleanup();
                _reportActions = null;
            }

            if (_refreshHazocsList != null)
            {
                _refreshHazocsList.Cleanup();
                _refreshHazocsList = null;
            }

            if (_applicableWorkflowDetail != null)
            {
                _applicableWorkflowDetail = null;
            }

            if (_hazoccApplicableWorkflowRoles != null)
            {
                _hazoccApplicableWorkflowRoles.Clear();
                _hazoccApplicableWorkflowRoles = null;
            }

            if (_hazoccReportCompletedByUserDetails != null)
            {
                _hazoccReportCompletedByUserDetails.Clear();
                _hazoccReportCompletedByUserDetails = null;
            }

            // Dropping the commands means a later property read creates new commands with their
            // original handlers.
            _deleteReportCommand = null;
            _closeReportCommand = null;
            _submitForReviewCommand = null;
            _reopenCommand = null;
            _restoreReportCommand = null;
            _refreshCommand = null;
            _createNewHazoccReportCommand = null;

            // The base cleanup runs last, after this class's messages and fields are released.
            base.Cleanup();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is removed before the indicator is dropped, so a late completion
                // event does not call back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion
    }
}
