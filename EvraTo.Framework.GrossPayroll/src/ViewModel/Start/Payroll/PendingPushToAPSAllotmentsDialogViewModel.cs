/*
 * Loads, for a client id passed to Refresh, a header and a paged list of pending allotments in
 * parallel, then lets the user select allotments and submit them as one batch. Both loaders read
 * the _clientId that Refresh stores and share the token it creates. Selection changes on the
 * collection re-raise the push command's can-execute. Pushing may first ask for confirmation and
 * then checks the header flags before it sends the selected PtaIds. It alerts the outcome and
 * closes the dialog. Refresh must have loaded data first, since pushing needs both HeaderDetails
 * and a selection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// This view model gets the pending batch details for push to aps by client id and gets the list of pending allotments to push to aps.
    /// </summary>
    public class PendingPushToAPSAllotmentsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only by Refresh when its parameter is a string. Both loaders skip their service
        /// calls while it is blank.
        /// </summary>
        private string _clientId;
        /// <summary>
        /// Reset to null before each push request. A non-blank result after the call selects the
        /// success alert, and anything else selects the error alert.
        /// </summary>
        private string _pushAllotmentRequestId;

        /// <summary>
        /// Replaced only when the header service returns a non-null response, so a cancelled or
        /// empty load keeps the previous header. ValidatePushToAPS reads its flags.
        /// </summary>
        private CrewPendingPushToAPSHeaderDetailsViewModel _headerDetails;
        public CrewPendingPushToAPSHeaderDetailsViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        /// <summary>
        /// Replaced only when the paged load returns at least one item. An empty or cancelled load
        /// keeps the earlier collection and its selection handler.
        /// </summary>
        private SpecialisedObservableCollection<CrewPendingPushToAPSAllotmentDetailsViewModel> _allotmentDetails;
        public SpecialisedObservableCollection<CrewPendingPushToAPSAllotmentDetailsViewModel> AllotmentDetails
        {
            get { return _allotmentDetails; }
            set { Set(() => AllotmentDetails, ref _allotmentDetails, value); }
        }

        #region Commands

        private RelayCommand _pushToAPSCommand;
        /// <summary>        /// Command to push to aps.        /// </summary>
        public RelayCommand PushToAPSCommand
        {
            // Built on first access with CanPushToAPS as its can-execute check. That check is
            // re-evaluated only when RaiseCommandChanges runs.
            get
            {
                /// Lazy init pattern                
                return _pushToAPSCommand ?? (_pushToAPSCommand = new RelayCommand(PushToAPS, CanPushToAPS));
            }
        }

        #endregion

        #region Constructors

        public PendingPushToAPSAllotmentsDialogViewModel() : base("Pending Allotments for Push to APS", "Pending Allotments for Push to APS", null)
        { }

        #endregion

        #region Methods

        /// <summary>
        /// A null or non-string parameter skips loading but still reaches base.Refresh. For a
        /// string, base.Refresh runs only after both loads have finished.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is string)
            {
                _clientId = parameter as string;
                ReleaseCurrentCancelationToken();
                // A fresh token is created for each refresh and passed to both loaders, so the two
                // requests share one cancellation.
                CancellationToken token = CreateCurrentCancelationToken();

                // The two loads run concurrently. Each pairs AddIsBusy with a RemoveIsBusy in a
                // finally block.
                await Task.WhenAll(GetPendingPushToAllotmentHeader(token), GetPendingPushToAPSAllotmentDetails(token));
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Raise change in can execute for added commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _pushToAPSCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #region GetPendingPushToAllotmentHeader

        private async Task GetPendingPushToAllotmentHeader(CancellationToken token)
        {
            // Uses IsNullOrWhiteSpace, while the details loader uses IsNullOrEmpty, so a
            // whitespace-only id skips only this call.
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                CrewPendingPushToAPSHeaderDetails response = null;
                AddIsBusy();
                // Cancellation is swallowed and leaves response null, so HeaderDetails keeps its
                // earlier value. Other exceptions still propagate after the finally block.
                try
                {
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPendingAllotmentsPushToAPSHeader(_clientId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                /// Mapping the response with the header details view model
                if (response != null)
                {
                    HeaderDetails = new CrewPendingPushToAPSHeaderDetailsViewModel(response, NavigationContext, false);
                }
            }
        }

        #endregion

        #region GetPendingPushToAPSAllotmentDetails

        private async Task GetPendingPushToAPSAllotmentDetails(CancellationToken token)
        {
            /// if clientId is available
            if (!string.IsNullOrEmpty(_clientId))
            {
                List<CrewPendingPushToAPSAllotmentDetails> response = null;
                /// Get response from client side paged services
                AddIsBusy();
                try
                {
                    // Passes a page size of 500 to the shared paging helper. The lambda receives
                    // the helper's page argument x and captures _clientId and the refresh token.
                    response = await SharedFunctions.GetTotalItemsByPagedServiceAsync(500, (x) =>
                    VMService.DataService.GrossPayrollServiceCoreAPI.GetPendingAllotmentsPushToAPSPaged(x, _clientId, token));

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                /// If the response has data, then map to the collection view model
                if (response != null && response.Any())
                {
                    AllotmentDetails = new SpecialisedObservableCollection<CrewPendingPushToAPSAllotmentDetailsViewModel>(NavigationContext, response.Select(x => new CrewPendingPushToAPSAllotmentDetailsViewModel(x, NavigationContext, false)).ToList());
                    // The handler is attached to each new collection so that selection changes
                    // re-evaluate the push command.
                    AllotmentDetails.OnSelectedItemsChanged += OnSelectedAllotmentChanged;
                }

                /// Initial selected items will be based on the backend returned IsSelected flag 
                if (AllotmentDetails != null && AllotmentDetails.Any())
                {
                    // Runs even when this load returned nothing, so it reapplies the marking to a
                    // collection kept from an earlier load.
                    AllotmentDetails.MarkSelectedItems(AllotmentDetails);
                }
            }
        }

        #endregion

        private void OnSelectedAllotmentChanged()
        {
            // Lets the push button enable as soon as SelectedItemCount becomes greater than zero.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Proceeds only when at least one item is selected and every selected item has a non-blank
        /// PtaId. If any PtaId is blank, nothing is sent and no alert is shown.
        /// </summary>
        private async void PushAllotmentToAPS()
        {
            if (AllotmentDetails != null && AllotmentDetails.SelectedItems != null && AllotmentDetails.SelectedItems.Any()
                 && !AllotmentDetails.SelectedItems.Any(x => string.IsNullOrWhiteSpace(x.PtaId)))
            {
                var ptaIdsList = AllotmentDetails.SelectedItems.Select(x => x.PtaId).ToList();
                _pushAllotmentRequestId = null;
                // Reuses the token from the latest refresh rather than creating a new one.
                CancellationToken token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    _pushAllotmentRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.PushAllotmentToAPSBatch(ptaIdsList, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled request leaves the id null, so cancellation also shows the error
                // alert.
                if (!string.IsNullOrWhiteSpace(_pushAllotmentRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "The allotment(s) will be pushed to APS system shortly. "
                       + "You will get a system notification once it is pushed.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Request initialization failed for push allotments to APS system.");
                }
               
                // Runs after either alert, so the dialog closes whether the request succeeded or
                // not.
                CloseAfterSave();
            }
        }


        /// <summary>
        /// Command implementation to open a dialog and call push aps service and close the pending push to aps dialog
        /// </summary>
        private void PushToAPS()
        {
            // Repeats the can-execute condition because the method can run without going through
            // the command.
            if (AllotmentDetails != null && AllotmentDetails.SelectedItems != null && AllotmentDetails.SelectedItems.Any())
            {
                // If any selected item lacks an APS vessel period, the push waits for
                // confirmation. Only an explicit Yes (true) continues, while No or a null result
                // leaves the dialog open. Validation runs after the answer, so its alerts appear
                // only after the user agrees.
                if (AllotmentDetails.SelectedItems.Any(x => !x.IsAPSVesselPeriodExists))
                {
                    DialogParameters dialog = new DialogParameters()
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Missing vessel periods will be created in APS for marked adjustments. Do you want to continue?",
                        Closed = (response) =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                if (ValidatePushToAPS())
                                {
                                    PushAllotmentToAPS();
                                }
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialog);
                }
                else
                {
                    if (ValidatePushToAPS())
                    {
                        PushAllotmentToAPS();
                    }
                }
            }
        }

        /// <summary>
        /// Validating push to aps
        /// </summary>
        /// <returns></returns>
        private bool ValidatePushToAPS()
        {
            // The checks run in order, and the first failure shows its alert and stops. For
            // example, an unregistered vessel whose import is also disabled shows only the
            // registration message.
            if (HeaderDetails == null)
            {
                VMService.DialogService.Alert("Header Details Missing");
                return false;
            }

            if (HeaderDetails != null && !HeaderDetails.IsVesselRegisteredWithAPS)
            {
                VMService.DialogService.Alert("Cannot push selected allotments to APS as vessel is not registered with APS.");
                return false;
            }

            if (HeaderDetails != null && !HeaderDetails.IsImportAllowedOnAPSVessel)
            {
                VMService.DialogService.Alert("Import from shipsure is disabled for this vessel in APS 'vessel setup'. Therefore, cannot push selected allotments to APS.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Can execute condition for the push to aps command
        /// </summary>
        /// <returns></returns>
        private bool CanPushToAPS()
        {
            // Only the count matters here. The PtaId check happens later, in PushAllotmentToAPS.
            return AllotmentDetails != null && AllotmentDetails.SelectedItemCount > 0;
        }

        /// <summary>
        /// Cleanup and clear the memory occupied.
        /// </summary>
        public override void Cleanup()
        {
            // The fields are cleared directly rather than through Set, so no property-change
            // notification is raised.
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }
            if (_allotmentDetails != null)
            {
                // The handler is detached before cleanup so the collection no longer holds a
                // reference back to this view model.
                AllotmentDetails.OnSelectedItemsChanged -= OnSelectedAllotmentChanged;
                _allotmentDetails.Cleanup();
                _allotmentDetails = null;
            }

            // Clearing the field means a later access to PushToAPSCommand would build a new
            // command.
            _pushToAPSCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
