/*
 * Edits which roles are mapped to one category, using two drag-drop role lists: available and
 * mapped. RefreshAsync takes a dictionary holding a category id and an action, loads the category
 * detail, points both lists at that category and fills them. It then links each list's transfer
 * action to the other list's unmap and hooks change events so the commands refresh. Map and unmap
 * move selected roles into the target list and mark the view dirty. Save sends the mapped role
 * ids, then clears dirty flags, broadcasts the category and a null role through the Messenger, and
 * closes; Cleanup unhooks the same handlers before releasing the lists.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.TOM.StandardMessage;


namespace EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer.MapRoleToCategory
{
    public class MapRolesToCategoryViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the callback passed under the "Action" key in RefreshAsync's parameter.
        /// </summary>
        private Action<PtomcategoryDetailMain> _refreshRoleList;

        #region ===============================================================variable===============================================================


        /// <summary>
        /// Filled by RefreshAsync from the detail call; its id and fields go into the save request
        /// and the broadcast.
        /// </summary>
        private CategoryDetailViewModel _category;
        private DragDropRoleCollectionViewModel _availableRoles;
        private DragDropRoleCollectionViewModel _mappedRoles;
        private RelayCommand<IEnumerable> _mapRolesCommand;
        private RelayCommand<IEnumerable> _unmapRolesCommand;
        private RelayCommand _saveCommand;

        #endregion ===============================================================variable===============================================================
        public CategoryDetailViewModel Category
        {
            get { return _category; }
            set { Set(() => Category, ref _category, value); }
        }

        public DragDropRoleCollectionViewModel AvailableRoles
        {
            get { return _availableRoles; }
            set
            {
                // All three commands read both lists in their CanExecute checks, so replacing a
                // list makes them re-evaluate.
                if (Set(() => AvailableRoles, ref _availableRoles, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public DragDropRoleCollectionViewModel MappedRoles
        {
            get { return _mappedRoles; }
            set
            {
                if (Set(() => MappedRoles, ref _mappedRoles, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public MapRolesToCategoryViewModel() : base("Map Roles", "Map Roles", null)
        {
            // In design mode empty lists are created so designer bindings have targets; at run
            // time Initialise creates them.
            if (IsInDesignMode)
            {
                MappedRoles = new DragDropRoleCollectionViewModel(NavigationContext);
                AvailableRoles = new DragDropRoleCollectionViewModel(NavigationContext);
            }
        }

        public RelayCommand<IEnumerable> MapRolesCommand
        {
            // The command parameter is not used to decide whether the command is enabled; only the
            // available list's selection is checked.
            get { return _mapRolesCommand ?? (_mapRolesCommand = new RelayCommand<IEnumerable>(MapRolesToCategory, CanMapRolesToCategory)); }
        }

        public RelayCommand<IEnumerable> UnmapRolesCommand
        {
            get { return _unmapRolesCommand ?? (_unmapRolesCommand = new RelayCommand<IEnumerable>(UnmapRolesFromCategory, CanUnmapRolesFromCategory)); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// Reads the lists' own dirty flags, not this view model's, so moving roles between the
        /// lists is what enables Save.
        /// </summary>
        private bool CanSave()
        {
            return AvailableRoles != null && MappedRoles != null && (MappedRoles.IsDirty || AvailableRoles.IsDirty);
        }

        private void Save()
        {
            // Not awaited; the command returns while the save runs.
            Task task = SaveMappedRole();
        }

        private async Task SaveMappedRole()
        {
            // An empty mapped list is rejected with an error instead of being sent.
            if (MappedRoles.Any())
            {
                List<string> roleIds = new List<string>();
                bool response = false;
                // The ids of every role in the mapped list are sent, not just the ones that
                // changed.
                roleIds = MappedRoles.Select(x => x.TroId).ToList();
                AddIsBusy();

                try
                {
                    MapTOMRoleListToCategoryRequest request = new MapTOMRoleListToCategoryRequest()
                    {
                        RoleIds = roleIds,
                        CategoryId = Category.CategoryId
                    };
                    response = await VMService.DataService.PurchasingDataserviceAPI.MapTOMRoleListToCategory(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // In finally, so the busy count drops even if the call is cancelled or throws.
                    RemoveIsBusy();
                }

                // response stays false after a cancel or a false reply, and then the dirty flags
                // stay set and the view stays open.
                if (response)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, $"Role(s) mapped successfully.");

                    //Mandatory clear is dirty for sfd save popup not display. Take note for future canclose popup logic
                    AvailableRoles.ToList().ForEach(x => x.ClearIsDirty());
                    // CanSave reads these list flags, so clearing them disables Save.
                    AvailableRoles.ClearIsDirty();
                    MappedRoles.ClearIsDirty();
                    MappedRoles.ToList().ForEach(x => x.ClearIsDirty());
                    ClearIsDirty();
                    //RefreshRoleListAction
                    Messenger.Default.Send(new PtomcategoryDetailMain
                    {
                        CatId = Category.CategoryId,
                        CatParentId = Category.ParentCategoryId,
                        Level = Category.CategoryLevel,
                        Name = Category.CategoryName,
                        Status = Category.IsActive
                    });

                    // The category record goes out first, then a null PTOMRoleDetail; each reaches
                    // the recipients registered for its own type.
                    Messenger.Default.Send<PTOMRoleDetail>(null); // Send a null for api call if mapping new record / existing record add in
                    CloseAfterSave();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, $"At least one role should be mapped.");
            }
        }

        /// <summary>
        /// Adds the selected roles to the mapped list; when that list is null, nothing moves and
        /// the view is not marked dirty.
        /// </summary>
        private void MapRolesToCategory(IEnumerable selectedRoles)
        {
            if (MappedRoles != null)
            {
                MappedRoles.MapItems(selectedRoles);
                AddIsDirty();
            }
        }

        private bool CanMapRolesToCategory(IEnumerable selectedRoles)
        {
            // Enabled only when at least one PTOMRoleDetailViewModel is selected in the available
            // list.
            return AvailableRoles != null && AvailableRoles.SelectedItems != null && AvailableRoles.SelectedItems.OfType<PTOMRoleDetailViewModel>().Any();
        }

        /// <summary>
        /// Moves the selected roles back into the available list; when that list is null, nothing
        /// moves.
        /// </summary>
        private void UnmapRolesFromCategory(IEnumerable selectedRoles)
        {
            if (AvailableRoles != null)
            {
                AvailableRoles.MapItems(selectedRoles);
                AddIsDirty();
            }
        }

        private bool CanUnmapRolesFromCategory(IEnumerable selectedRoles)
        {
            // Enabled only when at least one PTOMRoleDetailViewModel is selected in the mapped
            // list.
            return MappedRoles != null && MappedRoles.SelectedItems != null && MappedRoles.SelectedItems.OfType<PTOMRoleDetailViewModel>().Any();
        }

        /// <summary>
        /// Adding or removing roles in either list can change whether map, unmap and save are
        /// allowed.
        /// </summary>
        private void AvailableRoles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void MappedRoles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            // RefreshAsync calls these lists without null checks, so they must exist before it
            // runs.
            MappedRoles = new DragDropRoleCollectionViewModel(NavigationContext);
            AvailableRoles = new DragDropRoleCollectionViewModel(NavigationContext);

            base.Initialise();
        }

        public override void RaiseCommandChanges()
        {
            if (MapRolesCommand != null)
            {
                MapRolesCommand.RaiseCanExecuteChanged();
            }

            if (UnmapRolesCommand != null)
            {
                UnmapRolesCommand.RaiseCanExecuteChanged();
            }

            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }


        /// <summary>
        /// The parameter must be a Dictionary&lt;string, object&gt; holding "CategoryId" and
        /// "Action". With another type, input is null and the lookup throws a
        /// NullReferenceException; a missing key throws a KeyNotFoundException.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;

                string catId = input["CategoryId"] as string;
                _refreshRoleList = (Action<PtomcategoryDetailMain>)input["Action"];

                AddIsBusy(); 
                try
                {
                    // The previous token is released without being cancelled, and this load gets a
                    // fresh token.
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancellationToken = GetCurrentCancellationToken();

                    try
                    {
                        CategoryDetail data = await VMService.DataService.PurchasingDataserviceAPI.GetCategoryDetailById(catId, cancellationToken);
                        Category = new CategoryDetailViewModel(data, NavigationContext);
                    }
                    catch (OperationCanceledException)
                    {
                        // Returning here still runs the outer finally, but the lists stay unfilled
                        // and no handlers are attached.
                        return;
                    }

                    // Category is set here; a cancelled detail load has returned above.
                    AvailableRoles.SetParameter(Category.CategoryId);
                    // Both lists are scoped to the loaded category before either one is filled.
                    MappedRoles.SetParameter(Category.CategoryId);

                    // The available roles are loaded before the mapped roles, one after the other.
                    await AvailableRoles.GetAvailableRolesAsync();
                    await MappedRoles.GetMappedRolesAsync();

                    if (AvailableRoles != null && MappedRoles != null)
                    {
                        //Command use to update above listing
                        AvailableRoles.TransferItemsAction += MappedRoles.UnMapselectedItems;
                        // Links the lists in both directions: each list's transfer action calls
                        // UnMapselectedItems on the other list. Each call of RefreshAsync adds
                        // these handlers again, because += appends a handler even when it is
                        // already attached.
                        MappedRoles.TransferItemsAction += AvailableRoles.UnMapselectedItems;
                        MappedRoles.OnSelectedItemsChanged += RaiseCommandChanges;
                        MappedRoles.CollectionChanged += MappedRoles_CollectionChanged;
                        AvailableRoles.CollectionChanged += AvailableRoles_CollectionChanged;
                        AvailableRoles.OnSelectedItemsChanged += RaiseCommandChanges;
                    }
                }
                finally
                {
                    // In a finally block, so an exception after AddIsBusy still lowers the busy count.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Handlers are removed before each list is cleaned up, and both lists are nulled only
        /// after both blocks have run.
        /// </summary>
        public override void Cleanup()
        {
            if (Category != null)
            {
                Category.Cleanup();
                Category = null;
            }

            if (AvailableRoles != null)
            {
                // MappedRoles is still assigned here, so this removes the same handler that
                // RefreshAsync added.
                AvailableRoles.TransferItemsAction -= MappedRoles.UnMapselectedItems;
                AvailableRoles.CollectionChanged -= AvailableRoles_CollectionChanged;
                AvailableRoles.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableRoles.Cleanup();
            }

            if (MappedRoles != null)
            {
                MappedRoles.TransferItemsAction -= AvailableRoles.UnMapselectedItems;
                MappedRoles.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedRoles.CollectionChanged -= MappedRoles_CollectionChanged;
                MappedRoles.Cleanup();
            }

            // These go through the notifying setters, so the commands re-evaluate once more.
            AvailableRoles = null;
            MappedRoles = null;

            // Nulling the fields makes the command getters build new commands on their next use.
            _mapRolesCommand = null;
            _unmapRolesCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }
    }
}
