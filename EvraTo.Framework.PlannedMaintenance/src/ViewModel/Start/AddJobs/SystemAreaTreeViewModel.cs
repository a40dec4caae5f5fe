/*
 * Lets the user pick a system area from a tree that loads lazily, or, in job-details mode, moves
 * an existing job to the picked area. Refresh reads the navigation parameters and reads a vessel
 * attribute that decides the tree variant. It then loads the ancestor path of the current area and
 * starts loading the root of the tree. Each time a node's children finish loading,
 * SetSelectedCategoryComponentTree selects the child that lies on that path. Selecting it loads
 * that child's children in turn, so the tree expands down towards the current area. Select then
 * broadcasts the choice through Messenger and closes, or calls UpdateJobSystemAreaTree.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class SystemAreaTreeViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Messenger token that Select and UpdateJobSystemAreaTree use to reply to the page that
        /// opened this one.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        private string _jobId;
        private string _systemAreaId;
        private string _previousSystemAreaId;
        private bool _isAddNewJob;
        private string _hierarchyTemplateId;
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Becomes true only once a selection happens outside the initial automatic expansion, and
        /// CanSelect requires it.
        /// </summary>
        private bool _isSelectionChanged = false;
        private bool _isJobDetails;
        private string _saveButtonText;
        private string _jobName;
        /// <summary>
        /// True from the start of Refresh until the first SetSelectedCategoryComponentTree call,
        /// which then searches the root's children instead of the selected node's children.
        /// </summary>
        private bool _isInitialLoad = false;
        /// <summary>
        /// Ancestor path of the area being edited, used as the set of CategoryIds to expand
        /// towards.
        /// </summary>
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList = null;
        private ComponentCategoryTreeResponseViewModel _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private bool _isUpdateScheduleTask;

        public bool IsJobDetails
        {
            get { return _isJobDetails; }
            set { Set(() => IsJobDetails, ref _isJobDetails, value); }
        }

        public string SaveButtonText
        {
            get { return _saveButtonText; }
            set { Set(() => SaveButtonText, ref _saveButtonText, value); }
        }

        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }

        public ComponentCategoryTreeResponseViewModel CategoryComponent
        {
            get { return _categoryComponent; }
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (!_isInitialLoad)
                    {
                        _isSelectionChanged = true;
                    }
                    // Fire-and-forget: the setter returns before the children finish loading.
                    // Their OnChildCategoryComponentLoaded handler, if subscribed, continues the
                    // automatic expansion.
                    var b = this.GetChildComponents();
                }
            }
        }
        public List<SystemAreaHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get
            {
                return _systemAreaHierarchyList;
            }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }
        public bool IsUpdateScheduleTask
        {
            get { return _isUpdateScheduleTask; }
            set { Set(() => IsUpdateScheduleTask, ref _isUpdateScheduleTask, value); }
        }

        #region Commands

        private RelayCommand _selectCommand;

        /// <summary>
        /// Command to select the system area
        /// </summary>
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand
                ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SystemAreaTreeViewModel() : base("Change System Area", "Change System Area", null)
        {
            if (IsInDesignMode)
            {
                // Design-time sample data only, so a designer can render the tree, the breadcrumb
                // path and the Save button.
                var navigationContext = NavigationContext.DesignContext();
                this.CategoryComponent = new ComponentCategoryTreeResponseViewModel(navigationContext);
                var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "All" }, navigationContext)
                {
                    ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(navigationContext, new List<ComponentCategoryTreeResponseViewModel>
                    {
                        new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                        {
                            Name="Category1"
                        },navigationContext),
                        new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                        {
                            Name="Category2",
                            ComponentId="GLAS000001"
                        },navigationContext)
                    })
                };
                this.CategoryComponent = categoryComponent;
                IsJobDetails = true;
                JobName = "Repair the engine parts";
                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>()
                {
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse()
                    {
                        SystemArea = "Main Engine"
                    },navigationContext),
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse()
                    {
                        SystemArea = "Cylinder Units"
                    },navigationContext)
                };
                SaveButtonText = "Save";
            }
        }

        /// <summary>
        /// Overriden implementation for Refresh
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            _isInitialLoad = true;
            var token = this.GetCurrentCancellationToken();

            // A non-dictionary or null parameter keeps the previous field values. When a
            // dictionary is given, the keys read here must be present, because the indexer throws
            // KeyNotFoundException otherwise, and IsJobDetailsKey and IsAdd must hold bools for
            // the casts.
            var param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                _vesselId = Convert.ToString(param["VesselId"]);
                _parentId = Convert.ToString(param["ParentId"]);
                _systemAreaId = Convert.ToString(param["CategoryId"]);
                _previousSystemAreaId = Convert.ToString(param["CategoryId"]);
                IsJobDetails = (bool)param["IsJobDetailsKey"];
                _isAddNewJob = (bool)param["IsAdd"];
                if (_isAddNewJob)
                {
                    this.Title = "Select System Area";
                    this.Description = "Select System Area";
                }
                // Job-details mode saves straight to the service, so it needs the job id and shows
                // the job name. Otherwise the view only picks an area for the caller.
                if (IsJobDetails)
                {
                    SaveButtonText = "Save";
                    _jobId = Convert.ToString(param["JobId"]);
                    JobName = Convert.ToString(param["JobNameKey"]);
                }
                else
                {
                    SaveButtonText = "Select";
                }
            }
            this.AddIsBusy();
            try
            {
                // Must finish before the search request below is built, because it sets
                // _useTreeWithComponentHierarchy, which the request copies.
                await this.CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);


                var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(), NavigationContext);
                if (CategoryComponent == null)
                {
                    CategoryComponent = new ComponentCategoryTreeResponseViewModel();
                }
                if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    var areaPathList = new List<SystemAreaHierarchyResponse>();
                    // Returns the chain of areas from the stored CategoryId upwards, and
                    // SetSelectedCategoryComponentTree uses it to know which nodes to open.
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, token);
                    if (areaPathList != null)
                    {
                        SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>(areaPathList.Select(x => new SystemAreaHierarchyResponseViewModel(x, NavigationContext)));
                        // Ordered by Index, highest first. The matching in
                        // SetSelectedCategoryComponentTree uses only membership in this list, so
                        // this order does not affect which node is picked.
                        SystemAreaHierarchyList = SystemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                    }
                }
                CategoryComponent = categoryComponent;
                // Subscribed before the tree refresh starts, so that the first load of the root's
                // children triggers automatic selection along the path.
                this.CategoryComponent.OnChildCategoryComponentLoaded += this.SetSelectedCategoryComponentTree;
                var searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };
                // Not awaited, so the finally block clears the busy state before the tree has
                // loaded. The catch only sees cancellation from the awaited calls above.
                var b = categoryComponent.RefreshPMSSystemAreaTree(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Re-evaluates CanSelect. GetChildComponents calls this after each node load, because the
        /// selection or _isSelectionChanged may have changed.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs validation in order: something selected, then not a top-level node, then it routes
        /// by mode. A node with a non-blank SyaId counts as top level and is rejected with an error
        /// alert.
        /// </summary>
        private void Select()
        {
            if (CanClose())
            {
                if (SelectedCategoryComponent == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Select/Enter all mandatory details.");
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Job cannot be added to the top level.");
                    }
                    else
                    {
                        if (!IsJobDetails)
                        {
                            // When adding a new job, the whole node goes to the caller's token.
                            // When changing a job's area, only its CategoryId goes to the add-job
                            // token and to the caller's token.
                            if (_isAddNewJob)
                            {
                                Messenger.Default.Send<ComponentCategoryTreeResponseViewModel>(SelectedCategoryComponent, _parentId);
                            }
                            else
                            {
                                Messenger.Default.Send<string>(SelectedCategoryComponent.CategoryId, Constant.AddJobSystemAreaToken);
                                Messenger.Default.Send<string>(SelectedCategoryComponent.CategoryId, _parentId);
                            }
                            Messenger.Default.Send<ComponentCategoryTreeResponseViewModel>(SelectedCategoryComponent, Constant.UpdateReportFormsListToken);
                            this.CloseAfterSave();
                        }
                        else
                        {
                            // Fire-and-forget. UpdateJobSystemAreaTree shows its own alerts and
                            // closes the view itself.
                            var f = UpdateJobSystemAreaTree();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the selected CategoryId as the job's new system area, and also sends whether
        /// scheduled tasks should be updated. On cancellation the initially created response is
        /// kept. A null result makes the RecordsAffected check false, so success messages go out
        /// only when at least one record changed, while the view closes in either case.
        /// </summary>
        private async Task UpdateJobSystemAreaTree()
        {
            UpdateResponse<MaintenanceJob> result = new UpdateResponse<MaintenanceJob>();
            var token = this.GetCurrentCancellationToken();
            this.AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.UpdateJobSystemArea(new UpdateJobSystemAreaRequest()
                {
                    JobId = _jobId,
                    NewSystemAreaId = SelectedCategoryComponent.CategoryId,
                    UpdateScheduleTasks = IsUpdateScheduleTask
                }, token);
            }
            catch (OperationCanceledException)
            { }

            this.RemoveIsBusy();
            if (result?.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "System area of the selected job updated successfully.");
                Messenger.Default.Send<string>(SelectedCategoryComponent.CategoryId, Constant.AddJobSystemAreaToken);
                Messenger.Default.Send<string>(_jobId, _parentId);
            }
            this.CloseAfterSave();
        }

        /// <summary>
        /// Keeps the command disabled until a node is chosen and _isSelectionChanged has been set,
        /// so the selection made by automatic expansion during the initial load does not count on
        /// its own.
        /// </summary>
        private bool CanSelect()
        {
            return SelectedCategoryComponent != null && this._isSelectionChanged;
        }

        private void Cancel()
        {
            if (this.CanClose())
            {
                Close();
            }
        }

        /// <summary>
        /// Loads the selected node's children with the same vessel and tree-variant options as the
        /// root. A blank vessel id skips the load.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                var token = this.GetCurrentCancellationToken();
                var searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await this.SelectedCategoryComponent.RefreshPMSSystemAreaTree(searchRequest, token);
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Called each time a subscribed node's children finish loading. It picks the first child
        /// whose CategoryId appears among the trimmed, non-blank SystemAreaIds of the path.
        /// Example: the path holds A, B and C. The root loads and child A is selected and
        /// subscribed. Its load then selects B, and B's load selects C. The walk stops when no
        /// child matches.
        /// </summary>
        private void SetSelectedCategoryComponentTree()
        {
            if (_systemAreaHierarchyList != null && _systemAreaHierarchyList.Any())
            {
                ComponentCategoryTreeResponseViewModel newComponent = null;
                if (_isInitialLoad)
                {
                    newComponent = CategoryComponent.ChildCategoryComponent.Where(x =>
                    _systemAreaHierarchyList.Where(y => !string.IsNullOrWhiteSpace(y.SystemAreaId)).Select(y => y.SystemAreaId.Trim()).ToList().Contains(x.CategoryId)).FirstOrDefault();
                }
                else
                {
                    newComponent = this.SelectedCategoryComponent.ChildCategoryComponent.Where(x =>
                    _systemAreaHierarchyList.Where(y => !string.IsNullOrWhiteSpace(y.SystemAreaId)).Select(y => y.SystemAreaId.Trim()).ToList().Contains(x.CategoryId)).FirstOrDefault();
                }
                if (newComponent != null)
                {
                    newComponent.OnChildCategoryComponentLoaded += this.SetSelectedCategoryComponentTree;
                    this.SelectedCategoryComponent = newComponent;
                }
            }
            // Cleared whether or not a match was found, so only the first call searches the root's
            // children.
            _isInitialLoad = false;
        }
        /// <summary>
        /// Sets _useTreeWithComponentHierarchy from the ValueBit of the vessel's EnableSysteArea
        /// attribute. It falls back to false when the vessel id is blank, when the call is
        /// cancelled, when the attribute is absent or when its ValueBit is null.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            this.AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {                    
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>()
                        {
                          VesselSpecificAttributeType.EnableSysteArea
                        }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.EnableSysteArea.GetKeyValue()))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.EnableSysteArea.GetKeyValue());
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {

                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {

                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {

                _useTreeWithComponentHierarchy = false;
            }

        }
        /// <summary>
        /// Sets SelectedCategoryComponent to null through its setter. That setter calls
        /// GetChildComponents, which returns at once for a null selection.
        /// </summary>
        public override void Cleanup()
        {
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }
            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            base.Cleanup();
        }


        #endregion
    }
}
