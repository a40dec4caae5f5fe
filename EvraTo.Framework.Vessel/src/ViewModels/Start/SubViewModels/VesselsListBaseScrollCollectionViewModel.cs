/*
 * Backs a vessel search list. Filter inputs are read by GetItems each time the inherited scrolling
 * collection loads a page, and each result is wrapped as a SearchVesselViewModel. The inputs are
 * name, IMO number, three company lookups and a multi-select of vessel statuses. The status list
 * has an extra "Select All" entry that SetNumberOfSelectedPlanningCell keeps in step with the real
 * statuses and with the list's selected count. RefreshVesselItem reloads one vessel and swaps it
 * in place, and the report command sends the same filters as parameters of a PDF export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels
{
    public class VesselsListBaseScrollCollectionViewModel : BaseScrollCollection<SearchVesselViewModel>
    {
        private string _vesselName;
        private CompanyLookupControlViewModel _ownerLookup;
        private CompanyLookupControlViewModel _effectiveGroupClientLookup;
        private CompanyLookupControlViewModel _techOffLookup;
        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.Data.CommonSearchableDropDownItem> _statusTypes;
        private string _imoNumber;
        /// <summary>
        /// Raised while this class changes IsSelected on several status entries at once, so that
        /// any call back into SetNumberOfSelectedPlanningCell during that change returns without
        /// acting. It is lowered again straight after each bulk change.
        /// </summary>
        private bool _skipSelectionChange = false;
        private bool _isGroupingAllowed = true;
        private ProgressIndicator _progress;
        private MenuItem _reportsActions;

        /// <summary>
        /// A single delegate invoked from OnSelectedItemChanged after the details command is
        /// re-evaluated. As a public field, assigning it replaces any earlier listener, and Cleanup
        /// sets it to null.
        /// </summary>
        public Action OnSelectedVesselChanged;

        #region Props

        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        public CompanyLookupControlViewModel OwnerLookup
        {
            get => _ownerLookup;
            set => Set(() => OwnerLookup, ref _ownerLookup, value);
        }

        public CompanyLookupControlViewModel EffectiveGroupClientLookup
        {
            get => _effectiveGroupClientLookup;
            set => Set(() => EffectiveGroupClientLookup, ref _effectiveGroupClientLookup, value);
        }

        public CompanyLookupControlViewModel TechOffLookup
        {
            get => _techOffLookup;
            set => Set(() => TechOffLookup, ref _techOffLookup, value);
        }

        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.Data.CommonSearchableDropDownItem> StatusTypes
        {
            get => _statusTypes;
            set => Set(() => StatusTypes, ref _statusTypes, value);
        }

        public string ImoNumber
        {
            get => _imoNumber;
            set => Set(() => ImoNumber, ref _imoNumber, value);
        }

        public bool IsGroupingAllowed
        {
            get => _isGroupingAllowed;
            set => Set(() => IsGroupingAllowed, ref _isGroupingAllowed, value);
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Built on first read and cached, so the permission check in GetReportActions runs once
        /// for the life of the cached menu.
        /// </summary>
        public MenuItem ReportsActions => _reportsActions ?? (_reportsActions = GetReportActions());

        #endregion

        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand =>
            _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search));

        private GalaSoft.MvvmLight.Command.RelayCommand _clearCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand ClearCommand =>
            _clearCommand ?? (_clearCommand =
                new GalaSoft.MvvmLight.Command.RelayCommand(ClearInputs));

        private GalaSoft.MvvmLight.Command.RelayCommand _vesselDetailsCommand;

        /// <summary>
        /// Enabled only while an item is selected. OnSelectedItemChanged raises
        /// RaiseCanExecuteChanged so the view asks CanShowDetails again.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand VesselDetailsCommand =>
            _vesselDetailsCommand ?? (_vesselDetailsCommand =
                new GalaSoft.MvvmLight.Command.RelayCommand(ShowDetails, CanShowDetails));

        private GalaSoft.MvvmLight.Command.RelayCommand _statusSelectionChangeCommand;

        /// <summary>
        /// Recounts ticked status entries as they stand, without recomputing the Select All entry.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand StatusSelectionChangeCommand =>
            _statusSelectionChangeCommand ?? (_statusSelectionChangeCommand =
                new GalaSoft.MvvmLight.Command.RelayCommand(SetSelectedStatusNumber));

        private GalaSoft.MvvmLight.Command.RelayCommand _vesselDetailListReportCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand VesselDetailListReportCommand =>
            _vesselDetailListReportCommand ?? (_vesselDetailListReportCommand = new GalaSoft.MvvmLight.Command.RelayCommand(VesselDetailListReportExport, CanVesselDetailListReportExport));

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the status multi-select from the lookup list: a leading "Select All" entry, then
        /// one entry per lookup item. Each entry gets a callback that passes its own description to
        /// SetNumberOfSelectedPlanningCell. With a null or empty lookup the list stays empty, but
        /// the company lookups are still created.
        /// </summary>
        public VesselsListBaseScrollCollectionViewModel(INavigationContext context,
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> lookup) : base(context, false)
        {
            StatusTypes = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.Data.CommonSearchableDropDownItem>();
            if (lookup != null && lookup.Any())
            {
                StatusTypes.Add(new EvraTo.Framework.Common.Module.ViewModel.Data.CommonSearchableDropDownItem(() => SetNumberOfSelectedPlanningCell("Select All"))
                {
                    Identifier = "Select All",
                    Description = "Select All",
                    LongDescription = "Select All"
                });

                // By default the in-management, leaving-management and entering-management
                // statuses are ticked, matched by comparing each Identifier with the key value of
                // those VesselStatus members.
                StatusTypes.AddRange(lookup.Select(x => new EvraTo.Framework.Common.Module.ViewModel.Data.CommonSearchableDropDownItem(() => SetNumberOfSelectedPlanningCell(x.Description))
                {
                    IsSelected = (x.Identifier == EnumsHelper.GetKeyValue(VesselStatus.InManagement) || x.Identifier == EnumsHelper.GetKeyValue(VesselStatus.LeavingManagement) || x.Identifier == EnumsHelper.GetKeyValue(VesselStatus.EnteringManagement)),
                    Identifier = x.Identifier,
                    Description = x.Description,
                    LongDescription = x.LongDescription
                }).ToList());

                // If none of the three defaults is in the lookup, the entry for the first lookup
                // item is ticked instead, so at least one status starts selected.
                if (StatusTypes.All(x => x.IsSelected == false))
                {
                    var firstResponsId = lookup.FirstOrDefault().Identifier;
                    StatusTypes.FirstOrDefault(x => Equals(x.Identifier, firstResponsId)).IsSelected = true;
                }

                // A null description takes the last branch of SetNumberOfSelectedPlanningCell.
                // That branch ticks Select All only if every real status is now ticked, and it
                // sets the displayed count.
                SetNumberOfSelectedPlanningCell(null);
            }

            BindLookups();
        }

        /// <summary>
        /// Uses a design-time navigation context and loads items only when running inside a
        /// designer.
        /// </summary>
        public VesselsListBaseScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                Refresh();
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Creates the three company pickers used as filters, each restricted by CompanyTypes. The
        /// CompanyId of the entity picked in each later becomes a search or report parameter.
        /// </summary>
        private void BindLookups()
        {
            var ownerLookupParameters = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.OwnerClientUser },
            };
            OwnerLookup = new CompanyLookupControlViewModel(NavigationContext, ownerLookupParameters, null, false);

            var egcLookupParameters = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.EffectiveGroupClient }
            };
            EffectiveGroupClientLookup =
                new CompanyLookupControlViewModel(NavigationContext, egcLookupParameters, null, false);

            // Unlike the other two pickers, the technical office picker accepts both global and
            // local offices and has full-text search on.
            var toLookupParameters = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.GlobalOffice, CompanyTypeEnum.LocalOffice },
                IsFullTextSearch = true
            };
            TechOffLookup =
                new CompanyLookupControlViewModel(NavigationContext, toLookupParameters, null, false);
        }

        /// <summary>
        /// Fetches one page for the base scroll collection. Filters are read fresh on every call,
        /// so a changed input affects the next page loaded even before Search is pressed.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchVesselViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            AutoPage = true;

            PagedResponse<List<SearchVessel>> result = null;

            // The caller's page size is overwritten, so every page asks for 700 vessels whatever
            // the base collection requested.
            request.PageSize = 700;

            var searchRequest = new SearchVesselRequest
            {
                VesselName = VesselName,
                ClientId = OwnerLookup?.SelectedItem?.Entity?.CompanyId,
                TechnicalOfficeId = TechOffLookup?.SelectedItem?.Entity?.CompanyId,
                EffectiveGroupClientId = EffectiveGroupClientLookup?.SelectedItem?.Entity?.CompanyId,
                ImoNumber = ImoNumber
            };

            // Status ids are sent only when at least one entry is ticked. The Select All entry is
            // left out by Description, so its Identifier, the text "Select All", never reaches the
            // service. With nothing ticked, VesselStatusIds keeps whatever value the new request
            // object has.
            if (StatusTypes != null && StatusTypes.Any(x => x.IsSelected))
            {
                searchRequest.VesselStatusIds = StatusTypes.Where(x => x.IsSelected && x.Description != "Select All").Select(y => y.Identifier).ToList();
            }


            // The busy count goes up before the call and down in finally, so it stays balanced
            // whether the call succeeds, is cancelled or throws. Only cancellation is swallowed
            // here; other exceptions propagate to the caller.
            AddIsBusy();
            try
            {
                CorePagedRequest<SearchVesselRequest> corePagedRequest = new CorePagedRequest<SearchVesselRequest>(request, searchRequest);
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselListPaged(corePagedRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves result null. A null or empty Result gives the empty scroll
            // result, so cancellation and no matches look the same to the caller.
            if (result != null && result.Result != null && result.Result.Any())
            {
                // Paging metadata comes from the response, not from the request, so TotalPages,
                // TotalRecords and PageSize are what the service reports.
                return new ScrollResult<List<SearchVesselViewModel>>(result.Result.Select(obj => new SearchVesselViewModel(obj, NavigationContext)).ToList(), result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<SearchVesselViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The details command is re-evaluated before the external listener is told, so a listener
        /// already sees the command's new enabled state.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            VesselDetailsCommand?.RaiseCanExecuteChanged();
            OnSelectedVesselChanged?.Invoke();
        }

        /// <summary>
        /// Reloads a single vessel by id and replaces its row in place. It runs under the
        /// collection's current cancellation token rather than creating one.
        /// </summary>
        public async Task RefreshVesselItem(string vesselId)
        {
            var token = GetCurrentCancellationToken();

            List<SearchVessel> response = null;
            PagedRequest request = new PagedRequest();
            request.PageNumber = 1;
            request.PageSize = 1;

            // Only VesselId narrows this search, with MenuType sent as an empty string, and it
            // goes through the unpaged GetVesselList call.
            var searchRequest = new SearchVesselRequest
            {
                MenuType = string.Empty,
                VesselId = vesselId
            };

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselList(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Nothing changes when the call is cancelled or the vessel is not in the response.
            if (response != null && response.Any(x => x.VesselId == vesselId))
            {
                var item = Items.Where(x => x.VesselId == vesselId).FirstOrDefault();
                var data = response.First(x => x.VesselId == vesselId);

                // The row is replaced through the indexer with a new view model at the same index,
                // so its place in the list is kept. If the vessel is not loaded, nothing is
                // inserted.
                if (item != null)
                {
                    var oldIndex = Items.IndexOf(item);
                    this[oldIndex] = new SearchVesselViewModel(data, NavigationContext);
                }

                // Replacing the row creates a new instance, so SelectedItem is pointed at that
                // instance by id. This also selects the vessel if it was loaded but not selected
                // before.
                if (!string.IsNullOrWhiteSpace(vesselId) && this.Any(x => string.Equals(x.VesselId, vesselId)))
                {
                    SelectedItem = this.First(x => string.Equals(x.VesselId, vesselId));
                }
            }
        }

        /// <summary>
        /// Keeps the Select All entry and StatusTypes.SelectedItemCount consistent after a status
        /// entry changes, with description naming the entry that changed. "Select All" copies that
        /// entry's state onto every entry, while any other value, including null, recomputes Select
        /// All from the real statuses. The count set here never includes the Select All entry.
        /// </summary>
        private void SetNumberOfSelectedPlanningCell(string description)
        {

            if (StatusTypes != null && StatusTypes.Any() && !_skipSelectionChange)
            {
                var selectAll = StatusTypes.FirstOrDefault(x => Equals(x.Description, "Select All"));
                // For example, Select All plus four statuses is five entries. Ticking Select All
                // ticks all five and sets the count to 5 - 1 = 4.
                if (selectAll != null && selectAll.IsSelected && Equals(description, "Select All"))
                {
                    _skipSelectionChange = true;

                    StatusTypes.ToList().ForEach(x => x.IsSelected = true);
                    _skipSelectionChange = false;

                    StatusTypes.SelectedItemCount = StatusTypes.Count() - 1;
                }
                else if (selectAll != null && selectAll.IsSelected == false && Equals(description, "Select All"))
                {
                    _skipSelectionChange = true;

                    StatusTypes.ToList().ForEach(x => x.IsSelected = false);
                    _skipSelectionChange = false;

                    StatusTypes.SelectedItemCount = 0;
                }
                else if (!Equals(description, "Select All"))
                {
                    var itemsWithoutSelectAll =
                        StatusTypes.Where(x => !Equals(x.Description, "Select All")).ToList();

                    // The flag also guards this single assignment. If setting selectAll.IsSelected
                    // calls back into this method, that call then cannot apply a Select All branch
                    // to every entry.
                    _skipSelectionChange = true;

                    selectAll.IsSelected =
                        itemsWithoutSelectAll.Any() && itemsWithoutSelectAll.All(x => x.IsSelected);

                    _skipSelectionChange = false;

                    StatusTypes.SelectedItemCount = selectAll.IsSelected
                        ? StatusTypes.Count() - 1
                        : StatusTypes.Count(x => x.IsSelected);
                }
            }
        }

        /// <summary>
        /// Counts every ticked entry, Select All included when it is ticked. For example, Select
        /// All plus four ticked statuses gives 5.
        /// </summary>
        private void SetSelectedStatusNumber()
        {
            if (StatusTypes != null)
            {
                StatusTypes.SelectedItemCount = StatusTypes.Where(x => x.IsSelected).Count();
            }
        }
 
        /// <summary>
        /// Delegates to the inherited Refresh. No filters are passed because GetItems reads them
        /// from the properties.
        /// </summary>
        private void Search()
        {
            Refresh();
        }

        /// <summary>
        /// Returns the filters to their starting state without running a search. Text filters and
        /// company selections are cleared, and the statuses go back to the three defaults.
        /// </summary>
        private void ClearInputs()
        {
            VesselName = null;
            ImoNumber = null;

            if (StatusTypes != null && StatusTypes.Any())
            {
                // Every entry, Select All included, is unticked first so only the defaults end up
                // ticked. Unlike the constructor, nothing is ticked if none of the defaults is in
                // the list.
                StatusTypes.ToList().ForEach(x => x.IsSelected = false);
                // selected added only for inmanagement,leaving and entering vessel...
                StatusTypes.Where(x => x.Identifier == EnumsHelper.GetKeyValue(VesselStatus.InManagement) || x.Identifier == EnumsHelper.GetKeyValue(VesselStatus.LeavingManagement) || x.Identifier == EnumsHelper.GetKeyValue(VesselStatus.EnteringManagement)).ToList().ForEach(x => x.IsSelected = true);
                // Recomputes Select All and the count after the bulk change, as the constructor
                // does.
                SetNumberOfSelectedPlanningCell(null);
            }

            if (TechOffLookup != null)
                TechOffLookup.SelectedItem = null;
            if (EffectiveGroupClientLookup != null)
                EffectiveGroupClientLookup.SelectedItem = null;
            if (OwnerLookup != null)
                OwnerLookup.SelectedItem = null;
        }

        /// <summary>
        /// Navigates using the selected vessel's VesselId. The null check covers the command
        /// running after the selection was cleared.
        /// </summary>
        private void ShowDetails()
        {
            if (SelectedItem is not null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(SelectedItem.VesselId);
            }
        }

        private bool CanShowDetails()
        {
            return SelectedItem is not null;
        }

        /// <summary>
        /// The export entry is added only when the security key lookup returns Permission, so
        /// without it the menu has no items.
        /// </summary>
        private MenuItem GetReportActions()
        {
            var result = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("Vessel", "4DB6DE14-CB74-4AB1-932C-B244E7556A11").Permission)
            { 
                result.Items.Add(new MenuItem("Vessel Detail List Report", "Vessel Detail List Report", "ManifestGeometry", VesselDetailListReportCommand) { DisplaySize = DisplaySize.Large });
            }

            return result;
        }
        /// <summary>
        /// Checked whenever the command is queried, using the same module name and key as
        /// GetReportActions.
        /// </summary>
        private bool CanVesselDetailListReportExport() 
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "4DB6DE14-CB74-4AB1-932C-B244E7556A11").Permission;
        }
        /// <summary>
        /// Captures the current filters in a SearchVesselRequest the same way GetItems does, then
        /// starts the export without awaiting it. The task is held only in a local, and the async
        /// method reports its own errors.
        /// </summary>
        private void VesselDetailListReportExport() 
        {
            SearchVesselRequest searchRequest = new()
            {
                VesselName = VesselName,
                ImoNumber = ImoNumber,
                ClientId = OwnerLookup?.SelectedItem?.Entity?.CompanyId,
                EffectiveGroupClientId = EffectiveGroupClientLookup?.SelectedItem?.Entity?.CompanyId,
                TechnicalOfficeId = TechOffLookup?.SelectedItem?.Entity?.CompanyId,
            };

            if (StatusTypes != null && StatusTypes.Any(x => x.IsSelected))
            {
                searchRequest.VesselStatusIds = StatusTypes.Where(x => x.IsSelected && x.Description != "Select All").Select(y => y.Identifier).ToList();
            }

            var task = VesselDetailListReportExportAsync(searchRequest);
        }
        /// <summary>
        /// Fetches the report definition, fills its parameters from the captured filters, exports
        /// it as PDF and reports the outcome with an alert.
        /// </summary>
        private async Task VesselDetailListReportExportAsync(SearchVesselRequest searchRequest)
        {
            AddIsBusy();
            // Any token in the shared current slot is released and a new one is created, so this
            // export runs under a fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try 
            {
                // The report is looked up by the key value of ReportMaster.VesselDetailListReport.
                // A null answer leads to the "No details found." warning below.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.VesselDetailListReport), token);
                
                if (reportRequest != null)
                {
                    // Status ids are joined with commas into one string, so ids 2 and 5 become
                    // "2,5". With none, the parameter gets an empty string.
                    string statusId = "";

                    if (searchRequest.VesselStatusIds != null && searchRequest.VesselStatusIds.Any())
                    {
                        statusId = string.Join(",", searchRequest.VesselStatusIds.ToArray());
                    }

                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    // Parameters are matched with Contains and the first matching branch wins, so
                    // order matters. A name containing "@MenuTypeIdentifier" also contains
                    // "@MenuType" and takes that earlier branch. Both set null now, so giving them
                    // different values needs the longer name tested first. A parameter matching no
                    // branch keeps its existing ValueToSet.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // The vessel id, menu and user parameters each get a one-element list
                        // holding null.
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@MenuType"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@MenuTypeIdentifier"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@UserId"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@VesselName"))
                        {
                            // Filter parameters get a one-element list with the captured value,
                            // which may itself be null when that filter was left empty.
                            reportParameter.ValueToSet = new List<object> { searchRequest.VesselName };
                        }
                        else if (reportParameter.ParameterName.Contains("@ImoNumber"))
                        {
                            reportParameter.ValueToSet = new List<object> { searchRequest.ImoNumber };
                        }
                        else if (reportParameter.ParameterName.Contains("@VesselStatusIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { statusId };
                        }
                        else if (reportParameter.ParameterName.Contains("@ClientId"))
                        {
                            reportParameter.ValueToSet = new List<object> { searchRequest.ClientId };
                        }
                        else if (reportParameter.ParameterName.Contains("@EffectiveGroupClientId"))
                        {
                            reportParameter.ValueToSet = new List<object> { searchRequest.EffectiveGroupClientId };
                        }
                        else if (reportParameter.ParameterName.Contains("@TechnicalOfficeId"))
                        {
                            reportParameter.ValueToSet = new List<object> { searchRequest.TechnicalOfficeId };
                        }

                    }

                    // Progress is created just before the export and passed in for it to report
                    // to. CleanupProgess in finally removes it even if ProgressComplete never
                    // fires.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report generated Successfully.");
                }
                else 
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Any failure other than cancellation, including from the definition lookup, is
                // shown with the exception message instead of escaping the unawaited task.
                // Cancellation ends silently.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Report could not be generated. " + ex.Message);
            }
            finally
            {
                // The busy count is lowered on every path. CleanupProgess has no effect if the
                // completion handler already removed the indicator.
                RemoveIsBusy();
                CleanupProgess();
            }

        }
       
        /// <summary>
        /// Creates the indicator only when none exists, so a second call neither replaces it nor
        /// adds another handler.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Drops the indicator as soon as the export signals completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Unsubscribes before clearing so the discarded indicator no longer calls back here. A
        /// second call finds Progress null and does nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Drops the selection listener, cleans up and clears the status list, and clears the
        /// cached command fields, which the lazy properties would rebuild if read again.
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            OnSelectedVesselChanged = null;
            if(StatusTypes is not null)
            {
                StatusTypes.Cleanup();
                StatusTypes = null;
            }
            if (_clearCommand is not null)
            {
                _clearCommand = null;
            }

            if (_searchCommand is not null)
            {
                _searchCommand = null;
            }
            if (_vesselDetailsCommand is not null)
            {
                _vesselDetailsCommand = null;
            }
            if (_statusSelectionChangeCommand is not null)
            {
                _statusSelectionChangeCommand = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
