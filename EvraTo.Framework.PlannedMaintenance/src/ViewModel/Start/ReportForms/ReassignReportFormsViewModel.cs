/*
 * Lets the user move a report form to a different system area in a vessel's maintenance hierarchy.
 * RefreshAsync reads the navigation parameters and reads a vessel attribute that decides whether
 * the tree includes component hierarchy. It then builds a single root node named after the vessel
 * and loads that tree together with the ancestor path of the form's current area. Whenever the
 * selected node changes, its children are loaded with the same vessel settings, and the save
 * command's enabled state is re-checked. Save validates the selected node and calls
 * MoveReportForm; on success it closes the view and broadcasts a refresh message.
 */
using GalaSoft.MvvmLight;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms
{
    public class ReassignReportFormsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the SelectedVessel parameter in RefreshAsync; while it is blank,
        /// GetChildComponents loads nothing.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Sent unchanged as PjlId in the move request.
        /// </summary>
        private string _pjlId;
        /// <summary>
        /// The form's current area: used to fetch its ancestor path and to reject a move to the
        /// same area.
        /// </summary>
        private string _pgrId;
        private UserMenuItem _selectedVessel;
        private string _hierarchyTemplateId;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable and copied into every tree search
        /// request.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Ordered by descending Index, or null when _pgrId is blank or the lookup returns nothing
        /// or is cancelled.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private string _mappedFormName;
        /// <summary>
        /// Set true at the start of RefreshAsync; while true, SetSelectedCategoryComponentTree
        /// matches against the root list instead of the selected node's children.
        /// </summary>
        private bool _isInitialLoad = false;

        #region Properties

        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // node does not reload it. The returned task is not awaited, so the setter returns
                // before the children finish loading.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    var tsk = GetChildComponents();
                }
            }
        }
        public string MappedFormName
        {
            get { return _mappedFormName; }
            set { Set(() => MappedFormName, ref _mappedFormName, value); }
        }
        #endregion
        /// <summary>
        /// The design-mode branch only fills sample data for the designer; at runtime all of this
        /// state is filled by RefreshAsync.
        /// </summary>
        public ReassignReportFormsViewModel() : base("Hierarchy Explorer", "Hierarchy Explorer", null)
        {
            if (IsInDesignMode)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                var componentViewModel = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "All" }, NavigationContext);
                componentViewModel.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                componentViewModel.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Category1" }, NavigationContext));
                componentViewModel.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Category2", ComponentId = "GLAS000001" }, NavigationContext));

                CategoryComponent.Add(componentViewModel);

                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponse>();
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse { SystemArea = "MAIN PROPOLTION" });
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse { SystemArea = "SYSTEM AREA" });
                MappedFormName = "Mapped Form Name";

            }
        }

        #region Intialization

        #region Relay Command

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily and cached; Cleanup nulls the field, so a later access builds a
                // new command. Its CanSave is re-evaluated through RaiseCommandChanges.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        /// <summary>
        /// Loads the selected node's children using the vessel id, template id and tree flag
        /// captured by RefreshAsync. When nothing is selected or the vessel id is blank, nothing
        /// loads and the commands are not re-evaluated.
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

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await Task.WhenAll(SelectedCategoryComponent.RefreshPMSSystemAreaTree(searchRequest, token));

                    // Loaded node data can change the ids CanSave inspects, so the enabled state
                    // is recomputed afterwards.
                    RaiseCommandChanges();
                }
            }
        }

        #endregion

        #region CanExcuete

        /// <summary>
        /// Enabled when a node is selected and it has a ComponentId, CategoryId or ParentId, or it
        /// has a SyaId. For example, the vessel root built from a Name only has all of these blank,
        /// so it is disabled. A node with only SyaId is enabled, but Save then rejects it.
        /// </summary>
        private bool CanSave()
        {
            return (SelectedCategoryComponent != null) && (!(string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId)) || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId));
        }

        #endregion

        #region Execute

        private void Save()
        {
            // The order matters: a node with SyaId is refused as top level before the same-area
            // check is reached.
            if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Report form cannot be added to the top level.");
            }
            else if (SelectedCategoryComponent.CategoryId == _pgrId)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Report form already mapped to the selected system area.");
            }
            else
            {
                var tsk = ReassignAsync();
            }
        }
        private async Task ReassignAsync()
        {
            AddIsBusy();
            // The previous operation's token is replaced before the request, so the move runs
            // under a fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<ReportFormDetail> response = null;
            // The form is moved by pairing its PjlId with the selected node's CategoryId as the
            // new PgrId.
            var request = new ReportFormDetail()
            {
                PjlId = _pjlId,
                PgrId = SelectedCategoryComponent.CategoryId
            };
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.MoveReportForm(request, false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs whether the call succeeds, is cancelled or throws, so the busy counter from
                // AddIsBusy is always balanced.
                RemoveIsBusy();
            }
            // A response that is not successful produces no message from this method.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Report form reassign successfully.");
                CloseAfterSave();
                // Broadcasts true under the "RefreshReportFormToken" key so that registered
                // listeners can reload the form list after the view closes.
                Messenger.Default.Send(true, "RefreshReportFormToken");
            }
        }
        /// <summary>
        /// Fetches the chain of areas from the form's current area upward. On cancellation the list
        /// stays empty and SystemAreaHierarchyList becomes null.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken token)
        {

            var areaPathList = new List<SystemAreaHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_pgrId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_pgrId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (areaPathList != null && areaPathList.Any())
            {
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                SystemAreaHierarchyList = null;
            }
        }
        /// <summary>
        /// Selects the first node whose CategoryId equals a trimmed SystemAreaId from the path. It
        /// subscribes itself to that node's OnChildCategoryComponentLoaded, and setting the
        /// selection triggers GetChildComponents. Once those children load, the handler matches
        /// again one level deeper. For a path A &gt; B &gt; C, it picks A among the roots, then B
        /// among A's children, then C.
        /// </summary>
        private void SetSelectedCategoryComponentTree()
        {
            if (_systemAreaHierarchyList != null && _systemAreaHierarchyList.Any())
            {
                ComponentCategoryTreeResponseViewModel selectedItem = null;
                if (_isInitialLoad)
                {
                    // Only the path's ids are trimmed; node CategoryId values are compared exactly
                    // as they are, and path entries with blank ids are ignored.
                    selectedItem = CategoryComponent.Where(x => _systemAreaHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId)).Select(y => y.SystemAreaId.Trim()).ToList().Contains(x.CategoryId)).FirstOrDefault();
                }
                else
                {
                    selectedItem = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _systemAreaHierarchyList.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaId)).Select(y => y.SystemAreaId.Trim()).ToList().Contains(x.CategoryId)).FirstOrDefault();
                }
                if (selectedItem != null)
                {
                    selectedItem.OnChildCategoryComponentLoaded += SetSelectedCategoryComponentTree;
                    SelectedCategoryComponent = selectedItem;
                }
            }
            // Reset even when nothing matched, so later runs always search the selected node's
            // children.
            _isInitialLoad = false;
        }
        /// <summary>
        /// The flag ends up true only when the vessel returns this attribute with ValueBit true. A
        /// blank vessel id, a cancelled call, a missing attribute or a null ValueBit all leave it
        /// false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.UseTreeWithComponentHierarchy }
                    }, token);
                }
            }

            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentHierarchy));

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

        #region Protected

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Expects a Dictionary with the keys SelectedVessel, PjlId, PgrId and FormName; the
        /// indexer throws KeyNotFoundException if any key is missing. Any other parameter type
        /// leaves the previous ids in place.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            _isInitialLoad = true;
            CancellationToken token = GetCurrentCancellationToken();

            var param = parameter as Dictionary<string, object>;
            string vesselName = null;
            if (param != null)
            {
                _selectedVessel = param["SelectedVessel"] as UserMenuItem;
                _pjlId = Convert.ToString(param["PjlId"]);
                _pgrId = Convert.ToString(param["PgrId"]);
                MappedFormName = Convert.ToString(param["FormName"]);
                if (_selectedVessel != null)
                {
                    _vesselId = _selectedVessel.Identifier;
                    vesselName = _selectedVessel.DisplayText;
                }
            }
            AddIsBusy();
            // Must finish before the search request is built, because it sets
            // _useTreeWithComponentHierarchy.
            await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);
            ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = vesselName }, NavigationContext);

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }

            // Items are cleaned up before Clear so that old nodes release their resources before
            // the collection drops them.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();

            CategoryComponent.Add(categoryComponent);
            // Selecting the root also starts GetChildComponents through the setter, in the
            // background.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            await GetComponentHierarchy(token);
            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = _vesselId,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = _hierarchyTemplateId,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
            };
            // Loads the root's tree and the area path concurrently; both use the same token taken
            // at the start of this refresh.
            await Task.WhenAll(categoryComponent.RefreshPMSSystemAreaTree(searchRequest, token), GetComponentHierarchy(token));

            // Pairs with the AddIsBusy above; CheckNewSysteamAreaComponentTreeApplicable balances
            // its own busy count separately.
            RemoveIsBusy();
        }
        public override void Cleanup()
        {
            // Releases the nodes and the path list, and nulls the properties so that bound views
            // drop them, before the base cleanup runs.
            _saveCommand = null;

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
            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
