/*
 * Wraps a VixAccountDetails entity for data binding and tracks edits against it. Most properties
 * pass straight through to the entity: a setter writes the value, marks the wrapper dirty only
 * when the value differs, and raises change notification, all only while an entity is present.
 * Each constructor that takes a navigation context runs OnInitialised, which registers the
 * account-number validation rule and, if the entity carries child bank details, builds a one-item
 * Items collection holding a nested view model flagged as a child bank. CompareAllFields fills the
 * per-field change flags by comparing BankDetail with RequestedChanges, and VettingStatusKPI maps
 * the stored vetting short code to a display status.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;

using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
    /// <summary>
    /// Bindable wrapper over one account record, optionally owning a child-bank collection and
    /// linked to a bank group that shares its vetting-request flag.
    /// </summary>
    public class VixAccountDetailsViewModel : BaseEntityWrapper<VixAccountDetails>
    {
        /// <summary>
        /// Backing field for BankGroup; held only on this wrapper, not written to the entity.
        /// </summary>
        private CompanyBankDetailGroupData _bankGroup;
        public CompanyBankDetailGroupData BankGroup
        {
            get { return _bankGroup; }
            set { this.Set(() => BankGroup, ref _bankGroup, value); }
        }

        /// <summary>
        /// Same setter pattern as the other entity-backed properties: with no entity the set is
        /// silently ignored and the getter returns null.
        /// </summary>
        public VixBankDetail BankDetail
        {
            get { return this.Entity != null ? this.Entity.BankDetail : null; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals copes with null on either side, so clearing a value that is
                    // already null does not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.BankDetail, value))
                    {
                        this.Entity.BankDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value was unchanged, so bound views
                    // refresh on every assignment.
                    this.RaisePropertyChanged(() => this.BankDetail);
                }
            }
        }

        /// <summary>
        /// Proposed values for the bank detail; CompareAllFields diffs them field by field against
        /// BankDetail.
        /// </summary>
        public VixBankDetail RequestedChanges
        {
            get { return this.Entity != null ? this.Entity.RequestedChanges : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestedChanges, value))
                    {
                        this.Entity.RequestedChanges = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RequestedChanges);
                }
            }
        }

        /// <summary>
        /// A single bank detail, not a list; OnInitialised reads it only during construction to
        /// build Items, so later assignments here do not rebuild the collection.
        /// </summary>
        public VixBankDetail ChildBankDetails
        {
            get { return this.Entity != null ? this.Entity.ChildBankDetails : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChildBankDetails, value))
                    {
                        this.Entity.ChildBankDetails = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChildBankDetails);
                }
            }
        }

        public string CompanyId
        {
            get { return this.Entity != null ? this.Entity.CompanyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompanyId, value))
                    {
                        this.Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }

        public string VettingStatusShortCode
        {
            get { return this.Entity != null ? this.Entity.VettingStatusShortCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VettingStatusShortCode, value))
                    {
                        this.Entity.VettingStatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VettingStatusShortCode);
                }
            }
        }

        public string VettingRequestId
        {
            get { return this.Entity != null ? this.Entity.VettingRequestId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VettingRequestId, value))
                    {
                        this.Entity.VettingRequestId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VettingRequestId);
                }
            }
        }

        public string VettingStatus
        {
            get { return this.Entity != null ? this.Entity.VettingStatus : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VettingStatus, value))
                    {
                        this.Entity.VettingStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VettingStatus);
                }
            }
        }
        /// <summary>
        /// Value-type property, so object.Equals compares boxed copies; returns false when there is
        /// no entity. The validation rule reads it to skip the account-number check.
        /// </summary>
        public bool IsChildBank
        {
            get { return this.Entity != null ? this.Entity.IsChildBank : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsChildBank, value))
                    {
                        this.Entity.IsChildBank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsChildBank);
                }
            }
        }

        /// <summary>
        /// Read by the validation rule: a non-blank value, together with a BankDetail lacking a
        /// BankDetailId, switches the account-number check off.
        /// </summary>
        public string CmbIdChildBank
        {
            get { return this.Entity != null ? this.Entity.CmbIdChildBank : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmbIdChildBank, value))
                    {
                        this.Entity.CmbIdChildBank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmbIdChildBank);
                }
            }
        }

        /// <summary>
        /// Stays null unless OnInitialised found child bank details at construction.
        /// </summary>
        private CommonBankDetailsCollectionViewModel _items;

        public CommonBankDetailsCollectionViewModel Items
        {
            get { return _items; }
            set { this.Set(() => Items, ref _items, value); }
        }

        private bool _isExpanded;

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Items is notified as well so views that show the child collection only when
                // expanded re-read it.
                this.Set(() => IsExpanded, ref _isExpanded, value);
                this.RaisePropertyChanged(() => this.Items);
            }
        }

        /// <summary>
        /// True only when an entity exists and its ChildBankDetails is non-null.
        /// </summary>
        public bool HasChilds
        {
            get { return this.Entity != null && this.Entity.ChildBankDetails != null; }
        }

        private bool _isVettingRequestCreated;
        public bool IsVettingRequestCreated
        {
            get { return _isVettingRequestCreated; }
            set { this.Set(() => IsVettingRequestCreated, ref _isVettingRequestCreated, value); }
        }
        /// <summary>
        /// Requires a non-null BankDetail. Town and PostCode are added only when not blank, Country
        /// is always added after a comma; e.g. Address "1 Dock St", Town "", PostCode "AB1",
        /// Country "UK" gives "1 Dock St, AB1, UK".
        /// </summary>
        public string AddressTownPostCodeCountry
        {
            get
            {
                return BankDetail.Address + (!string.IsNullOrWhiteSpace(BankDetail.Town) ? ", " + BankDetail.Town : "") + (!string.IsNullOrWhiteSpace(BankDetail.PostCode) ? ", " + BankDetail.PostCode : "") + ", " + BankDetail.Country;
            }
        }
        /// <summary>
        /// Wraps an existing entity with dirty tracking started.
        /// </summary>
        public VixAccountDetailsViewModel(VixAccountDetails entity, INavigationContext context) : this(entity, context, true)
        {

        }
        /// <summary>
        /// Passes false as the third base argument where the new-entity constructor below passes
        /// true; the other flags match.
        /// </summary>
        public VixAccountDetailsViewModel(VixAccountDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        public VixAccountDetailsViewModel(INavigationContext context) : this(context, true)
        {

        }
        /// <summary>
        /// Creates a fresh empty VixAccountDetails to wrap.
        /// </summary>
        public VixAccountDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VixAccountDetails(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Runs no OnInitialised, so no validation rule is registered and Items is never built.
        /// </summary>
        public VixAccountDetailsViewModel()
        {
        }
        /// <summary>
        /// The chained constructor runs OnInitialised before BankGroup is assigned. A non-blank
        /// VettingRequestId sets the created flag on this wrapper and on the group; nothing here
        /// clears either flag.
        /// </summary>
        public VixAccountDetailsViewModel(VixAccountDetails entity, INavigationContext context, CompanyBankDetailGroupData bankGroup) : this(entity, context)
        {
            this.BankGroup = bankGroup;
            if (entity != null && !string.IsNullOrWhiteSpace(entity.VettingRequestId))
            {
                this.IsVettingRequestCreated = true;
                if (this.BankGroup != null)
                {
                    this.BankGroup.IsVettingRequestCreated = true;
                }
            }
        }
        /// <summary>
        /// The child wrapper goes through the two-argument constructor, so it runs OnInitialised
        /// too; its new entity has only BankDetail and IsChildBank set, so its ChildBankDetails is
        /// null and nesting stops at one level.
        /// </summary>
        private void OnInitialised()
        {
            AddValidationRules();
            if (this.ChildBankDetails != null)
            {
                // Set before Items is created, so the Items notification raised by IsExpanded sees
                // null; assigning Items next raises its own notification with the collection.
                this.IsExpanded = true;
                this.Items = new CommonBankDetailsCollectionViewModel(this.NavigationContext);
                var childBankDetail = new VixAccountDetailsViewModel(new VixAccountDetails()
                {
                    BankDetail = this.ChildBankDetails,
                    IsChildBank = true
                }, this.NavigationContext);

                this.Items.Add(childBankDetail);
            }
        }
        /// <summary>
        /// The following Is…Changed flags are only written by CompareAllFields and keep their last
        /// values when it skips the comparison.
        /// </summary>
        private bool _isIbanChanged;
        public bool IsIbanChanged
        {
            get { return _isIbanChanged; }
            set { this.Set(() => IsIbanChanged, ref _isIbanChanged, value); }
        }
        private bool _isNameChanged;
        public bool IsNameChanged
        {
            get { return _isNameChanged; }
            set { this.Set(() => IsNameChanged, ref _isNameChanged, value); }
        }

        private bool _isBeneficiaryChanged;
        public bool IsBeneficiaryChanged
        {
            get { return _isBeneficiaryChanged; }
            set { this.Set(() => IsBeneficiaryChanged, ref _isBeneficiaryChanged, value); }
        }
        private bool _isAddressChanged;
        public bool IsAddressChanged
        {
            get { return _isAddressChanged; }
            set { this.Set(() => IsAddressChanged, ref _isAddressChanged, value); }
        }
        private bool _isTownChanged;
        public bool IsTownChanged
        {
            get { return _isTownChanged; }
            set { this.Set(() => IsTownChanged, ref _isTownChanged, value); }
        }
        private bool _isPostCodeChanged;
        public bool IsPostCodeChanged
        {
            get { return _isPostCodeChanged; }
            set { this.Set(() => IsPostCodeChanged, ref _isPostCodeChanged, value); }
        }
        private bool _isCountryChanged;
        public bool IsCountryChanged
        {
            get { return _isCountryChanged; }
            set { this.Set(() => IsCountryChanged, ref _isCountryChanged, value); }
        }
        private bool _isDescriptionChanged;
        public bool IsDescriptionChanged
        {
            get { return _isDescriptionChanged; }
            set { this.Set(() => IsDescriptionChanged, ref _isDescriptionChanged, value); }
        }
        private bool _isAccountNumberChanged;
        public bool IsAccountNumberChanged
        {
            get { return _isAccountNumberChanged; }
            set { this.Set(() => IsAccountNumberChanged, ref _isAccountNumberChanged, value); }
        }
        private bool _isCurrencyChanged;
        public bool IsCurrencyChanged
        {
            get { return _isCurrencyChanged; }
            set { this.Set(() => IsCurrencyChanged, ref _isCurrencyChanged, value); }
        }
        private bool _isSortCodeChanged;
        public bool IsSortCodeChanged
        {
            get { return _isSortCodeChanged; }
            set { this.Set(() => IsSortCodeChanged, ref _isSortCodeChanged, value); }
        }
        private bool _isSwiftCodeChanged;
        public bool IsSwiftCodeChanged
        {
            get { return _isSwiftCodeChanged; }
            set { this.Set(() => IsSwiftCodeChanged, ref _isSwiftCodeChanged, value); }
        }
        private bool _isDefaultCurrencyChanged;
        public bool IsDefaultCurrencyChanged
        {
            get { return _isDefaultCurrencyChanged; }
            set { this.Set(() => IsDefaultCurrencyChanged, ref _isDefaultCurrencyChanged, value); }
        }

        /// <summary>
        /// Read-only mapping from VettingStatusShortCode; a blank code yields Requested, and so do
        /// All and RequestIncomplete, which fall to the default branch.
        /// </summary>
        public VettingStatusKPI VettingStatusKPI
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(VettingStatusShortCode))
                {
                    // The short code is resolved against VettingStatusEnum, whose KeyValue
                    // attributes hold the codes; e.g. a code resolving to VettingInProgress
                    // returns the VettingInProgress KPI.
                    var vettingStatus = EnumsHelper.GetEnumById<VettingStatusEnum>(VettingStatusShortCode);
                    switch (vettingStatus)
                    {
                        case VettingStatusEnum.Requested:
                            return EvraTo.Framework.Common.Model.VettingStatusKPI.Requested;
                        case VettingStatusEnum.ReadyForVetting:
                            return EvraTo.Framework.Common.Model.VettingStatusKPI.ReadyForVetting;
                        case VettingStatusEnum.VettingInProgress:
                            return EvraTo.Framework.Common.Model.VettingStatusKPI.VettingInProgress;
                        case VettingStatusEnum.PendingSignOff:
                            return EvraTo.Framework.Common.Model.VettingStatusKPI.PendingSignOff;
                        case VettingStatusEnum.Approved:
                            return EvraTo.Framework.Common.Model.VettingStatusKPI.Approved;
                        case VettingStatusEnum.Rejected:
                            return EvraTo.Framework.Common.Model.VettingStatusKPI.Rejected;
                        case VettingStatusEnum.Cancelled:
                            return EvraTo.Framework.Common.Model.VettingStatusKPI.Cancelled;
                        default:
                            return EvraTo.Framework.Common.Model.VettingStatusKPI.Requested;
                    }
                }
                return EvraTo.Framework.Common.Model.VettingStatusKPI.Requested;
            }
        }

        /// <summary>
        /// Must be called explicitly once both BankDetail and RequestedChanges are set; the
        /// property setters do not trigger it. If either side is null no flag is touched.
        /// </summary>
        public void CompareAllFields()
        {
            if (this.BankDetail != null && this.RequestedChanges != null)
            {
                IsIbanChanged = this.BankDetail.Iban != this.RequestedChanges.Iban;
                IsNameChanged = this.BankDetail.BankName != this.RequestedChanges.BankName;
                IsAddressChanged = this.BankDetail.Address != this.RequestedChanges.Address;
                IsTownChanged = this.BankDetail.Town != this.RequestedChanges.Town;
                IsPostCodeChanged = this.BankDetail.PostCode != this.RequestedChanges.PostCode;
                IsCountryChanged = this.BankDetail.Country != this.RequestedChanges.Country;
                IsDescriptionChanged = this.BankDetail.Description != this.RequestedChanges.Description;
                IsBeneficiaryChanged = this.BankDetail.Beneficiary != this.RequestedChanges.Beneficiary;
                IsAccountNumberChanged = this.BankDetail.AccountNumber != this.RequestedChanges.AccountNumber;
                IsCurrencyChanged = this.BankDetail.CurrencyCode != this.RequestedChanges.CurrencyCode;
                IsSortCodeChanged = this.BankDetail.SortCode != this.RequestedChanges.SortCode;
                IsSwiftCodeChanged = this.BankDetail.SwiftCode != this.RequestedChanges.SwiftCode;
                // IsDefaultCurrencyChanged is driven by the DefaultBank field, not by a currency
                // field.
                IsDefaultCurrencyChanged = this.BankDetail.DefaultBank != this.RequestedChanges.DefaultBank;
            }
        }
        #region Validations

        /// <summary>
        /// Registers one rule keyed on BankDetail.AccountNumber; an empty string means valid, any
        /// other string is the error shown.
        /// </summary>
        void AddValidationRules()
        {
            this.AddPropertyValidation(() => this.BankDetail.AccountNumber, () =>
            {
                // Child banks are exempt, as is an unsaved BankDetail (blank BankDetailId) that
                // has a CmbIdChildBank; e.g. BankDetailId "" with CmbIdChildBank set passes even
                // with no account number.
                if (IsChildBank || ((this.BankDetail != null && string.IsNullOrWhiteSpace(this.BankDetail.BankDetailId)) && !string.IsNullOrWhiteSpace(this.CmbIdChildBank)))
                    return string.Empty;
                // Otherwise a missing BankDetail or a blank account number both produce the same
                // error.
                return this.BankDetail == null || string.IsNullOrWhiteSpace(this.BankDetail.AccountNumber) ? "Account number is missing." : string.Empty;
            });
        }
        #endregion

        /// <summary>
        /// Vetting states with the short codes stored in VettingStatusShortCode; VettingStatusKPI
        /// maps all of them except All and RequestIncomplete to a matching KPI.
        /// </summary>
        public enum VettingStatusEnum
        {
            [EnumValueData(Name = "All", KeyValue = "1")]
            All,
            [EnumValueData(Name = "Requested", KeyValue = "RE")]
            Requested,
            [EnumValueData(Name = "Ready For Vetting", KeyValue = "RV")]
            ReadyForVetting,
            [EnumValueData(Name = "Vetting in Progress", KeyValue = "VP")]
            VettingInProgress,
            [EnumValueData(Name = "Pending Sign-Off", KeyValue = "PS")]
            PendingSignOff,
            [EnumValueData(Name = "Approved", KeyValue = "A")]
            Approved,
            [EnumValueData(Name = "Rejected", KeyValue = "R")]
            Rejected,
            [EnumValueData(Name = "Cancelled", KeyValue = "CL")]
            Cancelled,
            [EnumValueData(Name = "Request Incomplete", KeyValue = "RI")]
            RequestIncomplete
        }
    }
}
