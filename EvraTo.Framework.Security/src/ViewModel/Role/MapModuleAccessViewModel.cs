/*
 * Lets a user grant a role access to modules by moving entries between an available list and a
 * mapped list, then saves the mapped set for that role. Initialise creates both lists and connects
 * them: each list's TransferMapping event calls the other list's UnMapSelectedItems, and selection
 * changes re-evaluate the commands. Refresh must come after Initialise. It reads the role
 * identifier from the navigation parameter, loads the role and its modules in parallel, and sorts
 * the modules into the two lists by HasPermission. It then flags the role's startup module as
 * primary. Saving sends the whole mapped list to the shared API, and on success alerts, clears the
 * dirty state and closes the view.
 */
using EvraTo.Framework.Common.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Data;
using EvraTo.Framework.Security.ViewModel.EntityWrapper;
using MappingDetails = EvraTo.Contracts.Custom.Security.MappingDetails;

namespace EvraTo.Framework.Security.ViewModel.Role
{
  public class MapModuleAccessViewModel : BaseNavigationViewModel
  {
    #region Private Member Declarations

    /// <summary>
    /// Filled in GetModuleDetails with modules whose HasPermission is null or false; this list is
    /// the target of RemoveModuleAccess.
    /// </summary>
    private MappingDetailsCollectionViewModel _availableModuleList;
    /// <summary>
    /// Filled with modules whose HasPermission is true; its entities are exactly what
    /// SaveRoleModulePermission sends.
    /// </summary>
    private MappingDetailsCollectionViewModel _mappedModuleList;
    /// <summary>
    /// Loaded by GetRoleDetails. Its RoleIdentifier is the save target, and its
    /// StartupModuleIdentifier picks the initially primary module.
    /// </summary>
    private RoleDetails _selectedRole;

    private RelayCommand _saveCommand;
    private RelayCommand<IEnumerable> _addModuleAccessCommand;
    private RelayCommand<IEnumerable> _removeModuleAccessCommand;
    private RelayCommand _clearStartupModuleCommand;

    #endregion

    #region Commands

    public MappingDetailsCollectionViewModel AvailableModuleList
    {
      get
      {
        return _availableModuleList;
      }
      set
      {
        Set(() => AvailableModuleList, ref _availableModuleList, value);
      }
    }

    public MappingDetailsCollectionViewModel MappedModuleList
    {
      get
      {
        return _mappedModuleList;
      }
      set
      {
        Set(() => MappedModuleList, ref _mappedModuleList, value);
      }
    }

    public RoleDetails SelectedRole
    {
      get
      {
        return _selectedRole;
      }
      set
      {
        Set(() => SelectedRole, ref _selectedRole, value);
      }
    }

    public RelayCommand SaveCommand
    {
      get
      {
        return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
      }
    }

    public RelayCommand<IEnumerable> AddModuleAccessCommand
    {
      get
      {
        return _addModuleAccessCommand ?? (_addModuleAccessCommand = new RelayCommand<IEnumerable>(AddModuleAccess, CanAddModuleAccess));
      }
    }

    public RelayCommand<IEnumerable> RemoveModuleAccessCommand
    {
      get
      {
        return _removeModuleAccessCommand ?? (_removeModuleAccessCommand = new RelayCommand<IEnumerable>(RemoveModuleAccess, CanRemoveModuleAccess));
      }
    }

    public RelayCommand ClearStartupModuleCommand
    {
      get
      {
        return _clearStartupModuleCommand ?? (_clearStartupModuleCommand = new RelayCommand(ClearStartup, CanClearStartup));
      }
    }

    #endregion

    #region Constructor

    public MapModuleAccessViewModel() : base("Map Module Access", "Map Module Access")
    {
    }

    #endregion

    #region Command Methods

    private bool CanAddModuleAccess(IEnumerable selectedModules)
    {
      // The command parameter is ignored here: enabling depends only on the available list
      // existing, not being busy, and having at least one selected MappingDetailsViewModel.
      return AvailableModuleList != null && !AvailableModuleList.IsBusy && AvailableModuleList.SelectedItems != null && AvailableModuleList.SelectedItems.OfType<MappingDetailsViewModel>().Any();
    }

    private void AddModuleAccess(IEnumerable selectedModules)
    {
      if (MappedModuleList != null)
      {
        // Items are mapped into the mapped list, and the Initialise wiring handles their removal
        // from the available side.
        MappedModuleList.MapSelectedItems(selectedModules);
      }
    }

