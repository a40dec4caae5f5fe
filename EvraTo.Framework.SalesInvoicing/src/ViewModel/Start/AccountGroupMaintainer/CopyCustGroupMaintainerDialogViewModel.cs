/*
 * Dialog view model that copies one customer's invoice group setup to another company.
 * RefreshAsync receives the coy id, the source customer and a list-reload callback. The company
 * lookup sets the destination fields, and a real change marks the dialog dirty. ExecuteSave calls
 * the copy API. If the first returned record reports a matching account, navigation goes to the
 * account validation view with that list. If it carries an error text, that text is shown instead.
 * Otherwise the dialog reports success, reloads the list, clears dirty and closes.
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
    public class CopyCustGroupMaintainerDialogViewModel : BaseNavigationViewModel
    {
        #region Bounded Properties

        /// <summary>
        /// Supplied by the opener through the "RefreshList" key; run after a successful copy.
        /// </summary>
        private Action _refreshList;

        /// <summary>
        /// Company context of the copy; ExecuteSave does nothing while it is null.
        /// </summary>
        private string _coyId;
        private string _sourceCustCmpDesc;
        public string SourceCustCmpDesc
        {
            get { return _sourceCustCmpDesc; }
            set { Set(() => SourceCustCmpDesc, ref _sourceCustCmpDesc, value); }
        }

        private string _destCustCmpId;
        public string DestCustCmpId
        {
            get { return _destCustCmpId; }
            // Only a real change marks the dialog dirty, and CanSave relies on that flag.
            set { if (Set(() => DestCustCmpId, ref _destCustCmpId, value)) { AddIsDirty(); } }
        }

        private string _destCustCmpDesc;
        public string DestCustCmpDesc
        {
            get { return _destCustCmpDesc; }
            set { Set(() => DestCustCmpDesc, ref _destCustCmpDesc, value); }
        }

        private string _destCustCoyId;
        public string DestCustCoyId
        {
            get { return _destCustCoyId; }
            set { if (Set(() => DestCustCoyId, ref _destCustCoyId, value)) { AddIsDirty(); } }
        }

        private CustGroupMappedResponse _sourceCustomer;
        public CustGroupMappedResponse SourceCustomer
        {
            get { return _sourceCustomer; }
            // Uses a plain equality check and RaisePropertyChanged instead of Set, and does not
            // touch the dirty flag.
            set { if (_sourceCustomer != value) { _sourceCustomer = value; RaisePropertyChanged(() => SourceCustomer); } }
        }

        private CompanyLookupControlViewModel _companyLookup;
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }

        #endregion

        #region Constructors

        public CopyCustGroupMaintainerDialogViewModel() : base("CopyCustGroupMaintainerDialogView", "CopyCustGroupMaintainerDialogView") { }

        #endregion

        #region refresh

        /// <summary>
        /// The parameter is expected to be a Dictionary&lt;string, object&gt;; "CoyId",
        /// "SelectedItem" and "RefreshList" are each optional.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)

            {
                var parameters = parameter as Dictionary<string, object>;

                if (parameters.ContainsKey("CoyId"))
                {
                    _coyId = parameters["CoyId"] as string;
                }

                if (parameters.ContainsKey("SelectedItem"))
                {
                    // Writing the field directly skips SourceCustomer's change notification; the
                    // source shows up through SourceCustCmpDesc below.
                    _sourceCustomer = parameters["SelectedItem"] as CustGroupMappedResponse;
                }

                // Also runs when "SelectedItem" was absent, so a source kept from an earlier
                // refresh is shown again.
                if (_sourceCustomer != null)
                {
                    SourceCustCmpDesc = _sourceCustomer.CustCmpDesc;
                }

                if (parameters.ContainsKey("RefreshList"))
                {
                    _refreshList = (Action)parameters["RefreshList"];
                }

                Title = $"Copy Customer";
            }

            Refresh(parameter);
        }

        #endregion

        #region Cleanup and Base Methods

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Initialise

        /// <summary>
        /// The lookup and the validation rule are set up here instead of the constructor, so each
        /// starts with the navigation context in place.
        /// </summary>
        protected override void Initialise()
        {
            // Offers customers, agents, suppliers and masters from activated accounting companies
            // only. The selected item starts with a null id and name, so no destination is preset.
            CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                     new Framework.Common.Module.ViewModel.Lookups.Data.CompanyLookupParameters
                     {
                         CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Customer, CompanyTypeEnum.Agent, CompanyTypeEnum.Supplier, CompanyTypeEnum.Master },
                         FetchOnlyActivatedAccountingCompanies = true,
                         ShowCredit = true,
                         SelectedItem = new CompanySearchResponse
                         {
                             CompanyId = null,
                             CompanyName = null
                         }
                     }, CompanyLookup_SelectedItemChanged);

            AddValidationRules();
        }

        /// <summary>
        /// A selection with a blank company id counts as no selection and clears all three
        /// destination fields.
        /// </summary>
        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                DestCustCmpId = selectedItem.Entity.CompanyId;
                DestCustCmpDesc = selectedItem.Entity.CompanyName;
                DestCustCoyId = selectedItem.Entity.AccountingCompanyId;
            }
            else
            {
                DestCustCmpId = null;
                DestCustCmpDesc = null;
                DestCustCoyId = null;
            }

            // Command state is refreshed after either branch, so SaveCommand follows the new dirty
            // state.
            RaiseCommandChanges();
        }


        #endregion

        #region Validation

        private void AddValidationRules()
        {
            // The rule is reported on the description property but tests the id, since the id
            // alone is what the copy request needs.
            AddPropertyValidation(() => DestCustCmpDesc,
              () => { return string.IsNullOrWhiteSpace(DestCustCmpId) ? "Copy To customer cannot be blank." : null; });

        }

        #endregion

        #region Save

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(ExecuteSave, CanSave));
            }
        }
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true when the navigation context is dirty
        /// or this dialog is dirty.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty || IsDirty;
        }

        /// <summary>
        /// The request is sent only when validation passes and the coy id, the source and a
        /// destination id are all set; otherwise nothing happens.
        /// </summary>
        public async void ExecuteSave()
        {           
            List<GroupAccountMappingResponse> absentAccounts = null;
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            if (Validate() && _coyId != null && _sourceCustomer != null && _destCustCmpId != null)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // The source company comes from SourceCustomer and the destination from the
                    // lookup fields.
                    absentAccounts = await VMService.DataService.AccountsServiceCoreAPI.CopyCustomerHOBInvoiceGroup(new Framework.Common.Model.Finance.CopyCustomerHOBInvoiceGroupRequest()
                    {
                        CoyId = _coyId,
                        SourceCoyId = SourceCustomer.CustCmpCoyId,
                        SourceCmpId = SourceCustomer.CustCmpId,
                        DestinationCoyId = _destCustCoyId,
                        DestinationCmpId = _destCustCmpId
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null result, from cancellation, or an empty one, ends here with no message and
                // the dialog still open.
                if (absentAccounts != null && absentAccounts.Any())
                {
                    var firstRecord = absentAccounts.FirstOrDefault();
                    // Only the first record is checked; it speaks for the whole result.
                    if (firstRecord != null && !firstRecord.IsSuccess)
                    {
                        // The full list, with the destination name, goes to the validation view
                        // under the keys that view reads. The early return keeps this dialog open
                        // and dirty.
                        if (firstRecord.IsMatchingAccFound)
                        {
                            parameters.Add("Accounts", absentAccounts);
                            parameters.Add("DestinationCustCmpName", _destCustCmpDesc);
                            VMService.ModuleNavigationService.SalesInvoicing.CustomerGroupAccValidationView(NavigationContext, parameters);
                            return;
                        }
                        else if (! string.IsNullOrWhiteSpace(firstRecord.ErrorMsg))
                        {
                            // Showing the error returns before the success path, so the list is
                            // not reloaded.
                            VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, firstRecord.ErrorMsg);
                            return;
                        }
                    }

                    // Reached when the first record succeeded, or failed with no match and a blank
                    // error text.
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Regular, "Customer copied successfully.");
                    _refreshList?.Invoke();
                    // The dirty flag is cleared before closing, so the close raises no
                    // unsaved-changes prompt.
                    ClearIsDirty();
                    CloseAfterSave();
                }
            }
        }

        #endregion

        public override void Cleanup()
        {
            if (_saveCommand != null) { _saveCommand = null; }
            _refreshList = null;
            base.Cleanup();
        }

    }
}
