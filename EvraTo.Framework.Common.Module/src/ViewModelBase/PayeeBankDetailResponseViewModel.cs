/*
 * Wraps a PayeeBankDetailResponse entity as a bindable view model, exposing its payment, payee,
 * bank and invoice fields as properties that read from and write to the wrapped Entity. Each
 * entity-backed getter copes with a missing Entity by returning null or the type's default, and
 * each entity-backed setter ignores writes until an Entity is present. When an Entity exists, a
 * setter writes the value through and calls AddConditionalIsDirty only if object.Equals reports a
 * difference, then raises a change notification whether or not anything changed. SettledAmount,
 * BankCharges and SettlementDate also call partial hooks around that write, so another part of
 * this partial class can adjust incoming values or react after a change. Two string properties are
 * held on the wrapper itself rather than on the entity.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayeeBankDetailResponseViewModel : BaseEntityWrapper<PayeeBankDetailResponse>
    {
        #region Properties

        /// <summary>
        /// The first of many properties built on the same template, so the remarks here apply to
        /// every entity-backed string property below unless a later comment says otherwise.
        /// </summary>
        public string CoyId
        {
            // The null-conditional read returns null both when there is no Entity and when the
            // Entity holds null, and callers cannot tell these two cases apart.
            get => this.Entity?.CoyId;
            set
            {
                // With no Entity the assignment is dropped silently: nothing is stored, nothing is
                // marked dirty and no notification is raised, so a value bound before the Entity
                // is attached is lost.
                if (this.Entity != null)
                {
                    // object.Equals on strings is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" counts as a change, and so does changing null to an empty string;
                    // assigning the identical string does not.
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        // Runs only after the entity has actually been updated, so reassigning the
                        // current value never reaches this call.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views are refreshed on
                    // every assignment made while an Entity is present; the lambda names the
                    // property instead of a string literal.
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string VesselName
        {
            get => this.Entity?.VesselName;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string PayeeId
        {
            get => this.Entity?.PayeeId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayeeId, value))
                    {
                        this.Entity.PayeeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayeeId);
                }
            }
        }

        public CompanyTypePriorityEnum PayeeType
        {
            // With no Entity this yields the enum's zero value, which bound controls will show as
            // whatever member is defined as zero.
            get => this.Entity?.PayeeType ?? default(CompanyTypePriorityEnum);
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed, and boxed enums compare equal only when they hold the
                    // same underlying value of the same enum type.
                    if (!object.Equals(this.Entity.PayeeType, value))
                    {
                        this.Entity.PayeeType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayeeType);
                }
            }
        }

        public string PayeeName
        {
            get => this.Entity?.PayeeName;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayeeName, value))
                    {
                        this.Entity.PayeeName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayeeName);
                }
            }
        }

        public int InvoiceCount
        {
            // Reads 0 when no Entity is attached, so a count of zero in the UI does not by itself
            // show that an entity is loaded.
            get => this.Entity?.InvoiceCount ?? default(int);
            set
            {
                if (this.Entity != null)
                {
                    // Boxed ints compare by value: assigning 0 to an entity that already holds 0
                    // skips the write and the dirty call but still raises the notification further
                    // down.
                    if (!object.Equals(this.Entity.InvoiceCount, value))
                    {
                        this.Entity.InvoiceCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceCount);
                }
            }
        }

        public DateTime PaymentDate
        {
            // The null-conditional read produces a DateTime?, and the coalesce turns a missing
            // Entity into DateTime.MinValue (midnight on 1 January of year 1) rather than null,
            // because this property is non-nullable.
            get => this.Entity?.PaymentDate ?? default(DateTime);
            set
            {
                if (this.Entity != null)
                {
                    // Boxed DateTime values compare on their tick count, so two values that differ
                    // only in Kind count as equal and do not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.PaymentDate, value))
                    {
                        this.Entity.PaymentDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaymentDate);
                }
            }
        }

        public string BankAccountNo
        {
            get => this.Entity?.BankAccountNo;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankAccountNo, value))
                    {
                        this.Entity.BankAccountNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankAccountNo);
                }
            }
        }

        public string BankAccountName
        {
            get => this.Entity?.BankAccountName;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankAccountName, value))
                    {
                        this.Entity.BankAccountName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankAccountName);
                }
            }
        }

        public decimal? BankAmount
        {
            // The coalesce to a null decimal? has no effect on the result: the value is null
            // whenever either the Entity or its stored amount is null.
            get => this.Entity?.BankAmount ?? default(decimal?);
            set
            {
                if (this.Entity != null)
                {
                    // Boxed decimals compare by numeric value, so replacing 12.5 with 12.50 is not
                    // a change and skips the dirty call; null against null is also equal, while
                    // null against 0 is a change.
                    if (!object.Equals(this.Entity.BankAmount, value))
                    {
                        this.Entity.BankAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankAmount);
                }
            }
        }

        public string BankCurrency
        {
            get => this.Entity?.BankCurrency;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankCurrency, value))
                    {
                        this.Entity.BankCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankCurrency);
                }
            }
        }

        public decimal? PaymentAmount
        {
            get => this.Entity?.PaymentAmount ?? default(decimal?);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PaymentAmount, value))
                    {
                        this.Entity.PaymentAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaymentAmount);
                }
            }
        }

        public string PaymentCurrency
        {
            get => this.Entity?.PaymentCurrency;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PaymentCurrency, value))
                    {
                        this.Entity.PaymentCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaymentCurrency);
                }
            }
        }

        public string PayRunNumber
        {
            get => this.Entity?.PayRunNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayRunNumber, value))
                    {
                        this.Entity.PayRunNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayRunNumber);
                }
            }
        }

        /// <summary>
        /// Unlike the plain properties above, this setter calls hooks both before and after the
        /// write.
        /// </summary>
        public decimal? SettledAmount
        {
            // Returns null when there is no Entity or when the entity has no settled amount
            // recorded.
            get => this.Entity?.SettledAmount ?? default(decimal?);
            set
            {
                if (this.Entity != null)
                {
                    // Called before the comparison and only when an Entity exists; because value
                    // is passed by ref, the hook may replace it, and the comparison, the stored
                    // value and the notification all use the replaced value. Example: if the hook
                    // turns 10.005 into 10.01 and the entity already holds 10.01, nothing is
                    // written and nothing is marked dirty.
                    this.OnSettledAmountChanging(ref value);
                    // Compares the entity's current value with the value as it stands after the
                    // changing hook, not with what the caller originally passed.
                    if (!object.Equals(this.Entity.SettledAmount, value))
                    {
                        this.Entity.SettledAmount = value;
                        this.AddConditionalIsDirty();
                        // Runs after the entity is updated and the dirty call has been made, so
                        // the hook reads the new amount from the Entity; it is skipped when the
                        // comparison found no difference.
                        this.OnSettledAmountChanged();
                    }
                    // As with the other properties, the notification is raised even when the
                    // changing hook made the assignment a no-op.
                    this.RaisePropertyChanged(() => this.SettledAmount);
                }
            }
        }

        public decimal? BankCharges
        {
            get => this.Entity?.BankCharges ?? default(decimal?);
            set
            {
                if (this.Entity != null)
                {
                    // Same contract as the settled-amount hook: it may rewrite the incoming charge
                    // by reference before it is compared and stored.
                    this.OnBankChargesChanging(ref value);
                    if (!object.Equals(this.Entity.BankCharges, value))
                    {
                        this.Entity.BankCharges = value;
                        this.AddConditionalIsDirty();
                        // Called only on a real change, after the new charge is on the entity and
                        // the dirty call has run.
                        this.OnBankChargesChanged();
                    }
                    this.RaisePropertyChanged(() => this.BankCharges);
                }
            }
        }

        public decimal? ExchangeDifference
        {
            // Nullable, so with no Entity, or no stored difference, bindings see null rather than
            // zero.
            get => this.Entity?.ExchangeDifference ?? default(decimal?);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExchangeDifference, value))
                    {
                        this.Entity.ExchangeDifference = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExchangeDifference);
                }
            }
        }

        public string RemittanceAdviceDocumentId
        {
            get => this.Entity?.RemittanceAdviceDocumentId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RemittanceAdviceDocumentId, value))
                    {
                        this.Entity.RemittanceAdviceDocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RemittanceAdviceDocumentId);
                }
            }
        }

        public decimal? FunctionalAmount
        {
            get => this.Entity?.FunctionalAmount ?? default(decimal?);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FunctionalAmount, value))
                    {
                        this.Entity.FunctionalAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FunctionalAmount);
                }
            }
        }

        public DateTime? SelectedForPaymentDate
        {
            // Returns null when either the Entity or the stored date is missing; unlike
            // PaymentDate this property never falls back to DateTime.MinValue.
            get => this.Entity?.SelectedForPaymentDate ?? default(DateTime?);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SelectedForPaymentDate, value))
                    {
                        this.Entity.SelectedForPaymentDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SelectedForPaymentDate);
                }
            }
        }

        public string BankBeneficiaryNumber
        {
            get => this.Entity?.BankBeneficiaryNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankBeneficiaryNumber, value))
                    {
                        this.Entity.BankBeneficiaryNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankBeneficiaryNumber);
                }
            }
        }

        public string BankSwiftCode
        {
            get => this.Entity?.BankSwiftCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankSwiftCode, value))
                    {
                        this.Entity.BankSwiftCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankSwiftCode);
                }
            }
        }

        public string PayeeEmailAddress
        {
            get => this.Entity?.PayeeEmailAddress;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayeeEmailAddress, value))
                    {
                        this.Entity.PayeeEmailAddress = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayeeEmailAddress);
                }
            }
        }

        public string SupplierBankName
        {
            get => this.Entity?.SupplierBankName;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierBankName, value))
                    {
                        this.Entity.SupplierBankName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierBankName);
                }
            }
        }
        public string SupplierBankSwiftCode
        {
            get => this.Entity?.SupplierBankSwiftCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierBankSwiftCode, value))
                    {
                        this.Entity.SupplierBankSwiftCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierBankSwiftCode);
                }
            }
        }
        public string PayNoteNumber
        {
            get => this.Entity?.PayNoteNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayNoteNumber, value))
                    {
                        this.Entity.PayNoteNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayNoteNumber);
                }
            }
        }
        public AccountsPaymentMethod PaymentMethod
        {
            // A missing Entity reads as the enum's zero value, the same fallback that PayeeType
            // uses.
            get => this.Entity?.PaymentMethod ?? default(AccountsPaymentMethod);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PaymentMethod, value))
                    {
                        this.Entity.PaymentMethod = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaymentMethod);
                }
            }
        }
        /// <summary>
        /// Has a changed hook but no changing hook, so incoming dates are stored exactly as
        /// supplied.
        /// </summary>
        public DateTime? SettlementDate
        {
            get => this.Entity?.SettlementDate ?? default(DateTime?);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SettlementDate, value))
                    {
                        this.Entity.SettlementDate = value;
                        this.AddConditionalIsDirty();
                        // Runs after the new date is written and the dirty call has been made, and
                        // only when the stored date actually differed; assigning null over a null
                        // date does not call it.
                        this.OnSettlementDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.SettlementDate);
                }
            }
        }
        public string SupplierBankCountryCode
        {
            get => this.Entity?.SupplierBankCountryCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierBankCountryCode, value))
                    {
                        this.Entity.SupplierBankCountryCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierBankCountryCode);
                }
            }
        }

        public bool IsSupplierEmailIdMissing
        {
            // Reads false when no Entity is attached, which bound views cannot tell apart from a
            // stored false.
            get => this.Entity?.IsSupplierEmailIdMissing ?? false;
            set
            {
                if (this.Entity != null)
                {
                    // Boxed bools compare by value, so assigning the current flag only re-raises
                    // the notification.
                    if (!object.Equals(this.Entity.IsSupplierEmailIdMissing, value))
                    {
                        this.Entity.IsSupplierEmailIdMissing = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsSupplierEmailIdMissing);
                }
            }
        }

        public string AstId
        {
            get => this.Entity?.AstId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AstId, value))
                    {
                        this.Entity.AstId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AstId);
                }
            }
        }

        public bool IsMultiCurrency
        {
            // A missing Entity reads as false, so with nothing loaded the row is presented as a
            // single-currency row.
            get => this.Entity?.IsMultiCurrency ?? false;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMultiCurrency, value))
                    {
                        this.Entity.IsMultiCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMultiCurrency);
                }
            }
        }


        public string IBANNumber
        {
            get => this.Entity?.IBANNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IBANNumber, value))
                    {
                        this.Entity.IBANNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IBANNumber);
                }
            }
        }

        public string BankSortCode
        {
            get => this.Entity?.BankSortCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankSortCode, value))
                    {
                        this.Entity.BankSortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankSortCode);
                }
            }
        }

        public string BankCountryCode
        {
            get => this.Entity?.BankCountryCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankCountryCode, value))
                    {
                        this.Entity.BankCountryCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankCountryCode);
                }
            }
        }

        public int AgedDays
        {
            // Reads 0 without an Entity, the same value a freshly aged row would carry.
            get => this.Entity?.AgedDays ?? default(int);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgedDays, value))
                    {
                        this.Entity.AgedDays = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AgedDays);
                }
            }
        }

        public decimal DiscountedPaymentAmount
        {
            // The entity value is read through a null-conditional and coalesced to 0m, so this
            // non-nullable property reads zero whenever no Entity is attached.
            get => this.Entity?.DiscountedPaymentAmount ?? default(decimal);
            set
            {
                if (this.Entity != null)
                {
                    // Boxed decimal comparison ignores scale: 5m and 5.00m are equal, so such a
                    // reassignment is not marked dirty.
                    if (!object.Equals(this.Entity.DiscountedPaymentAmount, value))
                    {
                        this.Entity.DiscountedPaymentAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DiscountedPaymentAmount);
                }
            }
        }


        public decimal DiscountedBankAmount
        {
            // Follows the discounted payment amount pattern: non-nullable, 0m when no Entity is
            // attached.
            get => this.Entity?.DiscountedBankAmount ?? default(decimal);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DiscountedBankAmount, value))
                    {
                        this.Entity.DiscountedBankAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DiscountedBankAmount);
                }
            }
        }

        public string InvoiceId
        {
            get => this.Entity?.InvoiceId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceId, value))
                    {
                        this.Entity.InvoiceId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceId);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            // Nullable like SelectedForPaymentDate, so a missing Entity and a missing date both
            // read as null.
            get => this.Entity?.InvoiceDate ?? default(DateTime?);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceDate, value))
                    {
                        this.Entity.InvoiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceDate);
                }
            }
        }

        public string VoucherNumber
        {
            get => this.Entity?.VoucherNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoucherNumber, value))
                    {
                        this.Entity.VoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }

        public string AccountingCompanyId
        {
            get => this.Entity?.AccountingCompanyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        public string ChartId
        {
            get => this.Entity?.ChartId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartId, value))
                    {
                        this.Entity.ChartId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChartId);
                }
            }
        }

        public bool IsBankAccount
        {
            // Falls back to false with no Entity, like the other boolean properties.
            get => this.Entity?.IsBankAccount ?? false;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsBankAccount, value))
                    {
                        this.Entity.IsBankAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsBankAccount);
                }
            }
        }

        public string FuncCurrency
        {
            get => this.Entity?.FuncCurrency;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FuncCurrency, value))
                    {
                        this.Entity.FuncCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FuncCurrency);
                }
            }
        }

        public string PayType
        {
            get => this.Entity?.PayType;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayType, value))
                    {
                        this.Entity.PayType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayType);
                }
            }
        }

        public DateTime? PostingDate
        {
            // Returns null when either the Entity or its posting date is absent.
            get => this.Entity?.PostingDate ?? default(DateTime?);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PostingDate, value))
                    {
                        this.Entity.PostingDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PostingDate);
                }
            }
        }

        public string BankPayType
        {
            get => this.Entity?.BankPayType;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankPayType, value))
                    {
                        this.Entity.BankPayType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankPayType);
                }
            }
        }

        /// <summary>
        /// The last entity-backed property; it follows the string template described at CoyId.
        /// </summary>
        public string InhKidNumber
        {
            get => this.Entity?.InhKidNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhKidNumber, value))
                    {
                        this.Entity.InhKidNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InhKidNumber);
                }
            }
        }

        private bool _isSupplierCurrencyMatch = false;
        private string _supplierCurrencyMismatchMessage = "Invoice currency does not match with Supplier Payment Currency";

        private string _payeeTypeDescription;
        /// <summary>
        /// Held in a wrapper field instead of on the entity, so it keeps its value even when no
        /// Entity is attached.
        /// </summary>
        public string PayeeTypeDescription
        {
            get => _payeeTypeDescription;
            set
            {
                // Stores unconditionally: there is no equality check, no dirty call and no change
                // notification, so a bound view does not refresh on its own when this is set after
                // binding.
                _payeeTypeDescription = value;
            }
        }


        private string _payeeTypeKey;
        /// <summary>
        /// Kept on the wrapper like PayeeTypeDescription and set independently of it; nothing here
        /// derives one from the other or from PayeeType.
        /// </summary>
        public string PayeeTypeKey
        {
            get => _payeeTypeKey;
            set
            {
                // Plain assignment with no dirty tracking or change notification, matching
                // PayeeTypeDescription.
                _payeeTypeKey = value;
            }
        }
        #endregion
        /// <summary>
        /// Partial hook called by the SettledAmount setter before its comparison; if no part of the
        /// class gives it a body, the call does nothing and the value passes through unchanged.
        /// </summary>
        partial void OnSettledAmountChanging(ref decimal? value);
        /// <summary>
        /// Partial hook called by the SettledAmount setter only after a real change has been
        /// written to the entity.
        /// </summary>
        partial void OnSettledAmountChanged();
        /// <summary>
        /// Partial hook that may rewrite an incoming BankCharges value by reference before it is
        /// compared and stored.
        /// </summary>
        partial void OnBankChargesChanging(ref decimal? value);
        /// <summary>
        /// Partial hook called by the BankCharges setter once a differing value has been stored and
        /// the dirty call has run.
        /// </summary>
        partial void OnBankChargesChanged();
        /// <summary>
        /// Partial hook called by the SettlementDate setter after a new date is stored; if no part
        /// of the class supplies a body, calling it has no effect.
        /// </summary>
        partial void OnSettlementDateChanged();
    }
}
