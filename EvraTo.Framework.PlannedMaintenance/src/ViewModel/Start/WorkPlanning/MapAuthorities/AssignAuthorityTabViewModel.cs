/*
 * Loads the authorities and their crew for one vessel into a tab, and opens a crew-mapping dialog
 * for the authority the user selects. Refresh takes a start parameter and replaces the
 * cancellation token. It then reads the vessel's ignore-crew-certificate attribute and fetches the
 * authority crew list, copying the vessel id and that flag onto every row. A message under the
 * token "RefreshAssignedAuthoritiesList" reloads only the list, reusing the stored parameter. The
 * map command needs a selected row and a granted security key, and the flag decides which of two
 * dialogs it opens.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesselAttributeSpecificValue = EvraTo.Contracts.Custom.PlannedMaintenance.VesselAttributeSpecificValue;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities
{
    public class AssignAuthorityTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// The last parameter given to Refresh. MapCrew writes the selected authority into it
        /// before passing it on, and RefreshList reads its menu item identifier.
        /// </summary>
        private PlannedMaintenanceStartParameter _parameter;
        /// <summary>
        /// Vessel-level flag set by CheckIgnoreCrewCertificateForVessel. It is copied onto each row
        /// when the list is built and chooses the dialog in MapCrew.
        /// </summary>
        private bool _isIgnoreCrewCertificate;
        #region Private Variable

        private SpecialisedObservableCollection<AuthorityCrewResponseViewModel> _authorityCrewList;

        private RelayCommand _mapCrewCommand;


        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<AuthorityCrewResponseViewModel> AuthorityCrewList
        {
            get { return _authorityCrewList; }
            set { Set(() => AuthorityCrewList, ref _authorityCrewList, value); }
        }


        public RelayCommand MapCrewCommand
        {
            get
            {
                // Created on first access and reused. Its CanMapCrew check is only re-run on
                // RaiseCanExecuteChanged, so the list rebuild and every selection change call
                // that.
                return _mapCrewCommand ??
                    (_mapCrewCommand = new RelayCommand(() => MapCrew(), () => CanMapCrew()));
            }
        }

        #endregion

        public AssignAuthorityTabViewModel(INavigationContext navigationContext) : base(navigationContext, "ASSIGN AUTHORITY", true, true)
        {
            // A true payload reloads the list through RefreshList. Cleanup removes this
            // registration with the same token and handler.
            Messenger.Default.Register<bool>(this, "RefreshAssignedAuthoritiesList", RefreshList);
        }

        /// <summary>
        /// Loads data only when the parameter is a PlannedMaintenanceStartParameter with a menu
        /// item. Otherwise _parameter becomes null or keeps no menu item, and only base.Refresh
        /// runs.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            _parameter = parameter as PlannedMaintenanceStartParameter;
            if (_parameter != null && _parameter.MenuItem != null)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // The flag must be read first: GetAuthorityCrewDetails copies
                    // _isIgnoreCrewCertificate onto each row when it creates them, and the rows
                    // are not updated later.
                    await CheckIgnoreCrewCertificateForVessel(token, _parameter.MenuItem.Identifier);
                    await GetAuthorityCrewDetails(token, _parameter.MenuItem.Identifier);
                }
                catch (OperationCanceledException)
                {
                    // Operation was cancelled by user.
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// A cancelled call leaves response null, which falls to the empty-collection branch. Other
        /// exceptions propagate to the caller.
        /// </summary>
        private async Task GetAuthorityCrewDetails(CancellationToken token, string vesId)
        {
            List<AuthorityCrewResponse> response = null;
            try
            {
                response = await VMService.DataService.SSWorkPlanningAPI.GetAuthorityCrew(vesId, token);
            }
            catch (OperationCanceledException)
            {
                // Operation was cancelled by user.
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // Replaces the whole collection, so any previous selection is gone. The command
                // state is re-evaluated at the end of the method.
                AuthorityCrewList = new SpecialisedObservableCollection<AuthorityCrewResponseViewModel>(NavigationContext, response.Select(x => new AuthorityCrewResponseViewModel(x, NavigationContext)));
                if (AuthorityCrewList != null && AuthorityCrewList.Any())
                {
                    // Hooks selection changes so the map command is enabled or disabled as rows
                    // are picked.
                    AuthorityCrewList.OnSelectedItemChanged = OnSelectedItemChange;
                    foreach (var item in AuthorityCrewList)
                    {
                        // Gives every row the vessel id and the certificate flag from the current
                        // parameter.
                        if (_parameter != null && _parameter.MenuItem != null)
                        {
                            item.VesselId = _parameter.MenuItem.Identifier;
                            item.IsIgnoreCrewCertificate = _isIgnoreCrewCertificate;
                        }
                    }
                }
            }
            else
            {
                AuthorityCrewList = new SpecialisedObservableCollection<AuthorityCrewResponseViewModel>(NavigationContext);
            }
            MapCrewCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// True only when a list exists, a row is selected and the PlannedMaintenance security key
        /// for this command grants permission.
        /// </summary>
        private bool CanMapCrew()
        {
            return AuthorityCrewList != null && AuthorityCrewList.SelectedItem != null &&
                VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "70E98421-791B-4EB9-981E-A1EAE2CF9C38").Permission;
        }

        /// <summary>
        /// Reached only when CanMapCrew is true, so SelectedItem is non-null here. The selected
        /// MlaId and AuthorityName travel to the dialog inside _parameter.
        /// </summary>
        private void MapCrew()
        {
            if (_parameter != null)
            {
                _parameter.MlaId = AuthorityCrewList.SelectedItem.MlaId;
                _parameter.AuthorityCertificate = AuthorityCrewList.SelectedItem.AuthorityName;
            }
            if (_isIgnoreCrewCertificate)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMapCrewWithoutCertificateDialog(NavigationContext, _parameter);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMapCrewDialogView(NavigationContext, _parameter);
            }
        }

        /// <summary>
        /// Ignores false messages. Reloads only the crew list, so the rows keep the certificate
        /// flag from the last Refresh.
        /// </summary>
        private async void RefreshList(bool refreshRequested)
        {
            if (refreshRequested)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    await GetAuthorityCrewDetails(token, _parameter.MenuItem.Identifier);
                }
                catch (OperationCanceledException)
                {
                    // Operation was cancelled by user.
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }


        private void OnSelectedItemChange(AuthorityCrewResponseViewModel obj)
        {
            if (MapCrewCommand != null)
            {
                MapCrewCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Resets the flag to false first, so a missing attribute, a cancelled call or an
        /// unparsable value leaves false rather than the previous vessel's value.
        /// </summary>
        private async Task CheckIgnoreCrewCertificateForVessel(CancellationToken token, string vesId)
        {
            _isIgnoreCrewCertificate = false;
            List<VesselAttributeSpecificValue> attributes = null;
            VesselAttributeSpecificValueReq vesselSpecificAttributes = new VesselAttributeSpecificValueReq()
            {
                VesselId = vesId,
                VesselSpecificAttributes = new List<string>() {EnumsHelper.GetKeyValue(VesSpecificAttributeType.IgnoreCrewCertificateForControlofWork)}
            };
            try
            {
                attributes = await VMService.DataService.SSMarineAPI.GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
            }
            catch (OperationCanceledException)
            {
                // Operation was cancelled by user.
            }
            if (attributes != null)
            {
                // Looks up the row by the same key that was requested.
                VesselAttributeSpecificValue defectCausationMandatory = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesSpecificAttributeType.IgnoreCrewCertificateForControlofWork));
                if (defectCausationMandatory != null)
                {
                    // BitValue takes precedence. Otherwise GlobalValue is parsed: "True" gives
                    // true, while null or "yes" gives false, because bool.TryParse writes false
                    // when it fails.
                    if (defectCausationMandatory.BitValue.HasValue)
                    {
                        _isIgnoreCrewCertificate = defectCausationMandatory.BitValue.Value;
                    }
                    else
                    {
                        bool.TryParse(defectCausationMandatory.GlobalValue, out _isIgnoreCrewCertificate);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the messenger registration before dropping the list and the command, then lets
        /// the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshAssignedAuthoritiesList", RefreshList);

            if (_authorityCrewList != null)
            {
                _authorityCrewList.Clear();
                _authorityCrewList = null;
            }
            if (_mapCrewCommand != null)
            {
                _mapCrewCommand = null;
            }
            
            base.Cleanup();
        }
    }
}
