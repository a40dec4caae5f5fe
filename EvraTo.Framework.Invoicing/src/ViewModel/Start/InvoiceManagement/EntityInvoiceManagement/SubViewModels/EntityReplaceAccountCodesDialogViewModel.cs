/*
 * Collects replacement account-code details in a dialog and returns them to the caller through a
 * callback. Refresh reads optional entries from the navigation dictionary and builds a details
 * view model from them. The replace command becomes available once those details are dirty and the
 * dialog is not busy. Replacing first validates the details, then passes them to the callback,
 * clears their dirty state and closes the dialog.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels
{
    public class EntityReplaceAccountCodesDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        private AddEditEntityInvoiceDetailsViewModel _toReplaceDetails;

        /// <summary>
        /// Supplied by the caller under "ActionForReplaceAccount". It receives the ToReplaceDetails
        /// object itself, not a copy.
        /// </summary>
        private Action<object> _replaceAccountAction;

        private RelayCommand _replaceAccountCommand;
        #endregion

        #region Public Properties
        public AddEditEntityInvoiceDetailsViewModel ToReplaceDetails
        {
            get
            {
                return _toReplaceDetails;
            }
            set
            {
                Set(() => this.ToReplaceDetails, ref _toReplaceDetails, value);
            }
        }

        public RelayCommand ReplaceAccountCommand
        {
            get
            {
                return _replaceAccountCommand ?? (_replaceAccountCommand = new RelayCommand(this.ReplaceAccount, this.CanReplaceAccount));
            }
        }
        #endregion

        #region Constructors

        public EntityReplaceAccountCodesDialogViewModel()
            : base("Replace Selected Account Codes", "Replace Selected Account Codes", null)
        {
        }

        #endregion

        #region Protected Methods
        protected override void Refresh(object parameter)
        {
            // Each value stays an empty string when its key is missing from the parameters.
            string companyId = string.Empty;
            string baseCurrency = string.Empty;
            string localCurrency = string.Empty;
            string currencyId = string.Empty;
            string chartId = string.Empty;

            if (parameter != null)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                
                if (parameters.ContainsKey("CoyId")) 
                {
                    companyId = (string)parameters["CoyId"];
                }

                if (parameters.ContainsKey("BaseCurr"))
                {
                    baseCurrency = (string)parameters["BaseCurr"];
                }

                if (parameters.ContainsKey("LocalCurr"))
                {
                    localCurrency = (string)parameters["LocalCurr"];
                }

                if (parameters.ContainsKey("ChartId"))
                {
                    chartId = (string)parameters["ChartId"];
                }

                if (parameters.ContainsKey("CurrencyId"))
                {
                    currencyId = (string)parameters["CurrencyId"];
                }

                if (parameters.ContainsKey("ActionForReplaceAccount"))
                {
                    _replaceAccountAction = (Action<object>)parameters["ActionForReplaceAccount"];
                }
            }

            // Built even when no parameter was given. RaiseCommandChanges is passed in, so edits
            // to the details re-check the replace command. Note that chartId comes before
            // companyId in the argument order.
            this.ToReplaceDetails = new AddEditEntityInvoiceDetailsViewModel(this.NavigationContext, null, chartId, companyId, baseCurrency, localCurrency, currencyId, RaiseCommandChanges, hasReadOnlyAccessForEntityInvoice: true);
            // Marked right after construction and before base.Refresh runs.
            this.ToReplaceDetails.SetStartMarkDirty();

            base.Refresh(parameter);
        }

        private bool CanReplaceAccount()
        {
            // Dirty details are required, so the command stays disabled until something has been
            // edited.
            return !this.IsBusy && this.ToReplaceDetails != null && this.ToReplaceDetails.IsDirty;
        }

        private void ReplaceAccount()
        {
            // Availability is checked again at run time. If validation fails, nothing happens and
            // the dialog stays open.
            if (this.CanReplaceAccount() && this.ToReplaceDetails.Validate())
            {
                if (_replaceAccountAction != null)
                {
                    _replaceAccountAction(this.ToReplaceDetails);
                }

                // The dirty state is cleared after the callback has received the details and
                // before the dialog closes.
                this.ToReplaceDetails.ClearIsDirty();
                CloseAfterSave();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Reading the property creates the command if it does not exist yet, so a notification
            // is always sent.
            if (this.ReplaceAccountCommand != null)
            {
                this.ReplaceAccountCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (this._toReplaceDetails != null)
            {
                this._toReplaceDetails.Cleanup();
                this._toReplaceDetails = null;
            }

            // Dropping the callback and the command means that a later read of
            // ReplaceAccountCommand builds a new command.
            _replaceAccountAction = null;
            _replaceAccountCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