    private bool CanRemoveModuleAccess(IEnumerable selectedModules)
    {
      return MappedModuleList != null && !MappedModuleList.IsBusy && MappedModuleList.SelectedItems != null && MappedModuleList.SelectedItems.OfType<MappingDetailsViewModel>().Any();
    }

    private void RemoveModuleAccess(IEnumerable selectedModules)
    {
      // The Homepage check comes first, so a selection containing it moves nothing at all, not
      // even its other items.
      if (CanUnMapModule(selectedModules) && AvailableModuleList != null)
      {
        AvailableModuleList.MapSelectedItems(selectedModules);
      }
    }

    private bool CanClearStartup()
    {
      // Enabled only while at least one mapped module is flagged primary.
      return MappedModuleList != null && AvailableModuleList != null && MappedModuleList.Where(x => x.IsPrimary).Any();
    }

    private void ClearStartup()
    {
      Task clearTask = ClearStartupAsync();
    }

    private async Task ClearStartupAsync()
    {
      // Every primary flag is cleared, then the result is saved straight away, so clearing the
      // startup module persists without a separate Save.
      foreach (MappingDetailsViewModel module in MappedModuleList)
      {
        module.IsPrimary = false;
      }

      await SaveRoleModulePermission();
    }

    private bool CanSave()
    {
      return NavigationContext != null && NavigationContext.IsDirty;
    }

    private void Save()
    {
      Task saveTask = SaveRoleModulePermission();
    }

    private bool CanUnMapModule(IEnumerable selectedModules)
    {
      // The name is compared exactly with "Homepage". This method is also the available list's
      // CheckCanUnMap handler. Example: a selection of Reports and Homepage gives an alert and
      // false.
      if (selectedModules != null && selectedModules.OfType<MappingDetailsViewModel>().Any(x => x.Name == "Homepage"))
      {
        VMService.DialogService.Alert("Homepage module cannot be removed.");
        return false;
      }

      return true;
    }

    #endregion

    #region Private Methods

    private async Task SaveRoleModulePermission()
    {
      this.ReleaseCurrentCancelationToken();
      CancellationToken cancelToken = this.GetCurrentCancellationToken();

      List<MappingDetails> roleModules = new List<MappingDetails>();
      if (MappedModuleList != null && MappedModuleList.Any())
      {
        // Only mapped modules are sent; with none mapped, PermissionsData is an empty list.
        roleModules.AddRange(MappedModuleList.Select(roleModule => roleModule.Entity).ToList());
      }
      // Paired with RemoveIsBusy in the finally block, so the busy count drops on success,
      // cancellation and failure.
      AddIsBusy();
      try
      {
        var result = await VMService.DataService.SSSharedAPI.SaveModulesForRole(new MappingDetailsRequest()
        {
          Identifier = SelectedRole.RoleIdentifier,
          PermissionsData = roleModules
        }, cancelToken);
      }
      catch (OperationCanceledException)
      {
        // Cancellation returns without an alert and leaves the dirty state, so Save stays enabled.
        return;
      }
      catch (Exception)
      {
        // Any other failure alerts and returns before ClearIsDirty, keeping the unsaved changes
        // and the open view.
        VMService.DialogService.AlertOnUI("Module role permission could not be saved.");
        return;
      }
      finally
      {
        RemoveIsBusy();
      }
      // This runs only after the save completed, so the success alert and the close follow a
      // completed save.
      VMService.DialogService.AlertOnUI("Module role permission saved successfully.");
      ClearIsDirty();
      CloseAfterSave();
    }

    private async Task GetRoleDetails(string selectedRole, CancellationToken cancelToken)
    {
      // Runs concurrently with GetModuleDetails in Refresh, both sharing one token.
      SelectedRole = await VMService.DataService.SSSharedAPI.GetRoleByIdentifier(new AccessRoleRequest() { RoleIdentifier = selectedRole }, cancelToken);
    }

    private async Task GetModuleDetails(string selectedRole, CancellationToken cancelToken)
    {
      List<MappingDetails> modules = await VMService.DataService.SSSharedAPI.GetModuleDetailsByRole(new AccessRoleRequest() { RoleIdentifier = selectedRole }, cancelToken);
      if (modules != null && modules.Any())
      {
        // Example: modules with HasPermission true, null and false give one mapped entry and two
        // available ones. Only mapped entries get the MappingDetailChanged callback.
        AvailableModuleList.AddRange(modules.Where(x => x.HasPermission == null || x.HasPermission == false).Select(x => new MappingDetailsViewModel(x, NavigationContext)).ToList());
        MappedModuleList.AddRange(modules.Where(x => x.HasPermission == true).Select(x => new MappingDetailsViewModel(x, NavigationContext, MappingDetailChanged, false)).ToList());
      }
    }

