/*
 * Shows the errors from a failed seafarer recovery save and runs a callback supplied by the opener
 * when the dialog closes. Refresh takes both from a string-keyed parameter dictionary, Close
 * invokes the callback before the base close, and Cleanup empties the error dictionary and drops
 * the callback.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public class SaveSeafarerRecoverySummaryDialogViewModel : BaseNavigationViewModel
    {
        private Action _onSaveSummaryDialogClose;

        private Dictionary<string, string> _saveRecoveryErrors;
        public Dictionary<string, string> SaveRecoveryErrors
        {
            get { return _saveRecoveryErrors; }
            set { Set(() => SaveRecoveryErrors, ref _saveRecoveryErrors, value); }
        }

        public SaveSeafarerRecoverySummaryDialogViewModel() : base("Seafarer Recovery Save Failed", "Seafarer Recovery Save Failed") { }

        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves the errors and callback from an earlier Refresh in
            // place.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var data = parameter as Dictionary<string, object>;

                if (data.ContainsKey("SaveRecoveryErrors"))
                {
                    // A direct cast, so a value under this key that is not a Dictionary<string,
                    // string> throws InvalidCastException.
                    SaveRecoveryErrors = (Dictionary<string, string>)data["SaveRecoveryErrors"];
                }

                if (data.ContainsKey("OnSaveSummaryDialogCloseAction"))
                {
                    _onSaveSummaryDialogClose = (Action)data["OnSaveSummaryDialogCloseAction"];
                }
            }

            base.Refresh(parameter);
        }

        public override void Close()
        {
            if (_onSaveSummaryDialogClose != null)
            {
                _onSaveSummaryDialogClose();
            }

            base.Close();
        }

        public override void Cleanup()
        {
            if (_saveRecoveryErrors != null)
            {
                // Clear empties the same dictionary instance the opener passed in, because the
                // cast in Refresh keeps the reference rather than a copy.
                _saveRecoveryErrors.Clear();
                _saveRecoveryErrors = null;
            }

            _onSaveSummaryDialogClose = null;

            base.Cleanup();
        }
    }
}
