/*
 * Lets a user choose which roles have access to one module, using two MappingCollectionViewModel
 * lists: available roles (HasPermission false or null) and mapped roles (HasPermission true).
 * Initialise must run before Refresh, because Refresh fills the lists Initialise creates. Refresh
 * reads the module id and name from a navigation dictionary and loads role details from the shared
 * API. The add and remove commands pass the current selection to the opposite list's
 * MapSelectedItems, and the TransferMapping events link each list to the other's
 * UnMapSelectedItems. Save sends the entity of every mapped role for the module, and on success
 * clears dirty state and closes.
 */
using EvraTo.Framework.Common.Extensions;
using GalaSoft.MvvmLight.Command;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Data;

namespace EvraTo.Framework.Security.ViewModel.ApplicationModule
{
    public class MapRoleRightsViewModel : BaseNavigationViewModel
    {
        #region private fields
        /// <summary>
        /// Module id taken from the navigation parameter in Refresh and sent as ModuleIdentifier on
        /// save; it is null until Refresh runs.
        /// </summary>
        private string _selectedModuleIdentifier;
        private string _moduleName;
        private bool _isHomePageModule;
        private MappingCollectionViewModel _availableRoleRights;
        private MappingCollectionViewModel _mappedRoleRights;
        private RelayCommand<IEnumerable> _addRoleAccessCommand;
        private RelayCommand<IEnumerable> _removeRoleAccessCommand;
        private RelayCommand _saveCommand;
        #endregion

        #region properties
        public string ModuleName
        {
            get { return _moduleName; }
            set { Set(() => ModuleName, ref _moduleName, value); }
        }

        /// <summary>
        /// True only when the module name equals "Homepage" exactly, compared case-sensitively;
        /// CheckCanUnMapRole then shows an alert and returns false.
        /// </summary>
        public bool IsHomePageModule
        {
            get { return _isHomePageModule; }
            set { Set(() => IsHomePageModule, ref _isHomePageModule, value); }
        }

        /// <summary>
        /// Roles without permission for the module; created in Initialise and set to null by
        /// Cleanup, so every use checks for null.
        /// </summary>
        public MappingCollectionViewModel AvailableRoleRights
        {
            get { return _availableRoleRights; }
            set { Set(() => AvailableRoleRights, ref _availableRoleRights, value); }
        }

        public MappingCollectionViewModel MappedRoleRights
        {
            get { return _mappedRoleRights; }
            set { Set(() => MappedRoleRights, ref _mappedRoleRights, value); }
        }

        public RelayCommand<IEnumerable> AddRoleAccessCommand
        {
            get
            {

                // Created on first access; Cleanup nulls the field, so a later access builds a new
                // command.
                return _addRoleAccessCommand ?? (_addRoleAccessCommand = new RelayCommand<IEnumerable>(AddRoleAccess, CanAddRoleAccess));
            }
        }

        public RelayCommand<IEnumerable> RemoveRoleAccessCommand
        {
            get
            {
                return _removeRoleAccessCommand ?? (_removeRoleAccessCommand = new RelayCommand<IEnumerable>(RemoveRoleAccess, CanRemoveRoleAccess));
            }
        }
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region constructors
        /// <summary>
        /// In design mode a sample module name is set so the designer has text without a navigation
        /// parameter.
        /// </summary>
        public MapRoleRightsViewModel() : base("Map Role Rights", "Map Role Rights", new ResourceIcon(""))
        {
            if (IsInDesignMode)
            {
                ModuleName = "Test Module";
            }
        }
        #endregion
        #region commands

        /// <summary>
        /// The parameter is ignored; the command is enabled only when the available list exists, is
        /// not busy and has at least one MappingDetailsViewModel selected, so a selection of other
        /// item types keeps it disabled.
        /// </summary>
        private bool CanAddRoleAccess(IEnumerable selectedRoles)
        {
            return AvailableRoleRights != null && !AvailableRoleRights.IsBusy && AvailableRoleRights.SelectedItems != null && AvailableRoleRights.SelectedItems.OfType<MappingDetailsViewModel>().Any();
        }

        /// <summary>
        /// The mapped list maps the passed selection; the null-conditional makes this do nothing
        /// after Cleanup.
        /// </summary>
        private void AddRoleAccess(IEnumerable selectedParts)
        {
            MappedRoleRights?.MapSelectedItems(selectedParts);
        }

        private bool CanRemoveRoleAccess(IEnumerable selectedRoles)
        {
            return MappedRoleRights != null && !MappedRoleRights.IsBusy && MappedRoleRights.SelectedItems != null && MappedRoleRights.SelectedItems.OfType<MappingDetailsViewModel>().Any();
        }

        /// <summary>
        /// The reverse direction of AddRoleAccess: the available list maps the selection.
        /// </summary>
        private void RemoveRoleAccess(IEnumerable selectedRoles)
        {
            AvailableRoleRights?.MapSelectedItems(selectedRoles);
        }

        /// <summary>
        /// Enabled when either list has unsaved changes; both lists must exist, so it is false
        /// after Cleanup.
        /// </summary>
        private bool CanSave()
        {
            return MappedRoleRights != null && AvailableRoleRights != null && (MappedRoleRights.IsDirty || AvailableRoleRights.IsDirty);
        }

