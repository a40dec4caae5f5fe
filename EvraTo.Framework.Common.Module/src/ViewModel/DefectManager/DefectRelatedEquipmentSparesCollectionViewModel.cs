/*
 * Shows and edits the components and spare parts linked to one defect work order on a vessel.
 * Refresh loads the stored links from two data APIs as rows, each marked as either a component or
 * a spare part. New rows arrive as Messenger messages from the hierarchy explorer and the
 * link-spare screen that MapComponent and MapSpare open. Unlink only flags a row as deleted, and
 * SaveEquipmentComponentSpare later turns new and flagged rows into association records. The
 * shared DefectWorkOrderViewModel supplies the defect's own component and receives newly linked
 * parts into its part list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    /// <summary>
    /// Defect Related Equipment/Spares View Model
    /// </summary>
    public class DefectRelatedEquipmentSparesCollectionViewModel : BaseEntityCollection<DefectRelatedEquipmentSparesViewModel>
    {
        /// <summary>
        /// Invoked first in RaiseCommandChanges, before UnlinkCommand and the base class refresh
        /// their state, so an owner can update its own commands whenever this collection changes.
        /// </summary>
        public Action OnRaiseCommandChange;

        /// <summary>
        /// The defect work order id used as LinkedPkIds when loading; when it is empty or
        /// whitespace, Refresh loads nothing.
        /// </summary>
        string _dwoId = string.Empty;
        /// <summary>
        /// Set raises a property change only when the value differs from the stored one.
        /// </summary>
        public int EquipmentSpareCount
        {
            get { return _equipmentSpareCount; }
            set { Set(() => EquipmentSpareCount, ref _equipmentSpareCount, value); }
        }

        /// <summary>
        /// Built once in the constructor and set to null in Cleanup; it holds the two entries that
        /// open the component and part pickers.
        /// </summary>
        private List<MenuItem> _linkMenu;

        public List<MenuItem> LinkMenu
        {
            get { return _linkMenu; }
        }

        string _vesselId;
        string _vesselName;
        string _ptrId;
        /// <summary>
        /// The parent defect work order, which may be null; it provides PtrId and the PartList that
        /// AddSpareParts extends.
        /// </summary>
        EvraTo.Framework.Common.Module.ViewModelBase.DefectWorkOrderViewModel _sharedObject;
        int _equipmentSpareCount;


        #region CONSTRUCTOR

        public DefectRelatedEquipmentSparesCollectionViewModel(INavigationContext context, string dwoId, string vesselId, string vesselName, DefectWorkOrderViewModel shareObject)
            : base(context)
        {
            _dwoId = dwoId;
            _vesselId = vesselId;
            _vesselName = vesselName;
            _sharedObject = shareObject;
            // The defect's own component id, or null when there is no shared object; it is
            // preselected in the explorer and never added as a linked row.
            _ptrId = _sharedObject != null ? _sharedObject.PtrId : null;
            InitialiseLinkMenuItem();
            // The token is this instance's ID plus the ComponentWindow description, so only
            // messages sent on that exact token reach AddComponents; MapComponent passes the same
            // ID and ComponentWindow to the explorer.
            Messenger.Default.Register<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.ComponentWindow), AddComponents);
            // Part selections come on the bare ID token; Cleanup must unregister both handlers
            // with the same tokens.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
        }
        #endregion

        #region OVERRIDE METHODS

        protected override async Task Refresh(CancellationToken token)
        {
            // Components load before spares, so component rows come before spare rows in Items;
            // both loads add rows with AddRange.
            await GetLinkedComponentDetails(token);
            await GetLinkedSpareDetails(token);
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            if (OnRaiseCommandChange != null)
                OnRaiseCommandChange();

            // The backing field is checked so that raising changes does not create the command
            // through its lazy getter.
            if (_unlinkCommand != null)
                UnlinkCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion

        #region COMMAND

        /// <summary>
        /// To Display Equipment in the Defect Details Window in Related Equipment/Spares Section
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetLinkedComponentDetails(CancellationToken token)
        {
            // Both ids are required, so a defect with no id yet, or one with no vessel, shows no
            // stored links.
            if (!string.IsNullOrWhiteSpace(_dwoId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                List<LinkedComponentResponse> linkedComponent = null;
                AddIsBusy();
                LinkedComponentRequest request = new LinkedComponentRequest()
                {
                    VesselId = _vesselId,
                    LinkedPkIds = new List<string>() { _dwoId },
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectEquipmentLinking),
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DWO)
                };
                // A cancelled request is swallowed and linkedComponent stays null, so no rows are
                // added; the finally block keeps each AddIsBusy matched by a RemoveIsBusy.
                try
                {
                    linkedComponent = await VMService.DataService.PMSComponentAPI.GetLinkedComponentDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Rows loaded here carry the server's VmaId, which marks them as already stored;
                // SaveEquipmentComponentSpare relies on this to tell existing links from new ones.
                if (linkedComponent != null && linkedComponent.Any())
                    AddRange(linkedComponent.Select(x => new DefectRelatedEquipmentSparesViewModel(NavigationContext, _vesselId)
                    {
                        IsComponent = true,
                        VmaId = x.VmaId,
                        VmaRelatedPkId = x.PtrId,
                        Maker = x.Maker,
                        Name = x.ComponentName,
                        IsDeleted = false,
                        PartType = "Component"
                    }));
            }
        }

        /// <summary>
        /// To Display Spare in the Defect Details Window in Related Equipment/Spares Section
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetLinkedSpareDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_dwoId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                List<LinkedPartResponse> linkedPart = null;
                AddIsBusy();
                LinkedPartRequest request = new LinkedPartRequest()
                {
                    VesselId = _vesselId,
                    LinkedPkIds = new List<string>() { _dwoId },
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectSpareLinking),
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DWO)
                };
                try
                {
                    linkedPart = await VMService.DataService.SSMarinePMSInventoryAPI.GetLinkedPartDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // For spares the related key is the vessel inventory id (VivId), while PartId is
                // kept separately because MapSpare and AddSpareParts match on PartId.
                if (linkedPart != null && linkedPart.Any())
                    AddRange(linkedPart.Select(x => new DefectRelatedEquipmentSparesViewModel(NavigationContext, _vesselId)
                    {
                        IsSparePart = true,
                        VmaId = x.VmaId,
                        VmaRelatedPkId = x.VivId,
                        Maker = x.MakerRefNo,
                        Name = x.PartName,
                        PartId = x.PartId,
                        PartType = x.PartType,
                        IsDeleted = false
                    }));
            }
        }

        private void InitialiseLinkMenuItem()
        {
            // The menu items bind to the lazy command getters, so both commands are created here.
            _linkMenu = new List<MenuItem>();
            LinkMenu.Add(new MenuItem { Command = MapComponentCommand, Label = "Components", ToolTip = "Components", Icon = new ResourceIcon("ComponentGeometry"), EllipseSize = 15 });
            LinkMenu.Add(new MenuItem { Command = MapSpareCommand, Label = "Parts", ToolTip = "Parts", Icon = new ResourceIcon("PartsGeometry"), EllipseSize = 15 });
        }

        GalaSoft.MvvmLight.Command.RelayCommand _mapComponentCommand = null;
        public RelayCommand MapComponentCommand
        {
            // Created on first access and reused after that; Cleanup clears the field.
            get { return _mapComponentCommand ?? (_mapComponentCommand = new RelayCommand(MapComponent)); }
        }

        private void MapComponent()
        {
            // ID and ComponentWindow set the reply token that the constructor registration for
            // AddComponents listens on.
            var selectComponent = new HierarchyExplorerParameter(_vesselId, _vesselName, ID,
                HierarchySelection.ComponentWindow)
            {
                IsDisableComponent = true,
                ShowSelectedComponent = true,
                SelectedComponentId = _ptrId,
                SelectedComponents = GetSelectedComponents(),
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.Defects)
            };
            VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, selectComponent);
        }

        /// <summary>
        /// Returns null when there is no defect component and no rows. For example, with _ptrId
        /// "P0" and active component rows P1 and P2, it returns three entries: P0 with an empty
        /// maker, then P1 and P2.
        /// </summary>
        private List<HierarchyExplorerMappingDetailViewModel> GetSelectedComponents()
        {
            List<HierarchyExplorerMappingDetailViewModel> selectedComponents = null;

            if (!string.IsNullOrWhiteSpace(_ptrId))
            {
                if (selectedComponents == null)
                    selectedComponents = new List<HierarchyExplorerMappingDetailViewModel>();

                selectedComponents.Add(new HierarchyExplorerMappingDetailViewModel(new HierarchyExplorerMappingDetail() { PtrId = _ptrId, Maker = "" }, NavigationContext));
            }

            if (Items.Any())
            {
                if (selectedComponents == null)
                    selectedComponents = new List<HierarchyExplorerMappingDetailViewModel>();

                // Only active component rows are preselected; unlinked rows and spare rows are
                // left out.
                Items.Where(x => !x.IsDeleted && x.IsComponent).ToList().ForEach(component => selectedComponents.Add(new HierarchyExplorerMappingDetailViewModel(new HierarchyExplorerMappingDetail() { PtrId = component.VmaRelatedPkId, Maker = component.Maker }, NavigationContext)));
            }
            return selectedComponents;
        }

        void AddComponents(object selectedComponentList)
        {
            // Messages whose payload is not a list of HierarchyExplorerMappingDetailViewModel are
            // ignored.
            if (selectedComponentList != null && selectedComponentList is List<HierarchyExplorerMappingDetailViewModel>)
            {
                List<HierarchyExplorerMappingDetailViewModel> selectedData = selectedComponentList as List<HierarchyExplorerMappingDetailViewModel>;
                if (selectedData != null && selectedData.Any())
                {
                    foreach (HierarchyExplorerMappingDetailViewModel newComponent in selectedData)
                    {
                        // A component is added only if no component row has that PtrId and it is
                        // not the defect's own component. An existing row, even an unlinked one,
                        // is reactivated instead. For example, with P1 flagged as deleted and a
                        // selection of P1 and P2, P1 is reactivated and P2 is added without a
                        // VmaId, so a later save inserts P2.
                        if (!Items.Any(e => e.IsComponent && e.VmaRelatedPkId.Equals(newComponent.PtrId)) &&
                                newComponent.PtrId != _ptrId)
                        {
                            Add(new DefectRelatedEquipmentSparesViewModel(NavigationContext, _vesselId)
                            {
                                VmaRelatedPkId = newComponent.PtrId,
                                Maker = newComponent.Maker,
                                Name = newComponent.ComponentName,
                                IsComponent = true,
                                PartType = "Component"
                            });
                        }
                        else if (Items.Any(e => e.IsComponent && e.VmaRelatedPkId.Equals(newComponent.PtrId)))
                        {
                            Items.Where(e => e.IsComponent && e.VmaRelatedPkId.Equals(newComponent.PtrId))
                                .ForEach(y => y.IsDeleted = false);
                        }
                        // Dirty marking and command refresh run once for each selected component,
                        // including ones that were skipped.
                        AddIsDirty();
                        RaiseCommandChanges();
                    }
                }
            }
        }
        GalaSoft.MvvmLight.Command.RelayCommand _mapSpareCommand = null;
        public RelayCommand MapSpareCommand
        {
            get { return _mapSpareCommand ?? (_mapSpareCommand = new RelayCommand(MapSpare)); }
        }

        /// <summary>
        /// Sends the PartIds of active spare rows so the picker can show what is already linked;
        /// the list is null when there are no rows.
        /// </summary>
        private void MapSpare()
        {
            List<string> addedPartList = null;
            if (Items.Any())
                addedPartList = Items.Where(x => !x.IsDeleted && x.IsSparePart).Select(x => x.PartId).ToList();
            VMService.ModuleNavigationService.Common.NavigateCommonLinkSpare(NavigationContext, _vesselId, _ptrId, ID, addedPartList);
        }
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            if (partsList != null)
            {
                if (partsList.Entity != null && partsList.Entity.Any())
                {
                    foreach (SearchPartResponseViewModel part in partsList.Entity)
                    {
                        // Existing spares are matched on VesselInventoryId against VmaRelatedPkId,
                        // which holds VivId for loaded rows, so the same inventory item is never
                        // added twice.
                        if (!Items.Any(e => e.IsSparePart && e.VmaRelatedPkId.Equals(part.VesselInventoryId)))
                        {
                            Add(new DefectRelatedEquipmentSparesViewModel(NavigationContext, _vesselId)
                            {
                                VmaRelatedPkId = part.VesselInventoryId,
                                Maker = part.MakerReferenceNumber,
                                Name = part.PartName,
                                PartType = part.PartType,
                                PartId = part.PartId,
                                IsSparePart = true
                            });
                        }
                        else if (Items.Any(e => e.IsSparePart && e.VmaRelatedPkId.Equals(part.VesselInventoryId)))
                        {
                            Items.Where(e => e.IsSparePart && e.VmaRelatedPkId.Equals(part.VesselInventoryId))
                                .ForEach(y => y.IsDeleted = false);
                        }
                    }
                    // Runs after the rows are updated, so the defect's part list also gets any
                    // newly chosen parts.
                    AddSpareParts(partsList);
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Only parts whose PartId is not already in the shared PartList are passed on. Each one
        /// gets QuantityRequired 1, set on the incoming part objects themselves, so parts already
        /// listed keep their quantities.
        /// </summary>
        private void AddSpareParts(EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            if (_sharedObject != null && _sharedObject.PartList != null && partsList != null)
            {
                if (partsList != null && partsList.Entity != null && partsList.Entity.Any())
                {
                    List<SearchPartResponseViewModel> unassignedPartList = new List<SearchPartResponseViewModel>();
                    unassignedPartList.AddRange(partsList.Entity.Where(x => !_sharedObject.PartList.Any(y => x.PartId == y.PartId)).ToList());
                    if (unassignedPartList != null && unassignedPartList.Any())
                    {
                        unassignedPartList.ForEach(x => x.Entity.QuantityRequired = 1);
                        _sharedObject.PartList.AddRelatedSpareParts(unassignedPartList);
                    }

                }
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _unlinkCommand = null;

        public RelayCommand UnlinkCommand
        {
            get { return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(UnLinkCommand, CanUnlinkCommand)); }
        }

        /// <summary>
        /// This is a soft delete: the row stays in Items until saved, can be reactivated by picking
        /// it again, and is turned into a deletion record by the save only if it has a VmaId.
        /// </summary>
        private void UnLinkCommand()
        {
            if (SelectedItem != null)
            {
                SelectedItem.IsDeleted = true;
            }
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps the command disabled for rows that are already flagged, so one row cannot be
        /// unlinked twice.
        /// </summary>
        private bool CanUnlinkCommand()
        {
            return SelectedItem != null && !SelectedItem.IsDeleted;
        }


        /// <summary>
        /// To Save Equipment and Spare into Link Table
        /// </summary>
        /// <param name="dwoId"></param>
        public async Task SaveEquipmentComponentSpare(string dwoId)
        {
            // Stays null when nothing has changed, in which case no request is sent.
            List<VesModuleAssociationDetail> moduleAssociations = null;
            if (Items.Any())
            {
                List<DefectRelatedEquipmentSparesViewModel> linkedEquipmentSpare = new List<DefectRelatedEquipmentSparesViewModel>();
                // Stored links that the user unlinked become deletion records.
                linkedEquipmentSpare.AddRange(Items.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                // Unsaved rows that are still active become insertions. For example, with rows A
                // (VmaId v1, deleted), B (no VmaId, active), C (v2, active) and D (no VmaId,
                // deleted), only A and B are sent; C is unchanged and D never existed on the
                // server.
                linkedEquipmentSpare.AddRange(Items.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());

                if (linkedEquipmentSpare.Any())
                {
                    moduleAssociations = new List<VesModuleAssociationDetail>();
                    linkedEquipmentSpare.ForEach(x =>
                    {
                        // The association type and the RelatedTo table depend on the row kind; a
                        // row that is neither a component nor a spare gets no record.
                        if (x.IsComponent)
                        {
                            VesModuleAssociationDetail moduleAssociation = new VesModuleAssociationDetail()
                            {
                                VmaId = x.VmaId,
                                VesId = _vesselId,
                                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectEquipmentLinking),
                                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DWO),
                                SourceId = dwoId,
                                RelatedTo = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.Component),
                                RelatedId = x.VmaRelatedPkId,
                                IsDeleted = x.IsDeleted
                            };
                            moduleAssociations.Add(moduleAssociation);
                        }
                        else if (x.IsSparePart)
                        {
                            VesModuleAssociationDetail moduleAssociation = new VesModuleAssociationDetail()
                            {
                                VmaId = x.VmaId,
                                VesId = _vesselId,
                                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectSpareLinking),
                                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DWO),
                                SourceId = dwoId,
                                RelatedTo = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.Spare),
                                RelatedId = x.VmaRelatedPkId,
                                IsDeleted = x.IsDeleted
                            };
                            moduleAssociations.Add(moduleAssociation);
                        }
                    });
                }

                if (moduleAssociations != null && moduleAssociations.Any())
                {

                    VesselModuleAssociationRequest linkRequest = new VesselModuleAssociationRequest()
                    {
                        ModuleAssociations = moduleAssociations
                    };
                    UpdateResponse<bool> response = null;
                    AddIsBusy();
                    try
                    {
                        if (linkRequest != null && linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
                        {
                            // Uses the view model's current cancellation token, and cancellation
                            // is swallowed like in the loads.
                            response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, GetCurrentCancellationToken());
                        }

                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

            }
        }

        #endregion

        #region CLEANUP
        public override void Cleanup()
        {
            // The tokens must match the constructor registrations exactly, or the Messenger keeps
            // delivering to this instance.
            Messenger.Default.Unregister<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.ComponentWindow), AddComponents);
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            // Clearing the backing fields means any later access to the getters builds new
            // commands.
            if (_mapComponentCommand != null)
                _mapComponentCommand = null;
            if (_mapSpareCommand != null)
                _mapSpareCommand = null;
            if (_unlinkCommand != null)
                _unlinkCommand = null;
            if (_linkMenu != null)
                _linkMenu = null;
            // The base cleanup runs last, after this collection's handlers and commands are
            // released.
            base.Cleanup();
        }
        #endregion
    }
}
