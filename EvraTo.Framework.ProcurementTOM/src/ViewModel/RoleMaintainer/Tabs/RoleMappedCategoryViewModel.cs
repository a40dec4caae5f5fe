/*
 * Shows the categories mapped to one role and offers a Map Category action when the security key
 * grants it. Refresh takes the selected role view model, stores its TroId in RoleId, discards the
 * previous list, loads the mapped categories for that id from the purchasing data service and
 * wraps each one in a view model. The Map Category command opens the mapping view for RoleId and
 * is enabled only while Parameter is non-null.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.Tabs
{
    public class RoleMappedCategoryViewModel : TabItemViewModel
    {
        /// <summary>
        /// Null when the role has no mapped categories or the load was cancelled.
        /// </summary>
        private List<PtomcategoryDetailMainViewModel> _categoryList;

        public List<PtomcategoryDetailMainViewModel> CategoryList
        {
            get { return _categoryList; }
            set { Set(() => CategoryList, ref _categoryList, value); }
        }

        private string _roleId;

        public string RoleId
        {
            get { return _roleId; }
            set { Set(() => RoleId, ref _roleId, value); }
        }

        private SpecialisedObservableCollection<MenuItem> _manageAction;

        public SpecialisedObservableCollection<MenuItem> ManageAction
        {
            get { return _manageAction; }
            set { Set(() => ManageAction, ref _manageAction, value); }
        }

        private RelayCommand _mapCategoryCommand;

        public RelayCommand MapCategoryCommand
        {
            get { return _mapCategoryCommand ?? (_mapCategoryCommand = new RelayCommand(MapCategory, CanMapCategory)); }
        }

        public RoleMappedCategoryViewModel(INavigationContext context)
            : base(context, "CATEGORY", true)
        {
        }

        public RoleMappedCategoryViewModel()
        {
        }

        private void MapCategory()
        {
            VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationMapCategoriesToRoleView(this.NavigationContext, RoleId);
        }

        private bool CanMapCategory()
        {
            return Parameter != null;
        }

        private void GetMenuItems()
        {
            // The Map Category entry is added only when this security key grants permission.
            if (VMService.ModuleService.GetSecurityKey("ProcurementTOM", "C4E5A4C6-F47C-4207-AA44-960A6C774771").Permission)
            {
                ManageAction.Add(new MenuItem("Map Category", "Map Category", "MapGeometry", MapCategoryCommand));
            }
        }

        public override void Initialise()
        {
            // Must exist before GetMenuItems, which adds to it.
            ManageAction = new SpecialisedObservableCollection<MenuItem>();
            GetMenuItems();
            base.Initialise();
        }

        /// <summary>
        /// Because this is async void, callers return before the load finishes, and base.Refresh
        /// runs only after the data arrives.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            // A null parameter keeps the previous RoleId, so the same role's categories are
            // reloaded.
            if (parameter != null)
            {
                RoleId = (parameter as PTOMRoleDetailViewModel).TroId;
            }

            // Cleared before loading so the previous role's categories are not shown while the new
            // ones load.
            if (CategoryList != null) { CategoryList.Clear(); CategoryList = null; }
            List<PtomcategoryDetailMain> data = null;
            AddIsBusy();
            try
            {
                // A cancelled call is swallowed, leaving data null.
                data = await VMService.DataService.PurchasingDataserviceAPI.GetMappedTOMCategoryForRole(RoleId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            // An empty result leaves CategoryList null rather than an empty list.
            if (data != null && data.Any())
            {
                CategoryList = data.Select(x => new PtomcategoryDetailMainViewModel(x, this.NavigationContext, false)).ToList();
            }

            base.Refresh(parameter);

            // Re-queried after base.Refresh so CanMapCategory sees the current Parameter.
            if (_mapCategoryCommand != null) MapCategoryCommand.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {
            if (CategoryList != null)
            {
                CategoryList.Clear();
                CategoryList = null;
            }

            if (_mapCategoryCommand != null) MapCategoryCommand.RaiseCanExecuteChanged();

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
