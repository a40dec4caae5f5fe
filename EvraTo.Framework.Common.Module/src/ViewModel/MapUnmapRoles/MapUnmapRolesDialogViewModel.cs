/*
 * Drives a dialog that moves security roles between an available list and a mapped list, then
 * sends the final mapped set to whoever opened it. RefreshAsync first reads the navigation
 * parameter: the parent id, the role ids already mapped, and the save-confirmation and sub-folder
 * alert settings. It then fetches every role from the marine data service and splits the result
 * across the two lists. The map and unmap commands move selected items between the lists, keeping
 * _allAvailableRoles in step with AvailableRoles and marking both collections dirty, which enables
 * Save. Saving can ask for confirmation, can open a sub-folder missing-roles dialog, and then
 * broadcasts the mapped role entities through the messenger with the parent id as token before
 * closing.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Dtos;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DocumentManagerRoleMappingDetail = EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.MapUnmapRoles
{
    public class MapUnmapRolesDialogViewModel : BaseNavigationViewModel
    {

        /*************** Local Variables ****************/
        private List<string> _mappedRoleIds = null;

        /// <summary>
        /// Used as the messenger token in SendMessengerData, so only recipients registered with
        /// this token receive the mapped roles.
        /// </summary>
        private string _parentId = null;

        /// <summary>
        /// Confirmation appears only when this flag is set, the message below is non-blank, and at
        /// least one originally mapped role is no longer mapped.
        /// </summary>
        private bool _showSaveConfirmation = false;

        private string _saveConfirmationMsg = null;

        /// <summary>
        /// Role entities that are not mapped, kept in step with AvailableRoles by MapRole and
        /// UnmapRole. Unlike AvailableRoles, it can also hold roles whose RoleId is blank.
        /// </summary>
        private List<SecRoleResponse> _allAvailableRoles = null;

        /// <summary>
        /// Stays null unless the parameter carried a non-empty list; while it is null or empty, the
        /// missing-roles alert is never shown.
        /// </summary>
        private List<DocumentManagerRoleMappingDetail> _subFoldersRoleMappingDetail = null;

        private bool _showSubFolderRoleMissingAlertMsg = false;

        /*************** End of Local Variables ****************/


        /*************** Getter Setter Properties ****************/

        public string ModuleName
        {
            get => _moduleName;
            set => Set(() => ModuleName, ref _moduleName, value);
        }
        private string _moduleName;

        public string Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }
        private string _status;

        public SpecialisedObservableCollection<SecRoleResponseViewModel> AvailableRoles
        {
            get => _availableRoles;
            set => Set(() => AvailableRoles, ref _availableRoles, value);
        }
        private SpecialisedObservableCollection<SecRoleResponseViewModel> _availableRoles;

        public SpecialisedObservableCollection<SecRoleResponseViewModel> MappedRoles
        {
            get => _mappedRoles;
            set => Set(() => MappedRoles, ref _mappedRoles, value);
        }
        private SpecialisedObservableCollection<SecRoleResponseViewModel> _mappedRoles;

        /*************** End of Getter Setter Properties ****************/


        /*************** Commands ****************/

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(SaveRoles, CanSaveRoles));
        private RelayCommand _saveCommand;

        public RelayCommand<IEnumerable> MapRoleCommand => _mapRoleCommand ?? (_mapRoleCommand = new RelayCommand<IEnumerable>(MapRole, CanMapRole));
        private RelayCommand<IEnumerable> _mapRoleCommand;

        public RelayCommand<IEnumerable> UnmapRoleCommand => _unmapRoleCommand ?? (_unmapRoleCommand = new RelayCommand<IEnumerable>(UnmapRole, CanUnmapRole));
        private RelayCommand<IEnumerable> _unmapRoleCommand;

        /*************** End of Commands ****************/

        public MapUnmapRolesDialogViewModel() : base("Map-Unmap Roles", "Map-Unmap Roles", null)
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        /// <summary>
        /// Creates the empty backing list and both bound collections. GetRoles and the map and
        /// unmap handlers skip their work while any of these is null.
        /// </summary>
        protected override void Initialise()
        {
            _allAvailableRoles = new List<SecRoleResponse>();

            AvailableRoles = new SpecialisedObservableCollection<SecRoleResponseViewModel>(NavigationContext);

            MappedRoles = new SpecialisedObservableCollection<SecRoleResponseViewModel>(NavigationContext);
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run before GetRoles, because the split of fetched roles depends on
            // _mappedRoleIds.
            ExtractParameters(parameter);

            await GetRoles();
        }

        public override void RaiseCommandChanges()
        {
            // Re-evaluates CanExecute for all three commands. Map and unmap call it after changing
            // list contents and dirty state.
            SaveCommand?.RaiseCanExecuteChanged();
            MapRoleCommand?.RaiseCanExecuteChanged();
            UnmapRoleCommand?.RaiseCanExecuteChanged();
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, and the fields keep their previous values.
            if (parameter is MarineMaintenanceParameter)
            {
                MarineMaintenanceParameter marineMaintenanceParameter = parameter as MarineMaintenanceParameter;

                if (marineMaintenanceParameter != null)
                {
                    _parentId = marineMaintenanceParameter.ParentId;

                    _mappedRoleIds = marineMaintenanceParameter.RoleIds;

                    Status = marineMaintenanceParameter.StatusName;

                    _showSaveConfirmation = marineMaintenanceParameter.ShowSaveConfirmation;

                    _saveConfirmationMsg = marineMaintenanceParameter.SaveConfirmationMsg;

                    if(marineMaintenanceParameter.SubFoldersRoleMappingDetail != null && marineMaintenanceParameter.SubFoldersRoleMappingDetail.Any())
                    {
                        // Copies the list so that later changes to the caller's list do not alter
                        // what this dialog compares against.
                        _subFoldersRoleMappingDetail = new List<DocumentManagerRoleMappingDetail>(marineMaintenanceParameter.SubFoldersRoleMappingDetail);
                    }

                    _showSubFolderRoleMissingAlertMsg = marineMaintenanceParameter.ShowSubFolderRoleMissingAlertMsg;
                }
            }
        }

        #region Role Fetch

        private async Task GetRoles()
        {
            // The busy flag is removed in the finally block, so it clears after success,
            // cancellation or any other exception; other exceptions still propagate after that.
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            //Get Cancellation Token
            var token = GetCurrentCancellationToken();

            SecRoleRequest request = new SecRoleRequest();

            List<SecRoleResponse> result = null;

            try
            {
                //Get Data
                result = await VMService.DataService.SSMarineAPI.GetSecRoles(request, token);
            }
            catch (OperationCanceledException)
            {
                //nothing on cancellation
            }
            finally
            {
                //Remove the busy flag
                RemoveIsBusy();
            }

            if (result != null && result.Any() && _allAvailableRoles != null && AvailableRoles != null)
            {
                // Example: fetched roles A, B, C and mapped ids [B] give _allAvailableRoles [A, C]
                // and MappedRoles [B]. Ids are compared with the default ordinal, case-sensitive
                // string.Equals. A mapped id that the service did not return is silently dropped.
                _allAvailableRoles = (_mappedRoleIds != null && _mappedRoleIds.Any()) ? result.Where(r => !_mappedRoleIds.Any(id => string.Equals(id, r.RoleId))).ToList() : result;

                // Roles with a blank RoleId stay in _allAvailableRoles but are never shown as
                // available.
                AvailableRoles.AddRange(_allAvailableRoles.Where(r => !string.IsNullOrWhiteSpace(r.RoleId)).Select(x => new SecRoleResponseViewModel(x, NavigationContext)));

                if (_mappedRoleIds != null && _mappedRoleIds.Any() && MappedRoles != null)
                {
                    MappedRoles.AddRange(result.Where(r => _mappedRoleIds.Any(id => string.Equals(id, r.RoleId))).Select(x => new SecRoleResponseViewModel(x, NavigationContext)));
                }
            }
        }

        #endregion

        #region Save

        private bool CanSaveRoles()
        {
            // Save stays disabled until a map or unmap has marked one of the collections dirty.
            return (AvailableRoles != null && AvailableRoles.IsDirty) || (MappedRoles != null && MappedRoles.IsDirty);
        }

        private void SaveRoles()
        {
            if (MappedRoles != null)
            {
                // Example: the dialog opened with [B, C] and MappedRoles is now [C, D], so B was
                // removed and the confirmation is shown. If the user declines, nothing is sent and
                // the dialog stays open.
                if (_showSaveConfirmation && !string.IsNullOrWhiteSpace(_saveConfirmationMsg) && _mappedRoleIds != null && _mappedRoleIds.Any(x => !MappedRoles.Select(y => y.RoleId).Contains(x)))
                {
                    VMService.DialogService.Confirm(new DialogParameters()
                    {
                        Content = _saveConfirmationMsg,
                        Closed = value =>
                        {
                            if (Equals(value, true))
                            {
                                ShowSubFolderMissingRolesAlert();
                            }
                        }
                    });
                }
                else
                {
                    ShowSubFolderMissingRolesAlert();
                }
            }
        }

        private void ShowSubFolderMissingRolesAlert()
        {
            // Example: sub-folder roles X and Y with MappedRoles [X] opens the alert dialog
            // listing only Y. With no mapped roles, every sub-folder role is listed.
            if (_showSubFolderRoleMissingAlertMsg && _subFoldersRoleMappingDetail != null && _subFoldersRoleMappingDetail.Any() && ((MappedRoles == null || !MappedRoles.Any()) || (MappedRoles.Any() && _subFoldersRoleMappingDetail.Any(x => !MappedRoles.Select(y => y.RoleId).Contains(x.RoleIdentifier)))))
            {
                VMService.ModuleNavigationService.Common.NavigateToDocManSubFolderMissingRolesAlertDialog(NavigationContext, new MarineMaintenanceParameter()
                {
                    SubFoldersRoleMappingDetail = _subFoldersRoleMappingDetail.Where(x => !MappedRoles.Select(y => y.RoleId).Contains(x.RoleIdentifier)).ToList(),
                    CloseAction = OnCloseMissingRolesDialog
                });
            }
            else
            {
                SendMessengerData();
            }
        }

        /// <summary>
        /// Callback from the missing-roles dialog. True adds the missing roles and sends; false
        /// closes without sending the mapped roles.
        /// </summary>
        private void OnCloseMissingRolesDialog(bool addMissingRoles)
        {
            if (addMissingRoles)
            {
                AddSubFolderMissingRoles();
            }
            else
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Builds a new role entity from each missing sub-folder identifier and name and appends it
        /// to MappedRoles. AvailableRoles and _allAvailableRoles are left untouched.
        /// </summary>
        private void AddSubFolderMissingRoles()
        {
            foreach(var role in _subFoldersRoleMappingDetail.Where(x => !MappedRoles.Select(y => y.RoleId).Contains(x.RoleIdentifier)))
            {
                MappedRoles.Add(new SecRoleResponseViewModel(new SecRoleResponse() { RoleId = role.RoleIdentifier, RoleName = role.RoleName }, NavigationContext));
            }

            SendMessengerData();
        }

        private void SendMessengerData()
        {
            // Sends a new list of the underlying SecRoleResponse entities, not the wrapping view
            // models.
            Messenger.Default.Send(MappedRoles.Select(x => x.Entity).ToList(), _parentId);
            CloseAfterSave();
        }

        #endregion

        #region Map

        private bool CanMapRole(IEnumerable selectedRoles)
        {
            // Enabling depends on the collection's own SelectedItems, not on the command
            // parameter.
            return AvailableRoles != null && !AvailableRoles.IsBusy && AvailableRoles.SelectedItems != null && AvailableRoles.SelectedItems.Any();
        }

        private void MapRole(IEnumerable selectedRoles)
        {
            // CheckInvalidMapping shows its own alert and returns true when the mapping must be
            // blocked, so nothing moves.
            if (!CheckInvalidMapping(selectedRoles))
            {
                var roleResponses = selectedRoles.OfType<SecRoleResponseViewModel>().ToList();

                if (roleResponses != null && roleResponses.Any() && MappedRoles != null && AvailableRoles != null && _allAvailableRoles != null)
                {
                    // Roles already mapped by RoleId are not added twice, yet every selected role
                    // is still removed from both available lists below.
                    MappedRoles.AddRange(roleResponses.Where(r => !MappedRoles.Any(i => i.RoleId == r.RoleId)));

                    roleResponses.ForEach(r =>
                    {
                        //Get actualitem before remove from source collection
                        var actualItem = _allAvailableRoles.FirstOrDefault(item => item.RoleId == r.RoleId);

                        _allAvailableRoles.Remove(actualItem);

                        //Get actualitem before remove from source collection
                        var availItem = AvailableRoles.FirstOrDefault(item => item.RoleId == r.RoleId);

                        AvailableRoles.Remove(availItem);
                    });

                    // Marking both collections dirty is what enables SaveCommand after
                    // RaiseCommandChanges.
                    MappedRoles.AddIsDirty();
                    AvailableRoles.AddIsDirty();

                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Only selected items of type WorkFlowMaintainerRoleResponseViewModel are checked; any
        /// other selection returns false. Three cases are blocked: choosing Any Role or Not
        /// Applicable while anything is mapped, mapping anything while one of those is mapped, and
        /// choosing one of them together with other roles. Example: nothing mapped and a selection
        /// of Any Role plus R1 hits the third case.
        /// </summary>
        private bool CheckInvalidMapping(IEnumerable selectedRoles)
        {
            bool result = false;

            var workFlowMaintainerRoleResponseViewModel = selectedRoles.OfType<WorkFlowMaintainerRoleResponseViewModel>().ToList();

            // ToList never returns null, so this branch always runs, and an empty selection
            // matches none of the cases.
            if (workFlowMaintainerRoleResponseViewModel != null)
            {
                if (workFlowMaintainerRoleResponseViewModel.Any(x => string.Equals(x.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.AnyRole)) || string.Equals(x.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.NotApplicable))) && MappedRoles != null && MappedRoles.Any())
                {
                    VMService.DialogService.Alert("Remove the mapped roles before mapping Any Role/Not Applicable");
                    result = true;
                }
                else if (workFlowMaintainerRoleResponseViewModel.Any() && MappedRoles != null && MappedRoles.Any(x => string.Equals(x.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.AnyRole)) || string.Equals(x.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.NotApplicable))))
                {
                    VMService.DialogService.Alert("Cannot map any other role when Any Role/Not Applicable is mapped");
                    result = true;
                }
                else if (workFlowMaintainerRoleResponseViewModel.Any(x => string.Equals(x.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.AnyRole)) || string.Equals(x.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.NotApplicable))) && workFlowMaintainerRoleResponseViewModel.Count() > 1)
                {
                    VMService.DialogService.Alert("Cannot map any other role with Any Role/Not Applicable");
                    result = true;
                }
            }

            return result;
        }

        #endregion

        #region UnMap

        private bool CanUnmapRole(IEnumerable selectedRoles)
        {
            // Mirrors CanMapRole but reads the selection of MappedRoles.
            return MappedRoles != null && !MappedRoles.IsBusy && MappedRoles.SelectedItems != null && MappedRoles.SelectedItems.Any();
        }

        private void UnmapRole(IEnumerable selectedRoles)
        {
            var roleResponses = selectedRoles.OfType<SecRoleResponseViewModel>().ToList();

            if (roleResponses != null && roleResponses.Any() && MappedRoles != null && MappedRoles.Any() && AvailableRoles != null && _allAvailableRoles != null)
            {
                MappedRoles.RemoveRange(roleResponses);

                // Unmapped roles go back to both available lists unless a role with the same
                // RoleId is already there. Any Role and Not Applicable are excluded here and
                // inserted at index 0 below, so they appear at the top. Example: unmapping [R1,
                // Any Role] appends R1 and puts Any Role first.
                _allAvailableRoles.AddRange(roleResponses.Where(r => !_allAvailableRoles.Any(i => i.RoleId == r.RoleId) && !string.Equals(r.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.NotApplicable)) && !string.Equals(r.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.AnyRole))).Select(x => x.Entity));
                AvailableRoles.AddRange(roleResponses.Where(r => !AvailableRoles.Any(i => i.RoleId == r.RoleId) && !string.Equals(r.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.NotApplicable)) && !string.Equals(r.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.AnyRole))));

                if (roleResponses.Any(r => string.Equals(r.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.NotApplicable)) || string.Equals(r.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.AnyRole))))
                {
                    // If both special roles are unmapped together, each is inserted at index 0 in
                    // turn, so the one processed last ends up first.
                    roleResponses.Where(r => string.Equals(r.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.NotApplicable)) || string.Equals(r.RoleId, EnumsHelper.GetKeyValue(WorkFlowRoleType.AnyRole))).ToList().ForEach(role =>
                    {
                        AvailableRoles.Insert(0, role);
                        _allAvailableRoles.Insert(0, role.Entity);
                    });
                }

                // Both lists are marked dirty so Save becomes available even if the user only
                // unmapped roles.
                AvailableRoles.AddIsDirty();
                MappedRoles.AddIsDirty();

                RaiseCommandChanges();
            }
        }

        #endregion


        /// <summary>
        /// Exposes the same field that ExtractParameters fills, so setting it replaces the list
        /// that the save flow compares against and raises change notification.
        /// </summary>
        public List<DocumentManagerRoleMappingDetail> SubFoldersRoleMappingDetail
        {
            get { return _subFoldersRoleMappingDetail; }
            set
            {
                _subFoldersRoleMappingDetail = value;
                RaisePropertyChanged(() => SubFoldersRoleMappingDetail);
            }
        }
    }
}