    private void MappingDetailChanged(MappingDetails details)
    {
      // Keeps at most one primary module. Setting B primary while A is primary clears A, since
      // only entries with a different Identifier are reset.
      if (details.IsPrimary)
      {
        foreach (MappingDetailsViewModel moduleViewModel in MappedModuleList.Where(x => x.Identifier != details.Identifier))
        {
          moduleViewModel.IsPrimary = false;
        }

        RaiseCommandChanges();
      }
    }

    #endregion

    protected override void Initialise()
    {
      AvailableModuleList = new MappingDetailsCollectionViewModel(NavigationContext);
      MappedModuleList = new MappingDetailsCollectionViewModel(NavigationContext);
      // Each list's transfer clears the moved items from the opposite list, keeping the two lists
      // in step.
      AvailableModuleList.TransferMapping += MappedModuleList.UnMapSelectedItems;
      MappedModuleList.TransferMapping += AvailableModuleList.UnMapSelectedItems;
      AvailableModuleList.OnSelectedItemsChanged += this.RaiseCommandChanges;
      MappedModuleList.OnSelectedItemsChanged += this.RaiseCommandChanges;
      // Only the available list asks CanUnMapModule, matching the Homepage check in
      // RemoveModuleAccess.
      AvailableModuleList.CheckCanUnMap += CanUnMapModule;
    }

    protected override async void Refresh(object parameter)
    {
      if (parameter != null)
      {
        if (parameter is Dictionary<string, object> input && input.Any())
        {
          // The role identifier is read from the "SelectedId" entry of the dictionary parameter.
          string selectedRole = input["SelectedId"].ToString();
          AddIsBusy();
          this.ReleaseCurrentCancelationToken();
          CancellationToken cancelToken = CreateCurrentCancelationToken();
          try
          {
            await Task.WhenAll(GetRoleDetails(selectedRole, cancelToken), GetModuleDetails(selectedRole, cancelToken)).WithCatchCancellation();

            if (SelectedRole != null && !string.IsNullOrEmpty(SelectedRole.StartupModuleIdentifier))
            {
              // Done after both loads finish, because it needs both the role and the filled mapped
              // list.
              MappingDetailsViewModel startupModule = MappedModuleList.Where(x => x.Identifier == SelectedRole.StartupModuleIdentifier).FirstOrDefault();
              if (startupModule != null)
                startupModule.IsPrimary = true;
            }

            if (MappedModuleList != null && MappedModuleList.Any())
            {
              // Runs after the startup module is flagged, so that flag is already set when each
              // module's SetStartMarkDirty is called.
              MappedModuleList.ToList().ForEach(x => x.SetStartMarkDirty());
            }
          }
          catch (OperationCanceledException)
          { }
          catch (Exception)
          {
            VMService.DialogService.AlertOnUI("Role details could not be loaded.");
          }
          // Placed after both catch blocks, so it runs on success and on handled errors alike.
          RemoveIsBusy();
        }
      }
      // Called for every parameter, including null or an empty dictionary.
      base.Refresh(parameter);
    }

    public override void RaiseCommandChanges()
    {
      // Each check skips commands never requested, since their properties create them lazily.
      if (_saveCommand != null)
      {
        _saveCommand.RaiseCanExecuteChanged();
      }

      if (_addModuleAccessCommand != null)
      {
        _addModuleAccessCommand.RaiseCanExecuteChanged();
      }

      if (_removeModuleAccessCommand != null)
      {
        _removeModuleAccessCommand.RaiseCanExecuteChanged();
      }

      if (_clearStartupModuleCommand != null)
      {
        _clearStartupModuleCommand.RaiseCanExecuteChanged();
      }
      base.RaiseCommandChanges();
    }

    public override void Cleanup()
    {
      // Unhooks this view model's handlers and cleans each list before dropping references.
      if (AvailableModuleList != null)
      {
        AvailableModuleList.CheckCanUnMap -= CanUnMapModule;
        AvailableModuleList.OnSelectedItemsChanged -= this.RaiseCommandChanges;
        AvailableModuleList.Cleanup();
      }
      if (MappedModuleList != null)
      {
        MappedModuleList.OnSelectedItemsChanged -= this.RaiseCommandChanges;
        MappedModuleList.Cleanup();
      }
      AvailableModuleList = null;
      MappedModuleList = null;
      SelectedRole = null;
      _saveCommand = null;
      _addModuleAccessCommand = null;
      _removeModuleAccessCommand = null;
    }
  }
}
