/*
 * Wraps one PayeeBankDetail entity, held by the BaseEntityWrapper base as Entity, and exposes each
 * of its fields as a bindable property. Every getter returns the entity's value, or a type default
 * when Entity is null. Every setter does nothing when Entity is null. Otherwise it writes the
 * value and calls AddConditionalIsDirty only when object.Equals reports a difference, then raises
 * PropertyChanged whether or not anything changed. SettledAmount, BankCharges and SettlementDate
 * also call partial hooks, declared at the end, which another part of this partial class may
 * implement to adjust or react to those values.
 */
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayeeBankDetailViewModel : BaseEntityWrapper<PayeeBankDetail>
    {
        #region Fields
        private bool _isSupplierCurrencyMatch;
        private string _supplierCurrencyMismatchMessage;
        private string _payeeTypeDescription;
        private string _payeeTypeKey;
        #endregion

        #region Public Properties

        /// <summary>
        /// The Company Identifier of the formal entity
        /// </summary>
        public string CoyId
        {
            // With no wrapped entity this reads as null, so a bound control shows an empty value
            // rather than failing. The other reference-typed properties below follow the same
            // rule.
            get
            {
                return Entity == null ? null : Entity.CoyId;
            }
            set
            {
                if (Entity == null)
                {
                    // Returning before RaisePropertyChanged means no notification is sent while
                    // Entity is null. A bound control keeps whatever it last displayed, and the
                    // assigned value is discarded rather than held for a later entity.
                    return;
                }

                // object.Equals treats two nulls as equal and one null as different, so clearing
                // an already-null value is a no-op. For strings the comparison is ordinal and
                // case-sensitive, so "abc" replacing "ABC" counts as a change.
                if (!object.Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value;
                    // Called only inside the changed branch, so assigning the value already stored
                    // never reaches the base class's dirty handling.
                    AddConditionalIsDirty();
                }
                // Raised even when the value was equal and nothing was written. A binding that
                // pushes back an unchanged value still gets a notification for this property.
                RaisePropertyChanged(() => CoyId);
            }
        }

        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselName);
            }
        }

        public string PayeeId
        {
            get
            {
                return Entity == null ? null : Entity.PayeeId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PayeeId, value))
                {
                    Entity.PayeeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayeeId);
            }
        }

        public CompanyTypePriorityEnum PayeeType
        {
            get
            {
                // With no entity this yields the enum member whose underlying value is zero, not
                // null. A caller therefore cannot tell a missing entity from an entity that really
                // holds that member.
                return Entity == null ? default(CompanyTypePriorityEnum) : Entity.PayeeType;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Both enum values are boxed and compared by type and underlying number, so only a
                // different member counts as a change and triggers the dirty call.
                if (!object.Equals(Entity.PayeeType, value))
                {
                    Entity.PayeeType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayeeType);
            }
        }

        public string PayeeName
        {
            get
            {
                return Entity == null ? null : Entity.PayeeName;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PayeeName, value))
                {
                    Entity.PayeeName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayeeName);
            }
        }

        public int InvoiceCount
        {
            get
            {
                // Falls back to 0, which is indistinguishable from a real count of zero invoices.
                return Entity == null ? 0 : Entity.InvoiceCount;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Boxed int comparison: assigning 3 over a stored 3 writes nothing, while 4 over 3
                // writes and marks dirty.
                if (!object.Equals(Entity.InvoiceCount, value))
                {
                    Entity.InvoiceCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceCount);
            }
        }

        public DateTime PaymentDate
        {
            get
            {
                // Without an entity this returns DateTime.MinValue, because the property is not
                // nullable.
                return Entity == null ? default(DateTime) : Entity.PaymentDate;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // DateTime equality compares ticks only and ignores Kind. The same instant
                // assigned with a different Kind is treated as unchanged and is not written.
                if (!object.Equals(Entity.PaymentDate, value))
                {
                    Entity.PaymentDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PaymentDate);
            }
        }

        public string BankAccountNo
        {
            get
            {
                return Entity == null ? null : Entity.BankAccountNo;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.BankAccountNo, value))
                {
                    Entity.BankAccountNo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankAccountNo);
            }
        }

        public string BankAccountName
        {
            get
            {
                return Entity == null ? null : Entity.BankAccountName;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.BankAccountName, value))
                {
                    Entity.BankAccountName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankAccountName);
            }
        }

        public decimal? BankAmount
        {
            get
            {
                // Nullable, so a missing entity reads as null, the same as an entity with no bank
                // amount recorded.
                return Entity == null ? default(decimal?) : Entity.BankAmount;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Boxed decimals compare by numeric value, not scale. With 1.0 stored, assigning
                // 1.00 is judged equal, so the stored scale stays 1.0 and nothing is marked dirty.
                // A null and a zero differ, so replacing null with 0 is a change.
                if (!object.Equals(Entity.BankAmount, value))
                {
                    Entity.BankAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankAmount);
            }
        }

        public string BankCurrency
        {
            get
            {
                // Currency codes are plain strings here, with no normalisation. "usd" and "USD"
                // are stored as given and compared case-sensitively, as are PaymentCurrency and
                // FuncCurrency below.
                return Entity == null ? null : Entity.BankCurrency;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.BankCurrency, value))
                {
                    Entity.BankCurrency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankCurrency);
            }
        }

        public decimal? PaymentAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.PaymentAmount;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PaymentAmount, value))
                {
                    Entity.PaymentAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PaymentAmount);
            }
        }

        public string PaymentCurrency
        {
            get
            {
                return Entity == null ? null : Entity.PaymentCurrency;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PaymentCurrency, value))
                {
                    Entity.PaymentCurrency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PaymentCurrency);
            }
        }

        public string PayRunNumber
        {
            get
            {
                return Entity == null ? null : Entity.PayRunNumber;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PayRunNumber, value))
                {
                    Entity.PayRunNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayRunNumber);
            }
        }

        public decimal? SettledAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.SettledAmount;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // The changing hook runs before the comparison and can replace value through ref.
                // Whatever it leaves is what gets compared, stored and reported. For example, if
                // an implementation rounded 10.005 to 10.01 while 10.01 is already stored, nothing
                // is written and nothing is marked dirty. The hook runs on every assignment to a
                // live entity, including no-op ones, but never when Entity is null.
                OnSettledAmountChanging(ref value);
                if (!object.Equals(Entity.SettledAmount, value))
                {
                    Entity.SettledAmount = value;
                    AddConditionalIsDirty();
                    // Runs only after a real change has been written and flagged, and before
                    // PropertyChanged for SettledAmount. Anything an implementation updates
                    // therefore raises its own notifications ahead of this one, and the entity
                    // already holds the new amount when the hook reads it.
                    OnSettledAmountChanged();
                }
                // Notifies with the possibly hook-adjusted value now in the entity. A control that
                // sent a different number will re-read and show the adjusted one.
                RaisePropertyChanged(() => SettledAmount);
            }
        }

        public decimal? BankCharges
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.BankCharges;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Same sequence as SettledAmount: the hook may rewrite the incoming charge before
                // it is compared. A null passed in can be replaced here, and only the hook's final
                // value decides whether anything changes.
                OnBankChargesChanging(ref value);
                if (!object.Equals(Entity.BankCharges, value))
                {
                    Entity.BankCharges = value;
                    AddConditionalIsDirty();
                    // Fires only when the possibly adjusted charge differs from the stored one,
                    // after the write and the dirty call, and before the BankCharges notification.
                    OnBankChargesChanged();
                }
                RaisePropertyChanged(() => BankCharges);
            }
        }

        public decimal? ExchangeDifference
        {
            get
            {
                // Stored as given. Nothing in this class recomputes this value from the amounts or
                // currencies around it.
                return Entity == null ? default(decimal?) : Entity.ExchangeDifference;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.ExchangeDifference, value))
                {
                    Entity.ExchangeDifference = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ExchangeDifference);
            }
        }

        public string RemittanceAdviceDocumentId
        {
            get
            {
                return Entity == null ? null : Entity.RemittanceAdviceDocumentId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.RemittanceAdviceDocumentId, value))
                {
                    Entity.RemittanceAdviceDocumentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RemittanceAdviceDocumentId);
            }
        }

        public decimal? FunctionalAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.FunctionalAmount;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.FunctionalAmount, value))
                {
                    Entity.FunctionalAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FunctionalAmount);
            }
        }

        public DateTime? SelectedForPaymentDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.SelectedForPaymentDate;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.SelectedForPaymentDate, value))
                {
                    Entity.SelectedForPaymentDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SelectedForPaymentDate);
            }
        }

        public string BankBeneficiaryNumber
        {
            get
            {
                return Entity == null ? null : Entity.BankBeneficiaryNumber;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.BankBeneficiaryNumber, value))
                {
                    Entity.BankBeneficiaryNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankBeneficiaryNumber);
            }
        }

        public string BankSwiftCode
        {
            get
            {
                return Entity == null ? null : Entity.BankSwiftCode;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.BankSwiftCode, value))
                {
                    Entity.BankSwiftCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankSwiftCode);
            }
        }

        public string PayeeEmailAddress
        {
            get
            {
                return Entity == null ? null : Entity.PayeeEmailAddress;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PayeeEmailAddress, value))
                {
                    Entity.PayeeEmailAddress = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayeeEmailAddress);
            }
        }

        public string SupplierBankName
        {
            get
            {
                return Entity == null ? null : Entity.SupplierBankName;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.SupplierBankName, value))
                {
                    Entity.SupplierBankName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SupplierBankName);
            }
        }

        public string SupplierBankSwiftCode
        {
            get
            {
                return Entity == null ? null : Entity.SupplierBankSwiftCode;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.SupplierBankSwiftCode, value))
                {
                    Entity.SupplierBankSwiftCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SupplierBankSwiftCode);
            }
        }

        public string PayNoteNumber
        {
            get
            {
                return Entity == null ? null : Entity.PayNoteNumber;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PayNoteNumber, value))
                {
                    Entity.PayNoteNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayNoteNumber);
            }
        }

        public AccountsPaymentMethod PaymentMethod
        {
            get
            {
                return Entity == null ? default(AccountsPaymentMethod) : Entity.PaymentMethod;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PaymentMethod, value))
                {
                    Entity.PaymentMethod = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PaymentMethod);
            }
        }

        public DateTime? SettlementDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.SettlementDate;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Nullable date comparison: null versus any date is a change, and two dates are
                // equal when their ticks match, regardless of Kind.
                if (!object.Equals(Entity.SettlementDate, value))
                {
                    Entity.SettlementDate = value;
                    AddConditionalIsDirty();
                    // Unlike SettledAmount and BankCharges, this property has no changing hook.
                    // The incoming date cannot be adjusted before comparison, only reacted to
                    // after a real change has been stored.
                    OnSettlementDateChanged();
                }
                RaisePropertyChanged(() => SettlementDate);
            }
        }

        public string SupplierBankCountryCode
        {
            get
            {
                return Entity == null ? null : Entity.SupplierBankCountryCode;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.SupplierBankCountryCode, value))
                {
                    Entity.SupplierBankCountryCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SupplierBankCountryCode);
            }
        }

        public bool IsSupplierEmailIdMissing
        {
            get
            {
                // Reads false when there is no entity, the same as an entity whose flag is clear.
                // Code gating on this flag sees no missing email in either case.
                return Entity == null ? false : Entity.IsSupplierEmailIdMissing;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.IsSupplierEmailIdMissing, value))
                {
                    Entity.IsSupplierEmailIdMissing = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsSupplierEmailIdMissing);
            }
        }

        public string AstId
        {
            get
            {
                return Entity == null ? null : Entity.AstId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.AstId, value))
                {
                    Entity.AstId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AstId);
            }
        }

        public bool IsMultiCurrency
        {
            get
            {
                // A missing entity reads as single-currency, because false is the default.
                return Entity == null ? false : Entity.IsMultiCurrency;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.IsMultiCurrency, value))
                {
                    Entity.IsMultiCurrency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsMultiCurrency);
            }
        }

        public string IBANNumber
        {
            get
            {
                // The setter stores the string exactly as received. It does no format, length or
                // checksum validation, and empty strings are kept. BankSortCode, BankSwiftCode and
                // the country codes below behave the same way.
                return Entity == null ? null : Entity.IBANNumber;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.IBANNumber, value))
                {
                    Entity.IBANNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IBANNumber);
            }
        }

        public string BankSortCode
        {
            get
            {
                return Entity == null ? null : Entity.BankSortCode;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.BankSortCode, value))
                {
                    Entity.BankSortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankSortCode);
            }
        }

        public string BankCountryCode
        {
            get
            {
                return Entity == null ? null : Entity.BankCountryCode;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.BankCountryCode, value))
                {
                    Entity.BankCountryCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankCountryCode);
            }
        }

        public int AgedDays
        {
            get
            {
                // Zero when Entity is null. The value is only stored and reported here; nothing in
                // this class derives it from InvoiceDate or other dates.
                return Entity == null ? 0 : Entity.AgedDays;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.AgedDays, value))
                {
                    Entity.AgedDays = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AgedDays);
            }
        }

        public decimal DiscountedPaymentAmount
        {
            get
            {
                // Unlike BankAmount and PaymentAmount, this property is non-nullable. It reads
                // decimal.Zero without an entity, and an entity can never hold "no discounted
                // amount" distinct from zero.
                return Entity == null ? decimal.Zero : Entity.DiscountedPaymentAmount;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Value comparison ignores scale: 5.0 replacing 5.00 is not written, while 5
                // replacing 0 is written and marked dirty.
                if (!object.Equals(Entity.DiscountedPaymentAmount, value))
                {
                    Entity.DiscountedPaymentAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DiscountedPaymentAmount);
            }
        }

        public decimal DiscountedBankAmount
        {
            get
            {
                // Zero when Entity is null, for the same non-nullable reason as
                // DiscountedPaymentAmount.
                return Entity == null ? decimal.Zero : Entity.DiscountedBankAmount;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.DiscountedBankAmount, value))
                {
                    Entity.DiscountedBankAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DiscountedBankAmount);
            }
        }

        public string InvoiceId
        {
            get
            {
                return Entity == null ? null : Entity.InvoiceId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.InvoiceId, value))
                {
                    Entity.InvoiceId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceId);
            }
        }

        public DateTime? InvoiceDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.InvoiceDate;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.InvoiceDate, value))
                {
                    Entity.InvoiceDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceDate);
            }
        }

        public string VoucherNumber
        {
            get
            {
                return Entity == null ? null : Entity.VoucherNumber;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.VoucherNumber, value))
                {
                    Entity.VoucherNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VoucherNumber);
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return Entity == null ? null : Entity.AccountingCompanyId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.AccountingCompanyId, value))
                {
                    Entity.AccountingCompanyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountingCompanyId);
            }
        }

        public string ChartId
        {
            get
            {
                return Entity == null ? null : Entity.ChartId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.ChartId, value))
                {
                    Entity.ChartId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChartId);
            }
        }

        public bool IsBankAccount
        {
            get
            {
                // False when there is no entity, so a consumer cannot tell a missing entity from
                // one flagged as not a bank account.
                return Entity == null ? false : Entity.IsBankAccount;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.IsBankAccount, value))
                {
                    Entity.IsBankAccount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsBankAccount);
            }
        }

        public string FuncCurrency
        {
            get
            {
                return Entity == null ? null : Entity.FuncCurrency;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.FuncCurrency, value))
                {
                    Entity.FuncCurrency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FuncCurrency);
            }
        }

        public string PayType
        {
            get
            {
                return Entity == null ? null : Entity.PayType;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PayType, value))
                {
                    Entity.PayType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayType);
            }
        }

        public DateTime? PostingDate
        {
            get
            {
                // Null without an entity, so a missing entity and an unposted detail read the
                // same.
                return Entity == null ? default(DateTime?) : Entity.PostingDate;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PostingDate, value))
                {
                    Entity.PostingDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PostingDate);
            }
        }

        public string BankPayType
        {
            get
            {
                return Entity == null ? null : Entity.BankPayType;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.BankPayType, value))
                {
                    Entity.BankPayType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BankPayType);
            }
        }

        /// <summary>
        /// Follows the same guard, compare, dirty and notify pattern as every other pass-through
        /// property, with no hook and no validation of the string.
        /// </summary>
        public string InhKidNumber {
            get { 
                return Entity == null ? null : Entity.InhKidNumber;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.InhKidNumber, value))
                {
                    Entity.InhKidNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhKidNumber);
            }
        }
         
        #endregion
        /// <summary>
        /// Partial declarations are implicitly private and return void. When no other part of the
        /// class implements one, every call to it, including evaluation of its arguments, is
        /// removed, so the setters above behave as plain pass-throughs.
        /// </summary>
        partial void OnSettledAmountChanging(ref decimal? value);
        partial void OnSettledAmountChanged();
        /// <summary>
        /// The ref parameter lets an implementation replace the incoming charge before the setter
        /// compares it with the stored value.
        /// </summary>
        partial void OnBankChargesChanging(ref decimal? value);
        partial void OnBankChargesChanged();
        /// <summary>
        /// Takes no arguments. An implementation reads the new date from SettlementDate, which the
        /// setter has already written.
        /// </summary>
        partial void OnSettlementDateChanged();
    }
}
