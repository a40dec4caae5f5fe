/*
 * Runs a screen that maps categories to one role. Refresh reads the role id from its parameter,
 * loads the role detail, and builds two CategoryDragDropCollectionViewModel lists: available and
 * mapped. After loading, each list's TransferItemsAction is wired to the other's
 * UnMapselectedItems, so mapping items into one list removes them from the other. Selection and
 * collection changes re-evaluate the three commands. Save sends the ids of every mapped category
 * to the data service; on success it clears the dirty flags, broadcasts the role entity and
 * closes. Cleanup detaches this wiring before releasing the lists.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.ViewModel.BaseViewModel;
using MessageType = EvraTo.Framework.Common.Model.MessageType;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.MapCategoriesToRole;

public class MapCategoriesToRoleViewModel : BaseNavigationViewModel
{
    #region Private Properties
    private PTOMRoleDetailViewModel _selectedRole;
    private CategoryDragDropCollectionViewModel _availableCategories;
    private CategoryDragDropCollectionViewModel _mappedCategories;
    private string _roleId;
    #endregion Private Properties

    #region Public Properties
    public PTOMRoleDetailViewModel SelectedRole { get => _selectedRole; set => Set(() => SelectedRole, ref _selectedRole, value); }
    public CategoryDragDropCollectionViewModel AvailableCategories
    {
        get => _availableCategories;
        set
        {
            // Assigning a new list re-evaluates whether the commands can run, since their checks
            // read this property.
            if (Set(() => AvailableCategories, ref _availableCategories, value))
            {
                RaiseCommandChanges();
            }
        }
    }
    public CategoryDragDropCollectionViewModel MappedCategories
    {
        get => _mappedCategories;
        set
        {
            if (Set(() => MappedCategories, ref _mappedCategories, value))
            {
                RaiseCommandChanges();
            }
        }
    }
    #endregion Public Properties

    public MapCategoriesToRoleViewModel() : base("Map Category", "Map Category")
    {
        if (IsInDesignMode)
	    {
            SelectedRole.RoleName = "Test";
            AvailableCategories = new CategoryDragDropCollectionViewModel(NavigationContext);
            MappedCategories = new CategoryDragDropCollectionViewModel(NavigationContext);
            AvailableCategories.GetAvailableCategoryListAsync();
            MappedCategories.GetMappedCategoryListAsync();
        }
    }
    
    #region Relay Commands
    private RelayCommand<IEnumerable> _mapCategoryCommand;
    public RelayCommand<IEnumerable> MapCategoryCommand
    {
        // The command is created lazily on first read.
        get { return _mapCategoryCommand ?? (_mapCategoryCommand = new RelayCommand<IEnumerable>(MapCategory, CanMapCategory)); }
    }
    private RelayCommand<IEnumerable> _unMapCategoryCommand;
    public RelayCommand<IEnumerable> UnMapCategoryCommand
    {
        get { return _unMapCategoryCommand ?? (_unMapCategoryCommand = new RelayCommand<IEnumerable>(UnMapCategory, CanUnMapCategory)); }
    }
    private RelayCommand _saveCommand;
    public RelayCommand SaveCommand
    {
        get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
    }
    #endregion Relay Commands

    /// <summary>
    /// Loads the role detail into SelectedRole; any earlier token is released before a new one is
    /// made for this call.
    /// </summary>
    private async Task GetRoleById(string roleId)
    {
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        try
        {
            PTOMRoleDetail data = await VMService.DataService.PurchasingDataserviceAPI.GetTOMRoleDetailById(roleId, CreateCurrentCancelationToken());
            if (data != null)
            {
                SelectedRole = new PTOMRoleDetailViewModel(NavigationContext) { Entity = data };
            }
            else
            {
                // A null result still yields a SelectedRole that wraps an empty entity, so Save
                // has an object to read TroId from.
                SelectedRole = new PTOMRoleDetailViewModel(NavigationContext) { Entity = new PTOMRoleDetail() }; ;
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }
    }

    private bool CanMapCategory(IEnumerable selectedCategory)
    {
        // The parameter is not consulted; the command is enabled only while the available list
        // exists, is not loading, and has at least one selected category view model.
        return AvailableCategories != null && 
               !AvailableCategories.IsBusy &&
               AvailableCategories.SelectedItems != null && 
               AvailableCategories.SelectedItems.OfType<PtomcategoryDetailMainViewModel>().Any();
    }

    private void MapCategory(IEnumerable selectedCategory)
    {
        if (MappedCategories != null)
        {
            // Adding to the mapped list also fires its TransferItemsAction, which removes the same
            // items from the available list.
            MappedCategories.MapItems(selectedCategory);
            AddIsDirty();
        }
    }

    private bool CanUnMapCategory(IEnumerable selectedCategory)
    {
        return MappedCategories != null && 
               !MappedCategories.IsBusy &&
               MappedCategories.SelectedItems != null && 
               MappedCategories.SelectedItems.OfType<PtomcategoryDetailMainViewModel>().Any();
    }

    private void UnMapCategory(IEnumerable selectedCategory)
    {
        if (MappedCategories != null)
        {
            // Mapping the items into the available list fires its TransferItemsAction, which
            // removes them from the mapped list.
            AvailableCategories.MapItems(selectedCategory);
            AddIsDirty();
        }
    }

    private void Save()
    {
        // The task is started and not awaited, so the command returns before the server answers;
        // the busy flag covers the wait.
        _ = MappedCategory();
    }

    private async Task MappedCategory()
    {
        // An empty mapped list never reaches the service; only a warning is shown.
        if (MappedCategories.Any())
        {
            List<string> categoryIds = new List<string>();
            bool response = false;
            foreach(var category in MappedCategories)
            {
                // The ids of all categories currently in the mapped list are sent, not only those
                // moved in this session; three mapped items send three ids.
                categoryIds.Add(category.CatId);
            }
            AddIsBusy();
            try
            {
                var request = new MapTOMCategoryListToRoleRequest
                {
                    RoleId = SelectedRole.TroId,
                    CategoryIds = categoryIds
                };
                // A cancelled call returns below, so no message is shown and the screen stays
                // open.
                response = await VMService.DataService.PurchasingDataserviceAPI.MapTOMCategoryListToRole(request, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            // A false response leaves all dirty flags set and the screen open, so Save stays
            // enabled.
            if (response == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Category(s) mapped successfully.");
                categoryIds.Clear();
                categoryIds = null;
                // Both lists and this view model are reset, so CanSave turns false.
                AvailableCategories.ClearIsDirty();
                MappedCategories.ClearIsDirty();
                ClearIsDirty();
                // Listeners receive the saved role entity and then a message with a null category
                // before the screen closes.
                if (SelectedRole != null)
                {
                    //send message with the vm entity
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(SelectedRole.Entity);
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<PtomcategoryDetailMain>(null);
                }
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Category(s) mapping failed.");
            }
        }
        else
        {
            VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one category should be mapped.");
        }
    }

    private bool CanSave()
    {
        if (AvailableCategories != null)
		{
            // Save is enabled only when both lists exist and at least one has been changed through
            // MapItems.
            return MappedCategories != null && (MappedCategories.IsDirty || AvailableCategories.IsDirty);
        }
        return false;
    }
    private void AvailableCategories_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Any add or remove in either list re-evaluates the command states.
        RaiseCommandChanges();
    }
    private void MappedCategories_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        RaiseCommandChanges();
    }

    #region Override Methods
    protected override async void Refresh(object parameter)
    {
        if (parameter != null)
        {
            AddIsBusy();
            // The parameter is expected to be a dictionary holding the role id under the key
            // "RoleId".
            var param = parameter as Dictionary<string, object>;

            _roleId = param["RoleId"] as string;

            // The role lookup starts here without being awaited, so it runs alongside the two list
            // loads below and sets SelectedRole whenever it finishes.
            Task dataTask = GetRoleById(_roleId);

            // New lists replace any from an earlier refresh, and each setter re-evaluates the
            // commands.
            AvailableCategories = new CategoryDragDropCollectionViewModel(NavigationContext);
            MappedCategories = new CategoryDragDropCollectionViewModel(NavigationContext);

            AvailableCategories.SetParameter(_roleId);
            // The available list loads fully before the mapped list starts.
            await AvailableCategories.GetAvailableCategoryListAsync();
            MappedCategories.SetParameter(_roleId);
            await MappedCategories.GetMappedCategoryListAsync();

            if (AvailableCategories != null && MappedCategories != null)
            {
                // Handlers are attached only after both loads, so the initial AddRange calls raise
                // no command updates through them.
                AvailableCategories.TransferItemsAction += MappedCategories.UnMapselectedItems;
                MappedCategories.TransferItemsAction += AvailableCategories.UnMapselectedItems;

                MappedCategories.OnSelectedItemsChanged += RaiseCommandChanges;
                MappedCategories.CollectionChanged += MappedCategories_CollectionChanged;

                AvailableCategories.CollectionChanged += AvailableCategories_CollectionChanged;
                AvailableCategories.OnSelectedItemsChanged += RaiseCommandChanges;
            }
            base.Refresh(parameter);
            // The busy flag raised at the start is removed only after both lists are loaded and
            // wired.
            RemoveIsBusy();
        }
    }

    public override void RaiseCommandChanges()
    {
        // Each command re-runs its can-execute check so that bound controls enable or disable.
        MapCategoryCommand?.RaiseCanExecuteChanged();
        UnMapCategoryCommand?.RaiseCanExecuteChanged();
        SaveCommand?.RaiseCanExecuteChanged();
        base.RaiseCommandChanges();
    }
    #endregion Override Methods
    #region Memory Management
    public override void Cleanup()
    {
		if (AvailableCategories != null)
		{
            // Each handler is removed from its list before that list's Cleanup runs and before the
            // properties are set to null below.
            AvailableCategories.TransferItemsAction -= MappedCategories.UnMapselectedItems;
            AvailableCategories.CollectionChanged -= AvailableCategories_CollectionChanged;
            AvailableCategories.OnSelectedItemsChanged -= RaiseCommandChanges;
            AvailableCategories.Cleanup();
        }
        if (MappedCategories != null)
        {
            MappedCategories.TransferItemsAction -= AvailableCategories.UnMapselectedItems;
            MappedCategories.CollectionChanged -= MappedCategories_CollectionChanged;
            MappedCategories.OnSelectedItemsChanged -= RaiseCommandChanges;
            MappedCategories.Cleanup();
        }
		if (_mapCategoryCommand != null)
		{
            _mapCategoryCommand = null;
        }
        if (_unMapCategoryCommand != null)
        {
            _unMapCategoryCommand = null;
        }
        if (_saveCommand != null)
        {
            _saveCommand = null;
        }
        if (SelectedRole != null)
        {
            SelectedRole = null;
        }
        // Setting the lists to null goes through the property setters, which re-evaluate the
        // commands.
        MappedCategories = null;
        AvailableCategories = null;
        base.Cleanup();
    }
    #endregion Memory Management
}
