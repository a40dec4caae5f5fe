/*
 * An obsolete side list of hazardous-occurrence previews. It loads pages of previews from
 * VesselHazoccService, keeps a selected item, and offers sort and group definitions plus group
 * summaries. Refresh(object) stores the incoming IncidentFilter in the filter field.
 * FilterChanged, CreateReportAction and MEHrsAction later read that field, so a Refresh with a
 * non-null parameter has to happen first. The action and reports menus start report creation,
 * navigation or report exports through ReportMaintainerService and VesselReportServices, and they
 * share one busy counter and one lazily created ProgressIndicator. Cleanup undoes the messenger
 * registration and releases the child view models and menus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Documents;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.HazOcs.ViewModel.Data;
using EvraTo.Framework.HazOcs.ViewModel.Start.Manage;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    [Obsolete]
    public sealed class SideListViewModel : SideListViewModel<IncidentPreviewViewModel>
    {
        /// <summary>
        /// The last IncidentFilter taken from a non-null Refresh parameter, or a new empty one when
        /// that parameter had none. It stays null until such a Refresh runs.
        /// </summary>
        private IncidentFilter filter;
        private SideListFilter _sideListFilter;
        private ProgressIndicator _progress;
        private SideListFilterViewModel _dashboardSideView;
        private MenuItem _reports;


        public SideListFilter SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }
        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }
        public SideListFilterViewModel DashboardSideView
        {
            get => _dashboardSideView;
            set => Set(() => DashboardSideView, ref _dashboardSideView, value);
        }
        public MenuItem Reports
        {
            // The reports menu is built on first read and rebuilt on a later read once Cleanup has
            // cleared the field.
            get => _reports ?? (_reports = GetReports());
            set => Set(() => Reports, ref _reports, value);
        }
        public bool IsInitialLoad
        {
            get => _isInitialLoad;
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }
        /// <summary>
        /// Starts true and is set to false by the first GetItems call.
        /// </summary>
        private bool _isInitialLoad = true;


        public SideListViewModel(INavigationContext context)
            : base(context, "HazOcc")
        {
            // Cleanup unregisters the same message type, token and handler, so the subscription
            // lasts exactly as long as this view model.
            Messenger.Default.Register<string>(this, "HazOccNewReport", OnNewReportPoupClosed);
            // The side view calls FilterChanged whenever its vessel selection changes.
            DashboardSideView = new SideListFilterViewModel(NavigationContext, FilterChanged);
        }

        /// <summary>
        /// Design-time constructor: it builds against a design navigation context and then calls
        /// the base parameterless Refresh.
        /// </summary>
        public SideListViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "Haz Occs")
        {
            Refresh();
        }

        public override void Refresh(object parameter)
        {
            // The side filter is created once and calls back into this view model's Refresh when
            // it changes.
            if (SideListFilter == null)
                SideListFilter = new SideListFilter(NavigationContext, new HazOcsParameter(), Refresh);

            // A null parameter stops here, leaving the filter field and the loaded list untouched.
            if (parameter != null)
            {
                // A parameter of any other type is replaced by a default HazOcsParameter rather
                // than rejected.
                var queryParameters = parameter as HazOcsParameter ?? new HazOcsParameter();

                filter = queryParameters.IncidentFilter ?? new IncidentFilter();

                SideListFilter.Refresh(queryParameters);
                base.Refresh(queryParameters);
            }
        }

        protected override async Task<ScrollResult<List<IncidentPreviewViewModel>>> GetItems(
            DataServices.Shared.Contracts.PagedRequest request, object parameter, CancellationToken token)
        {
            IsInitialLoad = false;
            // The same HazOcsParameter fallback as in Refresh applies, so a paging call always has
            // a parameter object to work with.
            var queryParameters = parameter as HazOcsParameter ?? new HazOcsParameter();

            SideListFilter.Refresh(queryParameters);
            // This local filter hides the field of the same name, so a page request never changes
            // the stored filter.
            var filter = queryParameters.IncidentFilter ?? new IncidentFilter();

            var response = await VMService.DataService.VesselHazoccService.GetIncidentPreviewsPaged(request, filter, token);

            // A null response or a null Result yields an empty scroll result, and the selection is
            // left as it was.
            if (response != null && response.Result != null)
            {
                var result = response.Result.Select(x => new IncidentPreviewViewModel(x, NavigationContext)).ToList();
                // Selection rule: a requested incident id wins only if it appears in this page.
                // For example, if id "A" is on a later page, the current selection stays, and only
                // when nothing is selected does the first row of this page become selected. An
                // empty page leaves a null selection null.
                if (!string.IsNullOrEmpty(queryParameters.SelectedIncidentId) &&
                    result.Exists(x => x.Identifier == queryParameters.SelectedIncidentId))
                {
                    SelectedItem =
                        result.Find(x => x.Identifier == queryParameters.SelectedIncidentId);

                }
                else if (SelectedItem == null)
                {
                    SelectedItem = result.FirstOrDefault();
                }

                // The paging metadata is copied straight from the service response so the base
                // list can request further pages.
                return new ScrollResult<List<IncidentPreviewViewModel>>(result, response.TotalPages, response.TotalRecords,
                    response.PageSize, response.PageNumber);
            }

            return ScrollResult<List<IncidentPreviewViewModel>>.EmptyResult();

        }

        protected override async Task<List<GroupedItemSummary>> GetGroups(GroupInfo item, object parameter,
            CancellationToken token)
        {
            // This is a direct cast, so a parameter of another type throws InvalidCastException,
            // and a null parameter fails when IncidentFilter is read.
            var groupQueryParameters = (HazOcsParameter)parameter;
            var data = await VMService.DataService.VesselHazoccService.GetFilteredIncidentPreviewGroupInfo(groupQueryParameters.IncidentFilter, item, token);

            return data;
        }

        protected override MenuItem CreateActions()
        {
            var actions = new MenuItem();
            // The create-report entry is added only when this security key grants permission.
            // Without it an empty menu is returned.
            if (VMService.ModuleService.GetSecurityKey("HazOcs", "EB23E867-C205-49FC-A178-70F3497F51C7").Permission)
            {
                var newReport = new MenuItem("Report", "Create a new HazOcc Report.", "PlusGeometry",
                    new RelayCommand(CreateReportAction))
                {
                    DisplaySize = DisplaySize.ShowDescriptiveText
                };
                actions.Items.Add(newReport);
            }

            return actions;
        }

        protected override SortDefinitionCollection CreateSorts()
        {
            return new SortDefinitionCollection(new[]
            {
                new SortDefinition("Date", IncManReportFieldIndex.IMR_DATE_REP, ListSortDirection.Descending),
                new SortDefinition("Vessel Name", VesselFieldIndex.VES_NAME),
                new SortDefinition("Vessel Type", VestypeFieldIndex.VTY_SNAME),
                new SortDefinition("Status", IncManStatusFieldIndex.IST_SNAME),
                new SortDefinition("Report Type", IncManReportTypeFieldIndex.IRY_SNAME),
                new SortDefinition("Classification", IncManClassificationFieldIndex.ICL_SNAME),
                new SortDefinition("Report Date", IncManReportFieldIndex.IMR_DATE, ListSortDirection.Descending)
            });
        }

        protected override GroupDefinitionCollection CreateGroups()
        {
            return new GroupDefinitionCollection(new[]
            {
                new GroupDefinition("Vessel Name", VesselFieldIndex.VES_NAME),
                new GroupDefinition("Status", IncManStatusFieldIndex.IST_SNAME),
                new GroupDefinition("Report Type", IncManReportTypeFieldIndex.IRY_SNAME),
                new GroupDefinition("Classification", IncManClassificationFieldIndex.ICL_SNAME)
            });
        }

        /// <summary>
        /// Runs when the "HazOccNewReport" message arrives and clears the dirty state. The message
        /// text is ignored.
        /// </summary>
        public void OnNewReportPoupClosed(string message)
        {
            ClearIsDirty();
        }

        public void FilterChanged()
        {
            // A vessel picked in the lookup takes precedence over the vessels list. The chosen
            // values are written into filter.UserMenuItem, and then a refresh runs. When neither
            // has a selection, nothing happens. This path expects filter and filter.UserMenuItem
            // to be non-null.
            if (DashboardSideView.VesselLookup != null && DashboardSideView.VesselLookup.SelectedItem != null &&
                DashboardSideView.SelectedVesselFilter != null)
            {
                filter.UserMenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                filter.UserMenuItem.DisplayText = DashboardSideView.VesselLookup.SelectedItem.Entity.Display;
                filter.UserMenuItem.Identifier = DashboardSideView.VesselLookup.SelectedItem.Entity.VesselId;
                Refresh();
            }
            else if (DashboardSideView.Vessels != null && DashboardSideView.Vessels.SelectedItem != null)
            {
                filter.UserMenuItem.UserMenuItemType = DashboardSideView.Vessels.SelectedItem.Entity.UserMenuItemType;
                filter.UserMenuItem.DisplayText = DashboardSideView.Vessels.SelectedItem.Entity.DisplayText;
                filter.UserMenuItem.Identifier = DashboardSideView.Vessels.SelectedItem.Entity.Identifier;
                Refresh();
            }
        }

        private MenuItem GetReports()
        {
            var report = new MenuItem();

            // The MEHRs entry uses the same enum description for both its label and its
            // description.
            report.Items.Add(new MenuItem(Reportinglabels.MEHRs.GetDescription(), Reportinglabels.MEHRs.GetDescription(),
                "LookupGeometry", new RelayCommand(MEHrsAction))
            {
                DisplaySize = DisplaySize.ShowDescriptiveText
            });

            // The four print entries map to PrintReportAsync for the first three reports and to a
            // separate passenger-accident method for the last.
            var siDrop = new MenuItemDropDownButton("HazOcc", "PrintGeometry", new[]
            {
                new MenuItem(ReportNames.VesInc.GetDescription(), ReportNames.VesInc.GetDescription(), "RightGeometry",
                    new RelayCommand(VessIncReportAction)),
                new MenuItem(ReportNames.InvInc.GetDescription(), ReportNames.InvInc.GetDescription(), "RightGeometry",
                    new RelayCommand(VessInvReportAction)),
                new MenuItem(ReportNames.WtnInc.GetDescription(), ReportNames.WtnInc.GetDescription(), "RightGeometry",
                    new RelayCommand(VessWtnReportAction)),
                new MenuItem(ReportNames.PasInc.GetDescription(), ReportNames.PasInc.GetDescription(), "RightGeometry",
                    new RelayCommand(PrintPassengerAccidentReport))
            })
            {
                DisplaySize = DisplaySize.ShowDescriptiveText,
                EllipseSize = 18
            };

            report.Items.Add(siDrop);

            return report;
        }

        private void CreateReportAction()
        {
            // The vessel id is chosen in this order: the module's current vessel in vessel view,
            // then the filter's menu item when it names a vessel, and otherwise null.
            if (IsVesselView)
            {
                VMService.ModuleNavigationService.HazOcs.CreateReport(NavigationContext, VMService.ModuleService.VesselDetails.VesselId);
            }
            else if (filter != null && filter.UserMenuItem != null &&
                    filter.UserMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                VMService.ModuleNavigationService.HazOcs.CreateReport(NavigationContext, filter.UserMenuItem.Identifier);
            }
            else
            {
                VMService.ModuleNavigationService.HazOcs.CreateReport(NavigationContext, null);
            }
        }

        private void VessIncReportAction()
        {
            // Printing needs a selected row because its identifier and vessel id fill the report
            // parameters.
            if (SelectedItem != null)
            {
                PrintReportAsync(ReportNames.VesInc);
            }
        }

        private void VessInvReportAction()
        {
            if (SelectedItem != null)
            {
                PrintReportAsync(ReportNames.InvInc);
            }
        }

        private void VessWtnReportAction()
        {
            if (SelectedItem != null)
            {
                PrintReportAsync(ReportNames.WtnInc);
            }
        }

        private void PrintPassengerAccidentReport()
        {
            if (SelectedItem != null)
            {
                // The returned task is assigned to a discard. Cancellation is handled inside
                // PrintPassengerAccidentReportAsync.
                var _ = PrintPassengerAccidentReportAsync();
            }
        }

        private async Task PrintPassengerAccidentReportAsync()
        {
            // The busy count is raised before the token is swapped, and the finally block lowers
            // it on every exit path.
            AddIsBusy();
            // The current cancellation token is released and a new one is created before this
            // request starts.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                    ReportMaster.ACCIDENT_WIS_PAS.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.MicrosoftWord;

                    // Only parameters whose names contain "@IMR_ID" get the selected incident
                    // identifier. All other parameters keep whatever values the request came with.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@IMR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedItem.Identifier };
                        }
                    }

                    // The progress indicator is created just before the export, so an alert-only
                    // path never creates one.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Opens the AnalysisPageView dialog in the HazOcs context. The new view model gets null
        /// for its incident argument.
        /// </summary>
        private void AnalysisAction()
        {
            if (SelectedItem != null)
            {
                var analysisVm = new AnalysisViewModel(NavigationContext, null);
                VMService.DialogService.ShowInContext("HazOcs", "AnalysisPageView", analysisVm, NavigationContext);
            }
        }

        private async Task PrintReportAsync(ReportNames rptName)
        {
            AddIsBusy();
            try
            {
                // The token is swapped inside the try block, so an exception here still reaches
                // the finally block.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                string filename;
                ReportExportTypes expFormat;

                // Each supported report name selects a report file and an export format: VesInc
                // gives the incident report as Word, InvInc gives investigation details as PDF,
                // and WtnInc gives the witness report as Word. Any other value, such as PasInc,
                // returns early, and because the return sits inside the try block the finally
                // block still runs RemoveIsBusy and CleanupProgess.
                switch (rptName)
                {
                    case ReportNames.VesInc:
                        filename = ReportMaster.IncReport.GetKeyValue();
                        expFormat = ReportExportTypes.MicrosoftWord;
                        break;
                    case ReportNames.InvInc:
                        filename = ReportMaster.IncReportInvestigationDetails.GetKeyValue();
                        expFormat = ReportExportTypes.AcrobatPdf;
                        break;
                    case ReportNames.WtnInc:
                        filename = ReportMaster.IncReportWitness.GetKeyValue();
                        expFormat = ReportExportTypes.MicrosoftWord;
                        break;
                    default:
                        return;
                }

                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(filename, token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = expFormat;

                    // Parameter names are matched with Contains, so a name that includes either
                    // marker receives the incident id or the vessel id. Both ids come from the
                    // currently selected row.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@IMR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedItem.Identifier };
                        }

                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedItem.VesselId };
                        }
                    }

                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report details not found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void CreateProgess()
        {
            // An existing indicator is reused, so an export started while another is still running
            // shares the same Progress object and its single completion handler.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Clearing on completion means the next export creates a fresh indicator. The finally
        /// blocks call CleanupProgess again, and that second call finds Progress null and does
        /// nothing.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void MEHrsAction()
        {
            // Needs both a selected row, which supplies the vessel id, and the stored filter,
            // which supplies the date range passed to the man-hours view.
            if (SelectedItem == null || filter == null)
                return;

            var hazOcsParameter = new HazOcsParameter() { VesselId = SelectedItem.VesselId, StartDate = filter.StartDateTime, EndDate = filter.EndDateTime };
            VMService.ModuleNavigationService.Common.NavigateMexpHrsView(NavigationContext, hazOcsParameter);
        }

        private void CleanupDashboardSideView()
        {
            if (DashboardSideView != null)
            {
                DashboardSideView.Cleanup();
                DashboardSideView = null;
            }
        }

        /// <summary>
        /// Cleanup order: unregister from the messenger first, then release the dashboard side
        /// view, the side list filter and the reports menu, and only after that run the base
        /// cleanup. Setting the fields to null means a later read of Reports builds a new menu.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "HazOccNewReport", OnNewReportPoupClosed);

            CleanupDashboardSideView();
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_reports != null)
            {
                _reports.Cleanup();
                _reports = null;
            }

            base.Cleanup();
        }
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is detached before the reference is dropped, so a finished indicator
                // can no longer call back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
    }
}
