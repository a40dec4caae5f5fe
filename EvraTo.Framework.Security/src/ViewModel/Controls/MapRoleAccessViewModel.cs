/*
 * Lets the user grant or withdraw role permissions for one selected control by moving entries
 * between an "available" list and a "mapped" list, then saving the mapped list. Refresh reads the
 * control identifier from its parameter, fetches the control, and, if found, loads its role
 * entries and splits them by HasPermission into the two collections created in Initialise. The add
 * and remove commands move the selected entries into the other list. Cross-wired TransferMapping
 * handlers take moved entries out of the list they left. Save sends every entry in the mapped list
 * for that identifier, and on success clears the dirty flags and closes the view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Data;
using EvraTo.Framework.Security.ViewModel.EntityWrapper;
using MappingDetails = EvraTo.Contracts.Custom.Security.MappingDetails;

namespace EvraTo.Framework.Security.ViewModel.Controls
{
    public class MapRoleAccessViewModel: BaseNavigationViewModel
    {
        #region "All Variable Declarations"

        /// <summary>
        /// Fetched in Refresh; role entries are loaded only when this is non-null after the lookup.
        /// </summary>
        private ControlDetails _control;
        private MappingDetailsCollectionViewModel _availableRoleRights;
        private MappingDetailsCollectionViewModel _mappedRoleRights;
        /// <summary>
        /// Taken from the "SelectedId" entry of the Refresh parameter; it keys the control lookup,
        /// the role lookup and the save request.
        /// </summary>
        private string _selectedControlIdentifier;

        #endregion

        #region Public Properties

        public ControlDetails Control
        {
            get { return _control; }
            set { Set(() => Control, ref _control, value); }
        }

        // All available role rights
        public MappingDetailsCollectionViewModel AvailableRoleRights
        {
            get { return _availableRoleRights; }
            set { Set(() => AvailableRoleRights, ref _availableRoleRights, value); }
        }

        // All mapped role rights
        public MappingDetailsCollectionViewModel MappedRoleRights
        {
            get { return _mappedRoleRights; }
            set { Set(() => MappedRoleRights, ref _mappedRoleRights, value); }
        }

        #endregion // Public Properties

        #region Public Commands

        private RelayCommand<IEnumerable>
            _addRoleAccessCommand;
        /// <summary>
        /// Created lazily on first read and cached, so RaiseCanExecuteChanged always reaches the
        /// same instance the view is bound to.
        /// </summary>
        public RelayCommand<IEnumerable> AddRoleAccessCommand
        {
            get
            {
                return _addRoleAccessCommand ??
                    (_addRoleAccessCommand =
                    new RelayCommand<IEnumerable>(AddRoleAccess, CanAddRoleAccess));
            }
        }

        private RelayCommand<IEnumerable>
            _removeRoleAccessCommand;
        public RelayCommand<IEnumerable> RemoveRoleAccessCommand
        {
            get
            {
                return _removeRoleAccessCommand ??
                    (_removeRoleAccessCommand =
                    new RelayCommand<IEnumerable>(RemoveRoleAccess, CanRemoveRoleAccess));
            }
        }

        private RelayCommand
            _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand =
                    new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructor & Initialiser

        public MapRoleAccessViewModel()
            : base("Map Roles Rights", "Map Roles Rights", new ResourceIcon(""))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region User Role Access

        // used to check if the command canbe executed or not
        private bool CanAddRoleAccess(IEnumerable selectedParts)
        {
            // The command parameter is ignored. The command is enabled only when the available
            // list exists, is not busy, and has at least one selected MappingDetailsViewModel;
            // selected objects of other types do not count.
            return AvailableRoleRights != null && !AvailableRoleRights.IsBusy && AvailableRoleRights.SelectedItems != null &&
                  AvailableRoleRights.SelectedItems.OfType<MappingDetailsViewModel>().Any();
        }

        // used to preform the add role access action
        private void AddRoleAccess(IEnumerable selectedRoles)
        {
            // Moves the selected entries into the mapped list; taking them out of the available
            // list relies on the TransferMapping wiring set up in Initialise.
            if (MappedRoleRights != null)
            {
                MappedRoleRights.MapSelectedItems(selectedRoles);
            }
        }

        // used to check if the command canbe executed or not
        private bool CanRemoveRoleAccess(IEnumerable selectedParts)
        {
            // Mirror of CanAddRoleAccess, checked against the mapped list's busy flag and
            // selection.
            return MappedRoleRights != null && !MappedRoleRights.IsBusy && MappedRoleRights.SelectedItems != null &&
                  MappedRoleRights.SelectedItems.OfType<MappingDetailsViewModel>().Any();
        }

        // used to preform the remove role access action
        private void RemoveRoleAccess(IEnumerable selectedRoles)
        {
            if (AvailableRoleRights != null)
            {
                // Removing access is a move back into the available list, using the same mechanism
                // in reverse.
                AvailableRoleRights.MapSelectedItems(selectedRoles);
            }
        }

        #endregion // User Role Access

        #region Save Role Data

        // used to check if the command canbe executed or not
        private bool CanSave()
        {
            // Both lists must exist, and either one must be marked dirty; a single move in either
            // direction is enough to enable saving.
            return MappedRoleRights != null && AvailableRoleRights != null && (MappedRoleRights.IsDirty || AvailableRoleRights.IsDirty);
        }

        // used to save the roles access details
        private async void Save()
        {
            bool result = await SaveMapRoleRights();
            // The dirty flags are cleared and the view closed only after a successful save; a failed
            // or cancelled save keeps the view open with the error alert.
            if (result)
            {
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Returns true only when the service reports success. A cancelled call is swallowed and
        /// leaves the result false, so the error alert is shown.
        /// </summary>
        private async Task<bool> SaveMapRoleRights()
        {
            bool result = false;
            AddIsBusy();
            // The previous token is released before the token for this save is obtained.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            try
            {
                // The whole current mapped list is sent, not just the changes: the entity behind
                // each MappingDetailsViewModel in MappedRoleRights.
                result = await VMService.DataService.SSSharedAPI.SaveRolesForControl(new MappingDetailsRequest { Identifier= _selectedControlIdentifier, PermissionsData = MappedRoleRights.Select(x=>x.Entity).ToList()}, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally so the busy mark is removed even when the call throws or is
                // cancelled.
                RemoveIsBusy();
            }

            if (result)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, $"Role mapped successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, $"Could not map roles.");
            }

            return result;
        }

        #endregion

        #region Control Details
        /// <summary>
        /// Loads the role entries for the selected control and distributes them into the two lists,
        /// which must already exist.
        /// </summary>
        private async Task GetRolesDetils()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<MappingDetails> result = null;
            try
            {
                result = await VMService.DataService.SSSharedAPI.GetRoleDetailsByControl(new ControlsRequest { ControlIdentifier = _selectedControlIdentifier }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result (for example after cancellation) or an empty result leaves both lists
            // untouched.
            if (result != null && result.Any())
            {
                // A null HasPermission counts as not granted. For example, entries with true,
                // false and null give one mapped entry and two available ones.
                AvailableRoleRights.AddRange((result.Where(x => x.HasPermission == null || x.HasPermission == false).Select(x => new MappingDetailsViewModel(x, NavigationContext))).ToList());
                MappedRoleRights.AddRange((result.Where(x => x.HasPermission == true).Select(x => new MappingDetailsViewModel(x, NavigationContext))).ToList());
            }
        }
        #endregion
        #region Base Methods 
        protected override void Initialise()
        {
            // Init the role rights collections
            AvailableRoleRights = new MappingDetailsCollectionViewModel(NavigationContext);
            MappedRoleRights = new MappingDetailsCollectionViewModel(NavigationContext);

            // Register for the Transfer Mapping Action
            AvailableRoleRights.TransferMapping += MappedRoleRights.UnMapSelectedItems;
            // With this pair, the entries carried by whichever list raises TransferMapping are
            // removed from the other list, so a moved entry leaves the list it came from.
            MappedRoleRights.TransferMapping += AvailableRoleRights.UnMapSelectedItems;

            // Register for when the selected items change
            AvailableRoleRights.OnSelectedItemsChanged += RaiseCommandChanges;
            // Any selection change re-evaluates all three commands through RaiseCommandChanges.
            MappedRoleRights.OnSelectedItemsChanged += RaiseCommandChanges;
        }

        // called when its required to refresh all the commands
        public override void RaiseCommandChanges()
        {
            // Each call makes bound controls query CanExecute again, so buttons follow the current
            // selection and dirty state.
            AddRoleAccessCommand.RaiseCanExecuteChanged();
            RemoveRoleAccessCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }

        // used to refersh the entity with fresh details
        protected override async void Refresh(object parameter)
        {
            // Any parameter that is not a string-to-object dictionary makes the refresh do nothing
            // at all.
            Dictionary<string, object> input = parameter as Dictionary<string, object>;
            if(input != null)
            {
                // The dictionary must contain "SelectedId"; the indexer throws
                // KeyNotFoundException otherwise.
                _selectedControlIdentifier = input["SelectedId"].ToString();
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // A cancelled lookup is swallowed, and Control keeps whatever value it had before.
                try { Control = await VMService.DataService.SSSharedAPI.GetControlByIdentifier( new ControlsRequest { ControlIdentifier = _selectedControlIdentifier }, token); } catch (OperationCanceledException) {}

                if (Control != null)
                {
                    await GetRolesDetils();
                }
                // The base refresh and the command re-evaluation run whether or not a control was
                // found.
                base.Refresh(parameter);
                RaiseCommandChanges();
            }
        }

        // called to clean up the view model
        public override void Cleanup()
        {
            // clear the role rights collections
            if (AvailableRoleRights != null)
            {
                // Handlers are detached before each collection is cleaned up, so the collections
                // stop calling back into this view model.
                AvailableRoleRights.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableRoleRights.Cleanup();
            }
            if (MappedRoleRights != null)
            {
                MappedRoleRights.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedRoleRights.Cleanup();
            }

            AvailableRoleRights = null;
            MappedRoleRights = null;
            _saveCommand = null;
            _removeRoleAccessCommand = null;
            _mappedRoleRights = null;
            base.Cleanup();
        }
        #endregion
    }
}
