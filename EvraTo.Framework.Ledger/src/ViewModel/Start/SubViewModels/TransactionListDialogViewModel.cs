/*
 * Shows the posted and revised ledger transactions for one auxiliary entry of an account, and lets
 * the user narrow them by a date range. Refresh reads the selected aux, the aux request and the
 * account description from a dictionary, builds a GLTransactionFilter from them and hands it to a
 * new TransactionPreviewViewModel inside a fresh TransactionListControlViewModel. The same filter
 * object stays in _searchFilters; Search later rewrites only its dates and reloads the preview.
 * Validation rules added during Refresh drive CanSearch, so the search command is only enabled
 * while both dates are present and ordered.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class TransactionListDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        private TransactionListControlViewModel _transactionListControl;
        private GLTransactionFilter _searchFilters;
        private bool _isEntity;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private AccountBalanceAuxDetailResponseViewModel _selectdAux;
        private AuxDetailRequest _auxRequest;

        #endregion

        #region Properties

        public TransactionListControlViewModel TransactionListControl
        {
            get { return _transactionListControl; }
            set { Set(() => TransactionListControl, ref _transactionListControl, value); }
        }

        public bool IsEntity
        {
            get { return _isEntity; }
            set { Set(() => IsEntity, ref _isEntity, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        #endregion

        #region Constructor

        public TransactionListDialogViewModel()
            : base(ConstantValues.TransactionListDialogTitle, ConstantValues.TransactionListDialogTitle, null)
        { }

        #endregion

        #region Overrides

        protected async override void Refresh(object parameter)
        {
            // A new list control is built on every refresh, even when the parameter is null or not
            // a dictionary.
            TransactionListControl = new TransactionListControlViewModel(this.NavigationContext, null, false);

            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;

                    // The dictionary must contain all three keys, because the indexer throws
                    // KeyNotFoundException when a key is absent; _auxRequest and _selectdAux are
                    // then dereferenced without a null check.
                    _selectdAux = inputParameter[Constants.SelectedAux] as AccountBalanceAuxDetailResponseViewModel;
                    _auxRequest = inputParameter[Constants.AuxDetailRequest] as AuxDetailRequest;

                    string accountDesc = inputParameter[Constants.AccountDescription] as string;

                    // IsEntity is true exactly when the aux request is not for a vessel.
                    IsEntity = !_auxRequest.IsVessel;

                    // The aux filter pairs the request's aux type as the name with the selected
                    // row's ShortCode as the value.
                    _searchFilters = new GLTransactionFilter
                    {
                        AccountCode = _auxRequest.AccountId,
                        AccountingCompanyId = _auxRequest.CoyId,
                        FromDate = _auxRequest.DateFrom,
                        ToDate = _auxRequest.DateTo,
                        TransactionState = TransactionState.PostedRevised,
                        AuxName = _auxRequest.AuxType,
                        AuxValue = _selectdAux.ShortCode
                    };

                    // The request dates are copied into bindable properties so the user can edit
                    // them; Search writes them back into _searchFilters.
                    FromDate = _auxRequest.DateFrom;
                    ToDate = _auxRequest.DateTo;

                    // This is awaited first, so the company details are set on the control before
                    // the preview is created and SetParameters runs.
                    await TransactionListControl.SetAccoutingCompanyDetails(_auxRequest.CoyId);

                    if (TransactionListControl != null)
                    {
                        TransactionListControl.TransactionList = new TransactionPreviewViewModel(this.NavigationContext, _searchFilters, null, DateTime.Now.Date, null, default(AccountingCompanyType), TransactionListControl.IsRunningBalanceOrigChecked, null, null);

                        // The handler is attached before Refresh is called, so the control's
                        // callback runs when this first load completes.
                        TransactionListControl.TransactionList.OnRefreshComplete += new Action(TransactionListControl.TransactionListOnRefresh);
                        TransactionListControl.TransactionList.Refresh();

                        // The label joins code and description with " - ", for example "1000" and
                        // "Cash" give "1000 - Cash".
                        TransactionListControl.SelectedAccount = _auxRequest.AccountId + " - " + accountDesc;

                        TransactionListControl.SetParameters();
                    }

                    // Rules are registered only on a refresh that received the dictionary
                    // parameter.
                    AddValidationRules();
                }
            }

            // The base refresh runs in every case, including a null or non-dictionary parameter.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Both dates are required, and the order check compares the Date parts only, so a From of
        /// 10:00 and a To of 09:00 on the same day pass. Each rule checks the order from its own
        /// side, so both fields show an error when the order is wrong.
        /// </summary>
        void AddValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                if (_fromDate.HasValue && _toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                {
                    return "From Date should be less than or equal to To Date.";
                }
                else if (!_fromDate.HasValue)
                {
                    return "From date is missing.";
                }
                return null;
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                if (_toDate.HasValue && _fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                {
                    return "To Date should be greater than or equal to From Date.";
                }
                else if (!_toDate.HasValue)
                {
                    return "To date is missing.";
                }
                return null;
            });
        }

        #endregion

        #region Commands

        /// <summary>
        /// Re-raising CanExecuteChanged makes the view query CanSearch again, which reruns
        /// Validate. Nothing is raised when the command has not been created yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private bool CanSearch()
        {
            return Validate();
        }

        /// <summary>
        /// Validate is checked again here, so FromDate.Value and ToDate.Value cannot be null at
        /// that point. The filter is changed in place; the account, company, state and aux values
        /// set by Refresh are kept, and only the dates are replaced with their Date parts.
        /// </summary>
        private void Search()
        {
            if (TransactionListControl != null && TransactionListControl.TransactionList != null
                && _searchFilters != null && Validate())
            {
                _searchFilters.FromDate = FromDate.Value.Date;
                _searchFilters.ToDate = ToDate.Value.Date;

                TransactionListControl.TransactionList.Filters = _searchFilters;
                TransactionListControl.TransactionList.Refresh();
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// The child control and the selected aux get their own Cleanup before their references are
        /// dropped; the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_transactionListControl != null)
            {
                _transactionListControl.Cleanup();
                _transactionListControl = null;
            }

            if (_selectdAux != null)
            {
                _selectdAux.Cleanup();
                _selectdAux = null;
            }

            if (_auxRequest != null)
            {
                _auxRequest = null;
            }

            if (_searchFilters != null)
            {
                _searchFilters = null;
            }
            _searchFilters = null;

            base.Cleanup();
        }

        #endregion

        #region Fields

        private RelayCommand _searchCommand;

        #endregion
    }
}
