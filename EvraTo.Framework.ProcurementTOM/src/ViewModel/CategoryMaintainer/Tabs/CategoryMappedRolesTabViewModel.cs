/*
 * Drives the ROLES tab for a category. Initialise builds the permission-gated Map Role menu and an
 * empty role list. Refresh receives the selected category, reloads its roles and toggles
 * IsCategoryVisible. Map Role is enabled only for level-3 categories; it opens the map-roles view
 * for the selected category and hands over this tab's Refresh as the callback. Cleanup releases
 * the role list, the selected category, the command and the menu.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer.Tabs
{
    public class CategoryMappedRolesTabViewModel : TabItemViewModel
    {
        private SpecialisedObservableCollection<TOMRoleDetailsViewModel> _roleList;
        private PtomcategoryDetailMainViewModel _selectedCategory;
        private bool _isCategoryVisible = true;
        private SpecialisedObservableCollection<MenuItem> _manageAction;

        private RelayCommand _mapRoleCommand;

        public SpecialisedObservableCollection<TOMRoleDetailsViewModel> RoleList
        {
            get => _roleList;
            set => Set(() => RoleList, ref _roleList, value);
        }

        public bool IsCategoryVisible
        {
            get => _isCategoryVisible;
            set => Set(() => IsCategoryVisible, ref _isCategoryVisible, value);
        }

        public SpecialisedObservableCollection<MenuItem> ManageAction
        {
            get => _manageAction;
            set => Set(() => ManageAction, ref _manageAction, value);
        }


        public CategoryMappedRolesTabViewModel(INavigationContext navigationContext)
               : base(navigationContext, "ROLES")
        {

        }

        /// <summary>
        /// Created lazily on first access. Until then, Refresh has no command to raise
        /// CanExecuteChanged on.
        /// </summary>
        public RelayCommand MapRoleCommand => _mapRoleCommand ?? (_mapRoleCommand = new RelayCommand(MapRole, CanMapRole));

        private async void GetRoleList(string categoryId)
        {
            AddIsBusy();
            // The previous token is released before the current one is taken for this request.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                List<TOMRoleDetails> data = await VMService.DataService.PurchasingDataserviceAPI.GetCategoryRoles(categoryId, token);
                // A null result leaves the existing list untouched. Any other result clears the
                // list and replaces its contents, and a cancelled call is swallowed with the list
                // unchanged.
                if (data != null)
                {
                    RoleList.Clear();
                    RoleList.AddRange(data.Select(x => new TOMRoleDetailsViewModel(x, NavigationContext)));

                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void MapRole()
        {
            // Reads _selectedCategory without a check, so it depends on CanMapRole having gated
            // the command.
            VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationMapRolesToCategoryView(NavigationContext, _selectedCategory.CatId,Refresh);
        }
        private bool CanMapRole()
        {
            return _selectedCategory != null && _selectedCategory.Level == 3;
        }

        private void GetMenuItems()
        {
            // This permission decides whether the Map Role entry is shown. Without it,
            // ManageAction stays empty.
            var accessObj = VMService.ModuleService.GetSecurityKey("ProcurementTOM", "347E21C4-6C31-48D4-A493-F81777959032");

            if (accessObj.Permission)
            {
                ManageAction.Add(new MenuItem("Map Role", "Map Role", "MapGeometry", MapRoleCommand));
            }
        }

        public override void Initialise()
        {
            // ManageAction must exist before GetMenuItems adds to it.
            ManageAction = new SpecialisedObservableCollection<MenuItem>();
            GetMenuItems();
            RoleList = new SpecialisedObservableCollection<TOMRoleDetailsViewModel>();
            base.Initialise();
        }

        public override void Refresh(object parameter)
        {
            // A null parameter keeps the previous category and list, and only the base Refresh
            // runs.
            if (parameter != null)
            {
                // A non-null parameter of another type makes _selectedCategory null, which
                // disables Map Role and shows the category.
                _selectedCategory = parameter as PtomcategoryDetailMainViewModel;
                _mapRoleCommand?.RaiseCanExecuteChanged();
                if (_selectedCategory != null)
                {
                    if (_selectedCategory.CatId != null)
                        GetRoleList(_selectedCategory.CatId);
                    // Level 3 is the only level that hides the category and enables mapping. For
                    // example, a level-2 category keeps IsCategoryVisible true.
                    if (_selectedCategory.Level == 3)
                    {
                        IsCategoryVisible = false;
                    }
                    else
                    {
                        IsCategoryVisible = true;
                    }
                }
                else
                {
                    IsCategoryVisible = true;
                }
            }
            base.Refresh(parameter);
        }
        public override void Cleanup()
        {
            if (RoleList != null)
            {
                RoleList.Cleanup();
                RoleList.Clear();
                RoleList = null;
            }
            if (_selectedCategory != null)
            {
                _selectedCategory.Cleanup();
                _selectedCategory = null;
            }
            if (_mapRoleCommand != null)
            {
                _mapRoleCommand = null;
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
