/*
 * Drives a screen that loads one category and a tree of system areas, lets the user tick areas,
 * and saves the ticked ones as mapped to that category. Refresh starts loading the category and
 * the root rows without awaiting either. Each row view model raises expand and selection events
 * that this class handles: children are fetched on demand, and a parent's tick is passed down to
 * children that have no CategoryId. Ticked rows build up in a private list that the save request
 * is built from. A successful save closes the view and broadcasts two messages through the default
 * messenger.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer.MapSystemArea
{
    public class MapSystemAreasToTOMCategoryViewModel : BaseNavigationViewModel
    {
        #region private members

        CategoryDetail _category;
        SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel> _systemAreaList;
        /// <summary>
        /// OnSelectionChanged adds rows to this list when they are selected and removes them when
        /// deselected. Initialise and Refresh create it, Cleanup sets it to null, and
        /// SaveSystemArea sends one item for each entry.
        /// </summary>
        SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel> _selectedSytemAreaList;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties
        public CategoryDetail Category
        {
            get
            {
                return _category;
            }
            set
            {
                Set(() => Category, ref _category, value);
            }

        }
        public SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }


        #endregion 
        public MapSystemAreasToTOMCategoryViewModel() : base("Map System Area", "Map System Area")
        {

        }

        public RelayCommand SaveCommand
        {
            get
            {
                // The command is created on first read. CanSave returns IsDirty, so Save stays
                // disabled until a selection change marks the view dirty and calls
                // RaiseCommandChanges.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// The empty collection is assigned before the first await, so SystemAreaList is never null
        /// once this method has started. The fetch passes null for both ids, and every returned row
        /// gets the expand and selection handlers.
        /// </summary>
        private async Task GetParentSystemArea()
        {
            SystemAreaList = new SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel>();
            var systemArea = await GetSystemAreas(null, null);
            if (systemArea != null && systemArea.Any())
            {
                SystemAreaList.AddRange(systemArea.Select(x => new PTOMPPMVesselComponentMappingDetailViewModel(x, NavigationContext)).ToList());
            }

            foreach (var item in SystemAreaList)
            {
                item.OnExpandSytemArea += ExpandSytemArea;
                item.OnIsSelectionChanged += OnSelectionChanged;
            }
        }

        /// <summary>
        /// systemAreaId goes to MasterSystemAreaId and pgrId goes to SystemAreaId. If the call is
        /// cancelled, this returns null. Any other exception propagates after the finally block has
        /// run RemoveIsBusy.
        /// </summary>
        public async Task<List<PTOMPPMVesselComponentMappingDetail>> GetSystemAreas(string systemAreaId, string pgrId)
        {
            List<PTOMPPMVesselComponentMappingDetail> components = null;
            AddIsBusy();
            try
            {
                var request = new GetSystemAreaListForTreeRequest()
                {
                    MasterSystemAreaId = systemAreaId,
                    SystemAreaId = pgrId
                };
                components = await VMService.DataService.PurchasingDataserviceAPI.GetSystemAreaListForTree(request, CreateCurrentCancelationToken());
              
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return components;
        }

        private void ExpandSytemArea(PTOMPPMVesselComponentMappingDetailViewModel systemArea)
        {
            // The task is not awaited, so the expand event handler returns before the children
            // arrive.
            var taskResult = GetSystemAreaAsync(systemArea);
        }

        private async Task GetSystemAreaAsync(PTOMPPMVesselComponentMappingDetailViewModel systemArea)
        {
            // IsChildDataLoaded is set to true after every attempt, including an empty result or a
            // cancelled fetch. This means each node queries the service at most once.
            if (!systemArea.IsChildDataLoaded)
            {
                var components = await GetSystemAreas(systemArea.SystemAreaId,systemArea.PgrId);
                if (components != null && components.Any())
                {                    
                    if (systemArea.Items == null)
                    {
                        systemArea.Items = new SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel>();
                    }
                    // Drops returned entries that share the parent's PgrId. For example, a parent
                    // with PgrId P1 that gets back [P1, P2] adds only P2 as a child.
                    components.RemoveAll(x => x.PgrId == systemArea.PgrId);
                    systemArea.Items.AddRange(components.Select(x => new PTOMPPMVesselComponentMappingDetailViewModel(x, NavigationContext)).ToList());                    
                }
                if (systemArea.Items != null && systemArea.Items.Any())
                {
                    foreach (var item in systemArea.Items)
                    {
                        item.OnExpandSytemArea += ExpandSytemArea;
                        item.OnIsSelectionChanged += OnSelectionChanged;
                        // Example: the parent is selected, so a child with a null CategoryId
                        // becomes selected, while a child that already has a CategoryId is set to
                        // false. If the parent is not selected, every child is set to false.
                        item.IsSelected = item.CategoryId == null && systemArea.IsSelected == true ? true : false;

                    }
                }
                systemArea.IsChildDataLoaded = true;
            }
        }

        private void Save()
        {
            var taskResult = SaveSystemArea();
        }

        private bool CanSave()
        {
            // IsDirty is set by AddIsDirty in OnSelectionChanged and cleared when the view is
            // closed.
            return IsDirty;
        }

        public async Task SaveSystemArea()
        {
            // A null or empty selection only shows an error. No request is sent and the view stays
            // open.
            if (_selectedSytemAreaList != null && _selectedSytemAreaList.Any())
            {
                List<PTOMPPMVesselComponentMain> selectedSytemArea = new List<PTOMPPMVesselComponentMain>();
                foreach (var SystemArea in _selectedSytemAreaList)
                {
                    // Each selected row becomes one request item that pairs its TcmId and PgrId
                    // with the loaded category's id.
                    selectedSytemArea.Add(new PTOMPPMVesselComponentMain()
                    {
                        TcmId = SystemArea.TcmId,
                        PgrId = SystemArea.PgrId,
                        CategoryId = Category.CategoryId
                    });
                }

                AddIsBusy();
                // result stays false if the call is cancelled, so a cancelled save shows the
                // "could not be mapped" alert.
                bool result = false;
                try
                {
                    var request = new SaveSystemAreaTypeAndCategoryRequest()
                    {
                        SystemAreaTypeAndCategoryDetailsList = selectedSytemArea,
                        SystemAreaUpdateType = SystemAreaUpdateType.CategoryUpdation
                    };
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
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "System area(s) mapped successfully.");
                    // Closes and notifies listeners only when the save succeeded.
                    var categoryId = Category.CategoryId;
                    CloseAfterSave();
                    // Broadcasts a message carrying the saved category id, then a null
                    // PTOMPPMVesselComponentMappingDetail, to recipients registered for those
                    // types.
                    Messenger.Default.Send(new PtomcategoryDetailMain() { CatId = categoryId });
                    Messenger.Default.Send<PTOMPPMVesselComponentMappingDetail>(null);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "System area(s) could not be mapped.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "At least one system area should be mapped.");
            }
        }

        /// <summary>
        /// Refresh attaches this handler and Cleanup detaches it. Closing the view clears the dirty
        /// flag.
        /// </summary>
        void MapSystemAreasToTOMCategoryViewModel_Closed(object sender, EventArgs e)
        {
            ClearIsDirty();
        }

        /// <summary>
        /// Does nothing when obj is null or when the selection list does not exist, which is before
        /// Initialise or after Cleanup.
        /// </summary>
        private void OnSelectionChanged(PTOMPPMVesselComponentMappingDetailViewModel obj)
        {
            if (obj != null)
            {
                if (_selectedSytemAreaList != null)
                {
                    if (obj.HasChilds == true && (obj.Items == null || !obj.Items.Any()))
                    {
                        // The load starts without awaiting. The loop below therefore only touches
                        // children that are already present. Children that arrive later get their
                        // selection set inside GetSystemAreaAsync from the parent's IsSelected.
                        var taskResult = GetSystemAreaAsync(obj);                        
                    }

                    if(obj != null)
                    {
                        if (obj.Items != null && obj.Items.Any())
                        {
                            foreach (var item in obj.Items)
                            {
                                // This uses the same rule as in GetSystemAreaAsync. Only children
                                // without a CategoryId follow the parent's tick.
                                item.IsSelected = item.CategoryId == null && obj.IsSelected == true ? true : false;
                            }
                        }

                        if (obj != null && _selectedSytemAreaList != null)
                        {
                            if (obj.IsSelected)
                            {
                                _selectedSytemAreaList.Add(obj);
                            }
                            else
                            {
                                _selectedSytemAreaList.Remove(obj);
                            }
                        }

                    }                    
                    // Every toggle, including one that undoes an earlier toggle, marks the view
                    // dirty and re-queries CanSave.
                    AddIsDirty();
                    RaiseCommandChanges();

                }
            }
        }

        /// <summary>
        /// The previous cancellation token is released before a new one is created for this
        /// request. A null parameter leaves Category unchanged.
        /// </summary>
        public async Task GetCategoryDetail(object parameter)
        {
            if (parameter != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                try
                {
                    Category = await VMService.DataService.PurchasingDataserviceAPI.GetCategoryDetailById(parameter.ToString(), CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {

                }
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// The selection list is created before base.Initialise runs, so selection events arriving
        /// from then on have a list to update.
        /// </summary>
        protected override void Initialise()
        {            
            _selectedSytemAreaList = new SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel>();
            base.Initialise();
        }

        /// <summary>
        /// GetCategoryDetail and GetParentSystemArea both start here and are not awaited, so the
        /// rest of Refresh runs while they are still in progress. GetParentSystemArea has already
        /// replaced SystemAreaList synchronously, so the null check below is only a fallback.
        /// </summary>
        protected override void Refresh(object parameter)
        {
           
            var taskResult = GetCategoryDetail(parameter);
            var task = GetParentSystemArea();
            AddIsBusy();
            // Refresh subscribes the Closed handler each time it runs, and Cleanup removes one
            // subscription.
            Closed += MapSystemAreasToTOMCategoryViewModel_Closed;
            RemoveIsBusy();
            base.Refresh(parameter);
            if (SystemAreaList == null)
            {
                SystemAreaList = new SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel>();
            }
            if (_selectedSytemAreaList == null  )
            {
                _selectedSytemAreaList = new SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel>();
            }
            SystemAreaList.Refresh();
        }

        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command if it is missing, so CanSave is always
            // re-queried here before the base class raises its own changes.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Handlers are detached only from the rows directly in SystemAreaList. Child rows loaded
        /// into Items keep their subscriptions. The category field and the command are dropped, and
        /// the Closed handler is removed before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_selectedSytemAreaList != null)
            {
                _selectedSytemAreaList.Cleanup();
                _selectedSytemAreaList.Clear();
                _selectedSytemAreaList = null;
            }
            if (SystemAreaList != null)
            {
                // ToList takes a copy, so the loop does not enumerate the collection that Clear
                // empties on the next lines.
                SystemAreaList.ToList().ForEach(x => x.OnExpandSytemArea -= ExpandSytemArea);
                SystemAreaList.ToList().ForEach(x => x.OnIsSelectionChanged -= OnSelectionChanged);
                SystemAreaList.Clear();
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }
            if (_category != null)
            {
                _category = null;
            }
            this.Closed -= MapSystemAreasToTOMCategoryViewModel_Closed;
            base.Cleanup();
        }
    }
}
