/*
 * Lets the user edit the type and category of system areas in a tree that loads one level at a
 * time, then saves the changed nodes in one batch. Initialise creates the collections and Refresh
 * loads the top level; expanding a node loads its children once. Every wrapper reports edits
 * through the OnPropertyChanged callback, which records the node in _updatedSytemAreaList by
 * PgrId, marks the view dirty and so enables SaveCommand. Save sends the recorded nodes and then
 * clears the dirty state, resets and reloads; Cancel does the same without saving. A
 * mapping-detail message from the default messenger also triggers a reload.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.ProcurementTOM.Data;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.InventoryMaintainer
{
    public class InventorySystemAreaViewModel : BaseNavigationViewModel
    {
        private SpecialisedObservableCollection<PTOMPpmVesComponentVMWrapper> _sytemAreaSource;
        /// <summary>
        /// Holds the nodes edited since the last reset, at most one entry per PgrId. It is null
        /// before Initialise and after Cleanup.
        /// </summary>
        private List<PTOMPpmVesComponentVMWrapper> _updatedSytemAreaList;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        public InventorySystemAreaViewModel() : base("System Area Maintainer", "System Area Maintainer", new ResourceIcon("FolderCogGeometry"))
        {
            // Any PTOMPPMVesselComponentMappingDetail message reloads the whole tree; the payload
            // itself is ignored.
            Messenger.Default.Register<PTOMPPMVesselComponentMappingDetail>(this, RefreshSystemArea);
        }

        public SpecialisedObservableCollection<PTOMPpmVesComponentVMWrapper> SystemAreaList
        {
            get => _sytemAreaSource;
            set => Set(() => SystemAreaList, ref _sytemAreaSource, value);
        }

        public RelayCommand SaveCommand => _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public RelayCommand CancelCommand => _cancelCommand
               ?? (_cancelCommand = new RelayCommand(Cancel));

        /// <summary>
        /// SaveSystemArea is awaited, so ClearIsDirty, Reset and Refresh run only after the save
        /// request has completed.
        /// </summary>
        private async void Save()
        {
            // The steps after this await run even when nothing was sent or the save returned
            // false, so pending edits are discarded either way.
            await SaveSystemArea();
            ClearIsDirty();
            Reset();
            Refresh();
        }

        public async Task SaveSystemArea()
        {
            // When nothing was edited, no request is made and no alert is shown.
            if (_updatedSytemAreaList != null && _updatedSytemAreaList.Any())
            {
                var selectedSytemArea = new List<PTOMPPMVesselComponentMain>();
                // Only the four ids are copied from each edited node into the request.
                selectedSytemArea.AddRange(_updatedSytemAreaList.ToList().Select(x => new PTOMPPMVesselComponentMain()
                {
                    TcmId = x.TcmId,
                    PgrId = x.PgrId,
                    TypeId = x.TypeId,
                    CategoryId = x.CategoryId
                }));
                AddIsBusy();
                // The result stays false when the call is cancelled, so no success alert or
                // messages follow.
                bool result = false;
                try
                {
                    var request = new SaveSystemAreaTypeAndCategoryRequest { SystemAreaTypeAndCategoryDetailsList = selectedSytemArea, SystemAreaUpdateType = SystemAreaUpdateType.Default };
                    result = await VMService.DataService.PurchasingDataserviceAPI.SaveSystemAreaTypeAndCategory(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "System area(s) updated successfully.");
                    // Sends messages of these two types with null payloads, so every receiver
                    // registered for them is notified.
                    Messenger.Default.Send<PTOMTypeDetail>(null);
                    Messenger.Default.Send<PtomcategoryDetailMain>(null);
                }
            }
        }

        private void Cancel()
        {
            ClearIsDirty();
            Reset();
            Refresh();
        }

        /// <summary>
        /// Enabled only while IsDirty, which OnPropertyChanged sets on the first edit.
        /// </summary>
        private bool CanSave() => IsDirty;

        private async Task GetParentSystemArea()
        {
            if (SystemAreaList == null)
            {
                SystemAreaList = new SpecialisedObservableCollection<PTOMPpmVesComponentVMWrapper>();
            }
            else if (SystemAreaList.Any())
            {
                SystemAreaList.Clear();
            }
            // Both ids are null for the top-level load; child loads pass the expanded node's ids
            // instead.
            var taskResult = await GetSystemAreas(null, null);
            if (taskResult != null && taskResult.Any())
            {
                // Each wrapper receives the OnPropertyChanged callback so its edits reach the
                // change list.
                SystemAreaList.AddRange(taskResult.Select(x =>
                 new PTOMPpmVesComponentVMWrapper(x, NavigationContext)
                 {
                     OnPropertyChanged = OnPropertyChanged
                 }).ToList());
            }
            if (SystemAreaList.Any())
            {
                // The expand handler is attached after the nodes are added, so each top-level node
                // can load its children on demand.
                SystemAreaList.ToList().ForEach(x => x.OnExpandSytemArea += ExpandSytemArea);
            }
        }

        public async Task<List<PTOMPPMVesselComponentMappingDetail>> GetSystemAreas(string systemAreaId, string pgrId)
        {
            List<PTOMPPMVesselComponentMappingDetail> components = null;
            AddIsBusy();
            try
            {
                var request = new GetSystemAreaListForTreeRequest { MasterSystemAreaId = systemAreaId, SystemAreaId = pgrId };
                components = await VMService.DataService.PurchasingDataserviceAPI.GetSystemAreaListForTree(request, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Returns null when the call is cancelled; callers treat null the same as an empty
            // list.
            return components;
        }

        private void ExpandSytemArea(PTOMPPMVesselComponentMappingDetailViewModel systemArea)
        {
            // The load is started without being awaited, so the expand handler returns at once.
            _ = GetSystemAreaAsync(systemArea as PTOMPpmVesComponentVMWrapper);
        }

        private async Task GetSystemAreaAsync(PTOMPpmVesComponentVMWrapper systemArea)
        {
            // IsChildDataLoaded is set even when no children come back, so each node is queried at
            // most once until the tree is rebuilt.
            if (!systemArea.IsChildDataLoaded)
            {
                var taskResult = await GetSystemAreas(systemArea.SystemAreaId, systemArea.PgrId);
                if (taskResult != null && taskResult.Any())
                {
                    if (systemArea.WrapperChildItem == null)
                    {
                        systemArea.WrapperChildItem = new SpecialisedObservableCollection<PTOMPpmVesComponentVMWrapper>();
                    }

                    // If the response includes the expanded node itself (same PgrId), it is
                    // dropped here so the node does not appear as its own child.
                    taskResult.RemoveAll(x => x.PgrId == systemArea.PgrId);
                    systemArea.WrapperChildItem.AddRange(taskResult.Select(x =>
                    new PTOMPpmVesComponentVMWrapper(x, NavigationContext)
                    {
                        OnPropertyChanged = OnPropertyChanged
                    }).ToList());
                }

                if (systemArea.WrapperChildItem != null && systemArea.WrapperChildItem.Any())
                {
                    systemArea.WrapperChildItem.ToList().ForEach(x => x.OnExpandSytemArea += ExpandSytemArea);
                }
                systemArea.IsChildDataLoaded = true;
            }
        }

        /// <summary>
        /// Example: the first edit to PgrId P adds that wrapper. A later edit to another wrapper
        /// with PgrId P only copies its CategoryId and TypeId into the stored entry. When the list
        /// is null, the edit is not recorded, but the view is still marked dirty.
        /// </summary>
        public void OnPropertyChanged(PTOMPpmVesComponentVMWrapper systemArea)
        {
            if (systemArea != null && _updatedSytemAreaList != null)
            {
                if (_updatedSytemAreaList.Any(x => x.PgrId == systemArea.PgrId))
                {
                    _updatedSytemAreaList.Where(x => x.PgrId == systemArea.PgrId).ToList().ForEach(x => { x.CategoryId = systemArea.CategoryId; x.TypeId = systemArea.TypeId; });
                }
                else
                {
                    _updatedSytemAreaList.Add(systemArea);
                }
            }
            // The check means the dirty mark is added only once, however many edits follow.
            if (!IsDirty)
            {
                AddIsDirty();
            }
            RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            SystemAreaList = new SpecialisedObservableCollection<PTOMPpmVesComponentVMWrapper>();
            _updatedSytemAreaList = new List<PTOMPpmVesComponentVMWrapper>();
            // Refresh runs after both collections exist, because GetParentSystemArea and
            // OnPropertyChanged rely on them.
            Refresh();
        }

        public void Refresh()
        {
            // The load is not awaited, so RaiseCommandChanges runs before the tree has finished
            // loading.
            _ = GetParentSystemArea();
            RaiseCommandChanges();
        }

        public void RefreshSystemArea(PTOMPPMVesselComponentMappingDetail entity)
        {
            Refresh();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Reset runs before the collections are set to null so their wrappers are cleaned up
        /// first.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            Reset();
            SystemAreaList = null;
            _updatedSytemAreaList = null;
            base.Cleanup();
        }

        private void Reset()
        {
            if (SystemAreaList != null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList.Clear();
            }
            if (_updatedSytemAreaList != null)
            {
                // A copy of the list is iterated so each wrapper's Cleanup runs before the list is
                // cleared.
                _updatedSytemAreaList.ToList().ForEach(x => x.Cleanup());
                _updatedSytemAreaList.Clear();
            }
        }
    }
}
