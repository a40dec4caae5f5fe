/*
 * Lists procurement TOM types in a side list, filtered by a type name and an optional active
 * status. Search and clear commands change the filter and reload, and an edit command opens the
 * add/edit screen for the selected item. Results come from the purchasing data service in
 * GetItems, wrapped in detail view models, with the selection restored to a remembered type when
 * that type is still present. Reloads also happen when a PTOMTypeDetail arrives through the
 * default messenger or when the add/edit navigation calls back. Initialise builds the manage menu
 * before base initialisation runs.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer
{
    public class TypeStartItemsViewModel : SideListViewModel<PTOMTypeDetailViewModel>
    {
        #region "Parameter"

        #region "private member"
        /// <summary>
        /// Set to true by SearchList and set back to false by ClearSearch and by every Refresh.
        /// </summary>
        private bool _isClearVisible;
        private string _typeName;
        /// <summary>
        /// Maps a display label to a status filter value; the null entry leaves SelectedStatus
        /// null, which CanSearchList treats as no status chosen.
        /// </summary>
        private Dictionary<string, bool?> _statusList;
        private bool? _selectedStatus;

        //Used to refresh
        private PTOMTypeDetail _updatedType;
        #endregion

        #region "Public Properties"

        public bool IsClearVisible
        {
            get => _isClearVisible;
            set => Set(() => IsClearVisible, ref _isClearVisible, value);
        }

        public string TypeName
        {
            get => _typeName;
            set
            {
                // Set returns true only on a real change. The backing field is checked so that
                // typing does not create the command just to notify it.
                if (Set(() => TypeName, ref _typeName, value))
                {
                    if (_searchListCommand != null)
                        SearchListCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public Dictionary<string, bool?> StatusList
        {
            get => _statusList;
            set => Set(() => StatusList, ref _statusList, value);
        }

        public bool? SelectedStatus
        {
            get => _selectedStatus;
            set
            {
                if (Set(() => SelectedStatus, ref _selectedStatus, value))
                {
                    if (_searchListCommand != null)
                        SearchListCommand.RaiseCanExecuteChanged();
                }
            }
        }

        #endregion

        #endregion

        public TypeStartItemsViewModel(INavigationContext context) : base(context, "")
        {
            // Any PTOMTypeDetail sent through the default messenger triggers a reload; a null
            // message keeps the current selection.
            Messenger.Default.Register<PTOMTypeDetail>(this, RefreshTypeDetail);
        }

        #region "Public Command Properties"

        private SpecialisedObservableCollection<MenuItem> _manageAction;
        public SpecialisedObservableCollection<MenuItem> ManageAction
        {
            get => _manageAction;
            set => Set(() => ManageAction, ref _manageAction, value);
        }

        private RelayCommand _editTypeCommand;

        public RelayCommand EditTypeCommand
        {
            // Created on first access; CanEditType enables it only while an item is selected.
            get { return _editTypeCommand ?? (_editTypeCommand = new RelayCommand(EditType, CanEditType)); }
        }

        private RelayCommand _searchListCommand;

        public RelayCommand SearchListCommand
        {
            get { return _searchListCommand ?? (_searchListCommand = new RelayCommand(SearchList, CanSearchList)); }
        }

        private RelayCommand _clearSeachCommand;

        public RelayCommand ClearSearchCommand
        {
            get { return _clearSeachCommand ?? (_clearSeachCommand = new RelayCommand(ClearSearch, CanClearSearch)); }
        }

        #endregion

        #region "Private Method"

        private void GetMenuItems()
        {
            // The Add entry appears only when this security key grants permission.
            if (VMService.ModuleService.GetSecurityKey("ProcurementTOM", "91A2CC35-AA16-42F1-A7A4-AE598016AEC1").Permission)
            {
                ManageAction.Add(new MenuItem("Add", "Add type", "PlusGeometry", new RelayCommand(AddType)) { DisplaySize = DisplaySize.NameWithImage});
            }

            // Items from Actions are appended after Add, so Add comes first when present.
            if (Actions != null && Actions.Items != null && Actions.Items.Any())
            {
                ManageAction.AddRange(Actions.Items);
            }
        }

        /// <summary>
        /// Stores the type to reselect after the reload in GetItems. For a null argument, the
        /// current selection's entity is used, so the reload keeps the same item selected. This
        /// method is also the callback for add/edit navigation.
        /// </summary>
        private void RefreshTypeDetail(PTOMTypeDetail _updatedItem)
        {
            if (_updatedItem != null)
            {
                _updatedType = _updatedItem;
                Refresh();
            }
            else
            {
                _updatedType = SelectedItem?.Entity;
                Refresh();
            }
        }


        private void AddType()
        {
            // A null id opens the screen in add mode; RefreshTypeDetail reloads the list
            // afterwards.
            VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationAddEditType(NavigationContext, null, RefreshTypeDetail);
        }

        private bool CanEditType()
        {
            return SelectedItem != null;
        }

        private void EditType()
        {
            // SelectedItem is non-null here because CanEditType gates the command.
            VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationAddEditType(NavigationContext, SelectedItem.TypeId, RefreshTypeDetail);
        }

        private bool CanSearchList()
        {
            // For example, TypeName "  " with SelectedStatus null gives false, while TypeName ""
            // with SelectedStatus false gives true.
            return (!string.IsNullOrWhiteSpace(TypeName) || SelectedStatus != null);
        }

        private void SearchList()
        {
            IsClearVisible = true;
            // Clearing the remembered type makes GetItems select the first result.
            _updatedType = null;
            Refresh();
        }

        private bool CanClearSearch()
        {
            return true;
        }

        private void ClearSearch()
        {
            IsClearVisible = false;
            // Going through the properties raises CanExecuteChanged on the search command, which
            // disables it once both filters are empty.
            TypeName = null;
            _updatedType = null;
            SelectedStatus = null;
            Refresh();
        }

        private void RaiseCommandChanges()
        {
            if(EditTypeCommand != null)
                EditTypeCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region "Base Overrides"

        #region "Loading"

        public override void Initialise()
        {
            ManageAction = new SpecialisedObservableCollection<MenuItem>();
            GetMenuItems();
            base.Initialise();
        }

        public override void Refresh(object parameter)
        {
            #region "Status List"

            // Rebuilt on each refresh with three entries: null, true and false.
            StatusList = new Dictionary<string, bool?>();
            StatusList.Add(Constant.NullValue, null);
            StatusList.Add(Constant.TrueValue, true);
            StatusList.Add(Constant.FalseValue, false);

            #endregion

            // Writes the field directly, so no property change notification is raised for
            // IsClearVisible here.
            _isClearVisible = false;

            base.Refresh(parameter);
        }

        protected override MenuItem CreateActions()
        {
            MenuItem menu = new MenuItem();
            // The Edit entry is bound to EditTypeCommand, so it follows CanEditType and appears
            // only with this security permission.
            if (VMService.ModuleService.GetSecurityKey("ProcurementTOM", "8638172C-55F2-4971-88C5-C33F54C3815B").Permission)
            {
                menu.Items.Add(new MenuItem("Edit", "Edit Type", "EditGeometry", EditTypeCommand) { DisplaySize = DisplaySize.NameWithImage});
            }

            return menu;
        }

        #endregion

        #region "Events"

        protected override void OnSelectedItemChanged()
        {
            // Re-evaluates the edit command before the base reacts, so the Edit entry matches the
            // new selection.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        #endregion

        #region "Queries"

        /// <summary>
        /// Get type list
        /// </summary>
        /// <param name="request"></param>
        /// <param name="parameter"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async System.Threading.Tasks.Task<ScrollResult<List<PTOMTypeDetailViewModel>>> GetItems(PagedRequest request, object parameter, System.Threading.CancellationToken token)
        {
            // Paired with RemoveIsBusy in finally, so the busy count is released even on
            // cancellation or error.
            AddIsBusy();
            try
            {
                // The filter values are read at call time. The paging request is not used, and the
                // whole list comes back in one call.
                var data = await VMService.DataService.PurchasingDataserviceAPI.GetTOMTypeList(new GetTOMTypeListRequest()
                {
                    Name = TypeName,
                    IsActive = SelectedStatus
                }, token);

                if (data != null && data.Any())
                {
                    var items = data.Select(x => new PTOMTypeDetailViewModel(x, NavigationContext)).ToList();

                    // For example, if the remembered type has TypeId 7 and the results contain id
                    // 7, that item is selected; otherwise the first item is selected.
                    if (_updatedType != null && items.Any(x => x.Entity.TypeId == _updatedType.TypeId))
                        SelectedItem = items.Where(x => x.Entity.TypeId == _updatedType.TypeId).FirstOrDefault();
                    else 
                        SelectedItem = items.FirstOrDefault();

                    return new ScrollResult<List<PTOMTypeDetailViewModel>>(items, 1, 1, 1, 1);
                }
                else
                {
                    // With no results, the selection is cleared and OnSelectedItemChanged is
                    // called directly so the edit command becomes disabled.
                    SelectedItem = null;
                    OnSelectedItemChanged();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Reached when no data was returned or the request was cancelled.
            return ScrollResult<List<PTOMTypeDetailViewModel>>.EmptyResult();
        }

        #endregion

        public override void Cleanup()
        {
            // Cleanup releases the dictionary, menu and command references so nothing is left
            // holding them after the view model closes.
            if (StatusList != null)
            {
                StatusList.Clear();
                StatusList = null;
            }

            if (_updatedType != null)
                _updatedType = null;

            if (_searchListCommand != null)
                _searchListCommand = null;

            if (ManageAction != null)
            {
                // The menu's own Cleanup runs before the collection is emptied and the reference
                // dropped.
                ManageAction.Cleanup();
                ManageAction.Clear();
                ManageAction = null;
            }
            if (_editTypeCommand != null)
                _editTypeCommand = null;

            _clearSeachCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
