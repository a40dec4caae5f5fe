/*
 * Wraps a SalesLedgerInvoiceDetail entity so its fields can be bound to a view, with each property
 * reading from and writing to the wrapped Entity. Every setter does nothing while Entity is null.
 * Otherwise it stores the value and calls AddConditionalIsDirty only when the value really
 * differs, then raises a change notification either way. ReceivedAmount alone runs a pre-change
 * step and a post-change hook. The pre-change step rounds positive amounts to two decimals and
 * then passes the value to a partial hook that may adjust it further. The constructor hands a new
 * entity to the base wrapper and then calls OnInitialised.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.ComponentModel;
using EvraTo.Framework.Common.Services;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Resources;
using SDSD = System.Data.SqlTypes;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SalesLedgerInvoiceDetailViewModel : BaseEntityWrapper<SalesLedgerInvoiceDetail>
    {
        #region Wrapper Fields
        /// <summary>
        /// Read-through to the entity: when Entity is null the getter yields null, the default for
        /// string, instead of throwing, so a binding evaluated before an entity exists shows an
        /// empty value.
        /// </summary>
        public string MaxAccountNumber
        {
            get { return Entity != null ? Entity.MaxAccountNumber : default(string); }
            // With a null Entity the assigned value is dropped and no notification is raised, so
            // callers cannot stage values on the wrapper before an entity is present.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by ordinal value and treats two nulls as
                    // equal, so assigning text identical to what the entity already holds leaves
                    // the dirty state untouched.
                    if (!object.Equals(Entity.MaxAccountNumber, value))
                    {
                        Entity.MaxAccountNumber = value;
                        // Reached only on an actual change; how the change is recorded is left to
                        // the base wrapper's AddConditionalIsDirty.
                        AddConditionalIsDirty();
                    }
                    // Sits outside the equality check, so the notification fires on every
                    // assignment to a live entity, including one that leaves the value as it was.
                    RaisePropertyChanged(() => MaxAccountNumber);
                }
            }
        }
        /// <summary>
        /// Non-nullable int: with no Entity the getter reports 0, which cannot be told apart from a
        /// real count of zero.
        /// </summary>
        public int DetailsCount
        {
            get { return Entity != null ? Entity.DetailsCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for object.Equals, and boxed Int32 values compare by
                    // value, so assigning 3 over a stored 3 counts as no change.
                    if (!object.Equals(Entity.DetailsCount, value))
                    {
                        Entity.DetailsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetailsCount);
                }
            }
        }
        /// <summary>
        /// Kept apart from CustomerInvoiceHeaderId; each has its own entity field and neither
        /// setter touches the other.
        /// </summary>
        public string InvoiceHeaderId
        {
            get { return Entity != null ? Entity.InvoiceHeaderId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }
        /// <summary>
        /// Separate from DocumentEttId; setting one leaves the other as it was.
        /// </summary>
        public string DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        public string StatementGroup
        {
            get { return Entity != null ? Entity.StatementGroup : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatementGroup, value))
                    {
                        Entity.StatementGroup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatementGroup);
                }
            }
        }
        public string ManagementOffice
        {
            get { return Entity != null ? Entity.ManagementOffice : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementOffice, value))
                    {
                        Entity.ManagementOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementOffice);
                }
            }
        }
        public string Owner
        {
            get { return Entity != null ? Entity.Owner : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Owner, value))
                    {
                        Entity.Owner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Owner);
                }
            }
        }
        /// <summary>
        /// Independent of AccountingCompanyId; the two ids are stored on different entity fields
        /// and nothing here keeps them in step.
        /// </summary>
        public string CustomerAccountingCompanyId
        {
            get { return Entity != null ? Entity.CustomerAccountingCompanyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerAccountingCompanyId, value))
                    {
                        Entity.CustomerAccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerAccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// CustomerId and Customer are separate fields, so changing the id does not refresh the
        /// customer text, or the reverse.
        /// </summary>
        public string CustomerId
        {
            get { return Entity != null ? Entity.CustomerId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerId, value))
                    {
                        Entity.CustomerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerId);
                }
            }
        }
        public string Customer
        {
            get { return Entity != null ? Entity.Customer : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Customer, value))
                    {
                        Entity.Customer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Customer);
                }
            }
        }
        public string CustomerType
        {
            get { return Entity != null ? Entity.CustomerType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerType, value))
                    {
                        Entity.CustomerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerType);
                }
            }
        }
        public string InvoiceNumber
        {
            get { return Entity != null ? Entity.InvoiceNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// Stored as given with no link to BankCurrency; no conversion or check between the two
        /// currencies happens in this class.
        /// </summary>
        public string CurrencyID
        {
            get { return Entity != null ? Entity.CurrencyID : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyID, value))
                    {
                        Entity.CurrencyID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyID);
                }
            }
        }
        /// <summary>
        /// Nullable amount: without an Entity the getter returns null, not 0, so an empty amount
        /// and a zero amount stay distinct.
        /// </summary>
        public decimal? InvoiceAmount
        {
            get { return Entity != null ? Entity.InvoiceAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // For decimal? values object.Equals treats null and null as equal and compares
                    // set values by decimal equality, which ignores scale: 10.0 against a stored
                    // 10.00 counts as unchanged.
                    if (!object.Equals(Entity.InvoiceAmount, value))
                    {
                        Entity.InvoiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceAmount);
                }
            }
        }
        /// <summary>
        /// Passed through unrounded; only ReceivedAmount gets two-decimal rounding, so extra
        /// decimal places here reach the entity as they are.
        /// </summary>
        public decimal? FunctionalAmount
        {
            get { return Entity != null ? Entity.FunctionalAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FunctionalAmount, value))
                    {
                        Entity.FunctionalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FunctionalAmount);
                }
            }
        }
        /// <summary>
        /// The only property with extra steps: the incoming value is adjusted first, then compared
        /// and stored, and a hook runs after a real change.
        /// </summary>
        public decimal? ReceivedAmount
        {
            get { return Entity != null ? Entity.ReceivedAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // Runs before the comparison and may replace value through ref, so the
                    // equality test, the stored amount and the notification all use the adjusted
                    // figure; e.g. entity holds 5.00, 5.004 is entered, it rounds to 5.00,
                    // compares equal, and nothing is marked dirty.
                    OnReceivedAmountChanging(ref value);
                    if (!object.Equals(Entity.ReceivedAmount, value))
                    {
                        Entity.ReceivedAmount = value;
                        AddConditionalIsDirty();
                        // Runs only when the stored amount actually changed, after the dirty mark
                        // and before the notification; an assignment that rounds to the current
                        // value never reaches it.
                        OnReceivedAmountChanged();
                    }
                    RaisePropertyChanged(() => ReceivedAmount);
                }
            }
        }
        /// <summary>
        /// Set on its own: nothing in this class derives it from InvoiceAmount, ReceivedAmount or
        /// PaidAmount when those change.
        /// </summary>
        public decimal? OutstandingAmount
        {
            get { return Entity != null ? Entity.OutstandingAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OutstandingAmount, value))
                    {
                        Entity.OutstandingAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutstandingAmount);
                }
            }
        }
        /// <summary>
        /// object.Equals on DateTime compares ticks only, so a value that differs from the stored
        /// one only in its Kind counts as unchanged and does not mark the wrapper dirty.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return Entity != null ? Entity.InvoiceDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        /// <summary>
        /// Nullable like the other dates; null is a valid stored value and compares equal to a
        /// stored null.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        /// <summary>
        /// Independent of InvoicePaidDate; each date has its own entity field and neither setter
        /// updates the other.
        /// </summary>
        public DateTime? PaidDate
        {
            get { return Entity != null ? Entity.PaidDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaidDate, value))
                    {
                        Entity.PaidDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaidDate);
                }
            }
        }
        public string PayRunNo
        {
            get { return Entity != null ? Entity.PayRunNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayRunNo, value))
                    {
                        Entity.PayRunNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayRunNo);
                }
            }
        }
        /// <summary>
        /// No ordering against InvoiceDate or DueDate is enforced; any date is stored as given.
        /// </summary>
        public DateTime? PostDate
        {
            get { return Entity != null ? Entity.PostDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostDate, value))
                    {
                        Entity.PostDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostDate);
                }
            }
        }
        public string VoucherNumber
        {
            get { return Entity != null ? Entity.VoucherNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }
        /// <summary>
        /// Text status kept apart from StatusCode; setting one leaves the other as it was, so the
        /// pair can disagree if only one is updated.
        /// </summary>
        public string Status
        {
            get { return Entity != null ? Entity.Status : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        /// <summary>
        /// Nullable code: null without an Entity, and null may also be stored to mean no code.
        /// </summary>
        public int? StatusCode
        {
            get { return Entity != null ? Entity.StatusCode : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusCode, value))
                    {
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }
        public string CustomerVoucherNumber
        {
            get { return Entity != null ? Entity.CustomerVoucherNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerVoucherNumber, value))
                    {
                        Entity.CustomerVoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerVoucherNumber);
                }
            }
        }
        /// <summary>
        /// Pairs with CustomerStatusCode the same way Status pairs with StatusCode; the two are not
        /// synchronised here.
        /// </summary>
        public string CustomerStatus
        {
            get { return Entity != null ? Entity.CustomerStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerStatus, value))
                    {
                        Entity.CustomerStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerStatus);
                }
            }
        }
        public int? CustomerStatusCode
        {
            get { return Entity != null ? Entity.CustomerStatusCode : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerStatusCode, value))
                    {
                        Entity.CustomerStatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerStatusCode);
                }
            }
        }
        public string PayNoteNo
        {
            get { return Entity != null ? Entity.PayNoteNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayNoteNo, value))
                    {
                        Entity.PayNoteNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayNoteNo);
                }
            }
        }
        /// <summary>
        /// Separate from CurrencyID; both are free strings and are not compared or checked against
        /// each other.
        /// </summary>
        public string BankCurrency
        {
            get { return Entity != null ? Entity.BankCurrency : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankCurrency, value))
                    {
                        Entity.BankCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankCurrency);
                }
            }
        }
        public string InvoicePayType
        {
            get { return Entity != null ? Entity.InvoicePayType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoicePayType, value))
                    {
                        Entity.InvoicePayType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePayType);
                }
            }
        }
        public string InvoicePayMethod
        {
            get { return Entity != null ? Entity.InvoicePayMethod : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoicePayMethod, value))
                    {
                        Entity.InvoicePayMethod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePayMethod);
                }
            }
        }
        public string BankAccount
        {
            get { return Entity != null ? Entity.BankAccount : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankAccount, value))
                    {
                        Entity.BankAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankAccount);
                }
            }
        }
        /// <summary>
        /// Unlike DetailsCount this count is nullable, so it reads null rather than 0 without an
        /// Entity and can hold no value at all.
        /// </summary>
        public int? NoOfInvoices
        {
            get { return Entity != null ? Entity.NoOfInvoices : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfInvoices, value))
                    {
                        Entity.NoOfInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfInvoices);
                }
            }
        }
        /// <summary>
        /// Distinct from SalesOrderNumber; each order number is stored on its own entity field.
        /// </summary>
        public string InvoiceOrderNumber
        {
            get { return Entity != null ? Entity.InvoiceOrderNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceOrderNumber, value))
                    {
                        Entity.InvoiceOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceOrderNumber);
                }
            }
        }
        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string JournalType
        {
            get { return Entity != null ? Entity.JournalType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }
        public string CustomerInvoiceHeaderId
        {
            get { return Entity != null ? Entity.CustomerInvoiceHeaderId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerInvoiceHeaderId, value))
                    {
                        Entity.CustomerInvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerInvoiceHeaderId);
                }
            }
        }
        /// <summary>
        /// Amount passed through without rounding, like the other amounts apart from
        /// ReceivedAmount.
        /// </summary>
        public decimal? FuctionalOutstandingAmount
        {
            get { return Entity != null ? Entity.FuctionalOutstandingAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuctionalOutstandingAmount, value))
                    {
                        Entity.FuctionalOutstandingAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuctionalOutstandingAmount);
                }
            }
        }
        /// <summary>
        /// Separate from ReceivedAmount: it gets no rounding and triggers neither hook, even though
        /// both hold amounts.
        /// </summary>
        public decimal? PaidAmount
        {
            get { return Entity != null ? Entity.PaidAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaidAmount, value))
                    {
                        Entity.PaidAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaidAmount);
                }
            }
        }
        public decimal? FuctionalPaidAmount
        {
            get { return Entity != null ? Entity.FuctionalPaidAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuctionalPaidAmount, value))
                    {
                        Entity.FuctionalPaidAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuctionalPaidAmount);
                }
            }
        }
        public string CustomerEffectiveClient
        {
            get { return Entity != null ? Entity.CustomerEffectiveClient : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerEffectiveClient, value))
                    {
                        Entity.CustomerEffectiveClient = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerEffectiveClient);
                }
            }
        }
        /// <summary>
        /// Non-nullable bool: with no Entity the getter reports false, so a missing entity reads
        /// the same as one without a memo.
        /// </summary>
        public bool MemoExists
        {
            get { return Entity != null ? Entity.MemoExists : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MemoExists, value))
                    {
                        Entity.MemoExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MemoExists);
                }
            }
        }
        public DateTime? InvoicePaidDate
        {
            get { return Entity != null ? Entity.InvoicePaidDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoicePaidDate, value))
                    {
                        Entity.InvoicePaidDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePaidDate);
                }
            }
        }
        /// <summary>
        /// Stored independently of InvoiceDate and InvoicePaidDate; no date in this class is
        /// derived from another.
        /// </summary>
        public DateTime? InvoiceRecDate
        {
            get { return Entity != null ? Entity.InvoiceRecDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceRecDate, value))
                    {
                        Entity.InvoiceRecDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceRecDate);
                }
            }
        }
        /// <summary>
        /// Plain nullable date with the shared set pattern: no rounding, no hook, just compare,
        /// store and notify.
        /// </summary>
        public DateTime? TravelDate
        {
            get { return Entity != null ? Entity.TravelDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelDate, value))
                    {
                        Entity.TravelDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDate);
                }
            }
        }
        public string AirCoy
        {
            get { return Entity != null ? Entity.AirCoy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AirCoy, value))
                    {
                        Entity.AirCoy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirCoy);
                }
            }
        }
        /// <summary>
        /// Separate from DocumentId; the two ids are never copied between each other here.
        /// </summary>
        public string DocumentEttId
        {
            get { return Entity != null ? Entity.DocumentEttId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentEttId, value))
                    {
                        Entity.DocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentEttId);
                }
            }
        }
        public string SalesOrderNumber
        {
            get { return Entity != null ? Entity.SalesOrderNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SalesOrderNumber, value))
                    {
                        Entity.SalesOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesOrderNumber);
                }
            }
        }
        /// <summary>
        /// Defaults to false without an Entity; the flag is only stored and has no effect on any
        /// amount property in this class.
        /// </summary>
        public bool IsUnallocatedCash
        {
            get { return Entity != null ? Entity.IsUnallocatedCash : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUnallocatedCash, value))
                    {
                        Entity.IsUnallocatedCash = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUnallocatedCash);
                }
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Each instance starts from its own new, empty SalesLedgerInvoiceDetail rather than a
        /// shared one; isStartMarkingDirty is passed straight to the base, and the three fixed true
        /// arguments are for the base wrapper to interpret.
        /// </summary>
        public SalesLedgerInvoiceDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesLedgerInvoiceDetail(), context, true, isStartMarkingDirty, true)
        {
            // Called last, after the base constructor has received the new entity, so anything it
            // does can already read and set the properties above.
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// Normalises a ReceivedAmount before the setter compares it: positive values are rounded
        /// to two decimals, then the result goes to BeforeReceivedAmountChanging, and whatever
        /// value is left after both steps is the one compared and stored.
        /// </summary>
        private void OnReceivedAmountChanging(ref decimal? value)
        {
            // Null, zero and negative amounts skip rounding, so -3.456 reaches the hook unchanged
            // while 3.456 becomes 3.46.
            if (value != null && value > 0)
            {
                // Math.Round(decimal, 2) rounds midpoints to even by default: 10.125 becomes 10.12
                // and 10.135 becomes 10.14, while 12.3456 becomes 12.35.
                value = Math.Round((decimal)value, 2);
            }
            // The hook sees the value after rounding and, being by ref, can change it again, so it
            // has the last word before the comparison in the setter.
            BeforeReceivedAmountChanging(ref value);
        }
        /// <summary>
        /// Declared without a body here: when no other part of the class implements it, the call
        /// does nothing and the rounded value is used as is.
        /// </summary>
        partial void BeforeReceivedAmountChanging(ref decimal? value);

        /// <summary>
        /// Called only from the ReceivedAmount setter and only after a real change; like the other
        /// hook, it has no effect unless some part of the class implements it.
        /// </summary>
        partial void OnReceivedAmountChanged();
    }
}
