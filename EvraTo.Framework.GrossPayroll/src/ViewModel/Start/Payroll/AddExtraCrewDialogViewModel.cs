/*
 * Dialog that adds one extra crew member to a payroll. Initialise creates a crew lookup and an
 * ExtraCrewAddRequestViewModel wrapping a new ExtraCrewAddRequest; the lookup's selection callback
 * writes the chosen CrewId into that request. Refresh reads ClientName, PayId and
 * PayPeriodDescription from a string-keyed dictionary and copies PayId into the request, so it
 * depends on AddCrewRequest, which only Initialise creates. Save validates the request, calls the
 * gross payroll API, and on success sends the new PpcId to the parent navigation context and
 * closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class AddExtraCrewDialogViewModel : BaseNavigationViewModel
    {
        #region Declaration

        private string _clientName;
        private string _payPeriodDescription;
        private string _payId;

        private CrewSeafarerLookupControlViewModel _crewLookup;
        private ExtraCrewAddRequestViewModel _addCrewRequest;

        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        public string ClientName
        {
            get
            {
                return _clientName;
            }
            set
            {
                Set(() => ClientName, ref _clientName, value);
            }
        }

        public string PayPeriodDescription
        {
            get
            {
                return _payPeriodDescription;
            }
            set
            {
                Set(() => PayPeriodDescription, ref _payPeriodDescription, value);
            }
        }

        public string PayId
        {
            get
            {
                return _payId;
            }
            set
            {
                Set(() => PayId, ref _payId, value);
            }
        }

        public CrewSeafarerLookupControlViewModel CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

        public ExtraCrewAddRequestViewModel AddCrewRequest
        {
            get
            {
                return _addCrewRequest;
            }
            set
            {
                Set(() => AddCrewRequest, ref _addCrewRequest, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // No CanExecute is given, so the command is always enabled; the gate is the
                // Validate call inside Save.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save));
            }
        }

        #endregion

        #region Constructors

        public AddExtraCrewDialogViewModel() : base("Add Extra Crew", "Add Extra Crew", null)
        {

        }

        #endregion

        #region Base Overrides

        protected override void Initialise()
        {
            // SelectedCrewChanged is handed to the lookup as its callback, which is how a crew
            // pick reaches AddCrewRequest.
            CrewLookup = new CrewSeafarerLookupControlViewModel(NavigationContext, SelectedCrewChanged, false);
            AddCrewRequest = new ExtraCrewAddRequestViewModel(new ExtraCrewAddRequest(), NavigationContext, false);
            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Each key is optional; a missing key leaves that property's earlier value in
                // place.
                var dict = parameter as Dictionary<string, object>;
                if (dict.ContainsKey("ClientName"))
                {
                    ClientName = (string)dict["ClientName"];
                }
                if (dict.ContainsKey("PayId"))
                {
                    PayId = (string)dict["PayId"];
                }
                if (dict.ContainsKey("PayPeriodDescription"))
                {
                    PayPeriodDescription = (string)dict["PayPeriodDescription"];
                }
                // Copied even when the PayId key is absent, in which case the request gets
                // whatever PayId already held.
                AddCrewRequest.PayId = PayId;
            }
            base.Refresh(parameter);
        }

        #endregion


        #region Methods

        /// <summary>
        /// A null selection, such as a cleared lookup, leaves the previously chosen CrewId on the
        /// request.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<CrewSearchResultViewModel> selectedCrew)
        {
            if (selectedCrew != null)
            {
                AddCrewRequest.CrewId = selectedCrew.Entity.CrewId;
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it. Nothing is sent unless AddCrewRequest
        /// exists and Validate returns true.
        /// </summary>
        private async void Save()
        {
            if (AddCrewRequest != null && AddCrewRequest.Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                // Stays null if the call is cancelled, which routes to the generic failure alert
                // below.
                var result = null as EvraTo.DataServices.Shared.Contracts.UpdateResponse<SaveExtraCrewResponse>;

                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveExtraCrewInPayoll(AddCrewRequest.Entity, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Three outcomes: a response with a blank ErrorMessage counts as success, a
                // response with a message shows that server message, and no response shows a
                // generic error.
                if (result != null && string.IsNullOrWhiteSpace(result.Result.ErrorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Crew Added in Payroll Successfully.");
                    // Publishes the new PpcId using the parent context's ID as the token, before
                    // the dialog closes.
                    Messenger.Default.Send(result.Result.PpcId, NavigationContext.ParentNavigationContext.ID);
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

        #endregion


        #region Cleanup
        /// <summary>
        /// The lookup gets its own Cleanup, while the request view model is only dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
            _addCrewRequest = null;
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
