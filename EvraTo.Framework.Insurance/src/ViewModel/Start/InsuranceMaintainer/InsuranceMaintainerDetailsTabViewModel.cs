#region Using

using System;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
#endregion

namespace EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer
{
    public class InsuranceMaintainerDetailsTabViewModel :
        TabItemViewModel<InsuranceMaintainerPreviewViewModel>
    {
        #region Private variables

        private PurchasingVesselInsuranceViewModel _insuranceDetails;

        private RelayCommand _editCommand = null;
        private RelayCommand _deleteHMCommand = null;
        private RelayCommand _deletePICommand = null;

        #endregion

        #region Properties

        public PurchasingVesselInsuranceViewModel InsuranceDetails
        {
            get => _insuranceDetails;
            set
            {
                Set(() => InsuranceDetails, ref _insuranceDetails, value);
            }
        }

        #endregion

        #region Commands

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(Edit));
            }
        }

        public RelayCommand DeleteHMCommand
        {
            get
            {
                return _deleteHMCommand ?? (_deleteHMCommand = new RelayCommand(DeleteHM, CanDeleteHM));
            }
        }

        public RelayCommand DeletePICommand
        {
            get
            {
                return _deletePICommand ?? (_deletePICommand = new RelayCommand(DeletePI, CanDeletePI));
            }
        }

        #endregion

        #region Constructors

        public InsuranceMaintainerDetailsTabViewModel(INavigationContext context)
            : base(context, "DETAILS", includeDetailsTab: false)
        {
        }

        public InsuranceMaintainerDetailsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", includeDetailsTab: false)
        {
        }

        #endregion

        #region Private methods

        #region Refresh

        /// <summary>
        /// The old details are cleaned up and nulled before loading. A failed or cancelled load
        /// therefore leaves InsuranceDetails null, which makes both delete conditions false.
        /// </summary>
        public override async void Refresh(InsuranceMaintainerPreviewViewModel parameter)
        {
            if (InsuranceDetails != null)
            {
                InsuranceDetails.Cleanup();
                InsuranceDetails = null;
            }
            if (parameter != null)
            {
                await LoadInsuranceDetails(parameter.PviId);
                // Command states are raised again after the await because the delete conditions
                // read InsuranceDetails, which the load has just replaced.
                RaiseCommandChanges();
            }
            // The base refresh runs only after the details have been loaded or the load has
            // failed.
            base.Refresh(parameter);
        }
        private async Task LoadInsuranceDetails(string pviId)
        {
            PurchasingVesselInsurance details = null;
            // The current token is released and a new one created, so this load runs under its own
            // token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            // Cancellation is swallowed and leaves details null. The busy marker is removed on
            // every path.
            try
            {
                details = await VMService.DataService.MaintainerService.GetInsuranceMaintainerDetails(pviId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (details != null)
            {
                InsuranceDetails = new PurchasingVesselInsuranceViewModel(details, NavigationContext);
            }
        }
        #endregion

        #region Utilities

        #region Edit

        private void Edit()
        {
            // Edit does nothing until details have loaded. Once they have, it opens the add/edit
            // view for the current PviId with all three flags false.
            if (InsuranceDetails != null)
            {
                VMService.ModuleNavigationService.Insurance.AddEditInsuranceDetailsView(NavigationContext, InsuranceDetails.PviId, false, false, false);
            }
        }

        #endregion

        #region Delete H&M and P&I

        private bool CanDeleteHM()
        {
            return InsuranceDetails != null &&
                   InsuranceDetails.HmDetail != null &&
                   !string.IsNullOrEmpty(InsuranceDetails.HmDetail.CmpIdHmlead) &&
                   InsuranceDetails.PiClubDetail != null &&
                   !string.IsNullOrEmpty(InsuranceDetails.PiClubDetail.CmpIdPilead);
        }

        private void DeleteHM()
        {
            // The Closed callback receives the dialog result. Only an explicit true (Yes)
            // proceeds; false or null does nothing.
            DialogParameters dialogParams = new DialogParameters
            {
                Content = "Are you sure you want to delete the H&M Details?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = new System.Action<bool?>(
                        (returnValue) =>
                        {
                            if (Equals(returnValue, true))
                            {
                                // Checked again inside the callback because a Refresh can replace
                                // or clear InsuranceDetails while the dialog is open. Without this
                                // check, HmDetail could be read from a null object.
                                if (CanDeleteHM())
                                {
                                    // The returned task is not awaited, so the callback returns at
                                    // once and ExecuteDeleteHM reports its own outcome through
                                    // alerts.
                                    var task = ExecuteDeleteHM(InsuranceDetails.HmDetail.PhmId);
                                }
                            }
                        })
            };
            // The dialog is shown only when deletion is currently allowed.
            if (CanDeleteHM())
            {
                VMService.DialogService.Confirm(dialogParams);
            }
        }

        private async Task ExecuteDeleteHM(string hmId)
        {
            // The busy marker is added before the token swap and removed in finally, whatever the
            // call's outcome.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The result stays false on cancellation, so a cancelled delete is reported with the
            // failure alert.
            bool result = false;

            try
            {
                result = await VMService.DataService.MaintainerService.DeleteInsuranceHullMachinery(hmId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Acknowledgement, "H&M deleted successfully.");
                // Messages are sent only while details are still loaded, because the entity change
                // needs their VesId and PviId.
                if (InsuranceDetails != null)
                {
                    // The payload is an empty preview. The initial screen registers RefreshList
                    // for this token and uses the message only to trigger its Refresh.
                    Messenger.Default.Send(new InsuranceMaintainerPreviewViewModel(new InsuranceMaintainerPreview(), NavigationContext), "RefreshInititalScreen");
                    // The entity change carries a new preview holding just VesId and PviId, the
                    // AfterDelete change type, and the navigation context ID (an empty string when
                    // there is no context).
                    Messenger.Default.Send<EntityChangedMessage<InsuranceMaintainerPreviewViewModel>>(new EntityChangedMessage<InsuranceMaintainerPreviewViewModel>(new InsuranceMaintainerPreviewViewModel(new InsuranceMaintainerPreview() { VesId = InsuranceDetails.VesId, PviId = InsuranceDetails.PviId }, NavigationContext), ChangeTypes.AfterDelete, NavigationContext != null ? NavigationContext.ID : string.Empty));
                }
            }
            else
                VMService.DialogService.AlertOnUI(MessageType.Error, "H&M delete failed.");
        }

        private bool CanDeletePI()
        {
            // Uses the same condition as CanDeleteHM.
            return InsuranceDetails != null &&
                   InsuranceDetails.HmDetail != null &&
                   !string.IsNullOrEmpty(InsuranceDetails.HmDetail.CmpIdHmlead) &&
                   InsuranceDetails.PiClubDetail != null &&
                   !string.IsNullOrEmpty(InsuranceDetails.PiClubDetail.CmpIdPilead);
        }

        private void DeletePI()
        {
            DialogParameters dialogParams = new DialogParameters
            {
                Content = "Are you sure you want to delete the P&I Details?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = new System.Action<bool?>(
                        (returnValue) =>
                        {
                            if (Equals(returnValue, true))
                            {
                                // Checked again when the dialog closes, since a Refresh may have
                                // cleared InsuranceDetails or PiClubDetail in the meantime.
                                if (CanDeletePI())
                                {
                                    // Not awaited; ExecuteDeletePI shows its own success or error
                                    // alert.
                                    var task = ExecuteDeletePI(InsuranceDetails.PiClubDetail.PaiId);
                                }
                            }
                        })
            };
            if (CanDeletePI())
            {
                VMService.DialogService.Confirm(dialogParams);
            }
        }

        private async Task ExecuteDeletePI(string piClubId)
        {
            // Follows the same busy and token pattern as ExecuteDeleteHM.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            bool result = false;

            try
            {
                result = await VMService.DataService.MaintainerService.DeleteInsurancePIClub(piClubId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Mirrors the H&M path. On success it sends the same two messages; otherwise it shows
            // an error alert, including when the call was cancelled.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Acknowledgement, "P&I deleted successfully.");
                if (InsuranceDetails != null)
                {
                    Messenger.Default.Send(new InsuranceMaintainerPreviewViewModel(new InsuranceMaintainerPreview(), NavigationContext), "RefreshInititalScreen");
                    Messenger.Default.Send<EntityChangedMessage<InsuranceMaintainerPreviewViewModel>>(new EntityChangedMessage<InsuranceMaintainerPreviewViewModel>(new InsuranceMaintainerPreviewViewModel(new InsuranceMaintainerPreview() { VesId = InsuranceDetails.VesId, PviId = InsuranceDetails.PviId }, NavigationContext), ChangeTypes.AfterDelete, NavigationContext != null ? NavigationContext.ID : string.Empty));
                }
            }
            else
                VMService.DialogService.AlertOnUI(MessageType.Error, "P&I delete failed.");
        }

        #endregion

        #region Raise command changes

        private void RaiseCommandChanges()
        {
            if (DeleteHMCommand != null) DeleteHMCommand.RaiseCanExecuteChanged();
            if (DeletePICommand != null) DeletePICommand.RaiseCanExecuteChanged();
            // EditCommand is raised as well, but it was built without a CanExecute, so it stays
            // enabled.
            if (EditCommand != null) EditCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // The command fields are nulled so that any later read of the properties builds new
            // command instances.
            _deleteHMCommand = null;
            _deletePICommand = null;
            _editCommand = null;
            // The details view model is cleaned up through the field, bypassing the setter, before
            // the base cleanup runs.
            if (_insuranceDetails != null)
            {
                _insuranceDetails.Cleanup();
                _insuranceDetails = null;
            }
            base.Cleanup();
        }
        #endregion
        #endregion

        #endregion
    }
}
