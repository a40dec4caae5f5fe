/*
 * Lets the user pick a schedule date for the selected HOB customers and saves it for all of them.
 * Refresh reads three things from a parameter dictionary: the supplier company id, a callback and
 * the selected rows. It turns the rows into one HOBSchDateDetails entry each. Changing
 * ScheduleDate marks the dialog dirty and re-evaluates SaveCommand, which is enabled only once a
 * date is set. Save checks that the date is not before today, stamps it on every entry, sends them
 * to the finance API, reports the outcome and, on success, broadcasts a refresh and closes. It
 * then passes the date to the callback. Save relies on Refresh having run first.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    using System;

    using GalaSoft.MvvmLight.Command;

    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.SalesInvoicing.Model;
    using EvraTo.Framework.Common.ViewModel;
    using System.Collections.Generic;
    using GalaSoft.MvvmLight.Messaging;

    public class ScheduleDateDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The coy id
        /// </summary>
        private string _coyId;

        /// <summary>
        /// Built by SetScheduleData with one entry per selected row; Save writes the chosen date
        /// into each entry.
        /// </summary>
        private List<HOBSchDateDetails> _scheduleList;

        /// <summary>
        /// The schedule date
        /// </summary>
        private DateTime? _scheduleDate;

        /// <summary>
        /// Callback invoked with the schedule date after saving
        /// </summary>
        private Action<DateTime?> _saveExecuted;

        #region Command

        private RelayCommand _saveCommand;

        #endregion

        /// <summary>
        /// Gets or sets the schedule date.
        /// </summary>
        /// <value>
        /// The schedule date.
        /// </value>
        public DateTime? ScheduleDate
        {
            get
            {
                return this._scheduleDate;
            }

            set
            {
                // Only an actual change marks the dialog dirty and re-queries CanSave, so picking
                // the first date enables Save.
                if (this.Set(ref this._scheduleDate, value, "ScheduleDate"))
                {
                    this.AddIsDirty();
                    this.RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        public ScheduleDateDialogViewModel() : base("Schedule", "Schedule", new ResourceIcon("AccountsPayableGeometry"))
        {
            // The date rule is registered once per instance and is checked by Validate in Save.
            this.AddValidationRules();
        }

        #region methods

        private void AddValidationRules()
        {
            // Schedule Date
            this.AddPropertyValidation(() => this.ScheduleDate, () =>
            {
                // Today at midnight is the lower bound, so today passes and yesterday fails; a
                // null date compares false and passes, leaving it to CanSave to block.
                if (this.ScheduleDate < DateTime.Now.Date)
                {
                    return Messages.ScheduledDateShouldNotLessThanTodatdate;
                }

                return string.Empty;
            });
        }

        private bool CanSave()
        {
            return this.ScheduleDate.HasValue;
        }

        private async void Save()
        {
            if (this.Validate())
            {
                // Each save uses a token obtained after the previous one is released.
                this.ReleaseCurrentCancelationToken();
                var token = this.GetCurrentCancellationToken();
                int? result = null;
                // Date drops the time part, so a picked value with a time is stored as midnight of
                // that day; this mutates the entries in _scheduleList.
                _scheduleList.ForEach(x => x.HbsDate = _scheduleDate.Value.Date);

                HOBSchDateRequest request = new HOBSchDateRequest()
                {
                    HOBSchDateDetails = _scheduleList
                };
                this.AddIsBusy();
                try
                {
                    if (request != null)
                    {
                        result = await this.VMService.DataService.SSFinanceAPI.SaveHOBScheduleDate(request, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                // A null result, as after cancellation, compares false and gives the failure
                // alert; zero counts as success.
                if (result >= 0)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, Messages.ScheduleDateSavedSuccessfully);
                    // Sends true under the "RefreshLogsTab" token, which reaches recipients
                    // registered for bool messages with that token.
                    Messenger.Default.Send(true, "RefreshLogsTab");
                    this.CloseAfterSave();

                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, Messages.ScheduleDateFailed);
                }

                // The callback runs after success and after failure, and after CloseAfterSave,
                // receiving the chosen date; it must have been supplied by Refresh.
                this._saveExecuted(this.ScheduleDate);
            }
        }
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;
                // The dictionary must hold "SupplierCoyID", "GetScheduleDateAction" and
                // "SelectedHOBCustomer" with these exact types, or the lookups or casts throw.
                this._coyId = (string)parameters["SupplierCoyID"];
                this._saveExecuted = (Action<DateTime?>)parameters["GetScheduleDateAction"];

                List<RNRAndHOBSummaryResponse> selectedHOBCustomer = (List<RNRAndHOBSummaryResponse>)parameters["SelectedHOBCustomer"];
                // Runs after _coyId is set, because each built entry copies it as the supplier
                // company.
                SetScheduleData(selectedHOBCustomer);
            }
        }

        private void SetScheduleData(List<RNRAndHOBSummaryResponse> salesInvoiceList)
        {
            _scheduleList = new List<HOBSchDateDetails>();
            // Any earlier list is replaced, and one entry is added per selected row, in the same
            // order.
            salesInvoiceList.ForEach(x => _scheduleList.Add(new HOBSchDateDetails()
            {
                HbsId = !string.IsNullOrEmpty(x.HbsId) ? x.HbsId : null,
                HbsSupplierCoyId = _coyId,
                HbsCustomerCoyId = x.CustomerCoyId,
                HbsCustomerCmpId = x.CustomerCompanyId,
            }));
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Uses the field, not the property, so raising changes from the ScheduleDate setter
            // does not create the command early.
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            // Raise Base command changes
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (this._scheduleList != null)
            {
                this._scheduleList.Clear();
                this._scheduleList = null;
            }

            this._saveCommand = null;
            // The callback is dropped so the dialog holds no reference to the caller after
            // cleanup.
            if (this._saveExecuted != null)
            {
                this._saveExecuted = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
