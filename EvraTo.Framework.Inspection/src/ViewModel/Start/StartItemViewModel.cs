/*
 * Drives the detail pane for one selected vessel inspection. Refresh loads the inspection summary,
 * then its inspection-type detail, then the vessel header, and only then rebuilds the tab set.
 * This order matters because InitialiseItems reads the loaded summary, type detail and management
 * flag to choose which tabs exist. Messenger messages from elsewhere feed header statistics, the
 * report-status banner and tab reloads into the view model. The stored statistics request is later
 * reused by the dashboard commands, which open a filtered view. The filter commands broadcast
 * InspectionsStartParameters so a side list can reload.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Forms;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings;
using EvraTo.Framework.Inspection.ViewModel.Start.Logs;
using EvraTo.Framework.Inspection.ViewModel.Start.Reports;
using EvraTo.Framework.Inspection.ViewModel.Start.Screenings;
using EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Inspection.ViewModel.Start.SupportingDocuments;
using EvraTo.Framework.Inspection.ViewModel.Start.VChat;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public class StartItemViewModel : DetailViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// Reset to null at the start of each Refresh that has an entity, then filled by
        /// GetInspectionSummary. A non-null VstVersionNo on it decides which findings tab type
        /// InitialiseItems creates.
        /// </summary>
        private Contracts.DtoClasses.Inspection _inspectionSummary = null;
        private OverallSummaryTabViewModel _overallSummaryTab;
        /// <summary>
        /// Only overwritten when a lookup returns a result, so a failed or cancelled lookup keeps
        /// the previous inspection type's detail.
        /// </summary>
        private InspectionTypeMaintainerDetail _inspectionTypeDetail;
        private InspectionFindingsTabViewModel _inspectionFindings;
        /// <summary>
        /// Last request received on the "RefreshHeaderStats" token. The due, overdue and never-done
        /// commands do nothing until it has been set.
        /// </summary>
        private InspectionManagerDashboardRequest _statrequest;
        /// <summary>
        /// Stored by the two-argument constructor and cleared in Cleanup.
        /// </summary>
        private Action<string> _refreshAction;
        private OverviewViewModel _overviewTab;
        private FindingsTabViewModel _findingTab;
        private ScreeningsTabViewModel _screeningTab;
        private BudgetSummary _vesselBudgetSummary;
        /// <summary>
        /// Rebuilt by each side-list filter command just before it is broadcast.
        /// </summary>
        private InspectionsStartParameters _startParams;
        private VesselInspectionItemViewModel _selectedItem;
        private string _headerLabel;
        private InspectionDashboardHeaderStatisticDetail _headerStatistics;
        private string _templateName;
        private string _inspectionReportStatus;
        private Common.Model.KPI _inspectionReportStatusColor;
        private string _inspectionReportMessage;
        private string _inspectionSentOfficeMessage;
        private bool _isSupportingDocumentVisible;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Set by SetVesselInManagement after the vessel header loads, and copied into each tab
        /// when the tabs are built.
        /// </summary>
        private bool _isVesselInManagement;
        private RelayCommand _dueCommand;
        private RelayCommand _overdueCommand;
        private RelayCommand _neverDoneCommand;
        private RelayCommand _inspectionOSCommand;
        private RelayCommand _inspectionOverdueCommand;
        private RelayCommand _inspectionClosureCommand;
        private RelayCommand _auditOverdueCommand;
        private RelayCommand _auditPendingClosureCommand;
        private RelayCommand _auditOSCommand;

        public BudgetSummary VesselBudgetSummary
        {
            get => _vesselBudgetSummary;
            set => Set(() => VesselBudgetSummary, ref _vesselBudgetSummary, value);
        }

        /// <summary>
        /// Assigned from the Refresh parameter; InitialiseItems returns no tabs while it is null.
        /// </summary>
        public VesselInspectionItemViewModel SelectedItem
        {
            get => _selectedItem;
            set => Set(() => SelectedItem, ref _selectedItem, value);
        }

        public string HeaderLabel
        {
            get => _headerLabel;
            set => Set(() => HeaderLabel, ref _headerLabel, value);
        }

        /// <summary>
        /// Replaced after each dashboard fetch; null when the response or its header detail is
        /// missing, including after a cancelled request.
        /// </summary>
        public InspectionDashboardHeaderStatisticDetail HeaderStatistics
        {
            get => _headerStatistics;
            set => Set(() => HeaderStatistics, ref _headerStatistics, value);
        }

        public string TemplateName
        {
            get => _templateName;
            set => Set(() => TemplateName, ref _templateName, value);
        }

        public string InspectionReportStatus
        {
            get => _inspectionReportStatus;
            set => Set(() => InspectionReportStatus, ref _inspectionReportStatus, value);
        }

        public Common.Model.KPI InspectionReportStatusColor
        {
            get => _inspectionReportStatusColor;
            set => Set(() => InspectionReportStatusColor, ref _inspectionReportStatusColor, value);
        }

        public string InspectionReportMessage
        {
            get => _inspectionReportMessage;
            set => Set(() => InspectionReportMessage, ref _inspectionReportMessage, value);
        }

        public string InspectionSentOfficeMessage
        {
            get => _inspectionSentOfficeMessage;
            set => Set(() => InspectionSentOfficeMessage, ref _inspectionSentOfficeMessage, value);
        }

        public bool IsSupportingDocumentVisible
        {
            get => _isSupportingDocumentVisible;
            set => Set(() => IsSupportingDocumentVisible, ref _isSupportingDocumentVisible, value);
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public bool IsVesselInManagement
        {
            get => _isVesselInManagement;
            set => Set(() => IsVesselInManagement, ref _isVesselInManagement, value);
        }

        /// <summary>
        /// Registers three messenger handlers keyed to this instance and listens to its own
        /// PropertyChanged, so the requested tab is preselected whenever Items is replaced.
        /// </summary>
        public StartItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            VesselBudgetSummary = new BudgetSummary();
            Messenger.Default.Register<bool>(this, "RefreshTabsToken", RefreshTabs);
            Messenger.Default.Register<InspectionManagerDashboardRequest>(this, "RefreshHeaderStats", RefershStats);
            Messenger.Default.Register<InspectionLiteViewModel>(this, "InspectionSummary", ShowTempateNameInHeader);
            PropertyChanged += StartItemViewModel_PropertyChanged;
        }
        /// <summary>
        /// The request is stored before the fetch starts, so the navigation commands can use it
        /// even if the fetch fails. The task is not awaited, so the handler returns before the
        /// statistics arrive.
        /// </summary>
        private void RefershStats(InspectionManagerDashboardRequest statRequest)
        {
            _statrequest = statRequest;
            Task test3 = GetInspectionManagerDashboardDetail(statRequest);
        }

        /// <summary>
        /// Reacts only to "Items". When the current view's parameter is InspectionsStartParameters
        /// with a SelectedTab, that string is matched against each tab's runtime type name, for
        /// example "ScreeningsTabViewModel". When no tab matches, the first visible tab is chosen;
        /// First throws if no tab is visible.
        /// </summary>
        private void StartItemViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Items":
                    {
                        if (Items != null && Items.Count > 0)
                        {
                            var tab = NavigationContext != null && NavigationContext.CurrentView != null && NavigationContext.CurrentView.Parameter != null && NavigationContext.CurrentView.Parameter is InspectionsStartParameters ? ((InspectionsStartParameters)NavigationContext.CurrentView.Parameter).SelectedTab : "";
                            if (!string.IsNullOrEmpty(tab))
                            {
                                // The cast relies on Items being the TabCollectionViewModel that
                                // InitialiseItems returns.
                                var test = (TabCollectionViewModel)Items;
                                test.SelectedItem = test.Where(x => x.GetType().Name == tab).FirstOrDefault();
                                if (test.SelectedItem == null)
                                    test.SelectedItem = test.Where(x => x.IsVisible == true).First();
                            }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        /// <summary>
        /// Designer constructor: does work only in design mode, where it builds the tabs and
        /// refreshes with an empty menu item.
        /// </summary>
        public StartItemViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                if (Items == null)
                {
                    Initialise();
                }
                Refresh(new VesselInspectionItemViewModel(new VesselInspectionMenuItem(), NavigationContext));
            }
        }

        /// <summary>
        /// Chains to the main constructor so the messenger registrations still happen, then keeps
        /// the callback.
        /// </summary>
        public StartItemViewModel(INavigationContext navigationContext, Action<string> refreshAction) : this(navigationContext)
        {
            _refreshAction = refreshAction;
        }

        /// <summary>
        /// Each command is created on first access and cached, so repeated bindings receive the
        /// same instance.
        /// </summary>
        public RelayCommand DueCommand => _dueCommand ?? (_dueCommand = new RelayCommand(FilterSideListWithDueDays));

        public RelayCommand OverdueCommand => _overdueCommand ?? (_overdueCommand = new RelayCommand(FilterSideListWithOverdue));

        public RelayCommand NeverDoneCommand => _neverDoneCommand ?? (_neverDoneCommand = new RelayCommand(NavigateInspectionNeverDoneDetail));

        public RelayCommand InspectionOSCommand => _inspectionOSCommand ?? (_inspectionOSCommand = new RelayCommand(FilterSideListWithInspectionOS));

        public RelayCommand InspectionOverdueCommand => _inspectionOverdueCommand ?? (_inspectionOverdueCommand = new RelayCommand(FilterSideListWithInspectionOD));

        public RelayCommand InspectionClosureCommand => _inspectionClosureCommand ?? (_inspectionClosureCommand = new RelayCommand(FilterSideListWithInspectionPC));

        public RelayCommand AuditOSCommand => _auditOSCommand ?? (_auditOSCommand = new RelayCommand(FilterSideListWithAuditOS));

        public RelayCommand AuditOverdueCommand => _auditOverdueCommand ?? (_auditOverdueCommand = new RelayCommand(FilterSideListWithAuditOD));

        public RelayCommand AuditPendingClosureCommand => _auditPendingClosureCommand ?? (_auditPendingClosureCommand = new RelayCommand(FilterSideListWithAuditPC));
        /// <summary>
        /// Sends the parameters under the "RefreshSideList" token. RefreshSideList sends a string
        /// under the same token; MvvmLight delivers by message type plus token, so string and
        /// InspectionsStartParameters receivers stay separate.
        /// </summary>
        private void RaiseRefreshMessenger(InspectionsStartParameters startParameters)
        {
            Messenger.Default.Send(startParameters, "RefreshSideList");
        }
        /// <summary>
        /// The six side-list filters differ only in InspectionFilter and IsInspection. The Audit
        /// variants set IsInspection false and the Inspection variants set it true. IsOverDue and
        /// IsDue are always false.
        /// </summary>
        private void FilterSideListWithAuditPC()
        {
            _startParams = new InspectionsStartParameters
            {
                InspectionFilter = InspectionsFilter.OutstandingClosure,
                IsInspection = false,
                IsOverDue = false,
                IsDue = false
            };
            RaiseRefreshMessenger(_startParams);
        }
        private void FilterSideListWithAuditOD()
        {
            _startParams = new InspectionsStartParameters
            {
                InspectionFilter = InspectionsFilter.OutstandingOverdue,
                IsInspection = false,
                IsOverDue = false,
                IsDue = false
            };
            RaiseRefreshMessenger(_startParams);
        }
        private void FilterSideListWithAuditOS()
        {
            _startParams = new InspectionsStartParameters
            {
                InspectionFilter = InspectionsFilter.Outstanding,
                IsInspection = false,
                IsOverDue = false,
                IsDue = false
            };
            RaiseRefreshMessenger(_startParams);
        }
        private void FilterSideListWithInspectionPC()
        {
            _startParams = new InspectionsStartParameters
            {
                InspectionFilter = InspectionsFilter.OutstandingClosure,
                IsInspection = true,
                IsOverDue = false,
                IsDue = false
            };
            RaiseRefreshMessenger(_startParams);
        }
        private void FilterSideListWithInspectionOD()
        {
            _startParams = new InspectionsStartParameters
            {
                InspectionFilter = InspectionsFilter.OutstandingOverdue,
                IsInspection = true,
                IsOverDue = false,
                IsDue = false
            };
            RaiseRefreshMessenger(_startParams);
        }
        private void FilterSideListWithInspectionOS()
        {
            _startParams = new InspectionsStartParameters
            {
                InspectionFilter = InspectionsFilter.Outstanding,
                IsInspection = true,
                IsOverDue = false,
                IsDue = false
            };
            RaiseRefreshMessenger(_startParams);
        }
        /// <summary>
        /// Copies vessel, fleet, menu type, inspection types and date range from the last
        /// statistics request and sets IsOverDue. Unlike the due and never-done commands, it does
        /// not pass InDays.
        /// </summary>
        private void FilterSideListWithOverdue()
        {
            if (_statrequest != null)
            {
                VMService.ModuleNavigationService.Common.NavigateVesselInspectionNeverDoneView(NavigationContext, new InspectionsStartParameters()
                {
                    VesselId = _statrequest.VesselId,
                    FleetId = _statrequest.FleetId,
                    MenuType = _statrequest.MenuType,
                    InspectionTypeList = _statrequest.InspectionTypeList,
                    FromDate = _statrequest.FromDate,
                    ToDate = _statrequest.ToDate,
                    IsOverDue = true,
                });
            }
        }
        /// <summary>
        /// Same copy as the overdue command, but sets IsDue and passes InDays.
        /// </summary>
        private void FilterSideListWithDueDays()
        {
            if (_statrequest != null)
            {
                VMService.ModuleNavigationService.Common.NavigateVesselInspectionNeverDoneView(NavigationContext, new InspectionsStartParameters()
                {
                    VesselId = _statrequest.VesselId,
                    FleetId = _statrequest.FleetId,
                    MenuType = _statrequest.MenuType,
                    InspectionTypeList = _statrequest.InspectionTypeList,
                    FromDate = _statrequest.FromDate,
                    ToDate = _statrequest.ToDate,
                    IsDue = true,
                    InDays = _statrequest.InDays
                });
            }
        }
        /// <summary>
        /// The busy counter is decremented in finally, so it stays balanced on success,
        /// cancellation or error. A cancellation is swallowed and leaves response null, which
        /// clears the statistics below. Any other exception propagates after RemoveIsBusy.
        /// </summary>
        private async Task GetInspectionManagerDashboardDetail(InspectionManagerDashboardRequest request,
                                                CancellationToken cancellationToken = default(CancellationToken))
        {
            InspectionManagerDashboardDetail response = null;
            AddIsBusy();

            try
            {
                response = await VMService.DataService.SSMarineAPI.GetInspectionManagerDashboardDetail(request,
                            cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Clearing on a missing response keeps the previous vessel's figures from staying on
            // screen.
            if (response != null && response.HeaderStatisticDetail != null)
            {
                HeaderStatistics = response.HeaderStatisticDetail;
            }
            else
            {
                HeaderStatistics = null;
            }
        }
        /// <summary>
        /// Opens the same target view as the due and overdue commands, flagged IsNeverDone and with
        /// InDays copied from the last request.
        /// </summary>
        private void NavigateInspectionNeverDoneDetail()
        {
            if (_statrequest != null)
            {
                VMService.ModuleNavigationService.Common.NavigateVesselInspectionNeverDoneView(NavigationContext, new InspectionsStartParameters()
                {
                    VesselId = _statrequest.VesselId,
                    FleetId = _statrequest.FleetId,
                    MenuType = _statrequest.MenuType,
                    InspectionTypeList = _statrequest.InspectionTypeList,
                    FromDate = _statrequest.FromDate,
                    ToDate = _statrequest.ToDate,
                    IsNeverDone = true,
                    InDays = _statrequest.InDays
                });
            }
        }
        /// <summary>
        /// Dirty flags on this view model and on the navigation context are cleared on every
        /// message. Only a true payload reloads the tabs for the current SelectedItem, and only
        /// when tabs exist.
        /// </summary>
        private void RefreshTabs(bool obj)
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            if (obj)
            {
                if (Items != null)
                {
                    Items.Refresh(SelectedItem);
                }
            }
        }

        /// <summary>
        /// Tab order: overview, one findings tab, reports when the entity has a TplId, screenings,
        /// supporting documents, overall summary when the inspection type has one, an optional chat
        /// tab, and the audit log last. For example, a vessel view without an access token gets no
        /// chat tab.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (SelectedItem != null)
            {
                var items = new List<TabItemViewModel>();
                _overviewTab = new OverviewViewModel(NavigationContext, RefreshSideList, SelectedItem.VesselMappingEnabled)
                {
                    IsVesselInManagement = _isVesselInManagement,
                    OnScreeningTabSelected = OnScreeningTabSelect
                };
                items.Add(_overviewTab);
                // A summary with VstVersionNo selects InspectionFindingsTabViewModel; otherwise
                // FindingsTabViewModel is used. Both receive true when the entity is null or its
                // TplId is blank, which is the same condition that leaves out the reports tab.
                if (_inspectionSummary != null && _inspectionSummary.VstVersionNo != null)
                {
                    _inspectionFindings = new InspectionFindingsTabViewModel(NavigationContext, RefreshSideList, SelectedItem.Entity == null || string.IsNullOrWhiteSpace(SelectedItem.Entity.TplId), _inspectionSummary, IsVesselInManagement);
                    items.Add(_inspectionFindings);
                }
                else
                {
                    _findingTab = new FindingsTabViewModel(NavigationContext, RefreshSideList, SelectedItem.Entity == null || string.IsNullOrWhiteSpace(SelectedItem.Entity.TplId), _inspectionSummary) { IsVesselInManagement = _isVesselInManagement };
                    items.Add(_findingTab);
                }
                if (SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(SelectedItem.Entity.TplId))
                {
                    items.Add(new ReportsTabViewModel(NavigationContext, _inspectionSummary) { IsVesselInManagement = IsVesselInManagement });
                }

                // Screening updates are routed to OnScreeningDetailsUpdated. Visibility is decided
                // later in Refresh from the inspection type name.
                _screeningTab = new ScreeningsTabViewModel(NavigationContext) { IsVesselInManagement = IsVesselInManagement, OnScreeningUpdated = OnScreeningDetailsUpdated };
                items.Add(_screeningTab);
                items.Add(new SupportingDocumentsTabViewModel(NavigationContext)
                {
                    IsVesselInManagement = IsVesselInManagement
                });

                if (_inspectionTypeDetail != null && _inspectionTypeDetail.HasOverallSummary)
                {
                    items.Add(new OverallSummaryTabViewModel(NavigationContext, _inspectionSummary) { IsVesselInManagement = IsVesselInManagement });
                }

                // Both chat tab variants need the same permission from a fixed module and key
                // lookup. The vessel-view variant also needs a current access token.
                if (!IsVesselView && SelectedItem != null && VMService.ModuleService.GetSecurityKey("Inspection", "A69E9D6D-D5BB-4121-9917-466A3945DEA3").Permission)
                {
                    items.Add(new InspectionVChatTabViewModel(NavigationContext, SelectedItem.InspectionId));
                }
                else if (IsVesselView && SelectedItem != null && VMService.ModuleService.GetSecurityKey("Inspection", "A69E9D6D-D5BB-4121-9917-466A3945DEA3").Permission && VMService.SecurityService.GetCurrentOMNIAccessToken() != null)
                {
                    items.Add(new InspectionVesselVChatTabViewModel(NavigationContext, SelectedItem.InspectionId));
                }

                items.Add(new InspectionAuditLogTabViewModel(NavigationContext));

                return new TabCollectionViewModel(NavigationContext, items.ToArray());
            }

            return null;
        }

        /// <summary>
        /// Async void: callers cannot await it, and control returns to them at the first await. The
        /// loads run in a fixed order because Initialise reads their results: summary, then type
        /// detail, then vessel header.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            SelectedItem = parameter as VesselInspectionItemViewModel;
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                // Clearing first means an entity with a blank InspectionId builds its tabs with no
                // summary, rather than with the previous inspection's summary.
                _inspectionSummary = null;
                if (!string.IsNullOrWhiteSpace(SelectedItem.Entity.InspectionId))
                {
                    await GetInspectionSummary(SelectedItem.Entity.InspectionId);
                }
                AddIsBusy();
                await GetVesselHeaderDetail();
                RemoveIsBusy();
            }
            else if (VesselHeaderDetail != null)
            {
                // With no selection, the shared header is blanked instead of rebuilt.
                VesselHeaderDetail.VesselDetail = null;
                VesselHeaderDetail.VesselSentinelValue = null;
            }

            // Must follow the loads above, since InitialiseItems reads _inspectionSummary,
            // _inspectionTypeDetail and IsVesselInManagement.
            Initialise();

            if (SelectedItem != null)
            {
                // Selects whichever findings tab type InitialiseItems created, using the same
                // VstVersionNo test.
                if (SelectedItem.IsFindingTabSelected.GetValueOrDefault())
                {
                    if (_inspectionSummary != null && _inspectionSummary.VstVersionNo != null && _inspectionFindings != null)
                        _inspectionFindings.IsSelected = true;
                    else if (_findingTab != null)
                        _findingTab.IsSelected = true;
                }
            }

            // Reset first so an empty selection shows no label.
            HeaderLabel = "";
            if (SelectedItem != null)
            {
                HeaderLabel = SelectedItem.Entity.InspectionTypeName;
                TabCollectionViewModel items = ((TabCollectionViewModel)Items);
                TabItemViewModel screening = items.Where(x => x.GetType().Name == nameof(ScreeningsTabViewModel)).FirstOrDefault();
                // The screening tab is visible only when the type name starts with "oil" in any
                // letter case. For example, "Oil Major Vetting" shows the tab and "Port State"
                // hides it.
                if (!string.IsNullOrEmpty(SelectedItem.Entity.InspectionTypeName) && SelectedItem.Entity.InspectionTypeName.ToLower().StartsWith("oil"))
                    screening.IsVisible = true;
                else
                    screening.IsVisible = false;

                // A forms container tab, when one is present, is bound to this inspection's id
                // with the Inspection parent table.
                TabItemViewModel forms = items.Where(x => x.GetType().Name == nameof(FormsContainerViewModel)).FirstOrDefault();
                if (forms != null)
                {
                    ((FormsContainerViewModel)forms).SetParent(SelectedItem.Entity.InspectionId, FormParentTable.Inspection);
                }

            }

            // Chat details are set up only outside the vessel view. The record labels are the type
            // name and the inspection date as day, abbreviated month and four-digit year.
            if (SelectedItem != null && !IsVesselView)
            {
                InitializeChatDetails(Common.ViewModel.Data.Enumerations.MessageCategoryEnum.InspectionPlanner, SelectedItem.InspectionId, NavigationContext);
                if (ChatDetails != null)
                {
                    ChatDetails.GetRecordLevelFeatures(SelectedItem.VesselId, SelectedItem.VesselName, new string[] { SelectedItem.InspectionId }, new string[] { SelectedItem.InspectionTypeName, SelectedItem.InspectionDate.ToString("dd MMM yyyy") }, SelectedItem.InspectionId, false);
                }
            }


            // The base refresh runs last, after the tabs and header state are in place.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Replaces the current cancellation token before the call; a cancelled call leaves
        /// _inspectionSummary null. The type-detail lookup is chained only when the summary has an
        /// InspectionTypeId.
        /// </summary>
        private async Task GetInspectionSummary(string inspectionId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                _inspectionSummary = await VMService.DataService.VesselServiceCoreAPI.GetInspectionByInspectionId(
                            inspectionId,
                            cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_inspectionSummary != null && !string.IsNullOrWhiteSpace(_inspectionSummary.InspectionTypeId))
            {
                await GetInspectionTypeMaintainerDetailsById(_inspectionSummary.InspectionTypeId);
            }
        }

        /// <summary>
        /// Passed as a callback to the overview and findings tabs so they can ask the side list to
        /// reselect an id.
        /// </summary>
        private void RefreshSideList(string selectedId)
        {
            Messenger.Default.Send(selectedId, "RefreshSideList");
        }

        /// <summary>
        /// Builds random sample data. Random.Next excludes its upper bound, so Outstanding is 3 to
        /// 39, Overdue is 0 or 1, the vessel is "Vessel 0" or "Vessel 1", and the time lies from
        /// 240 hours before now to 239 after. Total falls between Outstanding+Overdue and that sum
        /// plus 9; for example, 10 and 1 give 11 to 20.
        /// </summary>
        public static InspectionItemViewModel GetInspection(Random random, string id)
        {
            var item = new InspectionItemViewModel(id, "Inspection " + id, "Inspector X",
                DateTime.Now.AddHours(random.Next(-240, 240)), "Glasgow")
                {
                    Outstanding = random.Next(3, 40),
                    Overdue = random.Next(0, 2),
                    VesselName = "Vessel " + random.Next(0, 2)
                };

            item.Total = random.Next(item.Outstanding + item.Overdue, item.Outstanding + item.Overdue + 10);
            item.OutstandingKPI = RandomiseKPI(random, item.Outstanding);
            item.OverdueKPI = RandomiseKPI(random, item.Overdue);
            item.TotalKPI = RandomiseKPI(random, item.Total);

            return item;
        }

        /// <summary>
        /// A zero or negative count gives KPI value 0; any positive count gives a random value from
        /// 1 to 4, cast to KPI.
        /// </summary>
        private static Common.Model.KPI RandomiseKPI(Random random, int count)
        {
            return count > 0 ? (Common.Model.KPI)random.Next(1, 5) : 0;
        }

        /// <summary>
        /// Handler for the "InspectionSummary" message. A null model or entity sets the template,
        /// status and messages to null, hides supporting documents and sets the colour to Overdue.
        /// </summary>
        private void ShowTempateNameInHeader(InspectionLiteViewModel inspectionEntity)
        {

            TemplateName = inspectionEntity != null && inspectionEntity.Entity != null && !string.IsNullOrWhiteSpace(inspectionEntity.Entity.InspectionTemplateName) ? inspectionEntity.Entity.InspectionTemplateName : null;
            IsSupportingDocumentVisible = inspectionEntity != null && inspectionEntity.Entity != null && inspectionEntity.Entity.InspectionTypeRequireDocument == true ? true : false;
            InspectionReportStatus = inspectionEntity != null && inspectionEntity.Entity != null && !string.IsNullOrWhiteSpace(inspectionEntity.Entity.ReportStatusName) ? inspectionEntity.Entity.ReportStatusName : null;
            // Colour mapping by report status key: ReportDraft gives Overdue, ReturnedForUpdate
            // gives Due, SubmittedToOffice gives AllGood, and any other key or a blank key gives
            // Overdue.
            InspectionReportStatusColor = inspectionEntity != null && inspectionEntity.Entity != null && !string.IsNullOrWhiteSpace(inspectionEntity.Entity.IalIdReportStatus) ? inspectionEntity.Entity.IalIdReportStatus == EnumsHelper.GetKeyValue<InspectionManagerReportStatus>(InspectionManagerReportStatus.ReportDraft) ? Common.Model.KPI.Overdue : inspectionEntity.Entity.IalIdReportStatus == EnumsHelper.GetKeyValue<InspectionManagerReportStatus>(InspectionManagerReportStatus.ReturnedForUpdate) ? Common.Model.KPI.Due : inspectionEntity.Entity.IalIdReportStatus == EnumsHelper.GetKeyValue<InspectionManagerReportStatus>(InspectionManagerReportStatus.SubmittedToOffice) ? Common.Model.KPI.AllGood : Common.Model.KPI.Overdue : Common.Model.KPI.Overdue;

            // Set only when the originator is "V" and the report is still a draft; otherwise null,
            // unless the next assignment replaces it.
            InspectionSentOfficeMessage = inspectionEntity != null && inspectionEntity.Entity != null && !string.IsNullOrWhiteSpace(inspectionEntity.Entity.VstOriginator) && inspectionEntity.Entity.VstOriginator == "V" && !string.IsNullOrWhiteSpace(inspectionEntity.Entity.IalIdReportStatus) && inspectionEntity.Entity.IalIdReportStatus == EnumsHelper.GetKeyValue<InspectionManagerReportStatus>(InspectionManagerReportStatus.ReportDraft) ? "Needs to be submitted for review and completion in Office." : null;
            // When the report is submitted to office, this assignment replaces the value set
            // above. The suffix depends on exact matches of
            // SelectedItem.Entity.Status: "O/S (Finding)" or "O/D (Finding)". Any other status
            // adds nothing.
            InspectionSentOfficeMessage = inspectionEntity != null && inspectionEntity.Entity != null && !string.IsNullOrWhiteSpace(inspectionEntity.Entity.IalIdReportStatus) && inspectionEntity.Entity.IalIdReportStatus == EnumsHelper.GetKeyValue<InspectionManagerReportStatus>(InspectionManagerReportStatus.SubmittedToOffice) ? "Report is locked, details cannot be modified." + (SelectedItem != null && SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(SelectedItem.Entity.Status) ? SelectedItem.Entity.Status == "O/S (Finding)" ? " Inspection findings are outstanding." : SelectedItem.Entity.Status == "O/D (Finding)" ? " Inspection finding are overdue." : string.Empty : string.Empty) : InspectionSentOfficeMessage;
            // Shown only when a report status exists that is not SubmittedToOffice and both TplId
            // and VstReportEditableBy are present. "V" names the Vessel; any other value names the
            // Office.
            InspectionReportMessage = inspectionEntity != null && inspectionEntity.Entity != null && !string.IsNullOrWhiteSpace(inspectionEntity.Entity.IalIdReportStatus) && inspectionEntity.Entity.IalIdReportStatus != EnumsHelper.GetKeyValue<InspectionManagerReportStatus>(InspectionManagerReportStatus.SubmittedToOffice) && !string.IsNullOrWhiteSpace(inspectionEntity.Entity.TplId) && !string.IsNullOrWhiteSpace(inspectionEntity.Entity.VstReportEditableBy) ? "Currently the report and findings can only be updated by the " + (inspectionEntity.Entity.VstReportEditableBy == "V" ? "Vessel." : "Office.") : null;
        }

        /// <summary>
        /// The header view model is created once and reused across selections. The change callback
        /// is only assigned when present, so an earlier callback stays when the new item has none.
        /// IsVesselInManagement is recalculated after the header detail has loaded.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = SelectedItem != null ? SelectedItem.VesselId : null;
            VesselHeaderDetail.ShowCraftDetails = true;

            if (SelectedItem != null && SelectedItem.OnSelectedCraftChanged != null)
            {
                VesselHeaderDetail.SelectedVesselChanged = SelectedItem.OnSelectedCraftChanged;
            }

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            SetVesselInManagement();
            RemoveIsBusy();
        }
        /// <summary>
        /// Not in management when both dates are null or the end date has passed; in management
        /// otherwise. For example, a set start with a null end gives true, and a null start with a
        /// future end also gives true. The flag is left unchanged when no vessel detail has loaded.
        /// </summary>
        private void SetVesselInManagement()
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                if ((VesselHeaderDetail.VesselDetail.MangagementEnd == null && VesselHeaderDetail.VesselDetail.MangagementStart == null) ||
                    ((VesselHeaderDetail.VesselDetail.MangagementEnd != null && VesselHeaderDetail.VesselDetail.MangagementEnd < DateTime.Now)))
                {
                    IsVesselInManagement = false;
                }
                else
                {
                    IsVesselInManagement = true;
                }
            }
        }

        /// <summary>
        /// The busy counter is raised before the token is replaced and lowered in finally. A blank
        /// id or a cancellation leaves result null, which keeps the previous type detail.
        /// </summary>
        private async Task GetInspectionTypeMaintainerDetailsById(string vrpId)
        {
            AddIsBusy();
            InspectionTypeMaintainerDetail result = null;

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(vrpId))
                {
                    result = await VMService.DataService.MaintainerService.GetInspectionTypeMaintainerDetailsById(vrpId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                _inspectionTypeDetail = result;
            }
        }

        /// <summary>
        /// Copies the screening tab's list to the overview only when both tabs exist and the list
        /// is non-empty.
        /// </summary>
        private void SetScreeningStatusDetails()
        {
            if (_screeningTab != null && _overviewTab != null)
            {
                if (_screeningTab.Screenings != null && _screeningTab.Screenings.Any())
                {
                    _overviewTab.SetScreeningDetails(_screeningTab.Screenings);
                }
            }
        }

        /// <summary>
        /// Asks the inspection side list to reload, but only when the selected inspection has an
        /// id.
        /// </summary>
        private void OnScreeningDetailsUpdated()
        {
            if (SelectedItem != null
                && SelectedItem.Entity != null
                && !string.IsNullOrWhiteSpace(SelectedItem.Entity.InspectionId))
            {
                Messenger.Default.Send(true, "RefreshInspectionSideList");
            }
        }

        /// <summary>
        /// Reloads the screening tab for the current selection only when that tab is visible.
        /// </summary>
        private void SetScreeningDetails(InspectionLiteViewModel model)
        {
            if (_screeningTab != null)
            {
                if (_screeningTab.IsVisible)
                {
                    _screeningTab.Refresh(SelectedItem);
                }
            }
        }
        /// <summary>
        /// Callback given to the overview tab so it can switch the view to the screening tab.
        /// </summary>
        private void OnScreeningTabSelect()
        {
            if (_screeningTab != null)
            {
                _screeningTab.IsSelected = true;
            }
        }
        /// <summary>
        /// Unregisters the RefreshTabsToken and InspectionSummary handlers, detaches the
        /// PropertyChanged listener and drops held references before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshTabsToken", RefreshTabs);
            Messenger.Default.Unregister<InspectionLiteViewModel>(this, "InspectionSummary", ShowTempateNameInHeader);

            PropertyChanged -= StartItemViewModel_PropertyChanged;
            if (VesselBudgetSummary != null)
                VesselBudgetSummary = null;

            if (_refreshAction != null)
                _refreshAction = null;

            _selectedItem = null;
            base.Cleanup();
        }
    }
}
