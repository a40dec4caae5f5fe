/*
 * Shows and edits which components or system-area category a record is mapped to, using the vessel
 * service and a hierarchy picker that replies through the messenger. The constructor registers for
 * messages under the parameter's ParentId token, then starts a load of the existing mappings when
 * a SourceId is given; GetHierarchy fills ComponentList and SetContent picks the display text and
 * selection according to SelectType. Replies from the picker go through RecieveObject to the three
 * AddNew methods. Those methods flag replaced saved entries with IsDeleted instead of removing
 * them, drop the previous unsaved pick, mark the view dirty and refresh the linked-details
 * command. Cleanup must unregister with the same ParentId before the parameter is released.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer
{
    public class HierarchyExplorerControlViewModel : BaseViewModel
    {
        #region Delegates
        /// <summary>
        /// Optional callback that RaiseOnComponentChanged invokes only when it is assigned; Cleanup
        /// sets it to null so the view model no longer holds the subscriber.
        /// </summary>
        public Action OnComponentChanged;
        #endregion

        #region Fields
        private ComponentCategoryTreeResponseViewModel _selectedSystemArea;
        private HierarchyExplorerMappingDetailViewModel _selectedComponent;
        private SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel> _componentList;
        private string _hierarchyExplorerContent;
        private bool _isMultipleComponents;
        private HierarchyExplorerParameter _parameter;
        private bool _isBreadCrumbTemplateVisible;
        private int _componentCount;
        private bool _isVcalloutVisible;
        /// <summary>
        /// Starts as true, so the hierarchy explorer command can execute until a caller turns it
        /// off.
        /// </summary>
        private bool _isButtonEnabled = true;
        private bool _isPopupOpen;
        private RelayCommand _hierarchyExplorerCommand;
        private RelayCommand _showLinkedComponentDetailsCommand;
        #endregion

        #region Properties
        public ComponentCategoryTreeResponseViewModel SelectedSystemArea
        {
            get => _selectedSystemArea;
            set => Set(() => SelectedSystemArea, ref _selectedSystemArea, value);
        }

        public HierarchyExplorerMappingDetailViewModel SelectedComponent
        {
            get => _selectedComponent;
            set => Set(() => SelectedComponent, ref _selectedComponent, value);
        }

        public SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel> ComponentList
        {
            get => _componentList;
            set => Set(() => ComponentList, ref _componentList, value);
        }

        public string HierarchyExplorerContent
        {
            get => _hierarchyExplorerContent;
            set => Set(() => HierarchyExplorerContent, ref _hierarchyExplorerContent, value);
        }

        public bool IsMultipleComponents
        {
            get => _isMultipleComponents;
            set => Set(() => IsMultipleComponents, ref _isMultipleComponents, value);
        }
        /// <summary>
        /// Read-only because the messenger registration and the unregistration in Cleanup both use
        /// this object's ParentId, so it must not change in between.
        /// </summary>
        public HierarchyExplorerParameter Parameter
        {
            get => _parameter;
        }

        public bool IsBreadCrumbTemplateVisible
        {
            get => _isBreadCrumbTemplateVisible;
            set => Set(() => IsBreadCrumbTemplateVisible, ref _isBreadCrumbTemplateVisible, value);
        }

        public bool IsButtonEnabled
        {
            get => _isButtonEnabled;
            set
            {
                // Set returns true only when the value actually changes, so the command's
                // CanExecute is re-queried only on a real change.
                if (Set(() => IsButtonEnabled, ref _isButtonEnabled, value))
                {
                    OnIsButtonEnabledChanged();
                }
            }
        }

        public int ComponentCount
        {
            get => _componentCount;
            set => Set(() => ComponentCount, ref _componentCount, value);
        }

        public bool IsVcalloutVisible
        {
            get => _isVcalloutVisible;
            set => Set(() => IsVcalloutVisible, ref _isVcalloutVisible, value);
        }

        public bool IsPopupOpen
        {
            get => _isPopupOpen;
            set => Set(() => IsPopupOpen, ref _isPopupOpen, value);
        }

        public RelayCommand HierarchyExplorerCommand
        {
            get
            {
                // Created on first access and then cached; CanExecute reads IsButtonEnabled, and
                // OnIsButtonEnabledChanged raises the refresh when that flag changes.
                return _hierarchyExplorerCommand ?? (_hierarchyExplorerCommand = new RelayCommand(HierarchyExplorer, CanOpenHierarchyExplorer));
            }
        }

        public RelayCommand ShowLinkedComponentDetailsCommand
        {
            get
            {
                // Created on first access and then cached; it can run only while at least one
                // mapping is not flagged as deleted.
                return _showLinkedComponentDetailsCommand ??
                    (_showLinkedComponentDetailsCommand = new RelayCommand(ShowLinkedComponentDetails, CanShowLinkedComponentDetails));
            }
        }
        #endregion 

        #region Constructor
        public HierarchyExplorerControlViewModel(INavigationContext context, HierarchyExplorerParameter parameter) : base(context)
        {
            _parameter = parameter;
            if (_parameter != null)
            {
                // Replies from the picker are published under the ParentId token, so only controls
                // that share this parent receive them; with a null parameter nothing is registered
                // and RecieveObject never runs.
                Messenger.Default.Register<object>(this, _parameter.ParentId, RecieveObject);
                IsVcalloutVisible = _parameter.IsVcalloutVisible;
                IsPopupOpen = _parameter.IsPopupOpen;
            }
            // Runs for any parameter, including null, because ComponentList must exist before any
            // message or load adds to it.
            OnInitialise();
        }

        /// <summary>
        /// Parameterless constructor for the designer; it uses a design-time navigation context and
        /// sets sample text only in design mode.
        /// </summary>
        public HierarchyExplorerControlViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                HierarchyExplorerContent = "Main Engine";
            }
        }

        /// <summary>
        /// Only the linked-details command depends on the list contents; if it has not been created
        /// yet there is nothing to notify, because its CanExecute is evaluated when it is first
        /// bound.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_showLinkedComponentDetailsCommand != null)
            {
                _showLinkedComponentDetailsCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region  Method
        private void OnInitialise()
        {
            ComponentList = new SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel>(NavigationContext);
            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.SourceId))
            {
                // The task is not awaited, so the constructor returns at once and the list and
                // display text are filled when the service call completes.
                var asyncOperation = GetHierarchy();
            }
        }

        private void ShowLinkedComponentDetails()
        {
            List<HierarchyExplorerMappingDetail> componentList = null;
            if (ComponentList != null)
            {
                // Passes every entry's entity, including entries flagged IsDeleted; with a null
                // list the dialog receives null.
                componentList = ComponentList.Select(x => x.Entity).ToList();
            }
            VMService.ModuleNavigationService.Common.NavigateLinkedComponentDetailsDialogView(NavigationContext, componentList);
        }

        private bool CanShowLinkedComponentDetails()
        {
            // Deleted entries stay in the list until saved, so only entries whose IsDeleted is
            // false count; for example, one saved entry flagged deleted plus no new picks disables
            // the command.
            return ComponentList != null && ComponentList.Count(component => !component.IsDeleted) > 0;
        }

        /// <summary>
        /// Dispatches on the runtime type of the message; any other type, including other
        /// collection types, is ignored.
        /// </summary>
        private void RecieveObject(object recievedObject)
        {
            if (recievedObject is ComponentCategoryTreeResponseViewModel)
            {
                AddNewSystemArea(recievedObject as ComponentCategoryTreeResponseViewModel);
            }
            else if (recievedObject is HierarchyExplorerMappingDetailViewModel)
            {
                AddNewComponent(recievedObject as HierarchyExplorerMappingDetailViewModel);
            }
            else if (recievedObject is List<HierarchyExplorerMappingDetailViewModel>)
            {
                AddNewComponentList(recievedObject as List<HierarchyExplorerMappingDetailViewModel>);
            }
        }

        private void OnIsButtonEnabledChanged()
        {
            if (HierarchyExplorerCommand != null)
            {
                HierarchyExplorerCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetHierarchy()
        {
            // Busy is added before the call and removed in finally, so the indicator is balanced
            // even when the call throws.
            AddIsBusy();
            // Releases the previous token before creating a new one, so each load runs with its
            // own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<HierarchyExplorerMappingDetail> componentList = null;
            try
            {
                componentList = await VMService.DataService.VesselServiceCoreAPI.GetHierarchyExplorerMapping(new GetHierarchyExplorerMappingRequest()
                {
                    SourceId = _parameter.SourceId,
                    SourceReferenceId = _parameter.SourceReferenceId,
                }, token);
            }
            catch (OperationCanceledException)
            {
                //NO OP
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call leaves componentList null, so nothing is added and the display
            // keeps its current state.
            if (componentList != null && componentList.Any())
            {
                // Appends to the list that OnInitialise created rather than replacing it.
                componentList.ForEach(component => ComponentList.Add(new HierarchyExplorerMappingDetailViewModel(component, NavigationContext)));
                SetContent(componentList);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Chooses what the control displays from the loaded entities according to SelectType; None
        /// and any other value leave the display unchanged.
        /// </summary>
        private void SetContent(List<HierarchyExplorerMappingDetail> componentList)
        {
            if (_parameter.SelectType == HierarchySelection.ComponentHierarchy)
            {
                // For example, two loaded entries that are not deleted take the else branch, so
                // the text reads "Multiple components mapped" and ComponentCount is 2.
                if (ComponentList.Count(component => !component.IsDeleted) == 1)
                {
                    SelectedComponent = ComponentList.Where(component => !component.IsDeleted).FirstOrDefault();
                    HierarchyExplorerContent = SelectedComponent.ComponentName;
                    IsMultipleComponents = false;
                }
                else
                {
                    SelectedComponent = null;
                    IsMultipleComponents = true;
                    HierarchyExplorerContent = "Multiple components mapped";
                    UpdateComponentCount();
                }
            }
            else if (_parameter.SelectType == HierarchySelection.Categories)
            {
                // An empty PtrId on the first mapping means it refers to a category rather than a
                // component, so a breadcrumb is built from its PgrId instead of showing a
                // component name.
                if (string.IsNullOrWhiteSpace(componentList.Select(component => component.PtrId).FirstOrDefault()))
                {
                    IsBreadCrumbTemplateVisible = true;
                    SelectedSystemArea = ComponentToCategory(componentList.FirstOrDefault());
                    // Not awaited; HierarchyExplorerContent is filled with the breadcrumb once
                    // CreateBreadCrumb's service call returns.
                    var asyncOperation = CreateBreadCrumb();
                }
                else
                {
                    // A new view model is wrapped around the first entity here instead of reusing
                    // the instance already in ComponentList, so the selection and the list entry
                    // are separate objects.
                    SelectedComponent = new HierarchyExplorerMappingDetailViewModel(componentList.FirstOrDefault(), NavigationContext);
                    IsMultipleComponents = false;
                    HierarchyExplorerContent = SelectedComponent.ComponentName;
                }
            }
            else if (_parameter.SelectType == HierarchySelection.BothCategoryComponent)
            {
                SelectedComponent = new HierarchyExplorerMappingDetailViewModel(componentList.FirstOrDefault(), NavigationContext);
                IsMultipleComponents = false;
                HierarchyExplorerContent = SelectedComponent.ComponentName;
            }
            else if (_parameter.SelectType == HierarchySelection.BreadCrumb)
            {
                // Breadcrumb mode only shows a path, so a mapping that has a PtrId leaves the
                // display unchanged.
                if (string.IsNullOrWhiteSpace(componentList.Select(component => component.PtrId).FirstOrDefault()))
                {
                    IsBreadCrumbTemplateVisible = true;
                    SelectedSystemArea = ComponentToCategory(componentList.FirstOrDefault());
                    var asyncOperation = CreateBreadCrumb();
                }
            }
        }

        /// <summary>
        /// Carries the mapping's HemId over so AddNewSystemArea treats this category as saved and
        /// flags its entry deleted when another area replaces it.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel ComponentToCategory(HierarchyExplorerMappingDetail hierarchyExplorerMappingDetail)
        {
            return new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
            {
                CategoryId = hierarchyExplorerMappingDetail.PgrId,
            }, NavigationContext) { HemId = hierarchyExplorerMappingDetail.HemId};
        }

        /// <summary>
        /// Looks up the path of the selected system area and shows it as text.
        /// </summary>
        private async Task CreateBreadCrumb()
        {

            if (SelectedSystemArea == null)
            {
                return;
            }
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                List<ComponentHierarchyResponse> componentHierarchy = null;
                try
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = Parameter.VesselId,
                        ComponentId = null,
                        SystemAreaId = SelectedSystemArea.CategoryId
                    }, token);
                }
                catch (OperationCanceledException)
                {
                    //NO OP
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    // Entries are ordered by Index from highest to lowest; for example, Index 1
                    // "Engine Room" and Index 0 "Pump" give "Engine Room > Pump".
                    SelectedSystemArea.BreadCrumb = string.Join(" > ",
                        componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
                }
                // Runs even when no hierarchy came back, so the text then falls back to the area's
                // existing BreadCrumb, which may be null.
                HierarchyExplorerContent = SelectedSystemArea.BreadCrumb;
            }
        }

        private bool CanOpenHierarchyExplorer()
        {
            return IsButtonEnabled;
        }
        private void HierarchyExplorer()
        {
            // A null parameter and the BreadCrumb and None modes all open the system-area picker;
            // every other mode opens the full hierarchy explorer.
            if (_parameter != null && _parameter.SelectType != HierarchySelection.BreadCrumb
                && _parameter.SelectType != HierarchySelection.None)
            {
                if (_parameter.SelectType == HierarchySelection.ComponentHierarchy && ComponentList != null)
                {
                    // Hands the picker the entries that are not deleted, so it opens with the
                    // current selection already checked.
                    _parameter.SelectedComponents = ComponentList.Where(component => !component.IsDeleted).Select(component => component).ToList();
                }
                VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, _parameter);
            }
            else
            {
                VMService.ModuleNavigationService.Common.NavigateHierarchySystemArea(NavigationContext, _parameter);
            }
        }

        /// <summary>
        /// Replaces the whole selection with a list sent back by the picker.
        /// </summary>
        private void AddNewComponentList(List<HierarchyExplorerMappingDetailViewModel> newComponentList)
        {
            IsBreadCrumbTemplateVisible = false;
            if (ComponentList != null)
            {
                // The old items are cleaned up and cleared before the reference is replaced, so
                // their resources are released rather than left to the old collection.
                ComponentList.CleanupItems();
                ComponentList.Clear();
            }
            ComponentList = new SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel>(NavigationContext, newComponentList);
            // Zero entries that are not deleted also take the else branch, which then shows the
            // multiple-components text with ComponentCount set to 0.
            if (ComponentList != null && ComponentList.Count(component => !component.IsDeleted) == 1)
            {
                SelectedComponent = ComponentList.Where(component => !component.IsDeleted).FirstOrDefault();
                HierarchyExplorerContent = SelectedComponent.ComponentName;
                IsMultipleComponents = false;
            }
            else
            {
                SelectedComponent = null;
                IsMultipleComponents = true;
                HierarchyExplorerContent = "Multiple components mapped";
                UpdateComponentCount();
            }
            // Marks the view dirty so the new mapping is saved together with the host record.
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets ComponentCount to the number of entries not flagged as deleted, and to 0 for a null
        /// or fully deleted list.
        /// </summary>
        private void UpdateComponentCount()
        {
            ComponentCount = (ComponentList == null || !ComponentList.Any(component => !component.IsDeleted)) ? 0 : ComponentList.Count(component => !component.IsDeleted);
        }

        /// <summary>
        /// Replaces the current single selection with a component sent back by the picker.
        /// </summary>
        private void AddNewComponent(HierarchyExplorerMappingDetailViewModel newComponent)
        {
            IsBreadCrumbTemplateVisible = false;
            // Drops the previous unsaved pick first, so picking again does not pile up unsaved
            // entries.
            RemoveRecentComponent();
            // Only a saved selection, with a non-empty HemId, is flagged deleted; an unsaved one
            // has already been removed above.
            if (SelectedComponent != null && !string.IsNullOrWhiteSpace(SelectedComponent.HemId))
            {
                MarkDeleted(true, SelectedComponent.PtrId);
            }
            // In category mode a component replaces the mapped category, so the category's entry
            // is flagged deleted by its PgrId.
            if (Parameter.SelectType == HierarchySelection.Categories && SelectedSystemArea != null)
            {
                MarkDeleted(false, SelectedSystemArea.CategoryId);
                SelectedSystemArea = null;
            }
            ComponentList.Add(newComponent);
            SelectedComponent = newComponent;
            HierarchyExplorerContent = newComponent.ComponentName;
            AddIsDirty();
            RaiseCommandChanges();
        }
        /// <summary>
        /// Replaces the current category with a system area sent back by the picker, in the same
        /// way AddNewComponent replaces a component.
        /// </summary>
        private void AddNewSystemArea(ComponentCategoryTreeResponseViewModel newSystemArea)
        {
            IsBreadCrumbTemplateVisible = true;
            RemoveRecentComponent();
            if (SelectedSystemArea != null && !string.IsNullOrWhiteSpace(SelectedSystemArea.HemId))
            {
                MarkDeleted(false, SelectedSystemArea.CategoryId);
            }
            // In category mode the area replaces any mapped component, so that component's entry
            // is flagged deleted by its PtrId.
            if (Parameter.SelectType == HierarchySelection.Categories && SelectedComponent != null)
            {
                MarkDeleted(true, SelectedComponent.PtrId);
                SelectedComponent = null;
            }
            // The added entry takes its HemId from the area; when that is empty the entry counts
            // as unsaved, and the next pick removes it through RemoveRecentComponent.
            ComponentList.Add(CategoryToMappingDetail(newSystemArea,false));
            SelectedSystemArea = newSystemArea;
            HierarchyExplorerContent = newSystemArea.BreadCrumb;
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// An entry with an empty HemId that is not deleted is an unsaved pick from this session;
        /// only the first such entry is removed, so the methods that add entries keep at most one.
        /// </summary>
        private void RemoveRecentComponent()
        {
            if (ComponentList.Any(component => string.IsNullOrEmpty(component.HemId) && !component.IsDeleted))
            {
                var componentToRemove = ComponentList.Where(component => string.IsNullOrEmpty(component.HemId) && !component.IsDeleted).FirstOrDefault();
                ComponentList.Remove(componentToRemove);
            }
        }
        
        /// <summary>
        /// Flags only the first matching entry. Components match by PtrId and must have a HemId;
        /// categories match by PgrId whatever their HemId. No match leaves the list unchanged.
        /// </summary>
        private void MarkDeleted(bool isComponent,string sourceId)
        {
            if (isComponent)
            {
                var mappingDetailViewModel = ComponentList.Where(component => !string.IsNullOrEmpty(component.HemId) && !component.IsDeleted && component.PtrId == sourceId).FirstOrDefault();
                if(mappingDetailViewModel != null)
                {
                    mappingDetailViewModel.IsDeleted = true;
                }
            }
            else
            {
                var mappingDetailViewModel =  ComponentList.Where(component => !component.IsDeleted && component.PgrId == sourceId).FirstOrDefault();
                if (mappingDetailViewModel != null)
                {
                    mappingDetailViewModel.IsDeleted = true;
                }
            }
        }

        /// <summary>
        /// Wraps a category as a mapping entry that carries only PgrId, HemId and the deleted flag,
        /// so it can share ComponentList with component entries.
        /// </summary>
        private HierarchyExplorerMappingDetailViewModel CategoryToMappingDetail(ComponentCategoryTreeResponseViewModel selectedSystemArea, bool isDeleted)
        {
            return new HierarchyExplorerMappingDetailViewModel(new HierarchyExplorerMappingDetail()
            {
                PgrId = selectedSystemArea.CategoryId,
                HemId = selectedSystemArea.HemId,
                IsDeleted = isDeleted,
            }, NavigationContext);
        }

        private void RaiseOnComponentChanged()
        {
            if (this.OnComponentChanged != null)
            {
                OnComponentChanged();
            }
        }
        public override void Cleanup()
        {
            // Must use the same ParentId token as the registration, so it runs before the
            // parameter is cleaned up and cleared below. Without a parameter nothing was
            // registered.
            if (Parameter != null)
            {
                Messenger.Default.Unregister<object>(this, Parameter.ParentId, RecieveObject);
            }
            // The child view models are cleaned up and the references cleared before base.Cleanup,
            // so nothing is left holding the navigation context.
            if (_selectedSystemArea != null)
            {
                _selectedSystemArea.Cleanup();
                _selectedSystemArea = null;
            }
            if (_componentList != null)
            {
                _componentList.Cleanup();
                _componentList = null;
            }
            if (_selectedComponent != null)
            {
                _selectedComponent.Cleanup();
                _selectedComponent = null;
            }
            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }
            OnComponentChanged = null;
            // Clearing the cached commands means a later access to either command property creates
            // a new command.
            _hierarchyExplorerCommand = null;
            _showLinkedComponentDetailsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
