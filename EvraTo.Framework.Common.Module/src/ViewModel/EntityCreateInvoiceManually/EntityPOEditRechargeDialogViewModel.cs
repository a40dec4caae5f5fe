/*
 * Edits the recharge company of one invoice order line in a dialog. Refresh reads the line, the
 * customer company id and a save callback from a parameter dictionary. It then picks the company
 * type whose recharge metadata code matches the line's RechargeType and seeds the company lookup
 * from the line's stored code and description. Choosing a type builds a new lookup limited to that
 * type, and passes it CompanyLookup_SelectedItemChanged as the callback that copies the selected
 * company id into SelectedCompanyId. Save validates that id, writes the chosen company into the
 * line when it changed, hands the line to the callback, clears the dirty state and closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityCreateInvoiceManually
{
    public class EntityPOEditRechargeDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set to three types in the constructor; Refresh searches it to map the line's
        /// RechargeType to a type.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypeList;
        private CompanyTypeEnum? _selectedCompanyType;
        private CompanyLookupControlViewModel _companyLookup;
        private string _selectedCompanyId;
        /// <summary>
        /// False until Refresh has applied the incoming line, so the type and company set while
        /// loading do not mark the dialog dirty.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// True when the company type is cleared, false once a type is chosen.
        /// </summary>
        private bool _isRechargeCompanyReadOnly;
        /// <summary>
        /// Taken from the caller's parameters; Save passes it the edited line.
        /// </summary>
        private Action<EntityPOInvoiceOrderLineDetailViewModel> _actionOnSave;
        /// <summary>
        /// Customer company of the line; the validation rule rejects a recharge company equal to
        /// it.
        /// </summary>
        private string _customerCompanyId;
        private EntityPOInvoiceOrderLineDetailViewModel _detailLine;

        public List<CompanyTypeEnum> CompanyTypeList
        {
            get { return _companyTypeList; }
            set
            {
                Set(() => CompanyTypeList, ref _companyTypeList, value);
            }
        }

        public CompanyTypeEnum? SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                // Set returns false for an unchanged value, so choosing the same type again keeps
                // the current lookup and its selection.
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    if (value.HasValue)
                    {
                        // The old lookup is cleaned up here only when it holds a selection; the
                        // assignment below replaces it in either case.
                        if (CompanyLookup != null && CompanyLookup.SelectedItem != null)
                        {
                            CompanyLookup.SelectedItem = null;
                            CompanyLookup.Cleanup();
                            CompanyLookup = null;
                        }

                        // The lookup searches only the chosen type, passed both as CompanyType and
                        // as a one-item CompanyTypes list, and only activated accounting
                        // companies.
                        CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new Lookups.Data.CompanyLookupParameters()
                        {
                            CompanyType = value,
                            CompanyTypes = new List<CompanyTypeEnum>
                            {
                                value.Value
                            },
                            FetchAPValid = false,
                            FetchOnlyActivatedAccountingCompanies = true
                        }, CompanyLookup_SelectedItemChanged, false);
                        // During Refresh _isLoaded is still false, so a type derived from the line
                        // is not counted as an edit; after loading, the first change marks the
                        // dialog dirty.
                        if (_isLoaded && !IsDirty)
                        {
                            AddIsDirty();
                        }
                        IsRechargeCompanyReadOnly = false;
                        // Re-evaluates SaveCommand, since the lookup and the dirty state may have
                        // changed.
                        RaiseCommandChanges();
                    }
                    if (!value.HasValue)
                    {
                        IsRechargeCompanyReadOnly = true;
                    }
                }

            }
        }

        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                Set(() => CompanyLookup, ref _companyLookup, value);
            }
        }

        public string SelectedCompanyId
        {
            get { return _selectedCompanyId; }
            set
            {
                Set(() => SelectedCompanyId, ref _selectedCompanyId, value);

            }
        }

        public bool IsRechargeCompanyReadOnly
        {
            get { return _isRechargeCompanyReadOnly; }
            set
            {
                Set(() => IsRechargeCompanyReadOnly, ref _isRechargeCompanyReadOnly, value);
            }
        }

        #region Command

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read; CanSave is rechecked only when RaiseCommandChanges calls
                // RaiseCanExecuteChanged.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region [ Constructor ]

        public EntityPOEditRechargeDialogViewModel() : base("Edit Recharge", "Edit Recharge", null)
        {
            AddValidationRules();
            // A type without RechargeRecoveryType metadata can never be matched to a line in
            // Refresh.
            CompanyTypeList = new List<CompanyTypeEnum>() { CompanyTypeEnum.Invoicing, CompanyTypeEnum.Personnel, CompanyTypeEnum.Supplier };
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// With a null parameter only the base refresh runs, and _isLoaded stays false.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not a Dictionary keeps the fields from an earlier call but
                // still marks the dialog loaded.
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    // All three keys must be present, spelled as written; a missing key makes the
                    // indexer throw KeyNotFoundException, and a value of another type fails the
                    // cast.
                    _customerCompanyId = (string)param["CustomerCompany"];
                    _detailLine = (EntityPOInvoiceOrderLineDetailViewModel)param["ParamterDetails"];
                    _actionOnSave = (Action<EntityPOInvoiceOrderLineDetailViewModel>)param["ActionToBePerformed"];
                }
                if (_detailLine != null && !string.IsNullOrEmpty(_detailLine.RechargeType) && CompanyTypeList != null)
                {
                    // Example: if the line's RechargeType equals the TypeCode on Supplier's
                    // metadata, Supplier is selected, which builds a supplier-only lookup; the
                    // first match wins.
                    foreach (var item in CompanyTypeList)
                    {
                        var attribute = EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(item);
                        if (attribute != null && string.Equals(attribute.TypeCode, _detailLine.RechargeType))
                        {
                            SelectedCompanyType = item;
                            break;
                        }
                    }

                    // Puts the stored id and name into the lookup without searching; both must be
                    // non-empty, and a lookup must exist.
                    if(CompanyLookup!=null && !string.IsNullOrEmpty(_detailLine.RechargeCodeId) && !string.IsNullOrEmpty(_detailLine.RechargeCodeDescription))
                    {
                        CompanyLookup.SelectedItem = new BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse>(new EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse() { CompanyId = _detailLine.RechargeCodeId, CompanyName = _detailLine.RechargeCodeDescription });
                    }
                }

                // Set only after the seeding above, so that seeding is not treated as a user
                // change.
                _isLoaded = true;
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// A missing item or entity clears SelectedCompanyId, which the validation rule then
        /// reports as "Company is missing."
        /// </summary>
        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SelectedCompanyId = selectedItem.Entity.CompanyId;
            } else
            {
                SelectedCompanyId = null;
            }

            if (_isLoaded && !IsDirty)
            {
                AddIsDirty();
            }
            RaiseCommandChanges();
        }

        #endregion [ Constructor ]

        #region [ RelayCommands ]

        private bool CanSave()
        {
            // Save stays disabled until the navigation context is dirty, for example after the
            // user changes the type or company once loading is done.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            // On failed validation the dialog stays open and the line is not changed.
            if (Validate())
            {
                // If any of these is missing, the dialog still clears its dirty state and closes,
                // without calling the callback.
                if (_actionOnSave != null && _detailLine != null && CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null)
                {
                    // Example: line holds id "A", user picks "B" named "Beta": the id becomes "B"
                    // and the description "Beta"; with an unchanged id the line is left as is, and
                    // the callback runs in both cases.
                    if (_detailLine.RechargeCodeId != SelectedCompanyId)
                    {
                        _detailLine.RechargeCodeId = SelectedCompanyId;
                        _detailLine.RechargeCodeDescription = CompanyLookup.SelectedItem.Entity.CompanyName;
                    }
                    _actionOnSave(_detailLine);
                }
                ClearIsDirty();
                Close();
            }

        }

        public override void RaiseCommandChanges()
        {
            // The command exists only once SaveCommand has been read, so before that there is
            // nothing to re-evaluate.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion [ RelayCommands ]

        #region [ Full Validation ]
        /// <summary>
        /// Adds the validation rule for this viewmodel object
        /// </summary>
        private void AddValidationRules()
        {
            // Example: customer company "C1" with selected "C1" gives the second message; null,
            // empty or blank gives the first; any other id passes.
            AddPropertyValidation(() => SelectedCompanyId, () =>
            {
                if (string.IsNullOrWhiteSpace(SelectedCompanyId))
                {
                    return "Company is missing.";
                }
                else if (SelectedCompanyId != null && SelectedCompanyId == _customerCompanyId)
                {
                    return "Recharge company cannot be same as customer company.";
                }
                return null;
            });
        }
        #endregion
        #region [ Cleanup ]

        public override void Cleanup()
        {
            if (_companyTypeList != null)
            {
                // The list is emptied as well as dropped, so any other holder of the same instance
                // sees it empty.
                _companyTypeList.Clear();
                _companyTypeList = null;
            }
            if (_selectedCompanyType != null)
            {
                _selectedCompanyType = null;
            }
            if (_companyLookup != null)
            {
                // Each type change creates a lookup owned by this dialog, so the current one is
                // cleaned up with it.
                _companyLookup.Cleanup();
                _companyLookup = null;
            }
            _saveCommand = null;
            _detailLine = null;
            base.Cleanup();
        }

        #endregion [ Cleanup ]

    }
}