        /// <summary>
        /// This is async void, so an exception thrown by the save is not observed by the caller.
        /// ClearIsDirty and CloseAfterSave run only when the save succeeded.
        /// </summary>
        private async void Save()
        {
            bool result = await SaveMapRoleRights();
            if (result)
            {
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Returns true only when the API reports success; a cancelled call leaves result false, so
        /// the user sees the error alert and Save skips ClearIsDirty and CloseAfterSave.
        /// </summary>
        private async Task<bool> SaveMapRoleRights()
        {
            var result = false;
            List<MappingDetails> requestList = new List<MappingDetails>();
            // The request carries the full mapped set, not only the changes; for example, three
            // mapped roles send three MappingDetails entities.
            foreach (var roleRghts in MappedRoleRights)
            {
                requestList.Add(roleRghts.Entity);
            }
            AddIsBusy();
            // Any earlier current token is released and a fresh one is created for this call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                result = await VMService.DataService.SSSharedAPI.SaveRolesForModule(new SaveRolesForModuleRequest
                {
                    ModuleIdentifier = _selectedModuleIdentifier,
                    RolesRequest = requestList
                }, token).WithCatchCancellation();

            }
            catch (System.OperationCanceledException) { }
            // The busy count is decremented after the call whether it succeeded or was cancelled,
            // matching AddIsBusy above.
            RemoveIsBusy();
            if (result)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Message, "Role mapped successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Could not map roles.");
            }
            return result;
        }

        /// <summary>
        /// Handler for the available list's CheckCanUnMap event; for the homepage module it alerts
        /// and returns false, and for any other module it returns true.
        /// </summary>
        private bool CheckCanUnMapRole(IEnumerable selectedRoles)
        {
            if (IsHomePageModule)
            {
                VMService.DialogService.Alert("Roles mapped to homepage module cannot be removed.");
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Creates both lists and links them; Refresh loads nothing into the lists unless they
        /// already exist.
        /// </summary>
        protected override void Initialise()
        {
            AvailableRoleRights = new MappingCollectionViewModel(NavigationContext);
            MappedRoleRights = new MappingCollectionViewModel(NavigationContext);

            // A transfer raised by one list is carried out on the other through its
            // UnMapSelectedItems.
            AvailableRoleRights.TransferMapping += MappedRoleRights.UnMapSelectedItems;
            MappedRoleRights.TransferMapping += AvailableRoleRights.UnMapSelectedItems;
            AvailableRoleRights.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedRoleRights.OnSelectedItemsChanged += RaiseCommandChanges;
            AvailableRoleRights.CheckCanUnMap += CheckCanUnMapRole;
        }

        /// <summary>
        /// Re-evaluates all three commands; runs when either list's selection changes and after a
        /// load.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            AddRoleAccessCommand.RaiseCanExecuteChanged();
            RemoveRoleAccessCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Precondition: parameter must be a Dictionary&lt;string, object&gt; with the keys
        /// SelectedId and SelectedModuleName, otherwise input is null or the lookup throws before
        /// loading starts.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            var input = parameter as Dictionary<string, object>;
            _selectedModuleIdentifier = input["SelectedId"].ToString();
            ModuleName = input["SelectedModuleName"].ToString();
            IsHomePageModule = ModuleName == "Homepage";
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                var result = await VMService.DataService.SSSharedAPI.GetRoleDetailsByModule(_selectedModuleIdentifier, token).WithCatchCancellation();

                if (result != null && result.Any() && AvailableRoleRights != null && MappedRoleRights != null)
                {
                    // A null HasPermission counts as not granted, so roles with true, false and
                    // null split into one mapped and two available.
                    AvailableRoleRights.AddRange(result.Where(x => (x.HasPermission == null || x.HasPermission == false)).Select(x => new MappingDetailsViewModel(x, NavigationContext)).ToList());
                    MappedRoleRights.AddRange(result.Where(x => x.HasPermission == true)
                        .Select(x => new MappingDetailsViewModel(x, NavigationContext)).ToList());
                }
                // Skipped when the load is cancelled, so the base refresh and the command update
                // follow only a completed load.
                base.Refresh(parameter);
                RaiseCommandChanges();
            }
            catch (System.OperationCanceledException) { }
            RemoveIsBusy();
        }
        /// <summary>
        /// Detaches the selection and CheckCanUnMap handlers this view model added, cleans up both
        /// lists and drops the command instances so that later access creates new ones.
        /// </summary>
        public override void Cleanup()
        {
            if (AvailableRoleRights != null)
            {
                AvailableRoleRights.CheckCanUnMap -= CheckCanUnMapRole;
                AvailableRoleRights.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableRoleRights.Cleanup();
            }
            if (MappedRoleRights!=null)
            {
                MappedRoleRights.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedRoleRights.Cleanup();
            }          
            AvailableRoleRights = null;
            MappedRoleRights = null;
            _addRoleAccessCommand = null;
            _removeRoleAccessCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
