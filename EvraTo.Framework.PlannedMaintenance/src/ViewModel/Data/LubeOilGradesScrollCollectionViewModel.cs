/*
 * Shows a vessel's lubricant oil grades as a paged, multi-select list. Selected grades are handed
 * to an owner through delegates, and consumable parts can be mapped to or unmapped from the
 * selected grade. Refresh loads units of measure first, so each row that GetItems builds receives
 * the unit list. Mapping goes through the spare search view: its result returns over the default
 * Messenger under this instance's ID, is checked by the service, and is then appended to the
 * selected grade. SaveLubeOilUnit sends only new or deleted module associations, and Cleanup
 * unregisters both messages and drops the delegates and commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Model.Port;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.LubeOil;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// The owner sets VesselId, PtrId and the delegates before Refresh; while VesselId is blank,
    /// GetItems returns empty pages without calling the service.
    /// </summary>
    public class LubeOilGradesScrollCollectionViewModel : BaseScrollCollection<LubeOilGradeDetailsResponseViewModel>
    {
        /// <summary>
        /// Invoked by AddGrades with the current selection; when null, the add command does nothing
        /// and the list is not marked dirty.
        /// </summary>
        public Action<IEnumerable<LubeOilGradeDetailsResponseViewModel>> AddGradesAction;
        /// <summary>
        /// Invoked by RemoveGrades with the single SelectedItem; when null, the remove command does
        /// nothing and the list is not marked dirty.
        /// </summary>
        public Action<LubeOilGradeDetailsResponseViewModel> RemoveGradeAction;
        /// <summary>
        /// Called after consumables are mapped or unmapped, and from each row through
        /// RaiseExternalCommandChanges, so the owner can re-query its own commands.
        /// </summary>
        public Action RaiseCommandChangesAction;
        public string VesselId;
        public string VesselName;
        public string PtrId;
        public string ComponentName;
        /// <summary>
        /// Unit list loaded by Refresh before paging and handed to every row built in GetItems; it
        /// stays null if that load was cancelled.
        /// </summary>
        private List<UnitOfMeasureResponse> _units;

        #region Commands - Begin
        private RelayCommand _addGradesCommand;
        public RelayCommand AddGradesCommand
        {
            get
            {
                // Commands are created on first access; RaiseCommandChanges skips any whose
                // backing field is still null.
                return _addGradesCommand ?? (_addGradesCommand = new RelayCommand(AddGrades, CanAddGrades));
            }
        }
        private RelayCommand _removeGradesCommand;
        public RelayCommand RemoveGradesCommand
        {
            get
            {
                return _removeGradesCommand ?? (_removeGradesCommand = new RelayCommand(RemoveGrades, CanRemoveGrades));
            }
        }
        private RelayCommand _mapConsumablesCommand;
        public RelayCommand MapConsumablesCommand
        {
            get
            {
                return _mapConsumablesCommand ?? (_mapConsumablesCommand = new RelayCommand(NavigateToMapConsumables, CanNavigateToMapConsumables));
            }
        }
        private RelayCommand _navigateToMappedConsumablesDialogCommand;
        public RelayCommand NavigateToMappedConsumablesDialogCommand
        {
            get
            {
                return _navigateToMappedConsumablesDialogCommand ?? (_navigateToMappedConsumablesDialogCommand = new RelayCommand(NavigateToUnmapConsumablesDialog, CanNavigateToUnmapConsumablesDialog));
            }
        }
        #endregion - End

        /// <summary>
        /// Both registrations use this instance's ID as the token, and NavigateToMapConsumables
        /// passes the same ID as ParentId, so messages sent with that token reach this list.
        /// </summary>
        public LubeOilGradesScrollCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            Messenger.Default.Register<Common.Messaging.EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Register<SearchSparePartResponseViewModel>(this, ID, AddNewPart);
            AutoPage = true;
        }

        public override async void Refresh()
        {
            // Units are awaited before base paging starts, so rows created in GetItems already
            // receive them.
            await GetUnitOfMeasure();
            base.Refresh();
        }

        protected async override Task<ScrollResult<List<LubeOilGradeDetailsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                AddIsBusy();
                PagedResponse<List<LubeOilGradeDetailsResponse>> response = null;

                // The page number is passed through, but the page size is fixed at 1000 regardless
                // of the requested size.
                var _request = new LubeOilGradeDetailsRequest
                {
                    PageNumber = request.PageNumber,
                    PageSize = 1000,
                    VesId = this.VesselId
                };

                // Cancellation leaves response null, which falls through to an empty result; the
                // busy counter is released in every case.
                try
                {
                    response = await VMService.DataService.VesselPMSService.GetLubeOilGradeDetailsPaged(_request, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (response != null)
                {

                    // Each row gets the vessel and component ids, the loaded units, and a callback
                    // into this list so it can trigger the owner's command refresh.
                    var data = response.Result.Select(x => new LubeOilGradeDetailsResponseViewModel(x, NavigationContext, VesselId, PtrId) { Units = _units, RaiseExternalCommandChanges = RaiseExternalCommandChanges }).ToList();
                    return new ScrollResult<List<LubeOilGradeDetailsResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
                else
                    return ScrollResult<List<LubeOilGradeDetailsResponseViewModel>>.EmptyResult();
            }
            else
                return ScrollResult<List<LubeOilGradeDetailsResponseViewModel>>.EmptyResult();
        }

        private void RaiseExternalCommandChanges()
        {
            if (RaiseCommandChangesAction != null) RaiseCommandChangesAction();
        }

        /// <summary>
        /// Any selection change re-evaluates CanExecute for all four commands.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<LubeOilGradeDetailsResponseViewModel> items)
        {
            RaiseCommandChanges();
        }
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        private bool CanAddGrades()
        {
            // Add needs at least one selected row; the remove, map and unmap commands look only at
            // the single SelectedItem.
            return Items != null && SelectedItems != null && SelectedItems.Any();
        }
        private void AddGrades()
        {
            if (AddGradesAction != null)
            {
                AddGradesAction(this.SelectedItems);
                // After the handoff, commands are re-queried and the list is marked dirty; nothing
                // here removes rows from Items.
                RaiseCommandChanges();
                AddIsDirty();
            }
        }

        private bool CanRemoveGrades()
        {
            return SelectedItem != null;
        }
        private void RemoveGrades()
        {
            if (RemoveGradeAction != null)
            {
                RemoveGradeAction(this.SelectedItem);
                RaiseCommandChanges();
                AddIsDirty();
            }
        }

        /// <summary>
        /// Opens the spare search view with the parts already mapped across all grades, and relies
        /// on SelectedItem being set, which CanNavigateToMapConsumables requires.
        /// </summary>
        private void NavigateToMapConsumables()
        {
            var navParameter = new Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
            {
                VesselId = VesselId,
                ComponentId = this.PtrId,
                ComponentName = this.ComponentName,
                PartName = this.SelectedItem.OilBrand,
                ParentId = this.ID,
                SparesList = GetSparesList(),
                SourceTypeId = null,
                VesselName = VesselName,
                OpenAddNewSparePopupAction = OpenAddNewSpareView,
                IsFromLubeOilSetup = true,
                PopupOrigin = VesselModules.None
            };
            this.VMService.ModuleNavigationService.Common.NavigateToCommonSearchSpareView(NavigationContext, navParameter);
        }

        /// <summary>
        /// Gathers mapped consumables from every row, skipping those without a VivId. For example,
        /// grades holding 2 and 1 parts, one of which lacks a VivId, yield 2 entries. Duplicates
        /// across grades are kept.
        /// </summary>
        private object GetSparesList()
        {
            var parts = new List<SearchPartResponseViewModel>();
            this.Items.ForEach(x =>
            {
                if (x.MappedConsumablesCollection != null && x.MappedConsumablesCollection.Any())
                {
                    foreach (var item in x.MappedConsumablesCollection.Where(y => !string.IsNullOrWhiteSpace(y.VivId)))
                    {
                        parts.Add(new SearchPartResponseViewModel(new SearchPartResponse
                        {
                            VesselInventoryId = item.VivId,
                            PartName = item.PartName
                        }, NavigationContext));
                    }
                }
            });

            return parts;
        }

        /// <summary>
        /// Callback handed to the search view; an argument that is not OrderLineParameters is
        /// ignored.
        /// </summary>
        private void OpenAddNewSpareView(object orderLineParameter)
        {
            if (orderLineParameter is OrderLineParameters)
            {
                OrderLineParameters data = orderLineParameter as OrderLineParameters;
                this.VMService.ModuleNavigationService.Common.NavigateMapSparesDailogue(NavigationContext, data);
            }
        }

        private bool CanNavigateToMapConsumables()
        {
            return SelectedItem != null;
        }

        private void RaiseCommandChanges()
        {
            if (_removeGradesCommand != null) _removeGradesCommand.RaiseCanExecuteChanged();
            if (_addGradesCommand != null) _addGradesCommand.RaiseCanExecuteChanged();
            if (_mapConsumablesCommand != null) _mapConsumablesCommand.RaiseCanExecuteChanged();
            if (_navigateToMappedConsumablesDialogCommand != null) _navigateToMappedConsumablesDialogCommand.RaiseCanExecuteChanged();
        }

        private void AddAddtionalParts(Common.Messaging.EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            // Starts the check without awaiting it, so the handler returns at once and the task's
            // exceptions are not observed here.
            var task = CheckConsumableMappedGrade(partsList);
        }

        private async Task CheckConsumableMappedGrade(Common.Messaging.EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            // Parts are attached only when the message carries a non-empty list and the service
            // check returns true.
            if (partsList != null && partsList.Entity != null && partsList.Entity.Any())
            {
                if (await this.CheckConsumableMappedGradeAsync(partsList.Entity))
                {
                    MapConsumableWithGrades(partsList.Entity);
                }
            }
        }

        private async Task<bool> CheckConsumableMappedGradeAsync(List<SearchPartResponseViewModel> partsList)
        {
            AddIsBusy();
            // Defaults to true, so cancellation, a blank VesselId, or parts that all lack a
            // VesselInventoryId let the mapping go ahead without any service answer.
            bool response = true;

            var request = new CheckConsumableGradeMappedRequest
            {
                VesId = this.VesselId,
                VivIds = new List<string>(partsList.Where(x => !string.IsNullOrWhiteSpace(x.VesselInventoryId)).Select(y => y.VesselInventoryId))
            };

            try
            {
                // Replaces the current cancellation token with a fresh one before the service
                // call.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                if (request != null && !string.IsNullOrWhiteSpace(request.VesId) && request.VivIds != null && request.VivIds.Any())
                {
                    response = await VMService.DataService.VesselPMSService.CheckConsumableGradeMapped(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            return response;
        }

        private void MapConsumableWithGrades(List<SearchPartResponseViewModel> partsList)
        {
            // Parts arriving while no grade is selected are dropped.
            if (SelectedItem != null)
            {
                if (SelectedItem.MappedConsumablesCollection == null)
                {
                    SelectedItem.MappedConsumablesCollection = new SpecialisedObservableCollection<GradeConsumableDetailViewModel>();
                }
                // Every part in the message is appended, including parts without a
                // VesselInventoryId, which the service check left out.
                SelectedItem.MappedConsumablesCollection.AddRange(partsList.Select(x => new GradeConsumableDetailViewModel(new GradeConsumableDetail
                {
                    GrdId = SelectedItem.GrdId,
                    VivId = x.VesselInventoryId,
                    PartName = x.PartName,
                    MunDesc = x.MeasurUnit
                }, NavigationContext)).ToList());
                // Keeps MappedGradesCount in step with the collection after the append.
                SelectedItem.MappedGradesCount = SelectedItem.MappedConsumablesCollection.ItemsCount;

                OnConsumableMapped();
            }
        }

        /// <summary> Method to add a newly created Part to the list in UI.
        /// </summary> 
        private void AddNewPart(SearchSparePartResponseViewModel newPart)
        {
            // A new part arriving while no grade is selected, or a null part, is dropped.
            if (newPart != null && SelectedItem != null)
            {
                if (SelectedItem.MappedConsumablesCollection == null) SelectedItem.MappedConsumablesCollection = new SpecialisedObservableCollection<GradeConsumableDetailViewModel>();

                SelectedItem.MappedConsumablesCollection.Add(new GradeConsumableDetailViewModel(new GradeConsumableDetail()
                {
                    VivId = newPart.VivId,
                    PartName = newPart.VesselInventoryName,
                    GrdId = SelectedItem.GrdId,
                    MunDesc = newPart.MeasurementUnit
                }, NavigationContext));
                SelectedItem.MappedGradesCount = SelectedItem.MappedConsumablesCollection.ItemsCount;
                OnConsumableMapped();
            }
        }


        /// <summary>
        /// Marks the list dirty, refreshes this list's commands, then notifies the owner.
        /// </summary>
        private void OnConsumableMapped()
        {
            AddIsDirty();
            RaiseCommandChanges();
            if (RaiseCommandChangesAction != null) RaiseCommandChangesAction();
        }

        private bool CanNavigateToUnmapConsumablesDialog()
        {
            // The unmap dialog is offered only when the selected grade has at least one mapped
            // consumable.
            return SelectedItem != null && SelectedItem.MappedConsumablesCollection != null && SelectedItem.MappedConsumablesCollection.Any();
        }

        private void NavigateToUnmapConsumablesDialog()
        {
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                // Copies the current collection into the entity, so the dialog also sees mappings
                // added in this session but not yet saved.
                SelectedItem.Entity.MappedConsumables = SelectedItem.MappedConsumablesCollection.Select(x => x.Entity).ToList();
                VMService.ModuleNavigationService.PlannedMaintenance
                    .LubeOilMappedConsumablesDialog(NavigationContext, new Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
                    {
                        SharedObject = SelectedItem.Entity,
                        IsInViewMode = false,
                        VesselId = this.VesselId,
                        PtrId = this.PtrId,
                        OnUnmapConsumableAction = UpdateMappedConsumables
                    });
            }
        }

        /// <summary>
        /// Dialog callback that removes every consumable of the selected grade with the given
        /// VivId, then recounts. For example, two entries sharing one VivId are both removed, and a
        /// count of 3 becomes 1.
        /// </summary>
        private void UpdateMappedConsumables(string vivId)
        {
            if (SelectedItem != null && SelectedItem.MappedConsumablesCollection.Any())
            {
                SelectedItem.MappedConsumablesCollection.RemoveRange(SelectedItem.MappedConsumablesCollection.Where(x => x.VivId == vivId));
                SelectedItem.MappedGradesCount = SelectedItem.MappedConsumablesCollection.ItemsCount;
                OnConsumableMapped();
            }
        }

        public bool HasUpdatedUnits()
        {
            // True when any row reports IsDirty; SaveLubeOilUnit does nothing otherwise.
            return Items != null && Items.Any(x => x.IsDirty == true);
        }

        public async Task SaveLubeOilUnit()
        {
            if (HasUpdatedUnits())
            {
                var token = GetCurrentCancellationToken();
                var request = new Common.Model.Marine.Common.VesselModuleAssociationRequest()
                {
                    ModuleAssociations = new List<Common.Model.Marine.VesModuleAssociationDetail>()
                };
                Items.ForEach(x =>
                {
                    // Keeps only real changes: an association that is not deleted and has no VmaId
                    // is new, and one that is deleted and has a VmaId must be removed.
                    // Deleted-but-never-saved entries and unchanged saved entries are skipped.
                    request.ModuleAssociations.AddRange(x.ModuleAssociations.Where(m => (m.IsDeleted == false && string.IsNullOrWhiteSpace(m.VmaId)) || (m.IsDeleted == true && !string.IsNullOrWhiteSpace(m.VmaId))));
                });
                UpdateResponse<bool> response = null;
                try
                {
                    // No service call is made when the filter leaves nothing; the response is not
                    // examined, and row dirty flags are not reset here.
                    if (request.ModuleAssociations.Any())
                    {
                        response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, token);
                    }
                }
                catch (OperationCanceledException) { }
            }
        }

        private async Task GetUnitOfMeasure()
        {
            var token = GetCurrentCancellationToken();

            // Requests units across all modules.
            UnitOfMeasureRequest request = new UnitOfMeasureRequest { UseInModule = UnitOfMeasureModule.All.GetKeyValue() };

            try
            {
                _units = await VMService.DataService.MaintainerService.GetUnitOfMeasure(request, token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Unregisters both messages with the same token used at registration, so the messenger
        /// stops invoking this instance, and drops delegates and commands that reference the owner.
        /// </summary>
        public override void Cleanup()
        {
            if (_units != null)
            {
                _units = null;
            }
            AddGradesAction = null;
            RemoveGradeAction = null;
            RaiseCommandChangesAction = null;

            _addGradesCommand = null;
            _removeGradesCommand = null;
            _mapConsumablesCommand = null;
            _navigateToMappedConsumablesDialogCommand = null;

            Messenger.Default.Unregister<SearchSparePartResponseViewModel>(this, this.ID, AddNewPart);
            Messenger.Default.Unregister<Common.Messaging.EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            base.Cleanup();
        }
    }
}
