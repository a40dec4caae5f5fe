/*
 * Wraps one set of bank account details for display, builds a single expandable child row when the
 * entity has child bank details, and registers the account number rule. CompareAllFields sets one
 * changed flag per field by comparing the current bank detail with the requested changes, so a
 * view can highlight each edited field. The flags stay false until that method runs with both
 * objects present. The three-argument constructor chains to the two-argument one first, then
 * records the bank group and marks the account, and possibly the group, as having a vetting
 * request.
 */
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class VixAccountDetailsViewModel : BaseEntityWrapper<VixAccountDetails>
    {
        #region context
        private CompanyBankDetailGroupData _bankGroup;
        private CommonBankDetailsCollectionViewModel _items;

        /// <summary>
        /// Set to true by OnInitialised when a child row exists, so the child starts shown open.
        /// </summary>
        private bool _isExpanded;
        private bool _isVettingRequestCreated;
        /// <summary>
        /// Each changed flag below starts false and is written only by CompareAllFields; a call
        /// made while either side is missing leaves the last results in place.
        /// </summary>
        private bool _isIbanChanged;
        private bool _isNameChanged;
        private bool _isBeneficiaryChanged;
        private bool _isAddressChanged;
        private bool _isTownChanged;
        private bool _isPostCodeChanged;
        private bool _isCountryChanged;
        private bool _isDescriptionChanged;
        private bool _isAccountNumberChanged;
        private bool _isCurrencyChanged;
        private bool _isSortCodeChanged;
        private bool _isSwiftCodeChanged;
        private bool _isDefaultCurrencyChanged;
        /// <summary>
        /// True when the entity carries child bank details, which are shown as one expandable child
        /// row.
        /// </summary>
        public bool HasChilds
        {
            get
            {
                return Entity != null && Entity.ChildBankDetails != null;
            }
        }


        /// <summary>
        /// Joins address parts with ", ", skipping a blank town or post code but always adding the
        /// country, e.g. "1 Quay St, Leith, EH6, UK" or "1 Quay St, UK". Throws if BankDetail is
        /// null.
        /// </summary>
        public string AddressTownPostCodeCountry
        {
            get
            {
                // A null part concatenates as empty, so a null Address with Country "UK" gives ",
                // UK", and a null Country leaves a trailing ", ".
                return BankDetail.Address
                    + (!string.IsNullOrWhiteSpace(BankDetail.Town) ? ", " + BankDetail.Town : "")
                    + (!string.IsNullOrWhiteSpace(BankDetail.PostCode) ? ", " + BankDetail.PostCode : "")
                    + ", " + BankDetail.Country;
            }
        }
        /// <summary>
        /// A vetting request id marks this account, and its bank group if one is given, as having a
        /// vetting request.
        /// </summary>
        public VixAccountDetailsViewModel(VixAccountDetails entity, INavigationContext context, CompanyBankDetailGroupData bankGroup) : this(entity, context)
        {
            // The chained two-argument constructor has already finished here, so BankGroup is
            // still null during its work.
            BankGroup = bankGroup;
            // A null entity or a blank id leaves IsVettingRequestCreated at its default of false.
            // The group flag is only ever set to true here, never reset, so one account with a
            // request marks its whole group.
            if (entity != null && !string.IsNullOrWhiteSpace(entity.VettingRequestId))
            {
                IsVettingRequestCreated = true;
                if(BankGroup != null)
                {
                    BankGroup.IsVettingRequestCreated = true;
                }
            }
        }

        #endregion
        #region Methods

        private void OnInitialised()
        {
            // Rules are registered before the child row is built, and the child gets none of this
            // parent's rules through this method.
            AddValidationRules();
            // The child row wraps the child bank details in a new entity flagged IsChildBank,
            // which drops the account number rule for it.
            if (ChildBankDetails != null)
            {
                IsExpanded = true;
                // A new collection replaces any earlier Items, so the child list holds exactly one
                // row after this step.
                Items = new CommonBankDetailsCollectionViewModel(NavigationContext);
                // The child is made with the two-argument constructor, so it has no BankGroup and
                // its vetting flags are not set by this path.
                VixAccountDetailsViewModel childItem = new VixAccountDetailsViewModel(new VixAccountDetails { BankDetail = ChildBankDetails , IsChildBank = true}, NavigationContext);
                Items.Add(childItem);
            }
        }

        /// <summary>
        /// Converts the vetting short code to a KPI state; a blank code or an unlisted status
        /// counts as New.
        /// </summary>
        public VettingStatusKPI VettingStatusKPI
        {
            get
            {
                // Blank or whitespace codes skip the enum lookup entirely and fall to the else
                // branch.
                if (!string.IsNullOrWhiteSpace(this.VettingStatusShortCode))
                {
                    VettingStatusEnum vettingStatusEnum = EnumsHelper.GetEnumById<VettingStatusEnum>(this.VettingStatusShortCode);

                    switch (vettingStatusEnum)
                    {
                        // Requested also maps to New, so New stands for a requested status, a
                        // blank code and any status not listed below.
                        case VettingStatusEnum.Requested:
                            return VettingStatusKPI.New;
                        case VettingStatusEnum.ReadyForVetting:
                            return VettingStatusKPI.ReadyForVetting;
                        case VettingStatusEnum.VettingInProgress:
                            return VettingStatusKPI.VettingInProgress;
                        case VettingStatusEnum.PendingSignOff:
                            return VettingStatusKPI.PendingSignOff;
                        case VettingStatusEnum.Approved:
                            return VettingStatusKPI.Approved;
                        case VettingStatusEnum.Rejected:
                            return VettingStatusKPI.Rejected;
                        case VettingStatusEnum.Cancelled:
                            return VettingStatusKPI.Cancelled;
                        default:
                            return VettingStatusKPI.New;
                    }
                }
                else
                {
                    return VettingStatusKPI.New;
                }
            }
        }

        /// <summary>
        /// Sets one changed flag per field by comparing current bank details with the requested
        /// changes; nothing is updated unless both exist, so earlier flags stay as they were.
        /// </summary>
        public void CompareAllFields()
        {
            // Where a field is a string, != compares by value and case-sensitively, so "gb"
            // against "GB", or null against "", sets the flag. For example, an Iban differing only
            // in letter case still counts as changed.
            if (BankDetail != null && RequestedChanges != null)
            {
                IsIbanChanged = BankDetail.Iban != RequestedChanges.Iban;
                IsNameChanged = BankDetail.BankName != RequestedChanges.BankName;
                IsAddressChanged = BankDetail.Address != RequestedChanges.Address;
                IsTownChanged = BankDetail.Town != RequestedChanges.Town;
                IsPostCodeChanged = BankDetail.PostCode != RequestedChanges.PostCode;
                IsCountryChanged = BankDetail.Country != RequestedChanges.Country;
                IsDescriptionChanged = BankDetail.Description != RequestedChanges.Description;
                IsBeneficiaryChanged = BankDetail.Beneficiary != RequestedChanges.Beneficiary;
                IsAccountNumberChanged = BankDetail.AccountNumber != RequestedChanges.AccountNumber;
                IsCurrencyChanged = BankDetail.CurrencyCode != RequestedChanges.CurrencyCode;
                IsSortCodeChanged = BankDetail.SortCode != RequestedChanges.SortCode;
                IsSwiftCodeChanged = BankDetail.SwiftCode != RequestedChanges.SwiftCode;
                // DefaultBank is compared here, but the result goes to the default-currency flag.
                IsDefaultCurrencyChanged = BankDetail.DefaultBank != RequestedChanges.DefaultBank;
            }
          
        }
        #endregion

        #region ValidationRules

        /// <summary>
        /// In the rule, &amp;&amp; binds tighter than ||, so the exemption is IsChildBank, or a
        /// non-null BankDetail with a blank BankDetailId and a set CmbIdChildBank. Otherwise a null
        /// BankDetail or a blank number returns the message. For example, with IsChildBank false
        /// and BankDetail null, the result is "Account number is missing.".
        /// </summary>
        private void AddValidationRules()
        {
            // Account number is not required for a child bank, or for new details with no id that
            // are linked to a child bank; otherwise a blank number fails.
            AddPropertyValidation(() => BankDetail.AccountNumber, () => IsChildBank || BankDetail != null && (string.IsNullOrWhiteSpace(BankDetail.BankDetailId)) && !string.IsNullOrWhiteSpace(CmbIdChildBank) ? string.Empty : BankDetail == null || string.IsNullOrWhiteSpace(BankDetail.AccountNumber) ? "Account number is missing." : string.Empty);
        }
        #endregion

        /// <summary>
        /// Only the three-argument constructor assigns this, so it stays null for rows made with
        /// the two-argument constructor, including the child row.
        /// </summary>
        public CompanyBankDetailGroupData BankGroup
        {
            get { return _bankGroup; }
            // Like every setter in this class, it raises a change notification on each assignment,
            // even when the value is unchanged.
            set
            {
                _bankGroup = value;
                RaisePropertyChanged(() => BankGroup);
            }
        }

        /// <summary>
        /// Holds the single child row built in OnInitialised; stays null when there are no child
        /// bank details.
        /// </summary>
        public CommonBankDetailsCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>
        /// Set to true by the three-argument constructor when the entity has a vetting request id;
        /// nothing in this class sets it back to false.
        /// </summary>
        public bool IsVettingRequestCreated
        {
            get { return _isVettingRequestCreated; }
            set
            {
                _isVettingRequestCreated = value;
                RaisePropertyChanged(() => IsVettingRequestCreated);
            }
        }

        /// <summary>
        /// Bound per field so the view can mark IBAN edits; written by CompareAllFields together
        /// with the other changed flags.
        /// </summary>
        public bool IsIbanChanged
        {
            get { return _isIbanChanged; }
            set
            {
                _isIbanChanged = value;
                RaisePropertyChanged(() => IsIbanChanged);
            }
        }

        public bool IsNameChanged
        {
            get { return _isNameChanged; }
            set
            {
                _isNameChanged = value;
                RaisePropertyChanged(() => IsNameChanged);
            }
        }

        public bool IsBeneficiaryChanged
        {
            get { return _isBeneficiaryChanged; }
            set
            {
                _isBeneficiaryChanged = value;
                RaisePropertyChanged(() => IsBeneficiaryChanged);
            }
        }

        public bool IsAddressChanged
        {
            get { return _isAddressChanged; }
            set
            {
                _isAddressChanged = value;
                RaisePropertyChanged(() => IsAddressChanged);
            }
        }

        public bool IsTownChanged
        {
            get { return _isTownChanged; }
            set
            {
                _isTownChanged = value;
                RaisePropertyChanged(() => IsTownChanged);
            }
        }

        public bool IsPostCodeChanged
        {
            get { return _isPostCodeChanged; }
            set
            {
                _isPostCodeChanged = value;
                RaisePropertyChanged(() => IsPostCodeChanged);
            }
        }

        public bool IsCountryChanged
        {
            get { return _isCountryChanged; }
            set
            {
                _isCountryChanged = value;
                RaisePropertyChanged(() => IsCountryChanged);
            }
        }

        public bool IsDescriptionChanged
        {
            get { return _isDescriptionChanged; }
            set
            {
                _isDescriptionChanged = value;
                RaisePropertyChanged(() => IsDescriptionChanged);
            }
        }

        public bool IsAccountNumberChanged
        {
            get { return _isAccountNumberChanged; }
            set
            {
                _isAccountNumberChanged = value;
                RaisePropertyChanged(() => IsAccountNumberChanged);
            }
        }

        public bool IsCurrencyChanged
        {
            get { return _isCurrencyChanged; }
            set
            {
                _isCurrencyChanged = value;
                RaisePropertyChanged(() => IsCurrencyChanged);
            }
        }

        public bool IsSortCodeChanged
        {
            get { return _isSortCodeChanged; }
            set
            {
                _isSortCodeChanged = value;
                RaisePropertyChanged(() => IsSortCodeChanged);
            }
        }

        public bool IsSwiftCodeChanged
        {
            get { return _isSwiftCodeChanged; }
            set
            {
                _isSwiftCodeChanged = value;
                RaisePropertyChanged(() => IsSwiftCodeChanged);
            }
        }

        /// <summary>
        /// Despite its name, this flag reflects a DefaultBank difference, because that is the
        /// comparison CompareAllFields assigns to it.
        /// </summary>
        public bool IsDefaultCurrencyChanged
        {
            get { return _isDefaultCurrencyChanged; }
            set
            {
                _isDefaultCurrencyChanged = value;
                RaisePropertyChanged(() => IsDefaultCurrencyChanged);
            }
        }
    }
}
