/*
 * Drives a dialog where the user picks work orders for one vessel from a system-area and component
 * tree. The picked orders then go to a caller, are saved as module associations, or, for a single
 * order, open a management-of-change request to postpone it. RefreshAsync reads the navigation
 * parameter, sets the current month as the date range and builds a root node named after the
 * vessel. It then loads a vessel attribute that decides the tree style, and loads job types,
 * statuses and the tree together. Next it walks the tree down to a preset component or system
 * area, and each walk ends in a search. Search builds a request from the filters and the selected
 * node, loads the work basket, keeps name matches and lists them, and AddCommand acts on the
 * checked, unmapped rows. Most loaders release and recreate the base class's current cancellation
 * token before their service call, and each call is bracketed by AddIsBusy and RemoveIsBusy.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkWorkOrdersDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only from a LinkWorkOrderModuleParameter; invoked with true once a direct
        /// association save reports at least one affected record.
        /// </summary>
        public Action<bool> OnWorkOrdersMappingSaved;

        /// <summary>
        /// Set only from a LinkWorkOrderModuleParameter; receives the list of selected
        /// WorkBasketDetailResponse entities when the dialog is not doing a final save itself.
        /// </summary>
        public Action<object> OnWorkOrdersSelected;

        /// <summary>
        /// Set true while SetSelectedCategoryComponetTree is descending toward a preset node, and
        /// false once the target component is reached or no child matches.
        /// </summary>
        private bool _isHierarchyListLoopThrough;
        /// <summary>
        /// Target ids copied from _componentId and _systemAreaId after the root is selected; both
        /// are cleared when the tree walk reaches the matching component.
        /// </summary>
        private string _selectedComponentId;
        private string _selectedSystemAreaId;

        private string _vesselId;
        private string _parentId;
        private string _vesselName;
        /// <summary>
        /// Path to the preset component, sorted by descending Index; null when the service returns
        /// nothing.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        private string _componentId;
        private string _systemAreaId;
        /// <summary>
        /// Ids of work orders already linked, taken from the parameter; in this class they are only
        /// cleared, in Cleanup.
        /// </summary>
        private List<string> _mappedJobs;

        /// <summary>
        /// Path to the preset system area, sorted by descending Index once loaded.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        /// <summary>
        /// Read from a vessel-specific attribute during refresh and passed into every tree request,
        /// so it must be known before the tree loads.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Preset status id; when it matches a loaded status, that status is selected, locked, and
        /// kept by Clear.
        /// </summary>
        private string _statusId;
        /// <summary>
        /// When true, AddAdditionalJob takes the single-order management-of-change path instead of
        /// linking.
        /// </summary>
        private bool _isFromPostponeWorkOrderViaMocView;
        /// <summary>
        /// A direct save needs both this flag and _linkedModuleRequest; otherwise the selection is
        /// handed back through the callback and the messenger.
        /// </summary>
        private bool _isFinalSave;
        private LinkedModuleDetailRequest _linkedModuleRequest;
        private DateTime? _selectableStartDate;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private SpecialisedObservableCollection<Lookup> _jobTypeList;
        private Lookup _selectedJobType;
        private SpecialisedObservableCollection<Lookup> _statusList;
        private string _searchName;
        private Lookup _selectedStatus;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private SpecialisedObservableCollection<WorkBasketDetailResponseViewModel> _workOrderList;
        /// <summary>
        /// "Add" for dictionary parameters, "Select" for module parameters, or the text supplied by
        /// a LinkWorkOrderNavigationParameter.
        /// </summary>
        private string _saveButtonContent;

        public DateTime? SelectableStartDate
        {
            get => _selectableStartDate;
            set => Set(() => SelectableStartDate, ref _selectableStartDate, value);
        }

        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        public SpecialisedObservableCollection<Lookup> JobTypeList
        {
            get { return _jobTypeList; }
            set { Set(() => JobTypeList, ref _jobTypeList, value); }
        }

        public Lookup SelectedJobType
        {
            get { return _selectedJobType; }
            set
            {
                if (Set(() => SelectedJobType, ref _selectedJobType, value))
                {
                    OnSelectedJobTypeChanged();
                }
            }
        }

        public SpecialisedObservableCollection<Lookup> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }

        public string SearchName
        {
            get { return _searchName; }
            set { Set(() => SearchName, ref _searchName, value); }
        }

        public Lookup SelectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                if (Set(() => SelectedStatus, ref _selectedStatus, value))
                {
                    OnSelectedStatusChanged();
                }
            }
        }

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                // Only a real change through the setter starts a load of the node's children
                // followed by a search; the tree walks assign the field directly to avoid a load
                // and search on every step.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (SelectedCategoryComponent != null)
                    {
                        // The task is not awaited, so the setter returns at once and Search runs
                        // when the children have loaded.
                        var childComponentsTask = this.GetChildComponentsAndSearch();
                    }

                    this.RaiseCommandChanges();
                }
            }
        }

        public SpecialisedObservableCollection<WorkBasketDetailResponseViewModel> WorkOrderList
        {
            get { return _workOrderList; }
            set { Set(() => WorkOrderList, ref _workOrderList, value); }
        }

        /// <summary>
        /// Defaults to true; LinkWorkOrderNavigationParameter and LinkWorkOrderModuleParameter
        /// overwrite it and raise the change.
        /// </summary>
        private bool _isMultiSelect = true;

        public bool IsMultiSelect => _isMultiSelect;

        /// <summary>
        /// Turned off by GetStatusList when a preset status id matches a loaded status, so the user
        /// cannot change it.
        /// </summary>
        private bool _enableStatusSelection = true;

        public bool EnableStatusSelection => _enableStatusSelection;
        
        private bool _enableJobTypeSelection = true;

        public bool EnableJobTypeSelection
        {
            get { return _enableJobTypeSelection; }
            set { Set(() => EnableJobTypeSelection, ref _enableJobTypeSelection, value); }
        }

        public string SaveButtonContent => _saveButtonContent;

        private RelayCommand _addCommand;

        public RelayCommand AddCommand
        {
            get
            {
                // Created lazily; its CanExecute is CanAddAdditionalJob, which RaiseCommandChanges
                // re-evaluates after searches and node changes.
                return _addCommand
                    ?? (_addCommand = new RelayCommand(
                    () =>
                    {
                        AddAdditionalJob();
                    },() =>
                    {
                        return CanAddAdditionalJob();
                    }));
            }
        }

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get
            {
                // Enabled only while a vessel id is known.
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(
                    () =>
                    {
                        Search();
                    }, () =>
                    {
                        return CanSearch();
                    }));
            }
        }

        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get
            {
                // Enabled while any filter the user can reset is set, matching what Clear resets.
                return _clearCommand
                    ?? (_clearCommand = new RelayCommand(
                    () =>
                    {
                        Clear();
                    }, () =>
                    {
                        return CanClear();
                    }));
            }
        }

        /// <summary>
        /// Passes the same text as title and name; the title may be replaced later by the
        /// navigation parameter.
        /// </summary>
        public LinkWorkOrdersDialogViewModel() : base("Link Work Orders", "Link Work Orders")
        {
            // In the designer, sample work orders and one sample job type are supplied so the view
            // has data to render.
            if (IsInDesignMode)
            {
                WorkOrderList = new SpecialisedObservableCollection<WorkBasketDetailResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                JobTypeList = new SpecialisedObservableCollection<Lookup>()
                {
                   new Lookup() { Identifier="Drydock",LongDescription="Drydock",Description="Drydock"}
                };
            }
        }

        /// <summary>
        /// The order matters: parameters are read before anything uses the vessel id, and the
        /// tree-style attribute is loaded before the tree. Paths are fetched before the walks that
        /// use them.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // First day of the current month; for a refresh on 17 March this is 1 March at 00:00.
            this.SelectableStartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            this.ExtractParameters(parameter);
            this.FromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // One second before the next month starts; for March this gives 31 March 23:59:59.
            this.ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddSeconds(-1);

            // Must run before AddCategory, which only adds the root node when the collection field
            // already exists.
            this.InitialiseCategoryComponent();

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            // AddCategory reads _useTreeWithComponentHierarchy, so this attribute check has to
            // complete before the parallel loads start.
            await this.CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);
            // The three loads share one token and run in parallel; each swallows its own
            // cancellation.
            await Task.WhenAll(
                this.GetJobTypes(token),
                this.AddCategory(token),
                this.GetStatusList(token));

            // Selects the root node and loads its children, and records the preset targets for
            // SetSelectedCategoryComponetTree.
            await this.SelectFirstSystemAreaAsync();

            // Component path first, then system-area path; each traverse step that finds a path
            // ends with its own Search.
            await this.GetSelectedComponentPathList();
            await this.TraverseThroughComponentAreaList();
            await this.GetSelectedSystemAreaPathList();
            await this.TraverseThroughSystemAreaList();
            // Runs after both walks and re-selects from the node they left in
            // SelectedCategoryComponent, descending further as children load.
            this.SetSelectedCategoryComponetTree();
        }

        /// <summary>
        /// Description: With Sub Component
        /// Date: 29/11/2016
        /// </summary>
        private async Task SelectFirstSystemAreaAsync()
        {
            if (this.CategoryComponent != null && this.CategoryComponent.Any())
            {
                // The field is set rather than the property, so the setter's load-and-search does
                // not fire; the change is raised by hand and children are loaded explicitly below.
                this._selectedCategoryComponent = this.CategoryComponent.FirstOrDefault();
                // Marks the root as selected so the tree view highlights it.
                this._selectedCategoryComponent.IsSelected = true;
                this.RaisePropertyChanged(() => this.SelectedCategoryComponent);

                await this.GetChildComponents();
            }

            // The targets are only copied when a root exists; with an empty tree they stay as they
            // were.
            if (this.SelectedCategoryComponent != null)
            {
                this._selectedSystemAreaId = this._systemAreaId;
                this._selectedComponentId = this._componentId;
            }
        }

        /// <summary>
        /// Description: Without Sub Component
        /// Date: 29/11/2016
        /// </summary>
        private async Task AddCategory(CancellationToken token)
        {
            // The root node carries only the vessel name; its children come from the system-area
            // tree request below.
            var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = this._vesselName }, this.NavigationContext);

            if (this._categoryComponent != null)
            {
                this.CategoryComponent.Add(categoryComponent);
            }

            // Without a vessel id the root stays in the list but has no children loaded.
            if (!string.IsNullOrWhiteSpace(this._vesselId))
            {
                var searchRequest = new SystemAreaTreeSearchRequest()
                {
                    VesselId = this._vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy
                };


                await categoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
            }
        }

        /// <summary>
        /// Description: to overidde and raise RelayCommands CanExecute
        /// Date: 12 /02/2016
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Re-raises CanExecute for the Add button, then lets the base class handle its own
            // commands.
            if (this.AddCommand != null)
            {
                this.AddCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Descripton : Clear
        /// Date : 27/02/2016
        /// </summary>
        private void Clear()
        {
            // Setting the property also runs the partial job-type change hook.
            this.SelectedJobType = null;

            // A preset status stays selected; only a status the user picked is cleared.
            if (string.IsNullOrWhiteSpace(this._statusId))
            {
                this.SelectedStatus = null;
            }

            this.SearchName = null;
        }

        /// <summary>
        /// Description: To Initialise Category Component 
        /// Date: 10/11/2016
        /// </summary>
        private void InitialiseCategoryComponent()
        {
            if (_categoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// Descripton : Get Job Types
        /// Date : 01/12/2015
        /// </summary>
        private async Task GetJobTypes(CancellationToken token)
        {
            // Stays null when the call is cancelled, because the cancellation is swallowed.
            List<Lookup> jobType = null;

            this.AddIsBusy();
            try
            {
                jobType = await this.VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.Planned, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // An empty or missing result leaves any earlier JobTypeList in place.
            if (jobType != null && jobType.Any())
            {
                JobTypeList = new SpecialisedObservableCollection<Lookup>(this.NavigationContext, jobType);
            }
        }

        /// <summary>
        /// Description: To Extract The Parameters  
        /// Date: 20/10/2016
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // Three parameter shapes are accepted; any other value, or null, leaves every field
            // and the button text unchanged.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> lookupParameter = parameter as Dictionary<string, object>;

                if (lookupParameter != null)
                {
                    // VesselId and ParentId go through Convert.ToString, so a non-string value
                    // still becomes text. The other keys use "as string", so a non-string value
                    // becomes null, and a missing key gives null.
                    this._vesselId = lookupParameter.ContainsKey("VesselId") ? Convert.ToString(lookupParameter["VesselId"]) : null;
                    this._parentId = lookupParameter.ContainsKey("ParentId") ? Convert.ToString(lookupParameter["ParentId"]) : null;
                    this._vesselName = lookupParameter.ContainsKey("VesselName") ? lookupParameter["VesselName"] as string : null;
                    this._componentId = lookupParameter.ContainsKey("ComponentId") ? lookupParameter["ComponentId"] as string : null;
                    this._systemAreaId = lookupParameter.ContainsKey("CategoryId") ? lookupParameter["CategoryId"] as string : null;
                    // When the key is absent, any earlier _mappedJobs is kept; when present but
                    // not a List<string>, it becomes null.
                    if (lookupParameter.ContainsKey("LinkedWorkOrders"))
                    {
                        this._mappedJobs = lookupParameter["LinkedWorkOrders"] as List<string>;
                    }
                }

                // The dictionary form always uses "Add" as the button text.
                this._saveButtonContent = "Add";
                this.RaisePropertyChanged(() => SaveButtonContent);
            }
            else if (parameter is LinkWorkOrderNavigationParameter)
            {
                // This shape sets no system-area id and no mapped jobs, so the walk can only
                // target a component.
                LinkWorkOrderNavigationParameter navigationParameter = parameter as LinkWorkOrderNavigationParameter;

                this._vesselId = navigationParameter.VesselId;
                this._vesselName = navigationParameter.VesselName;
                this._parentId = navigationParameter.ParentId;
                // Used later to select and lock the status filter and to keep it through Clear.
                this._statusId = navigationParameter.WorkOrderStatusId;
                this._isFromPostponeWorkOrderViaMocView = navigationParameter.IsPostoneWokOrderViaMoc;
                this._isMultiSelect = navigationParameter.IsMultiSelect;
                this.RaisePropertyChanged(() => this.IsMultiSelect);

                // The title is only replaced when non-blank, so the constructor's title otherwise
                // stays.
                if (!string.IsNullOrWhiteSpace(navigationParameter.PopupTitle))
                {
                    this.Title = navigationParameter.PopupTitle;
                }
              
                // A blank button text falls back to "Add".
                if (!string.IsNullOrWhiteSpace(navigationParameter.SaveButtonContent))
                {
                    this._saveButtonContent = navigationParameter.SaveButtonContent;
                }
                else
                {
                    this._saveButtonContent = "Add";
                }

                this.RaisePropertyChanged(() => SaveButtonContent);
                this._componentId = navigationParameter.ComponentId;
            }
            else if (parameter is LinkWorkOrderModuleParameter)
            {
                // This shape carries the callbacks and the final-save data, and always uses a
                // fixed title and "Select" as the button text.
                LinkWorkOrderModuleParameter navigationParameter = parameter as LinkWorkOrderModuleParameter;

                if (navigationParameter != null)
                {
                    this._vesselId = navigationParameter.VesselId;
                    this._vesselName = navigationParameter.VesselName;
                    this._isFinalSave = navigationParameter.IsFinalSave;
                    this._mappedJobs = navigationParameter.WorkOrderIds;
                    this._componentId = navigationParameter.ComponentId;
                    this._linkedModuleRequest = navigationParameter.LinkedModuleRequest;
                    this._isMultiSelect = navigationParameter.IsMultiSelect;
                    this.RaisePropertyChanged(() => IsMultiSelect);
                    this.OnWorkOrdersMappingSaved = navigationParameter.OnWorkOrdersMappingSaved;
                    this.OnWorkOrdersSelected = navigationParameter.OnWorkOrdersSelected;

                    this.Title = "Select Work Orders to Link";

                    this._saveButtonContent = "Select";
                    this.RaisePropertyChanged(() => SaveButtonContent);
                }
            }
        }

        /// <summary>
        /// Description: To Determine Whether AddAdditional Job Button
        /// Date: 27/01/2016
        /// </summary>
        private bool CanAddAdditionalJob()
        {
            // True when at least one row is checked and not already mapped; a null list disables
            // the button.
            return this.WorkOrderList != null && this.WorkOrderList.Any(x => !x.IsAlreadyMapped && x.IsChecked);
        }

        /// <summary>
        /// Description: To Add AdditionalJob
        /// Date: 27/01/2016
        /// </summary>
        private void AddAdditionalJob()
        {
            // The management-of-change path looks at only the first checked, unmapped row, even
            // when several are checked.
            if (this._isFromPostponeWorkOrderViaMocView)
            {
                var selectedWorkOrder = this.WorkOrderList.FirstOrDefault(y => !y.IsAlreadyMapped && y.IsChecked);

                if (selectedWorkOrder != null)
                {
                    // The checks run in order and the first one that matches shows a warning and
                    // stops. For example, an order with a MocId that is also a CBM job only gets
                    // the MOC warning.
                    if (!string.IsNullOrWhiteSpace(selectedWorkOrder.MocId))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected Work Order has Reschedule via MOC.");
                    }
                    else if (string.IsNullOrWhiteSpace(selectedWorkOrder.ScheduleTaskId) || selectedWorkOrder.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.FRM))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot Postpone Ships Work Order or Defect Work Order via MOC.");
                    }
                    else if (selectedWorkOrder.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingApprovalRescheduleViaMOC))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected Work Order has a Reschedule request.");
                    }
                    else if (selectedWorkOrder.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.OnHold) && (selectedWorkOrder.RescheduleStatus != null && selectedWorkOrder.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft)))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected Work Order has a Reschedule request in draft status.");
                    }
                    else if (selectedWorkOrder.JobTypeId == EnumsHelper.GetKeyValue(JobType.CBM))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot Postpone CBM Work Order via MOC.");
                    }
                    else if (selectedWorkOrder.IsCBMTriggeredJob == true)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot Postpone CBM triggered Work Order via MOC.");
                    }
                    else if (selectedWorkOrder.HasRoundsJobIcon == true)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot Postpone CBM triggered Work Order via MOC.");
                    }
                    else
                    {
                        // Not awaited; validation, navigation and closing happen in
                        // RescheduleWorkOrderViaMocAsync.
                        var rescheduleTask = this.RescheduleWorkOrderViaMocAsync(selectedWorkOrder);
                    }
                }
            }
            else
            {
                // Every checked, unmapped row is included, passed on as its underlying response
                // entity.
                var selectedWorkOrders = this.WorkOrderList.Where(y => !y.IsAlreadyMapped && y.IsChecked).Select(x => x.Entity).ToList();

                if (selectedWorkOrders != null && selectedWorkOrders.Any())
                {
                    if (this._isFinalSave && this._linkedModuleRequest != null)
                    {
                        var saveTask = this.SaveWorkOrderAssociationAsync(selectedWorkOrders);
                    }
                    else
                    {
                        if (this.OnWorkOrdersSelected != null)
                        {
                            // The callback gets the list before the dialog closes.
                            this.OnWorkOrdersSelected(selectedWorkOrders);
                        }
                        
                        this.CloseAfterSave();
                        // The message token is the parent id followed by "LinkWorkOrders"; with
                        // parent id "P1" the token is "P1LinkWorkOrders". A null parent id gives
                        // just "LinkWorkOrders".
                        Messenger.Default.Send(selectedWorkOrders, this._parentId + "LinkWorkOrders");
                    }
                }

                // Reached on every non-MOC path, including when no row qualifies.
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Description: To Save WorkOrders Association
        /// Date: 15/10/2018
        /// </summary>
        private async Task SaveWorkOrderAssociationAsync(List<WorkBasketDetailResponse> workOrders)
        {
            // One association detail is built per work order. All of them share the source id,
            // source name, related-to name and association type from the linked request, with the
            // work order id as RelatedId.
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest()
            {
                SourcePkId = this._linkedModuleRequest.SourceId,
                ModuleAssociations = new List<VesModuleAssociationDetail>()
            };

            workOrders.ForEach(x =>
            {
                request.ModuleAssociations.Add(new VesModuleAssociationDetail() {
                    SourceId = this._linkedModuleRequest.SourceId,
                    SourceName = this._linkedModuleRequest.SourceName,
                    RelatedTo = this._linkedModuleRequest.RelatedToName,
                    RelatedId = x.WorkOrderId,
                    AssociationTypeId = this._linkedModuleRequest.AssociationTypeId,
                    VesId = this._vesselId
                });
            });

            this.ReleaseCurrentCancelationToken();
            // A default token cannot be signalled, so this save is not bound to the token just
            // released.
            var token = new CancellationToken();
            UpdateResponse<bool> response = null;

            try
            {
                // The service is only called when at least one association was built.
                if (request != null &&
                request.ModuleAssociations != null &&
                request.ModuleAssociations.Any())
                {
                    response = await this.VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Success needs at least one affected record; otherwise no message is shown and the
            // callback is not invoked, which includes a swallowed cancellation.
            if (response != null && response.RecordsAffected > 0)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Links saved successfully.");
                this.OnWorkOrdersMappingSaved?.Invoke(true);
            }
        }

        /// <summary>
        /// Description: To Reschedule Work Order Via Moc 
        /// Date: 11/04/2018
        /// </summary>
        private async Task RescheduleWorkOrderViaMocAsync(WorkBasketDetailResponseViewModel selectedWorkOrder)
        {
            // A false result, which includes a blank id or a cancelled call, ends the method
            // quietly and leaves the dialog open.
            bool result = await this.ValidateWorkOrderToRescheduleViaMocMaxLimit(selectedWorkOrder?.WorkOrderId);
            if (result == true)
            {
                // The MOC view receives the vessel as a menu item plus the work order's id,
                // component and job name, flagged as a postpone request.
                var navigationParameter = new ManagementOfChangeParameter()
                {
                    SelectedVessel = new UserMenuItem { Identifier = this._vesselId,
                        DisplayText = this._vesselName
                    },
                    RescheduleViaMocDetail = new RescheduleWorkOrderViaMocDetail
                    {
                        VesselId = this._vesselId,
                        WorkOrderId = selectedWorkOrder.WorkOrderId,
                        ComponentId = selectedWorkOrder.ComponentId,
                        WorkOrderName = selectedWorkOrder.JobName
                    },
                    IsPostponeWorkOrderViaMoc = true
                };

                ////Open MoC view
                var navigationContext = this.NavigationContext.ParentNavigationContext != null ? this.NavigationContext.ParentNavigationContext : this.NavigationContext;
                // Opens in the parent context when there is one, so the MOC view is not placed
                // inside this dialog's context.
                this.VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationAddNewMOC(navigationContext, navigationParameter);
                // Closes the dialog only after navigation was requested.
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Description: To reschedule WorkOrder Via MOC Validation 
        /// Date: 02/07/2018
        /// </summary>
        private async Task<bool> ValidateWorkOrderToRescheduleViaMocMaxLimit(string workOrderId)
        {
            // Returns false without a service call when the vessel id or work order id is blank,
            // and also when the call is cancelled.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            bool result = false;

            try
            {
                if (!string.IsNullOrWhiteSpace(this._vesselId) && !string.IsNullOrWhiteSpace(workOrderId))
                {
                    result = await this.VMService.DataService.VesselPMSService.ValidateWorkOrderToRescheduleViaMocMaxLimit(this._vesselId, workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Description: To get check can reschedule work order 
        /// Date: 11/04/2018
        /// </summary>
        private async Task<PMSRescheduleRulesResponse> CheckCanRescheduleWorkOrderViaMoc(WorkBasketDetailResponseViewModel selectedWorkOrder)
        {
            // For an hours interval, the request is sent as days with the frequency divided by 4;
            // a 100-hour frequency becomes 25 in days. Other interval types pass through
            // unchanged.
            var frequencyId = selectedWorkOrder.FrequencyTypeId;
            var frequency = selectedWorkOrder.Frequency;

            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.HOURS))
            {
                frequencyId = EnumsHelper.GetKeyValue(JobIntervalType.DAYS);
                frequency = selectedWorkOrder.Frequency / 4;
            }

            var request = new PMSRescheduleRulesRequest()
            {
                IntervalTypeId = frequencyId,
                IntervalValue = frequency,
                IsCritical = Convert.ToBoolean(selectedWorkOrder.IsCritical),
                VesselId = this._vesselId,
                JobIntervalTypeId = selectedWorkOrder.JobIntervalTypeId,
                PwoId = selectedWorkOrder.WorkOrderId
            };

            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            PMSRescheduleRulesResponse response = null;

            // Returns null when the request has no vessel id or the call is cancelled.
            try
            {
                if (request != null &&
                    !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    response = await this.VMService.DataService.SSMarineWorkBasketAPI.CheckRescheduleViaMocRules(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Description: To get status list
        /// Date: 31 /08/2018
        /// </summary>
        private async Task GetStatusList(CancellationToken token)
        {
            this.AddIsBusy();
            List<Lookup> statusList = null;

            try
            {
                // Cancellation leaves statusList null, so the existing list and selection stay.
                statusList = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderStatusList(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }
             
            if (statusList != null && statusList.Any())
            {
                StatusList = new SpecialisedObservableCollection<Lookup>(NavigationContext, statusList);

                // A preset status that is not found leaves no status selected and the selection
                // enabled.
                if (!string.IsNullOrWhiteSpace(this._statusId))
                {
                    // Setting the property also runs the partial status change hook.
                    this.SelectedStatus = this.StatusList.FirstOrDefault(x => x.Identifier == this._statusId);

                    if (this.SelectedStatus != null)
                    {
                        this._enableStatusSelection = false;
                        this.RaisePropertyChanged(() => EnableStatusSelection);
                    }
                }
            }
        }

        /// <summary>
        /// Description: Filtered WorkOrders.
        /// Date: 15/11/2016
        /// </summary>
        private List<WorkBasketDetailResponse> GetFilteredWorkOrders(List<WorkBasketDetailResponse> workOrders)
        {
            List<WorkBasketDetailResponse> workOrderList = null;
           
            // The match is a case-insensitive substring search on job name or component name. A
            // null JobName or ComponentName does not match.
            if (!string.IsNullOrWhiteSpace(this.SearchName))
            {
                // A lower-cased search name is compared with lower-cased job and component names.
                // For example, "Pump" matches a job named "Main pump overhaul".
                string searchNameLowerText = this._searchName.ToLower();

                // When nothing matches, the result is null rather than an empty list; Search
                // treats null as no rows.
                if (workOrders != null && workOrders.Any(wo => (wo.JobName?.ToLower().Contains(searchNameLowerText) ?? false) || (wo.ComponentName?.ToLower().Contains(searchNameLowerText) ?? false)))
                {
                    workOrderList = workOrders.Where(wo => (wo.JobName?.ToLower().Contains(searchNameLowerText) ?? false) || (wo.ComponentName?.ToLower().Contains(searchNameLowerText) ?? false)).ToList();
                }
            }
            else if (workOrders != null && workOrders.Any())
            {
                // With no search name, every work order is returned as a new list; a null or empty
                // input gives null.
                workOrderList = workOrders.ToList();
            }

            return workOrderList;
        }

        /// <summary>
        /// Loads the vessel's work orders for the selected node, job type, status and dates, keeps
        /// those matching the search name, and lists them.
        /// </summary>
        private async void Search()
        {
            // Search is async void, so callers cannot await it; the traverse methods and
            // GetChildComponentsAndSearch return before the results arrive.
            ResetWorkOrderList();
            this.ReleaseCurrentCancelationToken();
            // Replacing the token first lets a newer search take over from one still in flight.
            var token = this.CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.PagedResponse<List<WorkBasketDetailResponse>> response = null;

            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselPMSService.GetVesselWorkBasketDetail(this.GetWorkOrderRequest(), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled or empty response gives a null result, which leaves the new list empty.
            var workOrders = this.GetFilteredWorkOrders(response?.Result);
            // A fresh collection is assigned on every search, so rows checked before are not
            // carried over.
            this.WorkOrderList = new SpecialisedObservableCollection<WorkBasketDetailResponseViewModel>(this.NavigationContext);
            if (workOrders != null)
            {
                this.WorkOrderList.AddRange(workOrders.Select(x => new WorkBasketDetailResponseViewModel(x, this.NavigationContext)));
            }

            // The Add button depends on the new rows, so its CanExecute is re-raised here.
            this.RaiseCommandChanges();
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(this._vesselId);
        }

        private bool CanClear()
        {
            // A status counts only when the user picked it; a preset, locked status does not
            // enable Clear.
            return this.SelectedJobType != null || (this.SelectedStatus != null && string.IsNullOrWhiteSpace(this._statusId)) || !string.IsNullOrWhiteSpace(this.SearchName);
        }

        /// <summary>
        /// Description: Reset WorkOrder list.
        /// Date: 15/08/2017
        /// </summary>
        private void ResetWorkOrderList()
        {
            // Works on the field, so no property change is raised before the new list is assigned.
            if (this._workOrderList != null)
            {
                this._workOrderList.Reset();
            }
        }

        /// <summary>
        /// Description : Get WorkOrderRequest
        /// Date : 03/03/2016
        /// </summary>
        private WorkBasketDetailRequest GetWorkOrderRequest()
        {
            // Null dates fall back to the current month. The fallback end is the last day at
            // 00:00, e.g. 31 March 00:00, unlike the 23:59:59 value RefreshAsync sets.
            var request = new WorkBasketDetailRequest
            {
                VesselId = this._vesselId,
                FromDate = this.FromDate ?? new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                ToDate = this.ToDate ?? new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1),
                ShowDue = true,
                ShowPreviousMonthsOverdue = true,
                ShowCurrentMonthOverdue = true,
                ShowAllScheduleTask = false,
                ShowJSARequiredWorkOrders = null,
                WorkOrderStatusIds = this._selectedStatus == null ? null : new List<string> { this._selectedStatus.Identifier },
                RescheduleTypeIds = null,
                DepartmentIds = null,
                JobTypeIds = this._selectedJobType == null ? null : new List<string> { this._selectedJobType.Identifier },
                ResponsibilityIds = null,
                OfficeApproval = -1,
                Criticality = -1,
                CalculateRecurrence = false,
                ShowRoundsWorkOrder = null,
                ShowInRangeWorkOrders = null
            };

            // The selected node decides the scope of the search. A system-area node sends
            // TopSystemAreaId, a component node sends ComponentId, and any other node sends its
            // category and parent component. With no node selected, no scope is added.
            if (this.SelectedCategoryComponent != null)
            {
                if (string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.SyaId))
                {
                    if (!string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId))
                    {
                        request.ComponentId = this.SelectedCategoryComponent.ComponentId;
                    }
                    else
                    {
                        request.CategoryId = this.SelectedCategoryComponent.CategoryId;
                        request.ParentComponentId = this.SelectedCategoryComponent.ParentComponentId;
                    }
                }
                else
                {
                    request.TopSystemAreaId = this.SelectedCategoryComponent.SyaId;
                }
            }

            return request;
        }

        /// <summary>
        /// Description: Set Selected Category/SubCom Tree
        /// Date: 26/12/2016
        /// </summary>
        private void SetSelectedCategoryComponetTree()
        {
            // Descends one tree level per call toward the preset component or system area. When a
            // chosen child's own children are not loaded yet, the method subscribes to that
            // child's load event so it runs again from there.
            this._isHierarchyListLoopThrough = true;

            ComponentCategoryTreeResponseViewModel subChildCategory = null;

            // Trace the component
            if (!string.IsNullOrWhiteSpace(_selectedComponentId))
            {
                // First looks for a direct child that is the target component itself.
                subChildCategory = SelectedCategoryComponent.ChildCategoryComponent.Where(x => x.ComponentId == this._selectedComponentId).FirstOrDefault();
            }

            if (subChildCategory == null)
            {
                if (!string.IsNullOrWhiteSpace(_selectedComponentId) && _componentHierarchy != null)
                {
                    // Otherwise it picks the first child that is an ancestor on the component
                    // path: its ComponentId appears as a ParentId, or its CategoryId appears as a
                    // PgrId.
                    subChildCategory = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.ParentId)).Select(b => b.ParentId).ToList().Contains(x.ComponentId) || _componentHierarchy.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId).ToList().Contains(x.CategoryId)).FirstOrDefault();
                }
                else
                {
                    // Without a component target or path, it looks for a system-area node whose
                    // CategoryId matches a trimmed SystemAreaId from the path and that has no
                    // ComponentId.
                    if (!string.IsNullOrWhiteSpace(this._systemAreaId) && SelectedCategoryComponent != null && SelectedCategoryComponent.ChildCategoryComponent != null && _systemAreaHierarchyList != null && SelectedCategoryComponent.ChildCategoryComponent.Any(x => _systemAreaHierarchyList.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaId))))
                    {
                        subChildCategory = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _systemAreaHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId)).Select(y => y.SystemAreaId.Trim()).ToList().Contains(x.CategoryId) && string.IsNullOrWhiteSpace(x.ComponentId)).FirstOrDefault();
                    }
                }
            }

            if (subChildCategory != null)
            {
                // Reaching the target component ends the walk and clears both targets, so later
                // loads do not move the selection again.
                if (!string.IsNullOrWhiteSpace(subChildCategory.ComponentId) && subChildCategory.ComponentId.Equals(_selectedComponentId))
                {
                    this._isHierarchyListLoopThrough = false;
                    this._selectedSystemAreaId = null;
                    this._selectedComponentId = null;
                }
                else
                {
                    // The handler runs once this child's children are loaded and continues the
                    // descent from there.
                    subChildCategory.OnChildCategoryComponentLoaded += this.SetSelectedCategoryComponetTree;
                }

                // Going through the property starts the setter's child load and search for this
                // node.
                this.SelectedCategoryComponent = subChildCategory;
                this.SelectedCategoryComponent.IsSelected = true;
            }
            else
            {
                this._isHierarchyListLoopThrough = false;
            }
        }

        /// <summary>
        /// Description: GetChildComponents and after isbusy false , search
        /// Date: 1/12/2016
        /// </summary> 
        private async Task GetChildComponentsAndSearch()
        {
            // The children must finish loading before the search so the tree and the results refer
            // to the same node.
            await this.GetChildComponents();

            this.Search();
        }

        /// <summary>
        /// Description : GetChildComponents
        /// Date : 01/12/2015
        /// </summary>
        private async Task GetChildComponents()
        {
            // Does nothing when no node is selected or the vessel id is blank.
            if (this.SelectedCategoryComponent != null)
            {
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
                {
                    VesselId = this._vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy
                };

                // Uses the current token without replacing it, so it is cancelled by whichever
                // loader next releases that token.
                var token = GetCurrentCancellationToken();

                if (!string.IsNullOrWhiteSpace(this._vesselId))
                {
                    // Only one task is passed to WhenAll, so this simply waits for that node's
                    // tree refresh.
                    await Task.WhenAll(
                        this.SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token));
                }
            }
        }

        /// <summary>
        /// Description: To Check New System Area Component Tree Applicable 
        /// Date: 30/11/2016
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // Stays null when the vessel id is blank or the call is cancelled, which leaves the
            // flag false.
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            this.AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(
                        new GetVesselSpecificAttributesRequest()
                        {
                            VesselId = vesselId,
                            AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.USE_SYSTEMAREA_COMPONENT_TREE_ADJACENCY_LIST },
                        },
                        token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Only the first attribute whose lookup code is the adjacency-list code is used; a
            // missing ValueBit also means false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.USE_SYSTEMAREA_COMPONENT_TREE_ADJACENCY_LIST)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.USE_SYSTEMAREA_COMPONENT_TREE_ADJACENCY_LIST));

                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    this._useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    this._useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                this._useTreeWithComponentHierarchy = false;
            }
        }

        /// <summary>
        /// Description: Selected Component List
        /// Date: 23/11/2016
        /// </summary>
        private async Task GetSelectedComponentPathList()
        {
            // Only null skips the load; an empty component id still calls the service.
            if (this._componentId == null)
            {
                return;
            }

            this.AddIsBusy();

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                    new GetComponentHierarchyRequest()
                    {
                        VesselId = this._vesselId,
                        ComponentId = this._componentId,
                        SystemAreaId = null,
                    },
                    token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Sorted by descending Index, so the walk starts from the entry with the highest
                // index; entries with indexes 3, 2 and 1 are visited in that order.
                this._componentHierarchy = componentHierarchy.OrderByDescending(areaPath => areaPath.Index).ToList();
            }
            else
            {
                this._componentHierarchy = null;
            }
        }

        /// <summary>
        /// Description: Get System Area Selected Path
        /// Date: 24/11/2016
        /// </summary>
        private async Task GetSelectedSystemAreaPathList()
        {
            // Skipped when a component is preset without a system area, since the component path
            // drives the walk then.
            if (string.IsNullOrWhiteSpace(this._systemAreaId) && !string.IsNullOrWhiteSpace(this._componentId))
            {
                return;
            }

            this.AddIsBusy();

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                // With both ids blank the service is not called and any earlier list stays.
                if (!string.IsNullOrWhiteSpace(this._systemAreaId))
                {
                    this._systemAreaHierarchyList = await this.VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(this._systemAreaId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (this._systemAreaHierarchyList != null && this._systemAreaHierarchyList.Any())
            {
                this._systemAreaHierarchyList = this._systemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
            }
        }

        /// <summary>
        /// Description: Traverse through list of Component till Record exist
        /// Date: 18/10/2016
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            // Starts at the root and, for each path entry, loads the current node's children and
            // moves to the matching child. Without a match the node stays, so the next entry
            // searches the same children again.
            if (this._componentHierarchy == null || !this._componentHierarchy.Any())
            {
                return;
            }

            this._selectedCategoryComponent = this.CategoryComponent.FirstOrDefault();

            foreach (var item in this._componentHierarchy)
            {
                await this.GetChildComponents();

                // A null entry stops the walk without raising the change or searching.
                if (item == null)
                {
                    return;
                }

                // A top system area matches first, but only when the entry has no PgrId. Next
                // comes a PtrId component, then a PgrId category, then a ParentId component.
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    if (this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }
            }

            // The field was changed without the setter, so the change is raised by hand before the
            // search runs against the reached node.
            if (this._selectedCategoryComponent != null)
            {
                this.RaisePropertyChanged(() => SelectedCategoryComponent);
            }

            this.Search();
        }

        /// <summary>
        /// Description: Traverse through list of System Area till Record exist
        /// Date: 24/11/2016
        /// </summary>
        private async Task TraverseThroughSystemAreaList()
        {
            // Follows the same pattern as the component walk, using the system-area path.
            if (this._systemAreaHierarchyList == null || !this._systemAreaHierarchyList.Any())
            {
                return;
            }

            this._selectedCategoryComponent = this.CategoryComponent.FirstOrDefault();

            foreach (var item in this._systemAreaHierarchyList)
            {
                await this.GetChildComponents();

                if (item == null)
                {
                    return;
                }

                // An entry with only a top system area id matches on SyaId; an entry with a system
                // area id matches a child's CategoryId.
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.SystemAreaId) && this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && !string.IsNullOrWhiteSpace(item.SystemAreaId) && this._selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.SystemAreaId))
                {
                    this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.SystemAreaId);
                }
            }

            // Raises the change and searches from whatever node the walk reached.
            if (this._selectedCategoryComponent != null)
            {
                this.RaisePropertyChanged(() => SelectedCategoryComponent);
            }

            this.Search();
        }
               
        /// <summary>
        /// Description: Cleanup
        /// Date: 21/10/2016
        /// </summary>
        public override void Cleanup()
        {
            // Lists are cleared and dropped, and observable collections get their own Cleanup
            // before being dropped.
            if (this._systemAreaHierarchyList != null)
            {
                this._systemAreaHierarchyList.Clear();
                this._systemAreaHierarchyList = null;
            }

            if (this.JobTypeList != null)
            {
                this.JobTypeList.Cleanup();
                this.JobTypeList = null;
            }

            if (this._statusList != null)
            {
                this._statusList.Cleanup();
                this._statusList = null;
            }

            // Selected lookups are cleared through their fields, so the partial change hooks and
            // notifications do not run.
            if(this._selectedStatus != null)
            {
                this._selectedStatus = null;
            }

            if (this._selectedJobType != null)
            {
                this._selectedJobType = null;
            }

            if (this.CategoryComponent != null)
            {
                this.CategoryComponent.Cleanup();
                this.CategoryComponent = null;
            }

            // Setting null through the setter skips the child load but still re-raises command
            // state.
            if (this.SelectedCategoryComponent != null)
            {
                this.SelectedCategoryComponent.Cleanup();
                this.SelectedCategoryComponent = null;
            }

            if (this.WorkOrderList != null)
            {
                this.WorkOrderList.Cleanup();
                this.WorkOrderList = null;
            }

            if (this._componentHierarchy != null)
            {
                this._componentHierarchy.Clear();
                this._componentHierarchy = null;
            }

            if (this._mappedJobs != null)
            {
                this._mappedJobs.Clear();
                this._mappedJobs = null;
            }

            if (this._addCommand != null)
            {
                this._addCommand = null;
            }

            // The base class cleans up last, after this class's state is released.
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks called from the job-type and status setters; when no part of the class
        /// implements them, the language drops the calls.
        /// </summary>
        partial void OnSelectedJobTypeChanged();
        partial void OnSelectedStatusChanged();

        /// <summary>
        /// Raises the change on every assignment, even when the value is the same.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Setting this does not walk the tree again; the walk only happens inside RefreshAsync.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                _systemAreaId = value;
                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        /// <summary>
        /// RefreshAsync overwrites this from the vessel attribute, so a value set earlier does not
        /// last through a refresh.
        /// </summary>
        public bool UseTreeWithComponentHierarchy
        {
            get { return _useTreeWithComponentHierarchy; }
            set
            {
                _useTreeWithComponentHierarchy = value;
                RaisePropertyChanged(() => UseTreeWithComponentHierarchy);
            }
        }
    }
}
