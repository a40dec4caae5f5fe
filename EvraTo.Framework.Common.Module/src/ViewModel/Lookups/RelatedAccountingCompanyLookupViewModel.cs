/*
 * Drives a lookup screen for accounting companies related to a given company. Refresh reads the
 * caller's callback, company id and exclude flag from a navigation dictionary. Initialise builds
 * the preview list from a request made of the current filter values and listens for the list's
 * selection changes. Search copies the filter fields into the list's request and reloads it.
 * SelectCommand hands the chosen item to the callback and then closes the view. Cleanup detaches
 * the list and drops the commands, so they are rebuilt if the instance is used again.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// View Model for Related Accounting Company Lookup View
    /// </summary>
   public partial class RelatedAccountingCompanyLookupViewModel : BaseNavigationViewModel
    {
        private RelatedAccountingCompanyLookupPreviewViewModel _relatedAccountingCompanyList;
        /// <summary>
        /// Initialise sets this to true and the first Search clears it.
        /// </summary>
        private bool _isInitialLoad;
        private string _accountingCompanyId;
        private string _searchAccountingCompanyId;
        private string _vesselName;
        private bool _isExcludeSelectedAccountingCompany;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        /// <summary>
        /// Action to handle selected value changes
        /// </summary>
        public Action<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>> OnSelectedAccountingCompanyChange;

        /// <summary>
        /// Get/Set RelatedAccountingCompanyList
        /// </summary>
        public RelatedAccountingCompanyLookupPreviewViewModel RelatedAccountingCompanyList
        {
            get
            {
                return _relatedAccountingCompanyList;
            }

            set
            {
                Set(() => RelatedAccountingCompanyList, ref _relatedAccountingCompanyList, value);
            }
        }

        /// <summary>
        /// Get/Set IsInitialLoad
        /// </summary>
        public bool IsInitialLoad
        {
            get
            {
                return _isInitialLoad;
            }

            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        /// <summary>
        /// Get/Set Company ID
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }
            set
            {
                // Set returns true only when the value actually changed, so command enablement is
                // re-evaluated only on real changes.
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Get/Set Search AccountingCompany ID
        /// </summary>
        public string SearchAccountingCompanyId
        {
            get
            {
                return _searchAccountingCompanyId;
            }
            set
            {
                // CanSearch reads this value, so SearchCommand has to re-check its enablement
                // whenever the value changes.
                if (Set(() => SearchAccountingCompanyId, ref _searchAccountingCompanyId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Get/Set Vessel Name
        /// </summary>
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                // This is the other input to CanSearch, and it is sent to the server as the
                // request's SearchString.
                if (Set(() => VesselName, ref _vesselName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Get/Set Exclude Selected AccountingCompany
        /// </summary>
        public bool IsExcludeSelectedAccountingCompany
        {
            get
            {
                return _isExcludeSelectedAccountingCompany;
            }
            set
            {
                Set(() => IsExcludeSelectedAccountingCompany, ref _isExcludeSelectedAccountingCompany, value);
            }
        }

        /// <summary>
        /// Get Search Command
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // The command is created on first access and then reused. Cleanup clears the
                // field, so a later access builds a new command.
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        /// <summary>
        /// Get Select Command
        /// </summary>
        public RelayCommand SelectCommand
        {
            get
            {
                // This is created lazily in the same way as SearchCommand and is reset by Cleanup.
                return _selectCommand
                    ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        /// <summary>
        /// Initialise ViewModel
        /// </summary>
        protected override void Initialise()
        {
            IsInitialLoad = true;
            // The request captures the filter values at this moment. Later edits reach the list
            // only when Search copies them in again.
            RelatedAccountingCompanyList = new RelatedAccountingCompanyLookupPreviewViewModel(new RelatedAccountingCompanyRequest
            {
                AccountingCompanyId = AccountingCompanyId,
                SearchAccountingCompanyId = SearchAccountingCompanyId,
                SearchString = VesselName,
                ExcludeSelectedAccountingCompany = IsExcludeSelectedAccountingCompany
            });
            // This ties the list's selection to this view model. Cleanup removes the same handler
            // before it drops the list.
            RelatedAccountingCompanyList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        /// <summary>
        /// Refresh ViewModel
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Any parameter that is not a dictionary is ignored, and the previous callback and
            // filters stay in place.
            var param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                // All three keys must be present, because the dictionary indexer throws for a
                // missing key. The bool cast also throws if the flag is null or not a bool. An
                // Action of the wrong type becomes null, and OnSelected tolerates that.
                OnSelectedAccountingCompanyChange = param["Action"] as Action<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>;
                AccountingCompanyId = param["AccountingCompanyId"] as string;
                IsExcludeSelectedAccountingCompany = (bool)param["IsExcludeSelectedAccountingCompany"];
            }
        }

        /// <summary>
        /// Raise Command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Both commands depend on state that changes from several places (the filters and the
            // list's selection), so each is asked to re-query its CanExecute.
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether [can search]
        /// </summary>
        private bool CanSearch()
        {
            // Either filter is enough. With VesselName empty and SearchAccountingCompanyId set,
            // searching is enabled. With both null or empty, it is not.
            return !string.IsNullOrEmpty(this.VesselName) || !string.IsNullOrEmpty(this.SearchAccountingCompanyId);
        }

        /// <summary>
        /// Search by Filters
        /// </summary>
        private void Search()
        {
            // The first search marks the lookup as no longer in its initial state.
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            // The list is null after Cleanup, so it is rebuilt here from the current filters and
            // the selection handler is attached again.
            if (RelatedAccountingCompanyList == null)
            {
                RelatedAccountingCompanyList = new RelatedAccountingCompanyLookupPreviewViewModel(new RelatedAccountingCompanyRequest
                {
                    AccountingCompanyId = AccountingCompanyId,
                    SearchAccountingCompanyId = SearchAccountingCompanyId,
                    SearchString = VesselName,
                    ExcludeSelectedAccountingCompany = IsExcludeSelectedAccountingCompany
                });
                RelatedAccountingCompanyList.OnSelectedItemChange += OnSelectedItemChanged;
            }
            // This guards against a list whose request was cleared, so the field copies below
            // always have a target.
            if (RelatedAccountingCompanyList.RelatedAccountingCompany == null)
            {
                RelatedAccountingCompanyList.RelatedAccountingCompany = new RelatedAccountingCompanyRequest();
            }

            // The current filter values overwrite the request on every search. A search therefore
            // always uses what is on screen, not the values captured when the list was created.
            RelatedAccountingCompanyList.RelatedAccountingCompany.AccountingCompanyId = this.AccountingCompanyId;
            RelatedAccountingCompanyList.RelatedAccountingCompany.SearchAccountingCompanyId = this.SearchAccountingCompanyId;
            RelatedAccountingCompanyList.RelatedAccountingCompany.SearchString = this.VesselName;
            RelatedAccountingCompanyList.RelatedAccountingCompany.ExcludeSelectedAccountingCompany = IsExcludeSelectedAccountingCompany;

            // This reloads the list with the updated request. The commands are re-checked
            // afterwards so that SelectCommand reflects the list's selection after the reload.
            RelatedAccountingCompanyList.Refresh();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether [can select]
        /// </summary>
        private bool CanSelect()
        {
            // Select is enabled only when the list exists and has a selected item.
            return RelatedAccountingCompanyList != null && RelatedAccountingCompanyList.SelectedItem != null;
        }

        /// <summary>
        /// On Select current selected item and close the view
        /// </summary>
        private void OnSelected()
        {
            // The callback receives the item only when one is selected, but the view closes in
            // every case.
            if (CanSelect())
            {
                if (OnSelectedAccountingCompanyChange != null)
                {
                    OnSelectedAccountingCompanyChange.Invoke(RelatedAccountingCompanyList.SelectedItem);
                }
            }
            RaiseCommandChanges();
            Close();
        }

        /// <summary>
        /// Cleanup ViewModel
        /// </summary>
        public override void Cleanup()
        {
            // The handler is removed before the list's own Cleanup runs, so no later selection
            // event from that list reaches this instance.
            if (RelatedAccountingCompanyList != null)
            {
                RelatedAccountingCompanyList.OnSelectedItemChange -= OnSelectedItemChanged;
                RelatedAccountingCompanyList.Cleanup();
                RelatedAccountingCompanyList = null;
            }
            // Clearing the callback releases the caller's delegate. Clearing the command fields
            // makes the getters create fresh commands on the next access.
            OnSelectedAccountingCompanyChange = null;
            _searchCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }
    }
}
