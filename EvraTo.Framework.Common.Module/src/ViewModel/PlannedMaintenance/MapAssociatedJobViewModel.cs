/*
 * Lets the user browse a vessel's component tree and pick associated jobs to map to a parent item.
 * In edit mode RefreshAsync reads a parent id, vessel id and vessel name from its parameter. It
 * then reads the vessel attribute that decides whether the tree uses the component hierarchy,
 * builds a one-node tree rooted at the vessel name and loads job types. Selecting a tree node
 * loads its children, and each OnChildCategoryComponentLoaded event runs LocateComponentInTree,
 * which moves the selection down the stored hierarchy path one level per load towards
 * _componentId. AddCommand sends the checked jobs that are not already mapped through the
 * messenger under the parent id token, then closes the view.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public class MapAssociatedJobViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Read from the refresh parameter and used as the messenger token when the selected jobs
        /// are sent.
        /// </summary>
        string _parentId;
        string _vesselId;
        string _vesselName;
        string _componentId;
        string _systemAreaId;
        List<string> _mappedJobs;
        List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// The node last picked from the hierarchy path by LocateComponentInTree; its
        /// OnChildCategoryComponentLoaded handler is detached on the next step of the walk.
        /// </summary>
        ComponentCategoryTreeResponseViewModel _previousSelectedCategoryComponent;

        /// <summary>
        /// Becomes true once the walk reaches the node whose ComponentId equals _componentId, and
        /// is passed to LoadChildComponents.
        /// </summary>
        bool _isComponentLocated;
        string _popupOriginModule;
        /// <summary>
        /// Taken from the vessel attribute read in CheckNewSysteamAreaComponentTreeApplicable,
        /// false when that attribute is absent or has no bit value; passed to LoadChildComponents.
        /// </summary>
        bool _useTreeWithComponentHierarchy;
        private List<Lookup> _jobTypeList;

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private AssociatedJobScrollCollectionViewModel _associatedJobList;

        #endregion


        #region Public Navigation Mapping Variables

        public List<Lookup> JobTypeList
        {
            get { return _jobTypeList; }
            set
            {
                Set(() => JobTypeList, ref _jobTypeList, value);
            }
        }

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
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
                // Work happens only on a real change, so assigning the same node again does
                // nothing. A non-null node starts loading its children without awaiting, and the
                // Add command's enabled state is re-evaluated in both cases.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (SelectedCategoryComponent != null)
                    {
                        var load = GetChildComponents();
                    }
                    RaiseCommandChanges();
                }
            }
        }


        public AssociatedJobScrollCollectionViewModel AssociatedJobList
        {
            get { return _associatedJobList; }
            set
            {
                Set(() => AssociatedJobList, ref _associatedJobList, value);
            }
        }



        #endregion


        #region Commands


        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // Created once on first access; CanAddAdditionalJob keeps it enabled only while
                // some checked job is not already mapped.
                return _addCommand ?? (_addCommand = new RelayCommand(AddAdditionalJob, CanAddAdditionalJob));
            }
        }



        #endregion


        #region Constructor
        public MapAssociatedJobViewModel()
            : base("Map Associated Jobs", "Map Associated Jobs")
        {
            if (IsInDesignMode)
            {
                AssociatedJobList = new AssociatedJobScrollCollectionViewModel();
            }
        }
        #endregion

        #region Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Only edit mode reads the parameter, which must then be a Tuple of three strings
            // (parent id, vessel id, vessel name), or the cast throws. The attribute check runs
            // before the tree is built because selecting the root starts its child load, which
            // already uses _useTreeWithComponentHierarchy.
            if (ViewMode == EvraTo.Framework.Common.ViewModel.ViewMode.Edit)
            {
                _mappedJobs = new List<string>();
                Tuple<string, string, string> input = (Tuple<string, string, string>)parameter;
                _parentId = input.Item1;
                _vesselId = input.Item2;
                _vesselName = input.Item3;

                await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, CancellationToken.None);
                InitCategoryComponent();
                await GetJobTypes(CancellationToken.None); 
            }

            // The base refresh runs in every mode, after the edit-mode setup.
            await base.RefreshAsync(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void InitCategoryComponent()
        {
            ComponentCategoryTreeResponseViewModel parent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = _vesselName }, NavigationContext);

            // The collection instance is reused across refreshes; its old nodes are cleaned up and
            // removed before the new root is added.
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(parent);
            // Selecting the root starts its child load through the SelectedCategoryComponent
            // setter; LocateComponentInTree is hooked to the same node so the path walk continues
            // when those children arrive.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            SelectedCategoryComponent.OnChildCategoryComponentLoaded += LocateComponentInTree;
        }

        private async Task GetJobTypes(System.Threading.CancellationToken token)
        {
            List<Lookup> jobType = null;
            AddIsBusy();
            try
            {
                jobType = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.Standard, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or cancelled lookup leaves JobTypeList as it was; a non-empty result is
            // copied into a new list, so the setter sees a new reference and raises a change.
            if (jobType != null && jobType.Any())
            {
                JobTypeList = new List<Lookup>(jobType);
            }
        }

        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<ComponentHierarchyResponse> componentHierarchy = null;
            try
            {
                // The query runs only when both vessel and component ids are non-blank; its result
                // goes straight into _componentHierarchy, and a cancellation leaves the previous
                // value.
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_componentId))
                    _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                _componentHierarchy = _componentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
        }

        /// <summary>
        /// Runs when the watched node finishes loading its children and moves the selection one
        /// level down the hierarchy path; it does nothing unless _componentHierarchy is non-empty.
        /// It first looks for the target component among the current children. Failing that, it
        /// takes the path entries in descending Index order, picks the first one that matches a
        /// child, and removes that entry so the next step starts from the following level.
        /// </summary>
        private void LocateComponentInTree()
        {
            {
                if (_componentHierarchy != null && _componentHierarchy.Any())
                {
                    _componentHierarchy = _componentHierarchy.OrderByDescending(x => x.Index).ToList();

                    if (_previousSelectedCategoryComponent != null)
                    {
                        _previousSelectedCategoryComponent.OnChildCategoryComponentLoaded -= LocateComponentInTree;
                    }

                    ComponentCategoryTreeResponseViewModel transientCategory = null;

                    transientCategory = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == _componentId);
                    if (transientCategory == null)
                    {
                        foreach (var item in _componentHierarchy)
                        {
                            // Each path entry is matched by the kind of id it carries: a top
                            // system area with no PgrId matches a child's SyaId, a PtrId matches
                            // ComponentId, otherwise a PgrId matches CategoryId and a ParentId
                            // matches ComponentId. For example, an entry with TopSystemAreaId set
                            // and PgrId blank is compared by SyaId even when PtrId is also set.
                            if (!String.IsNullOrWhiteSpace(item.TopSystemAreaId) && String.IsNullOrWhiteSpace(item.PgrId))
                            {
                                transientCategory = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                            }
                            else if (!String.IsNullOrWhiteSpace(item.PtrId))
                            {
                                transientCategory = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                            }
                            else
                            {
                                if (!String.IsNullOrWhiteSpace(item.ParentId) || !String.IsNullOrWhiteSpace(item.PgrId))
                                {
                                    if (!String.IsNullOrWhiteSpace(item.PgrId))
                                    {
                                        transientCategory = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                                    }
                                    else if (!String.IsNullOrWhiteSpace(item.ParentId))
                                    {
                                        transientCategory = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                                    }
                                }
                            }

                            // The entry is removed and the loop breaks at once, so the enumerator
                            // is never advanced after the list changes.
                            if (transientCategory != null)
                            {
                                _componentHierarchy.Remove(item);
                                break;
                            }
                        }
                        // Remembered so its handler can be detached when the next level loads; a
                        // direct match on _componentId skips this assignment.
                        _previousSelectedCategoryComponent = transientCategory;
                    }

                    if (transientCategory != null)
                    {
                        // A node that is not the target yet gets the handler, so its own child
                        // load continues the walk; reaching the target sets _isComponentLocated
                        // and attaches nothing. The handler is attached before the node is
                        // selected, because the selection starts the child load that raises the
                        // event.
                        if (transientCategory.ComponentId != _componentId)
                        {
                            _isComponentLocated = false;
                            transientCategory.OnChildCategoryComponentLoaded += LocateComponentInTree;
                        }
                        else
                        {
                            _isComponentLocated = true;
                        }
                        SelectedCategoryComponent = transientCategory;
                        SelectedCategoryComponent.IsSelected = true;
                    }
                }
            }
        }

        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                List<Task> loadTasks = new List<Task>();
                // Passes the selected node's ComponentId, SyaId and CategoryId together with the
                // vessel-level flags; awaiting the WhenAll task surfaces any exception from the
                // load.
                var loadChildrenTask = SelectedCategoryComponent.LoadChildComponents(_vesselId, SelectedCategoryComponent.ComponentId, SelectedCategoryComponent.SyaId, SelectedCategoryComponent.CategoryId, _systemAreaId, _useTreeWithComponentHierarchy, _isComponentLocated);

                loadTasks.Add(loadChildrenTask);

                Task whenAllFinalTask = Task.WhenAll(loadTasks);

                await whenAllFinalTask;
            }
        }

        private bool CanAddAdditionalJob()
        {
            // A null job list disables the command.
            return AssociatedJobList != null && AssociatedJobList.Any(x => !x.IsAlreadyMapped && x.IsChecked);
        }
        private void AddAdditionalJob()
        {
            // Only checked jobs that are not already mapped are sent, as a
            // List<DefectAdditionalJob> with _parentId as the messenger token, so only recipients
            // registered with that token receive it; the view closes right after.
            Messenger.Default.Send<List<DefectAdditionalJob>>(AssociatedJobList.Where(y => !y.IsAlreadyMapped && y.IsChecked).Select(x => x.Entity).ToList(), _parentId);
            CloseAfterSave();
        }

        /// <summary>
        /// Reads the NEW_SYSTEM_COMPONENT_TREE_MENU attribute for the vessel. A blank vessel id
        /// skips the call and a cancellation is swallowed. The flag takes the ValueBit of the
        /// matching entry when it has one, otherwise false, e.g. no entry or an entry with a null
        /// ValueBit both give false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, System.Threading.CancellationToken token)
        {
            List<EvraTo.Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!String.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new System.Collections.Generic.List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.NEW_SYSTEM_COMPONENT_TREE_MENU }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NEW_SYSTEM_COMPONENT_TREE_MENU)))
            {
                var isUseSpecificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.NEW_SYSTEM_COMPONENT_TREE_MENU));
                if (isUseSpecificAttribute != null && isUseSpecificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = isUseSpecificAttribute.ValueBit.Value;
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
    }
}
