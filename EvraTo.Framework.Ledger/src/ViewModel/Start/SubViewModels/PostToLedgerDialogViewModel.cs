/*
 * Dialog for posting to the ledger that asks for a voucher reference and returns it together with
 * a bank file reference. Refresh optionally takes the bank file reference and a callback from a
 * dictionary, and Initialise registers the rule that the voucher reference is required. Create
 * runs validation, calls the callback with both references when a bank file reference is present,
 * and closes. Cleanup drops the command and the callback.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class PostToLedgerDialogViewModel : BaseNavigationViewModel
    {
        #region Public LocalIAR properties
        /// <summary>
        /// Receives the bank file reference first and the voucher reference second.
        /// </summary>
        private Action<string, string> _saveExecuted;
        #endregion

        #region Public data properties

        private string _bankFileReferance;
        public string BankFileReferance
        {
            get => _bankFileReferance;
            set => Set(() => BankFileReferance, ref _bankFileReferance, value);
        }

        private string _voucherReferanceNumber;
        public string VoucherReferanceNumber
        {
            get => _voucherReferanceNumber;
            set => Set(() => VoucherReferanceNumber, ref _voucherReferanceNumber, value);
        }

        #endregion

        #region Commands

        private RelayCommand _createCommand;
        public RelayCommand CreateCommand => _createCommand ?? (_createCommand = new RelayCommand(Create));

        #endregion

        /// <summary>
        /// Builds a new instance of the <see>
        ///         <cref>PostToLedgerDialogViewModel</cref>
        ///     </see>
        ///     class.
        /// </summary>
        public PostToLedgerDialogViewModel() : base("Post To Ledger", "Post To Ledger")
        {
        }

        #region BaseRefDataViewModelMethods
        /// <summary>
        /// The voucher reference rule is registered here, which Create's Validate call depends on.
        /// </summary>
        protected override void Initialise()
        {
            AddValidationRules();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var data = parameter as Dictionary<string, object>;

                // Both keys are optional; a missing key leaves the current property value or
                // callback unchanged.
                if (data.ContainsKey("Bank File Reference"))
                {
                    BankFileReferance = data["Bank File Reference"].ToString();
                }

                if (data.ContainsKey(Constants.saveExecutedAction))
                {
                    _saveExecuted = data[Constants.saveExecutedAction] as Action<string, string>;
                }
            }
        }
        /// <summary>
        /// The callback runs only when a bank file reference is present and the voucher reference
        /// passes validation; the dialog stays open while the voucher reference is invalid.
        /// </summary>
        private void Create()
        {
            if (!Validate())
                return;

            // With a blank bank file reference the dialog still closes after validation, but the
            // callback is not called.
            if (!string.IsNullOrWhiteSpace(this.BankFileReferance))
            {
                if (_saveExecuted != null)
                    _saveExecuted(this.BankFileReferance, this.VoucherReferanceNumber);
            }
            CloseAfterSave();
        }
        #endregion

        private void AddValidationRules()
        {
            // Null, empty and whitespace-only values produce the error message; any other value
            // returns an empty string, which means no error.
            AddPropertyValidation(() => VoucherReferanceNumber,
            () =>
            {
                if (string.IsNullOrWhiteSpace(VoucherReferanceNumber))
                {
                    return "Voucher referance number is missing.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Clearing the callback means a later Create cannot reach the caller, and a later read of
        /// CreateCommand builds a new command.
        /// </summary>
        public override void Cleanup()
        {
            _createCommand = null;
            _saveExecuted = null;

            base.Cleanup();
        }
    }
}
