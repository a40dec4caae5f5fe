/*
 * Drives the SYSTEM AREA tab for a category: it lists the system areas mapped to that category and
 * offers permission-gated map and unmap actions. Refresh receives the selected category,
 * re-evaluates both commands and reloads the list without awaiting it. Mapping navigates to a
 * separate view for the category. Unmapping asks for confirmation, then saves the selected areas
 * with no category and sends Messenger notifications on success. Selection changes in SystemAreas
 * re-evaluate the unmap command, which needs at least one selected area and a level-3 category.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer.Tabs
{
    public class CategoryMappedSystemAreaTabViewModel : TabItemViewModel
    {
        private SpecialisedObservableCollection<PTOMMappedVesselComponentViewModel> _systemAreas;
        private PtomcategoryDetailMainViewModel _selectedCategory;
        private bool _isCategoryVisible = true;
        /// <summary>
        /// Holds the unmap entry built by CreateActions. GetMenuItems copies its items into
        /// ManageAction.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _systemAreaContextMenu;
        private SpecialisedObservableCollection<MenuItem> _manageAction;

        private RelayCommand _mapSystemAreasCommand;
        private RelayCommand _unMapSystemAreasCommand;

        public SpecialisedObservableCollection<PTOMMappedVesselComponentViewModel> SystemAreas
        {
            get => _systemAreas;
            set => Set(() => SystemAreas, ref _systemAreas, value);
        }

        public bool IsCategoryVisible
        {
            get => _isCategoryVisible;
            set => Set(() => IsCategoryVisible, ref _isCategoryVisible, value);
        }

        public SpecialisedObservableCollection<MenuItem> SystemAreaContextMenu
        {
            get => _systemAreaContextMenu;
            set => Set(() => SystemAreaContextMenu, ref _systemAreaContextMenu, value);
        }
        public SpecialisedObservableCollection<MenuItem> ManageAction
        {
            get => _manageAction;
            set => Set(() => ManageAction, ref _manageAction, value);
        }
        public RelayCommand MapSystemAreasCommand => _mapSystemAreasCommand ?? (_mapSystemAreasCommand = new RelayCommand(MapSystemAreas, CanMapSystemAreas));
        public RelayCommand UnmapSystemAreasCommand => _unMapSystemAreasCommand ?? (_unMapSystemAreasCommand = new RelayCommand(UnmapSystemAreas, CanUnmapSystemAreas));
        

        public CategoryMappedSystemAreaTabViewModel(INavigationContext navigationContext)
               : base(navigationContext, "SYSTEM AREA")
        {
        }

        private void UnmapSystemAreas()
        {
            // The answer to this confirmation is passed to SaveUnMappedSystemArea.
            VMService.DialogService.Confirm("Are you sure you want to unmap selected system area(s)", SaveUnMappedSystemArea);
        }

        private void SaveUnMappedSystemArea(bool? confirmed)
        {
            // Only an explicit true goes on; false and null do nothing. The save is started
            // without being awaited.
            if (confirmed.HasValue && confirmed.Value)
            {
                _ = SaveUnMappedSystemAreaAsync();
            }
        }

        public async Task SaveUnMappedSystemAreaAsync()
        {
            // With no selection, the user gets an information alert and nothing is sent.
            if(SystemAreas.SelectedItems != null && SystemAreas.SelectedItems.Any())
            {
                var selectedSytemArea = new List<PTOMPPMVesselComponentMain>();
                foreach (var SystemArea in SystemAreas.SelectedItems)
                {
                    // Each selected area keeps its TcmId and PgrId but carries a null CategoryId.
                    // The request pairs this with the Category update type, and success is
                    // reported as an unmap.
                    selectedSytemArea.Add(new PTOMPPMVesselComponentMain()
                    {
                        TcmId = SystemArea.TcmId,
                        PgrId  =  SystemArea.PgrId,
                        CategoryId = null
                    });

                }

                AddIsBusy();
                // Stays false if the call is cancelled, so no success alert or messages follow.
                var result = false;
                try
                {
                    var request = new SaveSystemAreaTypeAndCategoryRequest
                    {
                        SystemAreaTypeAndCategoryDetailsList = selectedSytemArea,
                        SystemAreaUpdateType = SystemAreaUpdateType.Category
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
                    VMService.DialogService.AlertOnUI(MessageType.Success, "System area(s) unmapped successfully.");
                    // Sends the current category id and a null mapping detail so that Messenger
                    // recipients of these types can react. _selectedCategory must still be set at
                    // this point.
                    Messenger.Default.Send(new PtomcategoryDetailMain { CatId = _selectedCategory.CatId });
                    Messenger.Default.Send<PTOMPPMVesselComponentMappingDetail>(null);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "At least one system area should be unmapped.");
            }
        }
        private bool CanUnmapSystemAreas()
        {
            // Evaluated again on every selection change through OnSelectedSystemAreaChanged. For
            // example, two selected areas under a level-2 category still leave unmap disabled.
            return SystemAreas != null && SystemAreas.SelectedItems != null && SystemAreas.SelectedItems.Count != 0 && _selectedCategory != null && _selectedCategory.Level == 3 ;
        }
        private async Task GetSystemAreas()
        {
            // Before Initialise, or after Cleanup, SystemAreas is null and nothing loads.
            if (SystemAreas != null)
            {
                AddIsBusy();
                // The list is cleared before the request, so it stays empty if the call is
                // cancelled.
                SystemAreas.Clear();
                ReleaseCurrentCancelationToken();
                List<PTOMMappedVesselComponent> data = null;
                try
                {
                    // Only the category filters this request; TypeId is left null.
                    var request = new GetMappedSystemAreaListRequest
                    {
                        TypeId = null,
                        CategoryId = _selectedCategory.CatId
                    };
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetMappedSystemAreaList(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                RemoveIsBusy();
                if (data != null)
                {
                    SystemAreas.AddRange(data.Select(x => new PTOMMappedVesselComponentViewModel(x, NavigationContext)));
                }
            }
        }

        private void MapSystemAreas()
        {
            // Checks the level-3 rule again, so navigation only happens with a level-3 category
            // selected.
            if (CanMapSystemAreas())
            {
                VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationMapSystemAreasToTOMCategoryView(NavigationContext, _selectedCategory.CatId);
            }
        }
        private bool CanMapSystemAreas()
        {
            return _selectedCategory != null && _selectedCategory.Level == 3;
        }

        private void OnSelectedSystemAreaChanged()
        {
            // The getter creates the command if it does not exist yet, so this always raises the
            // event on an existing command.
            UnmapSystemAreasCommand?.RaiseCanExecuteChanged();
        }

        private void GetMenuItems()
        {
            // Map System Area is added first when permitted, and the unmap entries from
            // SystemAreaContextMenu are appended after it. The menu order is therefore map, then
            // unmap.
            var accessObj1 = VMService.ModuleService.GetSecurityKey("ProcurementTOM", "EC9683ED-660C-43DD-9CAD-E2AE019F8C74");
            if (accessObj1.Permission)
            {
                ManageAction.Add(new MenuItem("Map System Area", "Map System Area", "MapGeometry", MapSystemAreasCommand));
            }

            if (SystemAreaContextMenu != null && SystemAreaContextMenu.Any())
            {
                ManageAction.AddRange(SystemAreaContextMenu);
            }
        }

        public override void Initialise()
        {
            SystemAreas = new SpecialisedObservableCollection<PTOMMappedVesselComponentViewModel>();
            // Subscribed here and unsubscribed in Cleanup before the collection is dropped.
            SystemAreas.OnSelectedItemsChanged += OnSelectedSystemAreaChanged;
            // CreateActions must run before GetMenuItems, which copies these entries into
            // ManageAction. ManageAction must also exist before that call.
            SystemAreaContextMenu = CreateActions();
            ManageAction = new SpecialisedObservableCollection<MenuItem>();
            GetMenuItems();
            base.Initialise();
        }

        public override void Refresh(object parameter)
        {
            // A null parameter keeps the current category and list untouched.
            if (parameter != null)
            {
                _selectedCategory = parameter as PtomcategoryDetailMainViewModel;
                _mapSystemAreasCommand?.RaiseCanExecuteChanged();
                _unMapSystemAreasCommand?.RaiseCanExecuteChanged();
                // Started without being awaited, so the visibility update below runs before the
                // list has loaded.
                _ = GetSystemAreas();

                // Only level 3 hides the category. Any other level, or no category, shows it.
                if (_selectedCategory != null && _selectedCategory.Level == 3 )
                {
                    IsCategoryVisible = false;
                }
                else
                {
                    IsCategoryVisible = true;
                }
            }
            base.Refresh(parameter);
        }
        private SpecialisedObservableCollection<MenuItem> CreateActions()
        {
            var actions = new SpecialisedObservableCollection<MenuItem>();

            // Permission for the unmap entry. Without it the context menu is empty, and
            // ManageAction gets only the map entry if that is permitted.
            var accessObj = VMService.ModuleService.GetSecurityKey("ProcurementTOM", "62E5EAAE-B96B-44E5-8742-CD7404A75DA4");

            if (accessObj.Permission)
            {
                actions.Add(new MenuItem("Unmap System Areas", "Unmap System Area", "UnMapGeometry", UnmapSystemAreasCommand));
            }
            return actions;
        }

        public override void Cleanup()
        {
            if (SystemAreas != null)
            {
                // Unsubscribed first so the collection no longer calls back into this tab.
                SystemAreas.OnSelectedItemsChanged -= OnSelectedSystemAreaChanged;
                SystemAreas.Cleanup();
                SystemAreas.Clear();
                SystemAreas = null;
            }
            if (_selectedCategory != null)
            {
                _selectedCategory.Cleanup();
                _selectedCategory = null;
            }
            if (_mapSystemAreasCommand != null)
            {
                _mapSystemAreasCommand = null;
            }
            if (_unMapSystemAreasCommand != null)
            {
                _unMapSystemAreasCommand = null;
            }
            if (SystemAreaContextMenu != null)
            {
                SystemAreaContextMenu.Cleanup();
                SystemAreaContextMenu.Clear();
                SystemAreaContextMenu = null;
            }
            if (ManageAction != null)
            {
                ManageAction.Cleanup();
                ManageAction.Clear();
                ManageAction = null;
            }
            base.Cleanup();
        }
 
    }
}
