/*
 * Wraps a claim invoice summary for data binding. Each entity-backed property reads through to the
 * wrapped entity. On a real change it writes the value back and marks the wrapper dirty, and it
 * raises a change notification either way. The status short code and the comparator flag are
 * worked out once by OnInitialised and kept in fields. InvoiceStatusColor and HasInvoice are
 * recomputed from the entity on every read. Status checks turn enum key strings into Int16 values
 * before comparing them with the stored int status.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Newtonsoft.Json;
using System;
using System.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.UserIdentity;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Properties;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Resource.Module;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents a Detail of a Master detail where master groups the master element
    /// </summary>
    public partial class ClaimInvoiceSummaryViewModel : BaseEntityWrapper<ClaimInvoiceSummary>
    {
        /// <summary>
        /// Filled once, when the wrapper is constructed. It stays null for a missing status and for
        /// any status not listed in OnInitialised.
        /// </summary>
        private string _invoiceStatusShortCode;
        /// <summary>
        /// True when the invoice has no status value at the time of construction.
        /// </summary>
        private bool _isComparatorInvoice;
        #region						Properties				
        /// <summary>
        /// Reads return null when no entity is wrapped. In that case the setter drops the value and
        /// raises no notification. Every entity-backed property below follows the same pattern.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : default; }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) treats two nulls as equal, so assigning null to a
                    // value that is already null neither marks the wrapper dirty nor writes to the
                    // entity.
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so a binding that pushed an
                    // identical value is still refreshed.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string VoucherNo
        {
            get { return Entity != null ? Entity.VoucherNo : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoucherNo, value))
                    {
                        Entity.VoucherNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNo);
                }
            }
        }
        public string InvoiceRefNo
        {
            get { return Entity != null ? Entity.InvoiceRefNo : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceRefNo, value))
                    {
                        Entity.InvoiceRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceRefNo);
                }
            }
        }
        public DateTime? InvoiceDate
        {
            // Reads null rather than a default date when no entity is wrapped, so a date picker
            // shows empty instead of a minimum date.
            get { return Entity == null ? default(DateTime?) : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. A value that differs from the stored
                    // one just in its Kind counts as unchanged and is not written to the entity.
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        public string JournalType
        {
            get { return Entity != null ? Entity.JournalType : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }
        public string JournalTypeShortCode
        {
            get { return Entity != null ? Entity.JournalTypeShortCode : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalTypeShortCode, value))
                    {
                        Entity.JournalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalTypeShortCode);
                }
            }
        }
        public string JournalTypeDescription
        {
            get { return Entity != null ? Entity.JournalTypeDescription : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalTypeDescription, value))
                    {
                        Entity.JournalTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalTypeDescription);
                }
            }
        }
        /// <summary>
        /// HasInvoice is derived from this value. This setter raises a notification only for
        /// JournalCategory, so a binding on HasInvoice is not told when the category changes.
        /// </summary>
        public string JournalCategory
        {
            get { return Entity != null ? Entity.JournalCategory : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalCategory, value))
                    {
                        Entity.JournalCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalCategory);
                }
            }
        }
        public string AccountCodes
        {
            get { return Entity != null ? Entity.AccountCodes : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCodes, value))
                    {
                        Entity.AccountCodes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCodes);
                }
            }
        }
        public decimal? TotalAmountUSD
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalAmountUSD; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value, not scale. For example, replacing
                    // 10.0 with 10.00 is treated as no change, so the entity keeps 10.0.
                    if (!Equals(Entity.TotalAmountUSD, value))
                    {
                        Entity.TotalAmountUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmountUSD);
                }
            }
        }
        /// <summary>
        /// Changing the status here raises no notification for InvoiceStatusColor, even though the
        /// color is derived from it. A binding on the color picks up the new status only when
        /// something else notifies it.
        /// </summary>
        public int? InvoiceStatus
        {
            get { return Entity == null ? default(int?) : Entity.InvoiceStatus; }
            set
            {

                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceStatus, value))
                    {
                        Entity.InvoiceStatus = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatus);
                }
            }
        }
        public string InvoiceStatusDescription
        {
            get { return Entity != null ? Entity.InvoiceStatusDescription : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceStatusDescription, value))
                    {
                        Entity.InvoiceStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatusDescription);
                }
            }
        }
        public int? Category
        {
            get { return Entity == null ? default(int?) : Entity.Category; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }



        #endregion
        #region						Constructors
        /// <summary>
        /// Always wraps a fresh, empty ClaimInvoiceSummary. So at construction InvoiceStatus is
        /// whatever the new entity defaults to.
        /// </summary>
        public ClaimInvoiceSummaryViewModel(ClaimInvoiceSummary entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Only this constructor runs OnInitialised. It wraps a newly created ClaimInvoiceSummary,
        /// so the short code and comparator flag come from whatever InvoiceStatus that new entity
        /// holds. Wrappers built with the other constructor keep a null short code and a false
        /// comparator flag.
        /// </summary>
        public ClaimInvoiceSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ClaimInvoiceSummary(), context, true, isStartMarkingDirty, true)
        {
            // Called after the base constructor has attached the entity, because OnInitialised
            // reads InvoiceStatus through the wrapped entity.
            OnInitialised();
        }
        /// <summary>
        /// The short code and the comparator flag are computed here only. Later changes to
        /// InvoiceStatus do not update them or raise their notifications.
        /// </summary>
        private void OnInitialised()
        {

            // Each stored key string is converted with Convert.ToInt16 before being compared to
            // the int status. A key that is not numeric, or is outside Int16 range, throws here.
            if (InvoiceStatus != null)
            {
                // The match is an int compared with an Int16 after conversion, so it depends on
                // the enum key string being the numeric status value. The first group that matches
                // decides the short code.
                if (InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.Pending)))
                {
                    _invoiceStatusShortCode = EnumsHelper.GetKeyValue<ClaimInvoiceStatus>(ClaimInvoiceStatus.Pending);
                }
                else if (InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.Dispute)) || InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.DisputeResolved)) || InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.ReDisputed)) || InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.Disputed)))
                {
                    // All four dispute-related statuses collapse into one Disputed short code, so
                    // the short code alone cannot tell them apart.
                    _invoiceStatusShortCode = EnumsHelper.GetKeyValue<ClaimInvoiceStatus>(ClaimInvoiceStatus.Disputed);
                }
                else if (InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.FinalApproved)))
                {
                    // FinalApproved maps to AvailableForPosting. A non-null status that matches
                    // none of the three groups leaves the field null.
                    _invoiceStatusShortCode = EnumsHelper.GetKeyValue<ClaimInvoiceStatus>(ClaimInvoiceStatus.AvailableForPosting);
                }
            }

            // Raised even when no branch matched, so bindings pick up the null short code as well
            // as a mapped one.
            RaisePropertyChanged(() => InvoiceStatusShortCode);

            // Equivalent to !InvoiceStatus.HasValue. It is evaluated after the short-code mapping
            // but does not depend on it.
            _isComparatorInvoice = !InvoiceStatus.HasValue ? true : false;

            // Notifies bindings of the flag just computed. The flag is not recomputed or notified
            // again when InvoiceStatus changes later.
            RaisePropertyChanged(() => IsComparatorInvoice);

        }
        #endregion

        /// <summary>
        /// Computed on each read, with no backing field and no setter. Nothing in this class raises
        /// a change notification for it.
        /// </summary>
        public bool HasInvoice

        {
            get
            {
                // Trim lets padded values such as " Invoice " match. The comparison is ordinal and
                // case-sensitive, so "invoice" does not count.
                return !string.IsNullOrEmpty(JournalCategory) && JournalCategory.Trim().Equals("Invoice");
            }
        }



        /// <summary>
        /// Recomputed on every read, unlike the short code. The same grouping applies: pending is
        /// yellow, FinalApproved is green, and the four dispute statuses are red.
        /// </summary>
        public KPI InvoiceStatusColor
        {
            get
            {
                if (InvoiceStatus != null)
                {
                    // Every read repeats the key lookups and Int16 conversions. A non-numeric key
                    // therefore throws from this getter while the binding is being evaluated, not
                    // only at construction.
                    if (InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.Pending)))//PENDING
                    {
                        return KPI.Yellow;
                    }
                    else if (InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.FinalApproved)))//AVAILABLE_FOR_POSTING
                    {
                        return KPI.Green;
                    }
                    else if (InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.Disputed)) || InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.ReDisputed)) || InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.Dispute)) || InvoiceStatus == Convert.ToInt16(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus.DisputeResolved)))//DISPUTED
                    {
                        return KPI.Red;
                    }
                }
                // Used when there is no status, or the status is outside the mapped groups.
                return KPI.Blank;
            }
        }

        /// <summary>
        /// Returns the field filled by OnInitialised. Assigning it replaces the mapped code without
        /// changing InvoiceStatus or the entity.
        /// </summary>
        public string InvoiceStatusShortCode
        {
            get { return _invoiceStatusShortCode; }
            set
            {
                // There is no equality check here, so every assignment raises a notification, even
                // one with the same value. The wrapper is not marked dirty, because the value is
                // not stored on the entity.
                _invoiceStatusShortCode = value;
                RaisePropertyChanged(() => InvoiceStatusShortCode);
            }
        }

        /// <summary>
        /// Can be set independently of InvoiceStatus. After such an assignment, or after a later
        /// status edit, it may no longer match whether the status has a value.
        /// </summary>
        public bool IsComparatorInvoice
        {
            get { return _isComparatorInvoice; }
            set
            {
                // Like the short code, this is kept only in the wrapper and is never written to
                // the entity, so it is lost when the wrapper is rebuilt.
                _isComparatorInvoice = value;
                RaisePropertyChanged(() => IsComparatorInvoice);
            }
        }
    }
}
