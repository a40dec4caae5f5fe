/*
 * Shows a component's details tab for the landing basket. It loads the component header, the list
 * of reject reasons and a per-vessel tree setting, then builds a system-area tree rooted at the
 * vessel and expands it along the given component hierarchy so the component's position ends up
 * selected. The constructor starts this loading without awaiting it, and the tree expansion waits
 * for all three fetches because it reads the tree setting. Edits to reason, remark and the receive
 * flag mark the tab dirty and notify ExternalChanges, and GetLandingItem turns the current input
 * into a landing basket record.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component.LandingBasket
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Contracts.Custom.LandingBasket;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model.Marine.Common;
    using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Contracts.Custom.Common;

    public class LandingBasketComponentDetailsTabViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Callback for an owner to hear about edits. It is invoked after each real change to
        /// SelectedReason, Remark or IsReceiveApplicable, and Cleanup clears it so the tab no
        /// longer holds a reference to the subscriber.
        /// </summary>
        public Action ExternalChanges;

        private string _vesselId;
        private string _componentId;
        private string _vesselName;
        /// <summary>
        /// Ordered path from the top of the tree down to the component, walked by
        /// TraverseThroughComponentAreaList.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable and sent in every child-tree request.
        /// It stays false when the vessel has no such attribute, the attribute has no value, or
        /// there is no vessel id.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        #endregion

        #region "Properties"

        /// <summary>
        /// Reject reasons filled by GetMaintenanceAttributesBySearchParam; this stays null if that
        /// call is cancelled.
        /// </summary>
        private List<MaintenanceAttributeLookup> _reasonsList;
        public List<MaintenanceAttributeLookup> ReasonsList
        {
            get
            {
                return _reasonsList;
            }
            set
            {
                Set(() => ReasonsList, ref _reasonsList, value);
            }
        }

        private string _remark;
        public string Remark
        {
            get
            {
                return _remark;
            }
            set
            {
                // Set returns true only when the value actually differs, so reassigning the same
                // remark neither marks the tab dirty nor raises ExternalChanges.
                if (Set(() => Remark, ref _remark, value))
                {
                    OnRemarkChanged();
                }
            }
        }

        private bool _isReceiveApplicable;
        public bool IsReceiveApplicable
        {
            get
            {
                return _isReceiveApplicable;
            }
            set
            {
                if (Set(() => IsReceiveApplicable, ref _isReceiveApplicable, value))
                {
                    OnIsReceiveApplicableChanged();
                }
            }
        }

        private MaintenanceAttributeLookup _selectedReason;
        public MaintenanceAttributeLookup SelectedReason
        {
            get
            {
                return _selectedReason;
            }
            set
            {
                if (Set(() => SelectedReason, ref _selectedReason, value))
                {
                    OnSelectedReasonChanged();
                }
            }
        }

        private ComponentSearchResponseViewModel _componentHeaderDetails;
        public ComponentSearchResponseViewModel ComponentHeaderDetails
        {
            get
            {
                return _componentHeaderDetails;
            }
            set
            {
                Set(() => ComponentHeaderDetails, ref _componentHeaderDetails, value);
            }
        }

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                // Selecting a node through the property starts a load of its children.
                // TraverseThroughComponentAreaList writes the backing field instead, so that it
                // can await each load itself.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    OnSelectedCategoryComponentChanged();
                }
            }
        }

        #endregion "Properties"
        #region Constructor
        /// <summary>
        /// The hierarchy list is kept as given, not copied, and GetDetails is started without being
        /// awaited, so the tab exists before its data has loaded.
        /// </summary>
        public LandingBasketComponentDetailsTabViewModel(
            INavigationContext context,
            string vesselId,
            string componentId,
            string vesselName,
            List<ComponentHierarchyResponse> componentHierarchy
            )
            : base(context, "COMPONENT DETAILS", true, true)
        {
            this._vesselId = vesselId;
            this._componentId = componentId;
            this._vesselName = vesselName;
            this._componentHierarchy = componentHierarchy;
            this.CreateValidations();
            var c = GetDetails();
        }

        public LandingBasketComponentDetailsTabViewModel() : base(NavigationContext.DesignContext(), "COMPONENT DETAILS", true, true)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Stores the base result in IsTabValid as well as returning it. With the rule added in
        /// CreateValidations, the tab is invalid until a reason is chosen.
        /// </summary>
        public override bool Validate()
        {
            IsTabValid = base.Validate();
            return IsTabValid;
        }
        #endregion

        #region Private/Protected Members

        private void CreateValidations()
        {
            // An empty message means valid, so the only rule here is that a reason must be
            // selected.
            AddPropertyValidation(() => SelectedReason, () => (_selectedReason == null ? "Reason cannot be blank." : string.Empty));
        }

        private async Task GetDetails()
        {
            // Cancels any earlier load before making the token that the three fetches share. Later
            // child-tree loads pick up the same token through GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Header, reasons and tree setting do not depend on one another, so they run in
            // parallel. Each one swallows cancellation, so WhenAll completes normally when the
            // token is cancelled.
            Task[] taskList = new Task[] { GetComponentHeaderDetails(token), GetMaintenanceAttributesBySearchParam(token), CheckNewSysteamAreaComponentTreeApplicable(this._vesselId,token) };

            await Task.WhenAll(taskList);
            // The tree is rebuilt only after the fetches finish, because the traversal that
            // follows loads children using the flag set by
            // CheckNewSysteamAreaComponentTreeApplicable.
            SetSystemAreaTree();
            await TraverseThroughComponentAreaList();
        }

        private async Task GetComponentHeaderDetails(CancellationToken token)
        {
            AddIsBusy();
            ComponentSearchResponse result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // An empty view model is used when the id is blank, when the call was cancelled or
            // when nothing came back, so ComponentHeaderDetails is never left null here.
            if (result != null)
            {
                ComponentHeaderDetails = new ComponentSearchResponseViewModel(result, NavigationContext);
            }
            else
            {
                ComponentHeaderDetails = new ComponentSearchResponseViewModel(NavigationContext);
            }
        }

        private async Task GetMaintenanceAttributesBySearchParam(CancellationToken token)
        {
            AddIsBusy();
            var request = GetMaintenanceAttributRequest();
            try
            {
                ReasonsList = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        private MaintenanceAttributeRequest GetMaintenanceAttributRequest()
        {
            // Asks only for attributes under the DefectItemRejectReason lookup code; these become
            // the choices for SelectedReason.
            return new MaintenanceAttributeRequest
            {
                LookupCode = MaintenanceAttributeLookupCode.DefectItemRejectReason,
            };
        }

        private void OnSelectedReasonChanged()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        private void OnIsReceiveApplicableChanged()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnRemarkChanged()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Replaces the whole tree with one root node named after the vessel. Its children are
        /// fetched later by GetChildComponents.
        /// </summary>
        private void SetSystemAreaTree()
        {
            ComponentCategoryTreeResponseViewModel model = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = _vesselName }, NavigationContext, new ComponentCategoryTreeParameters(), false); ;
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }
            // CleanupItems runs before Clear so the old nodes are cleaned up while the collection
            // still holds them.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();
            CategoryComponent.Add(model);
        }

        private void OnSelectedCategoryComponentChanged()
        {
            var c = GetChildComponents();
        }

        /// <summary>
        /// Loads the children of the currently selected node, and does nothing without a selection
        /// or a vessel id. The request asks for the planned maintenance module's tree and passes
        /// the per-vessel hierarchy flag.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                var searchRequest = new SystemAreaTreeSearchRequest
                {
                    VesselId = this._vesselId,
                    ShowMasterTree = false,
                    RefreshTree = false,
                    HierarchyTemplateId = null,
                    ModuleId = EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance),
                    UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy
                };
                AddIsBusy();
                // Uses the token made in GetDetails, so a later GetDetails call also cancels child
                // loads still running from the earlier one.
                await SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, GetCurrentCancellationToken());
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Walks the hierarchy from the root: for each entry it loads the current node's children,
        /// then moves to the child that matches the entry. For example, entries [area A, component
        /// P] load the root's children and move to A, then load A's children and move to P. When no
        /// child matches, the selection stays where it is and the next entry reloads the same
        /// node's children.
        /// </summary>
        private async Task TraverseThroughComponentAreaList()
        {
            if (_componentHierarchy == null || !_componentHierarchy.Any())
            {
                return;
            }
            // Assigned to the backing field so the setter does not start a second, unawaited child
            // load.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (var item in _componentHierarchy)
            {
                await GetChildComponents();
                if (item == null)
                {
                    // A null entry ends the walk at once, without raising PropertyChanged for the
                    // partial selection.
                    return;
                }
                // An entry with a top system area and no category moves to the matching area.
                // Otherwise a non-blank PtrId picks a component child; only when PtrId is blank
                // too do the category or the parent component decide, with the category tried
                // first.
                if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);
                }
                else if (!string.IsNullOrWhiteSpace(item.PtrId))
                {
                    if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
                {
                    if (!string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.ParentId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
                    {
                        _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
                    }
                }
            }
            // Notifies views of the final node directly. The setter is bypassed, so no further
            // child load runs.
            if (_selectedCategoryComponent != null)
            {
                RaisePropertyChanged(() => SelectedCategoryComponent);
            }
        }
        /// <summary>
        /// Builds a one-item list describing the component to land: quantity 1, the fixed
        /// ship-landed and navigated-page source codes, and the component id as both PtrId and
        /// SourceId. The reason name and id are null when no reason is selected, and the component
        /// name is null before header details arrive.
        /// </summary>
        public List<LandingBasketResponse> GetLandingItem()
        {
            return new List<LandingBasketResponse> { new LandingBasketResponse
            {
                ComponentName = this._componentHeaderDetails?.ComponentName,
                LandingQuantity = 1,
                LandingReason = this._selectedReason?.AttributeName,
                MlaIdReason = this._selectedReason?.AttributeId,
                MlaIdSource =  EnumsHelper.GetKeyValue(LandingBasketSource.LandedByShip),
                MlaIdUISource =  EnumsHelper.GetKeyValue(LandingBasketUISource.NavigatedPageRecord),
                PtrId = this._componentId,
                Remark = this._remark,
                SourceId = this._componentId,
                VesselId = this._vesselId,
                IsReceiveApplicable = this._isReceiveApplicable
            } };
        }

        /// <summary>
        /// Reads the vessel's UseTreeWithComponentHierarchy attribute. The flag takes the
        /// attribute's ValueBit when one is present and is false in every other case, including a
        /// blank vessel id or a cancelled call.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId,CancellationToken token)
        {
            List<VesselSpecificAttribute> getVesselResult = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    getVesselResult = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>{ VesselSpecificAttributeType.UseTreeWithComponentHierarchy}
                    },
                    token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (getVesselResult != null && getVesselResult.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy)))
            {
                var specificAttribute = getVesselResult.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy));
                if(specificAttribute != null && specificAttribute.ValueBit.HasValue)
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
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up the child view models, empties the lists and drops the ExternalChanges
        /// subscriber, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_componentHeaderDetails != null)
            {
                _componentHeaderDetails.Cleanup();
                _componentHeaderDetails = null;
            }

            if (_componentHierarchy != null)
            {
                // Empties the list the caller passed to the constructor, since the field holds
                // that same list rather than a copy.
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_reasonsList != null)
            {
                _reasonsList.Clear();
                _reasonsList = null;
            }

            if (_selectedReason != null)
            {
                _selectedReason = null;
            }

            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }

            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }

            ExternalChanges = null;

            base.Cleanup();
        }

        #endregion   
    }
}
