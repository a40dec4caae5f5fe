/*
 * Dialog view model that takes a period description and saves it for HMI ids handed in by the
 * caller. RefreshAsync must run first: it stores the ids and a refresh callback from a dictionary
 * parameter. Editing the description marks the dialog dirty and re-checks SaveCommand. Save
 * validates the description, sends one request with all stored ids, and shows a success or error
 * alert. On success it invokes the callback and closes the dialog. Cleanup clears the stored
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.AutoConfigs
{
    public class AddPeriodDescAutoConfigsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the "SelectedHmiId" entry in RefreshAsync; when it is null or empty, Save sends
        /// no request and reports failure.
        /// </summary>
        private List<string> _hmiIdsList;
        private string _periodDescription;
        /// <summary>
        /// Caller-supplied callback from the "RefreshList" entry, invoked only after a successful
        /// save.
        /// </summary>
        private Action _refreshList;

        #region Properties
        public string PeriodDescription
        {
            get => _periodDescription;
            set
            {
                // Set returns true only when the value actually changed, so unchanged assignments
                // neither mark the dialog dirty nor re-evaluate SaveCommand.
                if (Set(ref _periodDescription, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        #endregion
        #region Commands
        GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand => _saveCommand ??= new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave);
        #endregion

        #region Constructors
        public AddPeriodDescAutoConfigsDialogViewModel() : base("Add Period Description", "Add Period Description")
        {
            AddValidationRules();
        }
        #endregion

        #region Methods       

        private void AddValidationRules()
        {
            // An empty message means valid; null, empty or whitespace-only text fails with the
            // blank message.
            AddPropertyValidation(() => this.PeriodDescription, () => string.IsNullOrWhiteSpace(this.PeriodDescription) ? "Period Description cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Enables saving once any text has been entered, even whitespace; blank text is rejected
        /// later by Validate in Save.
        /// </summary>
        private bool CanSave()
        {
            return PeriodDescription != null;
        }

        private async void Save()
        {
            if (Validate())
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // Each save attempt gets a fresh token, passed to the API call below.
                var cancelToken = CreateCurrentCancelationToken();
                bool response = false;
                try
                {
                    if (_hmiIdsList !=null && _hmiIdsList.Any() && !string.IsNullOrWhiteSpace(PeriodDescription))
                    {
                        AutoMasterInvPeriodDescRequest request = new AutoMasterInvPeriodDescRequest
                        {
                            HmiIds = _hmiIdsList,
                            IsDeleted = false,
                            PeriodDesc = PeriodDescription
                        };
                        response = await VMService.DataService.SSFinanceAPI.SaveAutoMasterInvPeriodDesc(request, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Runs on cancellation too; a cancelled call leaves response false, so the
                    // error alert is shown.
                    RemoveIsBusy();
                }
                if (response)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Period Description added successfully.");
                    _refreshList?.Invoke();
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to add Period Description.");
                }
            }
        }

        /// <summary>
        /// The parameter is expected to be a dictionary; both entries are optional and are read
        /// before the base Refresh runs.
        /// </summary>
        public override async System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            if(parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters.ContainsKey("SelectedHmiId"))
                {
                    _hmiIdsList = parameters["SelectedHmiId"] as List<string>;
                }
                if (parameters.ContainsKey("RefreshList"))
                {
                    _refreshList = (Action)parameters["RefreshList"];
                }
            }
            Refresh(parameter);
        }
        /// <summary>
        /// Includes SaveCommand so that CanSave is re-queried whenever the base raises command
        /// changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            _refreshList = null;
            _periodDescription = null;
            _hmiIdsList = null;
            base.Cleanup();
        }
        #endregion

    }
}
