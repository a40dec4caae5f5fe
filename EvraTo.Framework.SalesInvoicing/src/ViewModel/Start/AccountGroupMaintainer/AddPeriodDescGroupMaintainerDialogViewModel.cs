/*
 * Dialog view model that sets one period description on a batch of invoice group mappings.
 * RefreshAsync receives the selected gcm ids and a callback that reloads the list. Editing the
 * description marks the dialog dirty and refreshes the Save command. Save validates, posts the ids
 * with the description, shows the server's message, and on success runs the reload callback and
 * closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class AddPeriodDescGroupMaintainerDialogViewModel : BaseNavigationViewModel
    {
        private List<string> _gcmIdsList;

        private string _periodDescription;
        public string PeriodDescription
        {
            get { return _periodDescription; }
            // Only a real change marks the dialog dirty and re-evaluates SaveCommand.
            set { if (Set(() => PeriodDescription, ref _periodDescription, value)) { AddIsDirty(); RaiseCommandChanges(); } }
        }

        private Action _refreshList;

        public AddPeriodDescGroupMaintainerDialogViewModel()
               : base("Add Period Description", "Add Period Description")
        {
            AddValidationRules();
        }

        #region Validation

        private void AddValidationRules()
        {
            // An empty message means the rule passes; null, empty or whitespace-only text fails.
            AddPropertyValidation(() => PeriodDescription, () => string.IsNullOrWhiteSpace(PeriodDescription) ? "Period Description cannot be blank." : string.Empty);
        }

        #endregion

        #region Save

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        /// <summary>
        /// Save is enabled as soon as the text is non-null, even if blank; the blank case is then
        /// stopped by Validate inside Save.
        /// </summary>
        private bool CanSave()
        {
            return PeriodDescription != null;
        }

        /// <summary>
        /// Save starts with a new cancellation token, after the previous one is released, so an
        /// earlier pending call cannot complete into this one.
        /// </summary>
        private async void Save()
        {
            if (Validate())
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                var response = new HOBInvoiceGroupPeriodDescResponse();

                try
                {
                    // The request is sent only when ids were supplied; with none, the
                    // default-constructed response decides which message follows.
                    if ((_gcmIdsList?.Any() ?? false) && PeriodDescription != null)
                    {
                        // ToList hands the request its own list instead of the dialog's field.
                        var mappingsToDelete = _gcmIdsList.ToList();
                        var request = new PeriodDescriptionHOBInvoiceGroupRequest()
                        {
                            GcmIds = mappingsToDelete,
                            IsDelete = false,
                            PeriodDescription = _periodDescription
                        };

                        response = await VMService.DataService.AccountsServiceCoreAPI.SavePeriodDescriptionHOBInvoiceGroup(request, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Busy is cleared even when the call throws or is cancelled.
                    RemoveIsBusy();
                }

                // On cancellation the response is still the default instance, so its IsSuccess
                // picks the branch. The server's ValidationError text is shown in both branches:
                // as a regular message on success and as an error otherwise.
                if (response.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Regular, response.ValidationError);
                    if (_refreshList != null)
                    {
                        _refreshList();
                    }
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, response.ValidationError);
                }
            }
        }

        #endregion

        #region Refresh
        /// <summary>
        /// The parameter is expected to be a Dictionary&lt;string, object&gt;; the keys
        /// "SelectedCustomers" (List&lt;string&gt;) and "RefreshList" (Action) are each optional.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)

            {
                var parameters = parameter as Dictionary<string, object>;

                if (parameters.ContainsKey("SelectedCustomers"))
                {
                    _gcmIdsList = parameters["SelectedCustomers"] as List<string>;
                }

                if (parameters.ContainsKey("RefreshList"))
                {
                    _refreshList = (Action)parameters["RefreshList"];
                }
            }

            Refresh(parameter);
        }
        #endregion
        #region Cleanup and Base Methods

        /// <summary>
        /// The Save command exists only after SaveCommand is first read, so the null check avoids
        /// building it here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Dropping the reload callback releases the caller's list view model held by this dialog.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _refreshList = null;
            _periodDescription = null;
            _gcmIdsList = null;
            base.Cleanup();
        }

        #endregion
    }
}
