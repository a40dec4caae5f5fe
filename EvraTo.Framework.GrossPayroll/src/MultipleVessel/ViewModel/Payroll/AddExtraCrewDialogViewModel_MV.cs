/*
 * A dialog view model for adding a crew member to a payroll. Initialise creates a crew lookup and
 * an empty ExtraCrewAddRequest, and choosing a crew in the lookup copies its CrewId into the
 * request. Refresh fills the client, pay period and PayId from optional navigation parameters and
 * copies PayId into the request. Save validates the request and calls the gross payroll service.
 * On success it sends the new PecId to the parent navigation context and closes the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class AddExtraCrewDialogViewModel_MV : BaseNavigationViewModel
    {
        #region Local Members

        string _clientName;
        string _payPeriodDescription;
        /// <summary>
        /// Shown in the dialog and also copied into AddCrewRequest on every Refresh that has
        /// parameters.
        /// </summary>
        string _payId;

        CrewSeafarerLookupControlViewModel _crewLookup;
        ExtraCrewAddRequestViewModel _addCrewRequest;

        #endregion

        #region Properties

        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }

        public string PayPeriodDescription
        {
            get { return _payPeriodDescription; }
            set { Set(() => PayPeriodDescription, ref _payPeriodDescription, value); }
        }

        public string PayId
        {
            get { return _payId; }
            set { Set(() => PayId, ref _payId, value); }
        }


        public CrewSeafarerLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        public ExtraCrewAddRequestViewModel AddCrewRequest
        {
            get { return _addCrewRequest; }
            set { Set(() => AddCrewRequest, ref _addCrewRequest, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Has no CanExecute, so the command is always enabled and Save performs the
                // validation itself.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save));
            }
        }
        #endregion

        #region Constructor

        public AddExtraCrewDialogViewModel_MV()
            : base("Add Extra Crew", "Add Extra Crew")
        {

        }

        /// <summary>
        /// Refresh writes to AddCrewRequest without a null check, so it depends on the request
        /// created here. SelectedCrewChanged is passed to the lookup as its selection callback.
        /// </summary>
        protected override void Initialise()
        {
            CrewLookup = new CrewSeafarerLookupControlViewModel(NavigationContext,SelectedCrewChanged,false);
            AddCrewRequest = new ExtraCrewAddRequestViewModel(new ExtraCrewAddRequest(), NavigationContext, false);
            base.Initialise();
        }
        #endregion
        #region Private methods

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;
                
                // Each key is optional and is cast with (string), so a value of another type
                // throws InvalidCastException.
                if (parameters.ContainsKey("ClientName"))
                {
                    ClientName = (string)parameters["ClientName"];
                }

                if (parameters.ContainsKey("PayId"))
                {
                    PayId = (string)parameters["PayId"];
                }

                if (parameters.ContainsKey("PayPeriodDescription"))
                {
                    PayPeriodDescription = (string)parameters["PayPeriodDescription"];
                }


                // Runs even when PayId was absent, so the request receives whatever PayId the view
                // model currently holds.
                AddCrewRequest.PayId = PayId;
            }

            base.Refresh(parameter);
        }

        #region Event Handlers
        /// <summary>
        /// A null selection leaves the CrewId that was set earlier unchanged.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<CrewSearchResultViewModel> selectedCrew)
        {
            if (selectedCrew != null)
            {
                AddCrewRequest.CrewId = selectedCrew.Entity.CrewId;
            }
        }

        #endregion

        private async void Save()
        {
            if (AddCrewRequest != null && AddCrewRequest.Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                // Stays null if the call is cancelled, and that leads to the generic failure alert
                // below.
                UpdateResponse<SaveExtraCrewResponse> result = null;

                AddIsBusy();

                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveExtraCrewInPayoll_MV(
                                                                    AddCrewRequest.Entity,
                                                                   token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // There are three outcomes: no error message means success, a non-empty message is
                // shown as returned, and a null result gets a fixed failure text.
                if (result != null && string.IsNullOrWhiteSpace(result.Result.ErrorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Crew Added in Payroll Successfully.");

                    // The parent navigation context ID is used as the messenger token, so only
                    // listeners registered on that token for the PecId's type receive it.
                    Messenger.Default.Send(result.Result.PecId, NavigationContext.ParentNavigationContext.ID);


                    CloseAfterSave();
                }

                else if (result != null && !string.IsNullOrWhiteSpace(result.Result.ErrorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, result.Result.ErrorMessage);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to add crew in payroll.");
                }
            }
        }

        /// <summary>Cleanup on unload </summary>
        public override void Cleanup()
        {
            // The lookup is cleaned up before it is released. The request and the command are only
            // dropped, so the command is recreated if it is accessed again.
            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                this.CrewLookup = null;
            }

            _addCrewRequest = null;
            _saveCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
