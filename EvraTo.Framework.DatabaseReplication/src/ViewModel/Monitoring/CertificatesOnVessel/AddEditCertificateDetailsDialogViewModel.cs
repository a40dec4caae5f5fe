/*
 * Drives a dialog for adding or editing one vessel certificate detail. Refresh takes a
 * DatabaseReplicationParameter, switches the title and button text in edit mode, then fills
 * CertificateDetails in one of three ways: fetching by id when ScdId is set, reusing the passed
 * detail object, or creating a blank entry. SaveClose validates the current details, passes them
 * to the parameter's OnSaveChanged callback and closes the dialog. Refresh has to run before
 * SaveClose, because SaveClose reads the stored parameter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel;
using EvraTo.Framework.Common.Module.ViewModel.CertificatesOnVessel;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication;
using GalaSoft.MvvmLight.Command;
using CertificateDetails = Sdcontracts.DtoClasses.CertificateDetails;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.CertificatesOnVessel
{
    public class AddEditCertificateDetailsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Parameter kept from the last Refresh; SaveClose hands the validated details to its
        /// OnSaveChanged callback.
        /// </summary>
        DatabaseReplicationParameter _param;
        CertificatesOnVesselDetailsResponseViewModel _certificateDetails;
        bool _isEditMode;
        string _addUpdateContent;

        RelayCommand _saveCloseCommand;

        

        public CertificatesOnVesselDetailsResponseViewModel CertificateDetails
        {
            get { return _certificateDetails; }
            set
            {
                Set(() => CertificateDetails, ref _certificateDetails, value);
            }
        }

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }

        public string AddUpdateContent
        {
            get { return _addUpdateContent; }
            set
            {
                Set(() => AddUpdateContent, ref _addUpdateContent, value);
            }
        }

        public RelayCommand SaveCloseCommand
        {
            get
            {
                // Created on first access and then reused; Cleanup clears it, so a later access
                // builds a new command.
                return _saveCloseCommand ?? (_saveCloseCommand = new RelayCommand(SaveClose, CanSaveClose));
            }
        }

        /// <summary>
        /// The dialog starts in add mode and only switches to "Edit"/"Update" when Refresh sees
        /// IsEditMode.
        /// </summary>
        public AddEditCertificateDetailsDialogViewModel() : base("Add", "", null)
        {
            AddUpdateContent = "Add";
        }

        protected async override void Refresh(object parameter)
        {
            // A parameter of another type leaves _param as an earlier Refresh set it.
            if (parameter != null && parameter is DatabaseReplicationParameter)
            {
                _param = (DatabaseReplicationParameter)parameter;
            }

            IsEditMode = _param.IsEditMode;

            if (IsEditMode)
            {
                Title = "Edit";
                AddUpdateContent = "Update";
            }


            // When no detail of this view model type is supplied, a blank entry is created whose
            // OnValueChange calls RaiseCommandChanges, so edits re-query the save command.
            if (_param != null && _param.CertificateDetail != null && _param.CertificateDetail is CertificatesOnVesselDetailsResponseViewModel)
            {
                // The fetch uses the ScdId on the passed detail's entity; _param.ScdId only
                // decides whether a fetch happens.
                if (!string.IsNullOrEmpty(_param.ScdId))
                {
                    //get data from server
                    await GetCertificateDetailById((CertificatesOnVesselDetailsResponseViewModel)_param.CertificateDetail);
                }
                else
                {
                    SetCertificateDetail((CertificatesOnVesselDetailsResponseViewModel)_param.CertificateDetail);
                }
            }
            else
            {
                CertificateDetails = new CertificatesOnVesselDetailsResponseViewModel(new CertificatesOnVesselDetailsResponse(), NavigationContext) { OnValueChange = RaiseCommandChanges };
            }
        }

        /// <summary>
        /// Updates the save command's CanExecute state before the base handling, and skips it if
        /// the command was never created.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCloseCommand != null)
            {
                _saveCloseCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private async Task GetCertificateDetailById(CertificatesOnVesselDetailsResponseViewModel certificateDetail)
        {
            // Replaces the current cancellation token so this fetch gets a token of its own.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            CertificatesOnVesselDetailsResponse response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCertificatesOnVesselDetailById(certificateDetail.Entity.ScdId, token);
            }
            catch (OperationCanceledException) // when operation cancelled
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            // A cancelled request leaves response null, so CertificateDetails keeps its earlier
            // value. Otherwise the copy keeps the passed detail's SequenceNumber, but
            // OnValueChange is not set on it.
            if (response != null)
            {
                CertificateDetails = new CertificatesOnVesselDetailsResponseViewModel(new CertificatesOnVesselDetailsResponse
                {
                    ScdId = response.ScdId,
                    IssuedToName = response.IssuedToName,
                    IssuedToOrganisation = response.IssuedToOrganisation,
                    IssuedByName = response.IssuedByName,
                    IssuedByOrganisation = response.IssuedByOrganisation,
                    IssuedOn = response.IssuedOn,
                    ExpiresOn = response.ExpiresOn,
                    ThumbnailKey = response.ThumbnailKey
                }, NavigationContext) { SequenceNumber = certificateDetail.SequenceNumber };
            }
        }

        private void SetCertificateDetail(CertificatesOnVesselDetailsResponseViewModel certificateDetail)
        {
            // A null detail leaves the existing CertificateDetails in place.
            if (certificateDetail != null)
            {
                CertificateDetails = certificateDetail;
            }
        }

        private bool CanSaveClose()
        {            
            // Always true, so the command stays enabled and validation is left to SaveClose.
            return true;
        }

        private void SaveClose()
        {            
            // Missing or invalid details keep the dialog open, and the callback is not invoked.
            if (CertificateDetails != null && CertificateDetails.Validate())
            {
                _param.OnSaveChanged(CertificateDetails);

                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            if (CertificateDetails != null)
            {
                // Drops the details and the command reference so that a later Refresh starts
                // fresh.
                CertificateDetails = null;
            }

            _saveCloseCommand = null;
        }

    }
}
