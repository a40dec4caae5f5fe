/*
 * Drives the role side list. It loads roles from the purchasing data service, filtered by a name
 * and an optional active flag, and builds Add and Edit menu entries according to security-key
 * permissions. Search and Clear set or reset those filters and reload the list. When a role is
 * added or edited, RefreshRoleDetail receives it, either as the navigation callback or through a
 * Messenger broadcast, stores it in _updatedRole and reloads, so GetItems can reselect that role
 * by TroId. Initialise registers the Messenger handler and Cleanup unregisters it, so the two
 * calls pair up.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer
{
    public class RoleStartItemsViewModel : SideListViewModel<PTOMRoleDetailViewModel>
    {
        #region ViewModel Properties

        private bool _isClearVisible;

        public bool IsClearVisible
        {
            get { return _isClearVisible; }
            set { Set(() => IsClearVisible, ref _isClearVisible, value); }
        }

        private string _roleName;

        public string RoleName
        {
            get { return _roleName; }
            set
            {
                // The command is notified only when it already exists; reading SearchRoleCommand
                // here instead of the field would create the command from inside a setter.
                if (Set(() => RoleName, ref _roleName, value))
                {
                    if (_searchRoleCommand != null) SearchRoleCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Sent to the service as IsActive; the null, true and false values are offered through
        /// StatusList.
        /// </summary>
        private bool? _selectedStatus;
        public bool? SelectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                if (Set(() => SelectedStatus, ref _selectedStatus, value))
                {
                    if (_searchRoleCommand != null) SearchRoleCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Maps display labels to status filter values, and is rebuilt on every Refresh(object).
        /// </summary>
        private Dictionary<string, bool?> _statusList;

        public Dictionary<string, bool?> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }

        /// <summary>
        /// The role to reselect after the next load; when it is null, GetItems selects the first
        /// row.
        /// </summary>
        private PTOMRoleDetail _updatedRole;

        private SpecialisedObservableCollection<MenuItem> _manageAction;

        public SpecialisedObservableCollection<MenuItem> ManageAction
        {
            get { return _manageAction; }
            set { Set(() => ManageAction, ref _manageAction, value); }
        }

        #endregion ViewModel Properties

        #region Commands

        private RelayCommand _editRoleCommand;
        public RelayCommand EditRoleCommand
        {
            get { return _editRoleCommand ?? (_editRoleCommand = new RelayCommand(EditRole, CanEdit)); }
        }

        private RelayCommand _searchRoleCommand;
        public RelayCommand SearchRoleCommand
        {
            get { return _searchRoleCommand ?? (_searchRoleCommand = new RelayCommand(SearchRole, CanSearchRole)); }
        }

        private RelayCommand _clearSeachCommand;
        public RelayCommand ClearSearchCommand
        {
            get { return _clearSeachCommand ?? (_clearSeachCommand = new RelayCommand(ClearSearch, CanClearSearch)); }
        }

        #endregion Commands

        #region Ctor

        public RoleStartItemsViewModel(INavigationContext context)
            : base(context, "Role Side List")
        {
        }

        public RoleStartItemsViewModel()
        {
            if (IsInDesignMode)
            {
                StatusList = new Dictionary<string, bool?>
                {
                    { Constant.NullValue , null },
                    { Constant.TrueValue, true},
                    { Constant.FalseValue, false}
                };
            }
        }

        #endregion Ctor

        #region Methods

        /// <summary>
        /// Both the add/edit navigation callback and the Messenger registration route here, so a
        /// saved role, from either source, ends up reselected.
        /// </summary>
        private void RefreshRoleDetail(PTOMRoleDetail role)
        {
            if (role != null)
            {
                _updatedRole = role;
            }
            else
            {
                // With no role supplied, the current selection's entity is kept so the same row is
                // reselected after the reload; with no selection, the first row is chosen.
                _updatedRole = SelectedItem != null ? SelectedItem.Entity : null;
            }

            Refresh();
        }

        private bool CanSearchRole()
        {
            // Example: a blank name with the null status entry disables Search, while any
            // non-blank name, or picking true or false, enables it.
            return !string.IsNullOrWhiteSpace(RoleName) || SelectedStatus.HasValue;
        }

        private void SearchRole()
        {
            IsClearVisible = true;
            // Forgets the previously edited role so the first matching row gets selected.
            _updatedRole = null;
            Refresh();
        }

        private bool CanClearSearch()
        {
            return true;
        }

        private void ClearSearch()
        {
            IsClearVisible = false;
            // Going through the properties rather than the fields re-evaluates SearchRoleCommand,
            // which becomes disabled once both filters are empty.
            RoleName = null;
            SelectedStatus = null;
            _updatedRole = null;
            Refresh();
        }

        private void AddRole()
        {
            // A null id opens the add/edit view for a new role; RefreshRoleDetail is the callback
            // for the saved result.
            VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationAddEditTOMRoleView(this.NavigationContext, null, RefreshRoleDetail);
        }

        private bool CanEdit()
        {
            return SelectedItem != null;
        }

        private void EditRole()
        {
            // When this runs from the command, CanEdit guarantees that SelectedItem is non-null.
            VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationAddEditTOMRoleView(this.NavigationContext, SelectedItem.TroId, RefreshRoleDetail);
        }

        private void GetMenuItems()
        {
            // The Add entry appears only when this security key grants permission.
            if (VMService.ModuleService.GetSecurityKey("ProcurementTOM", "C2E35904-693D-4AC4-948E-AA143D9D976F").Permission)
            {
                ManageAction.Add(new MenuItem("Add", "Add Role", "PlusGeometry", new RelayCommand(AddRole)) { DisplaySize = DisplaySize.Large });
            }

            // Entries already in Actions, such as Edit from CreateActions, are appended after Add
            // so they appear in the same menu.
            if (Actions != null && Actions.Items != null && Actions.Items.Any())
            {
                ManageAction.AddRange(Actions.Items);
            }
        }

        #endregion Methods

        #region Overriden Methods

        public override void Initialise()
        {
            // Registered before the list loads, so a broadcast role detail triggers a reselecting
            // reload.
            Messenger.Default.Register<PTOMRoleDetail>(this, RefreshRoleDetail);

            // Must exist before GetMenuItems, which adds entries to it.
            ManageAction = new SpecialisedObservableCollection<MenuItem>();
            GetMenuItems();

            base.Initialise();
        }

        public override void Refresh(object parameter)
        {
            StatusList = new Dictionary<string, bool?>
                {
                    { Constant.NullValue , null },
                    { Constant.TrueValue, true},
                    { Constant.FalseValue, false}
                };

            // Written to the field, so no change notification for IsClearVisible is raised here.
            _isClearVisible = false;

            this.Actions.IsEnabled = true;
            base.Refresh(parameter);
        }

        protected override MenuItem CreateActions()
        {
            var menu = new MenuItem();

            // Without this permission, the returned menu has no items.
            if (VMService.ModuleService.GetSecurityKey("ProcurementTOM", "F8337D3A-8CC3-4F2D-B65E-0855CFE4500B").Permission)
            {
                menu.Items.Add(new MenuItem("Edit", "Edit Role", "EditGeometry", EditRoleCommand) { DisplaySize = DisplaySize.Large });
            }
            return menu;
        }

        protected override async Task<ScrollResult<List<PTOMRoleDetailViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Stays null if the call is cancelled.
            List<PTOMRoleDetail> data = null;

            AddIsBusy();
            try
            {
                // The filters come from the search fields; the PagedRequest argument is not used.
                var req = new EvraTo.Framework.Common.Model.Purchasing.GetTOMRoleListRequest()
                {
                    Name = RoleName,
                    IsActive = SelectedStatus
                };

                data = await VMService.DataService.PurchasingDataserviceAPI.GetTOMRoleList(req, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            if (data != null && data.Any())
            {
                var items = data.Select(x => new PTOMRoleDetailViewModel(x, this.NavigationContext)).ToList();

                // Example: with rows whose TroIds are A, B and C and _updatedRole.TroId equal to
                // B, B is selected; if B is filtered out, A is selected.
                if (_updatedRole != null && items.Any(x => x.Entity.TroId == _updatedRole.TroId))
                {
                    SelectedItem = items.Where(x => x.Entity.TroId == _updatedRole.TroId).FirstOrDefault();
                }
                else
                {
                    this.SelectedItem = items.FirstOrDefault();
                }
                // The whole list is wrapped as a single result whose count is items.Count.
                return new ScrollResult<List<PTOMRoleDetailViewModel>>(items, 1, items.Count, 1, 1);
            }

            // No rows, or a cancelled load, leaves nothing selected, which in turn disables Edit.
            this.SelectedItem = null;
            return ScrollResult<List<PTOMRoleDetailViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Re-queries CanEdit so Edit follows the selection.
            if (_editRoleCommand != null) EditRoleCommand.RaiseCanExecuteChanged();
            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            if (_clearSeachCommand != null) _clearSeachCommand = null;
            if (_editRoleCommand != null) _editRoleCommand = null;

            if (StatusList != null)
            {
                StatusList.Clear();
                StatusList = null;
            }

            if (_searchRoleCommand != null) _searchRoleCommand = null;

            // Unregisters the handler registered in Initialise.
            Messenger.Default.Unregister<PTOMRoleDetail>(this, RefreshRoleDetail);
            if (_updatedRole != null) { _updatedRole = null; }

            if (ManageAction != null)
            {
                ManageAction.Cleanup();
                ManageAction.Clear();
                ManageAction = null;
            }
            base.Cleanup();
        }

        #endregion Overriden Methods
    }
}
