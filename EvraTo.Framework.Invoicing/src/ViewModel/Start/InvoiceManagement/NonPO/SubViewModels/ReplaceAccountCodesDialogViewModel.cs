/*
 * Runs a dialog that collects one set of replacement account details and passes them to a callback
 * supplied by the caller. Refresh reads setup values from a string-keyed dictionary and builds a
 * fresh EditInvoiceDetailViewModel from them. It hands that child RaiseCommandChanges, so the
 * replace command re-evaluates as the details change. Replacing validates the details, invokes the
 * callback, clears the dirty flag and closes. Cleanup releases the child, the callback and the
 * command.
 */
using System;
using System.Collections.Generic;

using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels
{
    public class ReplaceAccountCodesDialogViewModel : BaseNavigationViewModel
    {
        private EditInvoiceDetailViewModel _toReplaceDetails;
        /// <summary>
        /// Taken from the "ActionForReplaceAccount" entry; while it is null, a successful replace
        /// only clears the dirty flag and closes.
        /// </summary>
        private Action<object> _replaceAccountAction;
        private RelayCommand _replaceAccountCommand;
        #region Data

        public EditInvoiceDetailViewModel ToReplaceDetails
        {
            get { return _toReplaceDetails; }
            set { Set(() => ToReplaceDetails, ref _toReplaceDetails, value); }
        }

        #endregion

        #region Commands

        public RelayCommand ReplaceAccountCommand
        {
            get
            {
                // Created on first access and cached so bindings and RaiseCanExecuteChanged refer
                // to one instance; after Cleanup nulls it, the next access builds a new one.
                return
                    _replaceAccountCommand ??
                    (_replaceAccountCommand = new RelayCommand(ReplaceAccount, CanReplaceAccount));
            }
        }

        #endregion

        public ReplaceAccountCodesDialogViewModel()
            : base("Replace Selected Account Codes", "Replace Selected Account Codes", null) { }

        #region Fetch/Save

        protected override void Refresh(object parameter)
        {
            string coyId = string.Empty;
            string baseCurr = string.Empty;
            string localCurr = string.Empty;
            string chartId = string.Empty;
            string transCurr = string.Empty;
            // These defaults stay in effect for any key the dictionary lacks, or for all of them
            // when parameter is null.
            var coyType = default(AccountingCompanyType);

            if (parameter != null)
            {
                Dictionary<string, object> passItems = parameter as Dictionary<string, object>;

                if (passItems.ContainsKey("CoyId"))
                    coyId = (string)passItems["CoyId"];

                if (passItems.ContainsKey("BaseCurr"))
                    baseCurr = (string)passItems["BaseCurr"];

                if (passItems.ContainsKey("LocalCurr"))
                    localCurr = (string)passItems["LocalCurr"];

                if (passItems.ContainsKey("ChartId"))
                    chartId = (string)passItems["ChartId"];

                if (passItems.ContainsKey("CurrencyId"))
                    transCurr = (string)passItems["CurrencyId"];

                if (passItems.ContainsKey("CoyType"))
                    coyType = (AccountingCompanyType)passItems["CoyType"];

                if (passItems.ContainsKey("ActionForReplaceAccount"))
                    _replaceAccountAction = (Action<object>)passItems["ActionForReplaceAccount"];


            }

            // Passing RaiseCommandChanges lets edits in the child refresh CanReplaceAccount, so
            // the button enables once IsDirty becomes true.
            ToReplaceDetails  = new EditInvoiceDetailViewModel(NavigationContext, null, chartId, coyId, baseCurr, localCurr, coyType, transCurr, RaiseCommandChanges, true, false, false, null);
            ToReplaceDetails.SetStartMarkDirty();

            base.Refresh(parameter);
        }

        
        #endregion

        private bool CanReplaceAccount()
        {
            return
                    !IsBusy
                    && ToReplaceDetails != null
                    && ToReplaceDetails.IsDirty;
        }

        private void ReplaceAccount()
        {
            // Checked again because Execute can be called directly without the CanExecute gate.
            if (!CanReplaceAccount())
                return;

            if (!ToReplaceDetails.Validate())
                return;

            if (_replaceAccountAction != null)
                _replaceAccountAction(ToReplaceDetails);

            // Afterwards CanReplaceAccount returns false until the details are edited again.
            ToReplaceDetails.ClearIsDirty();
            
            CloseAfterSave();

        }

        public override void RaiseCommandChanges()
        {
            // Reading the property creates the command if needed.
            if (ReplaceAccountCommand != null)
                ReplaceAccountCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Works on the field rather than the property so that no property-changed notification
            // fires during teardown.
            if (_toReplaceDetails != null)
            {
                _toReplaceDetails.Cleanup();
                _toReplaceDetails = null;
            }

            _replaceAccountAction = null;
            _replaceAccountCommand = null;

            base.Cleanup();
        }
    }
}
