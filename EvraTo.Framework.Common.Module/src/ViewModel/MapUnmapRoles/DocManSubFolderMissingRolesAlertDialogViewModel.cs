/*
 * Shows a list of subfolder role-mapping details and reports the user's answer to the caller
 * through a callback. RefreshAsync must run first: it takes the list and the callback from a
 * MarineMaintenanceParameter. AddMissingRolesCommand calls the callback with true and then closes
 * the dialog after save. Close calls it with false before the base close.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using DocumentManagerRoleMappingDetail = EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.MapUnmapRoles
{
    public class DocManSubFolderMissingRolesAlertDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// This is the caller's callback, where true means add the missing roles and false means
        /// the dialog was closed without adding them. It stays null until a parameter supplies one,
        /// and both callers check for null.
        /// </summary>
        private Action<bool> OnCloseAction;

        private SpecialisedObservableCollection<DocumentManagerRoleMappingDetail> _subFoldersRoleMappingDetail;
        public SpecialisedObservableCollection<DocumentManagerRoleMappingDetail> SubFoldersRoleMappingDetail
        {
            get { return _subFoldersRoleMappingDetail; }
            set { Set(() => SubFoldersRoleMappingDetail, ref _subFoldersRoleMappingDetail, value); }
        }

        private RelayCommand _addMissingRolesCommand;
        public RelayCommand AddMissingRolesCommand
        {
            get
            {
                return _addMissingRolesCommand ?? (_addMissingRolesCommand = new RelayCommand(AddMissingRoles));
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is MarineMaintenanceParameter)
            {
                MarineMaintenanceParameter p = parameter as MarineMaintenanceParameter;
                if (p != null)
                {
                    if(p.SubFoldersRoleMappingDetail != null)
                    {
                        // The caller's details are wrapped in a new collection bound to this
                        // NavigationContext. If the parameter has no list, the previous collection
                        // is kept.
                        SubFoldersRoleMappingDetail = new SpecialisedObservableCollection<DocumentManagerRoleMappingDetail>(NavigationContext, p.SubFoldersRoleMappingDetail);
                    }
                    // This is assigned even when null, so it replaces any earlier callback.
                    OnCloseAction = p.CloseAction;
                }
            }
        }

        private void AddMissingRoles()
        {
            if(OnCloseAction != null)
            {
                OnCloseAction(true);
            }
            // The callback runs before the dialog closes, so the caller learns the answer first.
            CloseAfterSave();
        }

        public override void Close()
        {
            if(OnCloseAction != null)
            {
                OnCloseAction(false);
            }
            base.Close();
        }

        public override void Cleanup()
        {
            // Cleanup empties and drops the list, then releases the command and the callback.
            if (_subFoldersRoleMappingDetail != null)
            {
                _subFoldersRoleMappingDetail.Clear();
                _subFoldersRoleMappingDetail = null;
            }
            _addMissingRolesCommand = null;
            OnCloseAction = null;
        }
    }
}
