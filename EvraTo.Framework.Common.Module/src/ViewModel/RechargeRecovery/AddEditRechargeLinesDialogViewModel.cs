/*
 * Drives a dialog for choosing the recharge company of a recharge line. Choosing a company type
 * builds a new company lookup limited to that type, and the company picked there becomes the
 * selected item. When Refresh gets a dictionary for an existing line, it preselects the matching
 * type, fetches the company's name and fills the selection; a pre-fetch flag stops these loaded
 * values from marking the dialog dirty. Save is enabled only when the navigation context is dirty.
 * It checks that a type and a company are set and that the company is not the customer company,
 * then sends the company code, type and accounting id to the parent context through the messenger
 * and closes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.RechargeRecovery
{
    public class AddEditRechargeLinesDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Refresh searches this list to turn the incoming type code back into an enum value, so a
        /// code whose type is not listed leaves no type selected.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypeList;
        private CompanyTypeEnum? _selectedCompanyType;
        private CompanyLookupControlViewModel _companyLookup;
        private BaseScrollItem<CompanySearchResponse> _companyLookupSelectedItem;
        /// <summary>
        /// True while Refresh applies the incoming line's values; both setters check it so that
        /// loading an existing line does not make the dialog dirty, and Save stays disabled until
        /// the user changes something.
        /// </summary>
        private bool _isPreFetch;
        private bool _allowRecharge;
        private bool _isRechargeCompanyReadOnly;
        /// <summary>
        /// Customer company code taken from the Refresh input; the company validation rule rejects
        /// a picked company whose CompanyId equals it.
        /// </summary>
        private string _customerCompany;
        private RelayCommand _saveCommand;

        /// <summary>
        /// Filled by GetCompany and read only for the name of the preselected company; if the fetch
        /// never sets it, that name is null.
        /// </summary>
        private EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails _companyResult = null;

        public List<CompanyTypeEnum> CompanyTypeList
        {
            get { return _companyTypeList; }
            set { Set(() => CompanyTypeList, ref _companyTypeList, value); }
        }

        public CompanyTypeEnum? SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                // Set returns false when the value is unchanged, so choosing the same type again
                // keeps the current lookup and company.
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    if (value.HasValue)
                    {
                        // Any company chosen under the old type no longer matches. It is swapped
                        // for an empty item, which fails the "Company is missing" rule until a new
                        // company is picked.
                        if (CompanyLookupSelectedItem != null)
                        {
                            CompanyLookupSelectedItem = null;
                            CompanyLookupSelectedItem = new BaseScrollItem<CompanySearchResponse>();
                        }
                        // A new lookup is built for each type, with parameters naming only that
                        // type, and its selection callback passes picks on to
                        // CompanyLookupSelectedItem.
                        CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
                        {
                            CompanyType = value,
                            CompanyTypes = new List<CompanyTypeEnum>() { value.Value },
                            FetchAPValid = false,
                            FetchOnlyActivatedAccountingCompanies = true,
                        }, CompanyLookup_SelectedItemChanged);
                        if (!_isPreFetch)
                        {
                            AddIsDirty();
                        }
                        // When AllowRecharge is false, choosing any type makes the company field
                        // read only; clearing the type makes it editable again.
                        IsRechargeCompanyReadOnly = !AllowRecharge;
                        RaiseCommandChanges();
                    }
                    if (!value.HasValue)
                    {
                        IsRechargeCompanyReadOnly = false;
                    }
                }

            }
        }
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }
        public BaseScrollItem<CompanySearchResponse> CompanyLookupSelectedItem
        {
            get { return _companyLookupSelectedItem; }
            set 
            { 
                // The dirty mark and command refresh run even when Set reports no change, so
                // assigning the same item still makes the dialog dirty outside pre-fetch.
                Set(() => CompanyLookupSelectedItem, ref _companyLookupSelectedItem, value);
                if (!_isPreFetch)
                {
                    AddIsDirty();
                }
                RaiseCommandChanges();
            }
        }
        public bool AllowRecharge
        {
            get { return _allowRecharge; }
            set { Set(() => AllowRecharge, ref _allowRecharge, value); }
        }
        public bool IsRechargeCompanyReadOnly
        {
            get { return _isRechargeCompanyReadOnly; }
            set { Set(() => IsRechargeCompanyReadOnly, ref _isRechargeCompanyReadOnly, value); }
        }
        /// <summary>
        /// The command is created on first read; until then RaiseCommandChanges has nothing to
        /// refresh.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        public AddEditRechargeLinesDialogViewModel()
            : base("Add Recharge", "Add Recharge")
        {
            AddValidationRules();
            CompanyTypeList = new List<CompanyTypeEnum>()
            {
                CompanyTypeEnum.Customer,
                CompanyTypeEnum.Supplier,
                CompanyTypeEnum.Broker,
            };
        }

        /// <summary>
        /// The parameter is expected to be a dictionary with keys RechargeCompanyCode,
        /// RechargeCompanyType, AllowRecharge and CustomerCompany, and a missing key throws from
        /// the indexer. Any other parameter type leaves code and type null, so only base Refresh
        /// runs.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                string rechargeCode = null;
                string rechargeType = null;
                var input = parameter as Dictionary<string, object>;
                if (input != null)
                {
                    rechargeCode = (string)input[nameof(RechargeLineDetailResponse.RechargeCompanyCode)];
                    rechargeType = (string)input[nameof(RechargeLineDetailResponse.RechargeCompanyType)];
                    AllowRecharge = (bool)input[nameof(AllowRecharge)];
                    _customerCompany = (string)input[nameof(RechargeLineDetailResponse.CustomerCompany)];
                }
                // Both code and type must be non-empty to preselect; a line with an empty code,
                // for example, goes straight to base Refresh.
                if (!string.IsNullOrEmpty(rechargeCode) && !string.IsNullOrEmpty(rechargeType) && CompanyTypeList != null)
                {
                    _isPreFetch = true;
                    foreach (var companyType in CompanyTypeList)
                    {
                        // Each enum value's RechargeRecoveryType metadata carries a TypeCode. The
                        // first value whose code matches the incoming string exactly,
                        // case-sensitively, becomes the selection.
                        var code = companyType.GetEnumMetadata<CompanyTypeEnum, EvraTo.DataServices.Shared.DataAttributes.RechargeRecoveryType>();
                        if (code != null && string.Equals(code.TypeCode, rechargeType))
                        {
                            // This runs the setter, which builds the lookup, while _isPreFetch
                            // keeps it from marking the dialog dirty.
                            SelectedCompanyType = companyType;
                            break;
                        }
                    }
                    // Awaited before the item is built so that the fetched name is available; the
                    // item's CompanyId is always the incoming code, whatever the fetch returns.
                    await GetCompany(rechargeCode);
                    CompanyLookupSelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyId = rechargeCode, CompanyName = _companyResult?.CmpName });
                    _isPreFetch = false;
                }
            }

            base.Refresh(parameter);
        }

        private async Task GetCompany(string companyId)
        {
            ReleaseCurrentCancelationToken();
            // A new token is created for each fetch and passed to the service call.
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // If the call is cancelled or throws, the field keeps its earlier value.
                _companyResult = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token);
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            // The busy flag is cleared after a cancellation or a failed fetch as well, so the
            // dialog never stays busy.
            RemoveIsBusy();
        }

        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Null selections from the lookup are ignored, so the current company stays chosen.
            if (selectedItem != null)
            {
                CompanyLookupSelectedItem = selectedItem;
            }
        }

        private bool CanSave()
        {
            // The dirty flag lives on the navigation context, the same one that AddIsDirty and
            // ClearIsDirty change.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            // If any rule fails, the dialog stays open and dirty.
            if (Validate())
            {
                // An empty item passes the null check but has no Entity. Validation rejects such
                // an item, so nothing is sent for it.
                if (CompanyLookupSelectedItem != null && CompanyLookupSelectedItem.Entity != null && SelectedCompanyType.HasValue)
                {
                    // The type is sent as the enum value, not as the type code string that Refresh
                    // received.
                    var results = new Dictionary<string, object>()
                    {
                        { nameof(RechargeLineDetailResponse.RechargeCompanyCode), CompanyLookupSelectedItem?.Entity?.CompanyId},
                        { nameof(RechargeLineDetailResponse.RechargeCompanyType), SelectedCompanyType},
                        { nameof(RechargeLineDetailResponse.CustomerId), CompanyLookupSelectedItem?.Entity?.AccountingCompanyId},
                    };
                    // The parent context's ID is used as the message token, so only recipients
                    // registered with that token get the result.
                    Messenger.Default.Send(results, NavigationContext.ParentNavigationContext.ID);
                }
                ClearIsDirty();
                Close();
            }
        }

        /// <summary>
        /// The setters call this so that Save checks CanSave again after each change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        //Validation
        private void AddValidationRules()
        {
            // Each rule is stored under its property name and returns an error message when
            // invalid, or null when valid.
            ValidationRules.Add(nameof(SelectedCompanyType), () =>
            {
                if (!SelectedCompanyType.HasValue || (SelectedCompanyType.HasValue && !SelectedCompanyType.HasValue))
                {
                    return "Recharge type is missing.";
                }

                return null;
            });
            // For example, with customer company "C1", picking a company whose CompanyId is "C1"
            // gives the second message, while the empty item set on a type change gives the first.
            ValidationRules.Add(nameof(CompanyLookupSelectedItem), () =>
            {
                if (CompanyLookupSelectedItem == null || CompanyLookupSelectedItem.Entity == null)
                {
                    return "Company is missing.";
                }
                else if (CompanyLookupSelectedItem != null && CompanyLookupSelectedItem.Entity != null && CompanyLookupSelectedItem.Entity.CompanyId == _customerCompany)
                {
                    return "Recharge company cannot be same as customer company.";
                }

                return null;
            });
        }

        //Cleanup
        public override void Cleanup()
        {
            // Each field is cleared and nulled after the base cleanup is due to run, so the view
            // model cannot be used again after this.
            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }
            if (_selectedCompanyType.HasValue)
            {
                _selectedCompanyType = null;
            }
            if (_companyLookup != null)
            {
                _companyLookup.Clear();
                _companyLookup = null;
            }
            if (_companyLookupSelectedItem != null)
            {
                _companyLookupSelectedItem.Cleanup();
                _companyLookupSelectedItem = null;
            }
            if (_companyResult != null)
            {
                _companyResult = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
