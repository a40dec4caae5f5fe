using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    /// <summary>
    /// View model class to get system area tree
    /// </summary>
    public class SystemAreaTreeDialogViewModel : BaseNavigationViewModel
    {
        #region Declaration

        /// <summary>
        /// Parent ID
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Vessel ID
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Job ID
        /// </summary>
        private string _jobId;

        /// <summary>
        /// System area id
        /// </summary>
        private string _systemAreaId;

        /// <summary>
        /// Previous System Area id
        /// </summary>
        private string _previousSystemAreaId;

        /// <summary>
        /// Flag to  identify whether job is being added or edited
        /// </summary>
        private bool _isAddNewJob;

        /// <summary>
        /// Selected vessel
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// HierarchyTemplateId
        /// </summary>
        private string _hierarchyTemplateId;

        /// <summary>
        /// Gets or sets the value of apply component hierarchy mapping_
        /// </summary>        
        private bool _useTreeWithComponentHierarchy;

        /// <summary>
        /// Flag to indicate the selection change of system area tree
        /// </summary>
        private bool _isSelectionChanged = false;

        /// <summary>
        /// Toggle to identify job details
        /// </summary>
        private bool _isJobDetails;

        /// <summary>
        /// Save button text
        /// </summary>
        private string _saveButtonText;

        /// <summary>
        /// Job name
        /// </summary>
        private string _jobName;
        /// <summary>
        /// Set to true by Refresh and cleared at the end of every SetSelectedCategoryComponentTree
        /// pass. While it is true, selections are treated as automatic expansion rather than as the
        /// user's pick.
        /// </summary>
        private bool _isInitialLoad = false;
        /// <summary>
        /// Holds the path from the current system area up through its ancestors.
        /// SetSelectedCategoryComponentTree only tests membership in it, so its order does not
        /// affect which node gets selected.
        /// </summary>
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList = null;

        /// <summary>
        /// System area component list
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;

        /// <summary>
        /// Selected system area component
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        /// <summary>
        /// Toggle to identify Update schedule task
        /// </summary>
        private bool _isUpdateScheduleTask;

        /// <summary>
        /// Command to select system area
        /// </summary>
        private RelayCommand _selectCommand;

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the value to identify job details
        /// </summary>
        public bool IsJobDetails
        {
            get { return _isJobDetails; }
            set { Set(() => IsJobDetails, ref _isJobDetails, value); }
        }

        /// <summary>
        /// Gets or sets the value to identify save button text
        /// </summary>
        public string SaveButtonText
        {
            get { return _saveButtonText; }
            set { Set(() => SaveButtonText, ref _saveButtonText, value); }
        }

        /// <summary>
        /// Gets or sets the value of job name
        /// </summary>
        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }

        /// <summary>
        /// Gets or sets the value of component list
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        /// <summary>
        /// Gets or sets the value of selected system area
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // Selections made while _isInitialLoad is true leave _isSelectionChanged
                    // untouched. This keeps CanSelect false after the dialog first opens.
                    if (!_isInitialLoad) //set flag only for manual selection
                    {
                        _isSelectionChanged = true;
                    }
                    // Fire-and-forget: the setter cannot await. Any exception from the child load
                    // is not observed here.
                    var x = GetChildComponents();                                     
                }
                
            }
        }
        /// <summary>
        /// Gets or sets the value of SystemAreaHierarchyList
        /// </summary>
        public List<SystemAreaHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }
        /// <summary>
        /// Gets or sets the value of Update schedule task
        /// </summary>
        public bool IsUpdateScheduleTask
        {
            get { return _isUpdateScheduleTask; }
            set { Set(() => IsUpdateScheduleTask, ref _isUpdateScheduleTask, value); }
        }

        /// <summary>
        /// Gets the command to select system area
        /// </summary>
        public RelayCommand SelectCommand
        {
            get
            {
                // Created on first access so CanSelect is wired in once and reused by
                // RaiseCommandChanges.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for SystemAreaTreeDialogViewModel class 
        /// </summary>         
        public SystemAreaTreeDialogViewModel()
            : base("Hierarchy Explorer", "Hierarchy Explorer", null)
        {
            // Design-time sample data only. At run time, content is supplied by Refresh.
            if (IsInDesignMode) //create design data for design mode
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(context);

                var childSysareaComp = new ComponentCategoryTreeResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse()
                {
                    Name = "All"
                }, context);

                var category = new ComponentCategoryTreeResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse()
                {
                    Name = "Category"
                }, context);

                childSysareaComp.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>
                {
                    category,
                    new ComponentCategoryTreeResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse()
                        {
                            Name = "Component",
                            ComponentId = "GLAS000001"
                        }, context),

                };

                var root = new ComponentCategoryTreeResponseViewModel[]
                {
                    childSysareaComp
                };

                this.CategoryComponent.Add(root[0]);
                this.IsJobDetails = true;
                this.JobName = "Repair the engine parts";
                this.SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>
                {
                    new SystemAreaHierarchyResponseViewModel(new Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse()
                    {
                        SystemArea = "Main Engine"
                    }, context),
                     new SystemAreaHierarchyResponseViewModel(new Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse()
                    {
                        SystemArea = "Cylinder Units"
                    }, context),
                };
                this.SaveButtonText = "Save";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to refresh the data
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        protected override async void Refresh(object parameter)
        {
            _isInitialLoad = true;
            CancellationToken token = GetCurrentCancellationToken();
            Dictionary<string, object> param = parameter as Dictionary<string, object>;
            string vesselName = null;

            if (param != null)
            {
                this._selectedVessel = param["SelectedVessel"] as UserMenuItem;
                this._parentId = Convert.ToString(param["ParentId"]);
                this._systemAreaId = Convert.ToString(param["CategoryId"]);
                // Both fields start from the same CategoryId, so the previous value records the
                // position the dialog opened with.
                this._previousSystemAreaId = Convert.ToString(param["CategoryId"]);
                // HierarchyTemplateId is the only optional key. Every other key read here must be
                // present, or the indexer throws. IsJobDetailsKey and IsAdd must also hold
                // booleans, or the cast throws.
                this._hierarchyTemplateId = param.ContainsKey("HierarchyTemplateId") ? Convert.ToString(param["HierarchyTemplateId"]) : null;
                this.IsJobDetails = (bool)param["IsJobDetailsKey"];
                this._isAddNewJob = (bool)param["IsAdd"];
                if (this._selectedVessel != null)
                {
                    this._vesselId = this._selectedVessel.Identifier; 
                    vesselName = this._selectedVessel.DisplayText;
                    // Awaited before the tree is built because GetChildComponents reads
                    // _useTreeWithComponentHierarchy into every search request.
                    await this.CheckNewSysteamAreaComponentTreeApplicable(this._vesselId, token);
                }

                if (IsJobDetails)
                {
                    this.SaveButtonText = "Save";
                    // JobId and JobNameKey are read only in job-details mode, so callers in select
                    // mode may leave them out.
                    this._jobId = Convert.ToString(param["JobId"]);
                    this.JobName = Convert.ToString(param["JobNameKey"]);
                }
                else
                {
                    this.SaveButtonText = "Select";
                }
            }

            AddIsBusy();

            // The root node carries only the vessel name. Its children come from
            // RefreshPMSSystemAreaTree once it is selected.
            ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = vesselName }, NavigationContext);

            //subscribe to on child component list change notification event.
            categoryComponent.OnChildCategoryComponentLoaded += SetSelectedCategoryComponentTree;
            
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }
            
            // With no current system area the path list stays as it was, and the tree opens
            // without expanding to any node.
            if (!string.IsNullOrWhiteSpace(_systemAreaId))
            {
                List<SystemAreaHierarchyResponse> areaPathList = new List<SystemAreaHierarchyResponse>();
                //For getting the expanded tree
                try
                {
                    areaPathList = await this.VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, token);
                }
                catch (OperationCanceledException)
                { }

                if (areaPathList != null)
                {
                    this.SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>(areaPathList.Select(x => new SystemAreaHierarchyResponseViewModel(x, this.NavigationContext)));
                    //Re-Arrange the node Tree.
                    this.SystemAreaHierarchyList = SystemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                }
            }
            // Old nodes are cleaned up before the clear so their resources are released while they
            // are still reachable from the collection.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(categoryComponent);
            // Selecting the root goes through the setter, which starts the child load and so
            // begins the expansion.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            RemoveIsBusy();

        }

        /// <summary>
        /// Method to raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.SelectCommand != null)
            {
                this.SelectCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region SelectCommand
        /// <summary>
        /// Method to execute command to select the system area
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
                    // A node with a SyaId counts as top level, and jobs cannot be placed there.
                    if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Job cannot be added to the top level.");
                    }
                    else
                    {
                        // In select mode the pick is only sent back to the calling page. In
                        // job-details mode it is saved straight away as the job's new system area.
                        if (!IsJobDetails)
                        {
                            //update system area id in add job page
                            if (_isAddNewJob == true)
                            {
                                // For a new job the whole node goes to the _parentId token. For an
                                // existing job only its CategoryId is sent, on two tokens.
                                Messenger.Default.Send(SelectedCategoryComponent, _parentId);
                            }
                            else
                            {
                                Messenger.Default.Send(SelectedCategoryComponent.CategoryId, Constant.AddJobSystemAreaToken);
                                Messenger.Default.Send(this.SelectedCategoryComponent.CategoryId, _parentId);
                            }
                            // Sent in both add and edit select modes so the report forms list
                            // follows the new position.
                            Messenger.Default.Send(SelectedCategoryComponent, Constant.UpdateReportFormsListToken);
                            CloseAfterSave();
                        }
                        else
                        {
                            // Fire-and-forget. UpdateJobSystemAreaTree closes the dialog itself
                            // when it finishes.
                            var x = UpdateJobSystemAreaTree();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the system area of the job
        /// </summary>
        /// <returns>The Task</returns>
        private async Task UpdateJobSystemAreaTree()
        {
            UpdateResponse<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceJob> result = new UpdateResponse<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceJob>();
            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                // Sends IsUpdateScheduleTask as chosen in the dialog along with the new system
                // area id.
                result = await this.VMService.DataService.VesselServiceCoreAPI.UpdateJobSystemArea(new Framework.Common.Model.VesselDetails.UpdateJobSystemAreaRequest()
                {
                    JobId = _jobId,
                    NewSystemAreaId= SelectedCategoryComponent.CategoryId,
                    UpdateScheduleTasks = IsUpdateScheduleTask
                }, token);
            }
            catch (OperationCanceledException)
            { }
            // If the call is cancelled, result stays the empty response created above, and no
            // success message or messages are sent.
            RemoveIsBusy();
            // Success messages are sent only when at least one record was reported as changed.
            if (result != null && result.RecordsAffected > 0)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "System area of the selected job updated successfully.");
                Messenger.Default.Send(SelectedCategoryComponent.CategoryId, Constant.AddJobSystemAreaToken);
                Messenger.Default.Send(_jobId, this._parentId);
            }
            // The dialog closes whether or not the update changed anything, and also after a
            // cancellation.
            CloseAfterSave();
        }

        /// <summary>
        /// Method to check whether the selected component can be OK/Added
        /// </summary>
        /// <returns>Bool value</returns>
        private bool CanSelect()
        {
            // Requires a node and at least one selection made outside the initial load.
            return SelectedCategoryComponent != null && _isSelectionChanged == true;
        }
        #endregion
               
        #region CancelCommand

        /// <summary>
        /// cancel Command
        /// </summary>
        private void Cancel()
        {
            if (CanClose())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Get child components for component category
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                CancellationToken token = GetCurrentCancellationToken();
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = _hierarchyTemplateId,
                    UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                };

                // Without a vessel id no children are requested, so the tree stays at the single
                // root node.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {                    
                        Task r = SelectedCategoryComponent.RefreshPMSSystemAreaTree(searchRequest, token);
                        await Task.WhenAll(r);
                        // Re-evaluates SelectCommand once the children are present, since
                        // selection state may have changed during the load.
                        RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Method to select the tree.
        /// </summary>
        private void SetSelectedCategoryComponentTree()
        {
            if (_systemAreaHierarchyList != null)
            {
                if (_systemAreaHierarchyList.Any())
                {
                    ComponentCategoryTreeResponseViewModel childSelectedCategoryComponent = null;
                    if (_isInitialLoad)
                    {
                        // The first pass looks among the children of the vessel root. Later
                        // passes look among the children of the node selected in the previous
                        // step, so the walk descends one level per load. Path ids are trimmed,
                        // but CategoryId is compared as it stands.
                        childSelectedCategoryComponent = this.SelectedCategoryComponent.ChildCategoryComponent
                                .Where(x => _systemAreaHierarchyList
                                .Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId))
                                .Select(y => y.SystemAreaId.Trim()).ToList()
                                .Contains(x.CategoryId)).FirstOrDefault();
                    }
                    else
                    { 
                        childSelectedCategoryComponent = this.SelectedCategoryComponent.ChildCategoryComponent
                                .Where(x => _systemAreaHierarchyList
                                .Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId))
                                .Select(y => y.SystemAreaId.Trim()).ToList()
                                .Contains(x.CategoryId)).FirstOrDefault();

                    }
                    if (childSelectedCategoryComponent != null)
                    {
                        // Subscribing the found node lets its own child load continue the walk one
                        // level deeper.
                        childSelectedCategoryComponent.OnChildCategoryComponentLoaded += SetSelectedCategoryComponentTree;

                        // Setting the selection loads this node's children, which raises the event
                        // subscribed above and repeats this method.
                        SelectedCategoryComponent = childSelectedCategoryComponent;
                    }
                }
            }

            // Cleared on every pass, including when no path matched, so only the first pass counts
            // as the initial load.
            _isInitialLoad = false;
        }

        /// <summary>
        /// Method to check whether the "New SysteamArea PMS Component Tree" is applicable for the selected vessel.
        /// </summary>
        /// <param name="vesselId">Pass VesselId</param>
        /// <param name="token">Pass CancellationToken</param>
        /// <returns>The Task</returns>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // Stays null when the vessel id is blank or the request is cancelled, and that leads
            // to the flag being set to false below.
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(
                        new Framework.Common.Model.VesselDetails.GetVesselSpecificAttributesRequest()
                        {
                            VesselId = vesselId,
                            AttributeType = new List<VesselSpecificAttributeType>()
                                {
                                    VesselSpecificAttributeType.PmsUseSACFilteredTreeInComponentSelection
                                }
                        }, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The flag is true only when the attribute is returned and has a ValueBit. In every
            // other case it falls back to false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PmsUseSACFilteredTreeInComponentSelection)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PmsUseSACFilteredTreeInComponentSelection));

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
        #endregion
        #region Clean up

        /// <summary>
        /// Cleanup event will be raised on tab close or manual removal of tab.
        /// This method will in turn call the overriding methods of BaseViewModel to cleanup all registered messenger classes.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the path list first means a late child-load event finds no path and stops
            // the walk.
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
            

            // CategoryComponent is cleaned up before the selected node. The selected node is then
            // cleaned up on its own, and assigning null goes through the setter, which starts no
            // load for a null node.
            if (this.SelectedCategoryComponent != null)
            {
                this.SelectedCategoryComponent.Cleanup();
                this.SelectedCategoryComponent = null;
            }            

            base.Cleanup();
        }
        #endregion
    }
}
