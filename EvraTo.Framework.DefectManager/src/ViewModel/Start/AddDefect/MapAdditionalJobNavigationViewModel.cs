/*
 * Drives a screen where the user picks a node in a vessel's system area and component tree and
 * checks additional jobs to map. RefreshAsync reads the vessel and a preselected component or
 * category from a parameter dictionary, loads job types, and reads a vessel attribute that picks
 * the tree variant. It then builds a root node named after the vessel and loads its tree.
 * Selecting any node starts GetChildComponents, which loads that node's children and points the
 * job list at the node. SetSelectedCategoryComponetTree walks down toward the preselected node,
 * running again whenever a visited node's children finish loading. AddCommand sends the checked
 * jobs that are not already mapped through the messenger and closes the screen.
 */
#pragma warning disable 1591

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
	using System;
	using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
	using System.Threading.Tasks;
	using GalaSoft.MvvmLight.Command;
	using GalaSoft.MvvmLight.Messaging;
	using System.Threading;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.DataServices.Shared.Contracts.Common;
	using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.DefectManager.ViewModel.Data;

    public class MapAdditionalJobNavigationViewModel : BaseNavigationViewModel
	{
        #region Local variables    

        /// <summary>
        /// Set to true when the walk toward the preselected node starts, and back to false when it
        /// reaches the target component or finds no matching child.
        /// </summary>
        private bool _isHierarchyListLoopThrough;
        /// <summary>
        /// Target ids for the walk, copied from the refresh parameters only when a root node exists
        /// and cleared once the exact target component node is reached.
        /// </summary>
        private string _selectedComponentId;
        private string _selectedSystemAreaId;
        private string _vesselId;
        /// <summary>
        /// Ancestry of the preselected component, fetched only when both a component id and a
        /// category id were passed; used to pick intermediate nodes on the way down.
        /// </summary>
        private List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> _componentHierarchy;
        private string _componentId;
        private string _systemAreaId;
        /// <summary>
        /// Ids passed in as "AdditionalJobMapped"; handed to the job list when it is first created.
        /// </summary>
        private List<string> _mappedJobs;
        private List<EvraTo.Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        /// <summary>
        /// Copied into every tree request as UseTreeWithComponentHierarchy, so it must be set
        /// before the first tree load; RefreshAsync awaits the attribute check before requesting
        /// the tree.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;

        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _jobTypeList;
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup> JobTypeList
        {
            get
            {
                return _jobTypeList;
            }
            set
            {
                Set(() => this.JobTypeList, ref _jobTypeList, value);
            }
        }

        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }
            set
            {
                Set(() => this.CategoryComponent, ref _categoryComponent, value);
            }
        }

        private EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // node again neither reloads children nor re-evaluates commands.
                if (Set(() => this.SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (SelectedCategoryComponent != null)
                    {
                        // Started without awaiting, so the setter returns before the children and
                        // the job list are loaded.
                        var childComponentsTask = this.GetChildComponents();
                    }

                    this.RaiseCommandChanges();
                }
            }
        }

        private EvraTo.Framework.DefectManager.ViewModel.Data.DefectAdditionalJobScrollCollectionViewModel _additionalJobList;
        public EvraTo.Framework.DefectManager.ViewModel.Data.DefectAdditionalJobScrollCollectionViewModel AdditionalJobList
        {
            get
            {
                return _additionalJobList;
            }
            set
            {
                Set(() => this.AdditionalJobList, ref _additionalJobList, value);
            }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // Created on first access; whether it can run is re-checked through
                // RaiseCommandChanges.
                return _addCommand ?? (_addCommand = new RelayCommand(AddAdditionalJob, CanAddAdditionalJob));
            }
        }

        #endregion

        public MapAdditionalJobNavigationViewModel() : base("Map Additional Job", "Map Additional Job", null)
        {
            // Sample data shown only by the designer; at runtime the constructor sets nothing
            // beyond the base titles.
            if (base.IsInDesignMode)
            {
                AdditionalJobList = new EvraTo.Framework.DefectManager.ViewModel.Data.DefectAdditionalJobScrollCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), _vesselId, new List<string>());

                AdditionalJobList.JobName = "Main Engine";

                JobTypeList = new SpecialisedObservableCollection<Lookup>
                {
                    new Lookup(){Identifier = "Drydock", LongDescription = "Drydock", Description = "Drydock"}
                };
                AdditionalJobList.SelectedJobTypeId = JobTypeList.FirstOrDefault().Identifier;
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Anything other than a Dictionary<string, object> is ignored; the indexer reads
                // below throw KeyNotFoundException when VesselName, VesselId, ComponentId or
                // CategoryId is missing, while AdditionalJobMapped is optional.
                var refreshParameter = parameter as Dictionary<string, object>;

                if (refreshParameter != null)
                {
                    string vesselName = refreshParameter["VesselName"] as string;
                    _vesselId = refreshParameter["VesselId"] as string;
                    _componentId = refreshParameter["ComponentId"] as string;
                    _systemAreaId = refreshParameter["CategoryId"] as string;
                    if (refreshParameter.ContainsKey("AdditionalJobMapped"))
                        _mappedJobs = refreshParameter["AdditionalJobMapped"] as List<string>;

                    await this.GetJobTypes();

                    if (!string.IsNullOrWhiteSpace(_vesselId))
                    {
                        // The root carries only the vessel name; its children come from the tree
                        // request below, and the collection is created on first use.
                        var categoryComponent = new EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse() { Name = vesselName }, NavigationContext);
                        if (CategoryComponent == null)
                        {
                            CategoryComponent = new SpecialisedObservableCollection<Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel>(NavigationContext);
                        }
                        CategoryComponent.Add(categoryComponent);

                        var token = GetCurrentCancellationToken();
                        // Must finish before the search request is built, because the request
                        // copies the flag this call sets.
                        await this.CheckNewSysteamAreaComponentTreeApplicable(this._vesselId, token);

                        var searchRequest = new SystemAreaTreeSearchRequest
                        {
                            VesselId = _vesselId,
                            ShowMasterTree = false,
                            RefreshTree = false,
                            UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy
                        };
                        await categoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                    }

                    if (CategoryComponent != null && CategoryComponent.Any())
                    {
                        // Assigning the root through the setter starts the first
                        // GetChildComponents call.
                        SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                    }

                    if (SelectedCategoryComponent != null)
                    {
                        _selectedSystemAreaId = _systemAreaId;
                        _selectedComponentId = _componentId;

                        // Reassigns the value already held, so the setter's Set returns false and
                        // only IsSelected is changed here.
                        SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                        SelectedCategoryComponent.IsSelected = true;
                    }
                    else
                    {
                        _selectedSystemAreaId = null;
                        _selectedComponentId = null;
                    }

                    var cancelToken = GetCurrentCancellationToken();
                    // Both ids fetch the component ancestry; only a category id fetches the system
                    // area ancestry; with no category id nothing is fetched and the walk below
                    // ends at once.
                    if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_systemAreaId))
                    {
                        _componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = _systemAreaId }, cancelToken);
                    }
                    else if(string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_systemAreaId))
                    {
                        _systemAreaHierarchyList = await this.VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, cancelToken);
                    }
                    SetSelectedCategoryComponetTree();
                }
            }
        }

        private async Task GetJobTypes()
        {
            // A fresh token is created for the job type request; cancellation is swallowed, and
            // the busy counter is always decremented in finally.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            List<Lookup> jobType = null;
            this.AddIsBusy();
            try
            {
                jobType = await this.VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.PMS, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // An empty or cancelled fetch keeps the previous list instead of clearing it.
            if (jobType != null && jobType.Any())
            {
                JobTypeList = new SpecialisedObservableCollection<Lookup>(this.NavigationContext, jobType);
            }
        }

        public override void RaiseCommandChanges()
        {
            // Also wired to the job list's SelectionChanged, so checking or unchecking a job
            // re-evaluates whether Add can run.
            if (AddCommand != null) AddCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private bool CanAddAdditionalJob()
        {
            // Enabled only when at least one job is checked and not flagged as already mapped;
            // with no job list it stays disabled.
            return this.AdditionalJobList != null && this.AdditionalJobList.Any(x => x.IsAlreadyMapped == false && x.IsChecked == true);
        }

        private void AddAdditionalJob()
        {
            // Receivers must register for a List of the job entities under the "NewAdditionalJob"
            // token; the screen closes right after the send.
            Messenger.Default.Send(this.AdditionalJobList.Where(y => y.IsAlreadyMapped == false && y.IsChecked == true).Select(x => x.Entity).ToList(), "NewAdditionalJob");
            this.CloseAfterSave();
        }

        /// <summary>
        /// Example: target component C whose parent is P. First a direct child with ComponentId C
        /// is sought; if absent, a child whose ComponentId is any ParentId in the ancestry, or
        /// whose CategoryId is any PgrId, is taken. Selecting P loads its children and subscribes
        /// this method to P's load event, so the search repeats one level down until C itself is
        /// found.
        /// </summary>
        private void SetSelectedCategoryComponetTree()
        {
            _isHierarchyListLoopThrough = true;
            EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel tree = null;
            if (!string.IsNullOrWhiteSpace(_selectedComponentId))
            {
                tree = this.SelectedCategoryComponent.ChildCategoryComponent.Where(x => x.ComponentId == _selectedComponentId).FirstOrDefault();
            }
            if (tree == null)
            {
                if (!string.IsNullOrWhiteSpace(_selectedComponentId))
                {
                    if (_componentHierarchy != null)
                    tree = SelectedCategoryComponent.ChildCategoryComponent.Where(x =>
                          _componentHierarchy.Where(a => !string.IsNullOrWhiteSpace(a.ParentId)).Select(b => b.ParentId).Contains(x.ComponentId) || _componentHierarchy.Where(z => !string.IsNullOrWhiteSpace(z.PgrId)).Select(y => y.PgrId).Contains(x.CategoryId)
                    ).FirstOrDefault();
                }
                else if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    // System-area-only search: takes a pure category child (empty ComponentId)
                    // whose CategoryId equals a trimmed SystemAreaId from the fetched ancestry.
                    tree = SelectedCategoryComponent.ChildCategoryComponent.Where(x =>
                            _systemAreaHierarchyList
                            .Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId))
                            .Select(y => y.SystemAreaId.Trim())
                            .Contains(x.CategoryId) && string.IsNullOrWhiteSpace(x.ComponentId)
                    ).FirstOrDefault();
                }
            }
            if (tree != null)
            {
                // Only an exact component match ends the walk and clears the targets; a category
                // node never does, so the walk descends until no child matches.
                if (!string.IsNullOrWhiteSpace(tree.ComponentId) && tree.ComponentId.Equals(_selectedComponentId))
                {
                    _isHierarchyListLoopThrough = false;
                    _selectedSystemAreaId = null;
                    _selectedComponentId = null;
                }
                else
                {
                    // Each intermediate node gets this handler, so the search resumes when that
                    // node's children arrive.
                    tree.OnChildCategoryComponentLoaded += SetSelectedCategoryComponetTree;
                }
                // Selecting the found node through the setter starts loading its children, which
                // later raises the event subscribed above.
                SelectedCategoryComponent = tree;
                SelectedCategoryComponent.IsSelected = true;
            }
            else
            {
                _isHierarchyListLoopThrough = false;
            }
        }

        private async Task GetChildComponents()
        {
            // The tree request reuses the vessel id and the tree variant flag set during refresh.
            if (this.SelectedCategoryComponent != null)
            {
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = _vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy
                };
                var token = GetCurrentCancellationToken();
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Children are fetched only when a vessel id is known; the job list is still
                    // refreshed without them.
                    await Task.WhenAll(this.SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token));
                }

                // The job list is created once, with the already-mapped ids, and reused for every
                // later selection.
                if (AdditionalJobList == null)
                {
                    AdditionalJobList = new DefectAdditionalJobScrollCollectionViewModel(this.NavigationContext, _vesselId, _mappedJobs);
                    AdditionalJobList.SelectionChanged += this.RaiseCommandChanges;
                }

                if (this.SelectedCategoryComponent != null)
                {
                    AdditionalJobList.CategoryId = this.SelectedCategoryComponent.CategoryId;
                    // Example: a category node with an empty ComponentId and a ParentComponentId
                    // of "X" filters jobs by "X"; a component node filters by its own id.
                    AdditionalJobList.ComponentId = !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.ComponentId : this.SelectedCategoryComponent.ParentComponentId;
                    AdditionalJobList.TopSystemAreaId = this.SelectedCategoryComponent.SyaId;
                }
                // Reloads the jobs for the filters just set.
                AdditionalJobList.Refresh();
            }
        }

        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // Stays null when the vessel id is blank or the request is cancelled, which leaves the
            // flag false below.
            List<EvraTo.Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;
            this.AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>
                        {
                            VesselSpecificAttributeType.NewSysteamAreaComponentTreeApplicable
                        }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // The flag becomes true only when a returned attribute matches the requested key and
            // its ValueBit is true; a missing attribute or a null ValueBit gives false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NewSysteamAreaComponentTreeApplicable)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NewSysteamAreaComponentTreeApplicable));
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
        /// Releases the lists and child view models, then calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }
            if (this.JobTypeList != null)
            {
                this.JobTypeList.Cleanup();
                this.JobTypeList = null;
            }
            if (this.CategoryComponent != null)
            {
                this.CategoryComponent.Cleanup();
                this.CategoryComponent = null;
            }
            if (this.SelectedCategoryComponent != null)
            {
                this.SelectedCategoryComponent.Cleanup();
                // Setting null through the setter skips the child load because of its null check,
                // but still re-evaluates commands.
                this.SelectedCategoryComponent = null;
            }
            if (this.AdditionalJobList != null)
            {
                // Unhooked before cleanup so later selection events no longer reach this view
                // model.
                this.AdditionalJobList.SelectionChanged -= this.RaiseCommandChanges;
                this.AdditionalJobList.Cleanup();
                this.AdditionalJobList = null;
            }
            if (_componentHierarchy != null)
            {
                this._componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_mappedJobs != null)
            {
                this._mappedJobs.Clear();
                _mappedJobs = null;
            }
            if (_addCommand != null)
            {
                _addCommand = null;
            }
            base.Cleanup();
        }
    }
}
#pragma warning restore 1591
