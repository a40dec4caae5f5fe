/*
 * Wraps one AccountingCompanyDetail record so it can be bound and edited as plain properties. The
 * record sits in the base class's Entity and is the only store. Every getter reads straight from
 * Entity, and every setter runs in a fixed order: compare the incoming value with the stored one
 * through object.Equals; write it and call AddConditionalIsDirty only when they differ; then raise
 * a change notice for that property. No field is checked against any other. No property keeps its
 * own copy, so a value changed on the entity directly shows on the next read but raises no notice
 * here.
 */
using System;
using EvraTo.DataServices.Shared;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Contracts.Custom;
using System.Linq.Expressions;
using System.Reflection;
using SD.LLBLGen.Pro.LinqSupportClasses;
using EvraTo.DataServices.Shared.Utilities;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Account viewmodel based on AccountingCompanyDetail
    /// </summary>
    public class AccountingCompanyDetailViewModel : BaseEntityWrapper<AccountingCompanyDetail>
    {
        /// <summary>
        /// Passes the entity, the navigation context and isStartMarkingDirty to BaseEntityWrapper,
        /// along with two fixed Boolean arguments whose effect lies in the base class.
        /// isStartMarkingDirty is true when a caller leaves it out. The body is empty, so every
        /// property below depends on the state the base constructor leaves behind, above all
        /// whether Entity is set.
        /// </summary>
        public AccountingCompanyDetailViewModel(AccountingCompanyDetail entity, Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region " Properties "

        /// <summary>
        /// Every property in this wrapper follows one pattern: the getter returns the type's
        /// default when no entity is attached, and the setter does nothing at all in that case, not
        /// even raising a change notice.
        /// </summary>
        public string AccountingCompanyId
        {
            // Reads go to the entity every time rather than to a cached field, so there is no copy
            // in this class that could fall out of step with the record.
            get
            {
                // A missing entity gives null rather than a NullReferenceException, so a binding
                // evaluated before a record is attached just gets an empty value.
                return this.Entity != null ? this.Entity.AccountingCompanyId : null;
            }
            // With no entity the assigned value is dropped and no notice is raised. A bound
            // control is not told, so it can keep showing what was typed while this getter still
            // returns null.
            set
            {
                // This one null test guards the write, the dirty call and the notice together, so
                // a wrapper with no entity is in effect read-only and silent.
                if (this.Entity != null)
                {
                    // object.Equals compares by value here, so assigning the same string or an
                    // equal date leaves the dirty flag untouched; only a real change calls
                    // AddConditionalIsDirty.
                    if (object.Equals(this.Entity.AccountingCompanyId, value) == false)
                    {
                        // The entity is written before the dirty call and before the notice, so
                        // anything reacting to either already reads the new value through the
                        // getter.
                        this.Entity.AccountingCompanyId = value;
                        // Skipped entirely when the values are equal, so it runs once per real
                        // change rather than once per assignment a binding makes.
                        this.AddConditionalIsDirty();
                    }
                    // The change notice is raised even when the value was equal, so a binding that
                    // pushed an unchanged value still rereads it; it is only skipped when there is
                    // no entity.
                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Names are stored exactly as given, with no trimming or case folding.
        /// </summary>
        public string AccountingCompanyName
        {
            get
            {
                // The entity's value comes back untouched, so a name saved with surrounding spaces
                // is read back with those spaces.
                return this.Entity != null ? this.Entity.AccountingCompanyName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The check falls through to string equality, which is ordinal. Example:
                    // stored "North" and assigned "North " with a trailing space are unequal, so
                    // the new text is written and the record is marked dirty.
                    if (object.Equals(this.Entity.AccountingCompanyName, value) == false)
                    {
                        this.Entity.AccountingCompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountingCompanyName);
                }
            }
        }

        /// <summary>
        /// With no entity the getter returns default(AccountingCompanyType), the enum member with
        /// value zero, not a null.
        /// </summary>
        public AccountingCompanyType AccountingCompanyType
        {
            get
            {
                // Reading this before an entity is attached looks the same as a real zero-valued
                // type, so callers cannot tell the two apart from this property alone.
                return this.Entity != null ? this.Entity.AccountingCompanyType : default(AccountingCompanyType);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides box to the same enum type, so the check compares the underlying
                    // numbers. A value with no named member, such as a cast from an unlisted
                    // integer, is neither rejected nor mapped; it is stored as given.
                    if (object.Equals(this.Entity.AccountingCompanyType, value) == false)
                    {
                        this.Entity.AccountingCompanyType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountingCompanyType);
                }
            }
        }

        /// <summary>
        /// The currency is a free string with no check against a list of codes and no change of
        /// case. So "usd" and "USD" are different values, and switching between them marks the
        /// record dirty.
        /// </summary>
        public string BaseCurrency
        {
            get
            {
                return this.Entity != null ? this.Entity.BaseCurrency : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.BaseCurrency, value) == false)
                    {
                        this.Entity.BaseCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BaseCurrency);
                }
            }
        }

        /// <summary>
        /// Nullable dates box to null when empty, so object.Equals treats null against null as
        /// equal and null against a date as a change; clearing a set date therefore marks the
        /// record dirty.
        /// </summary>
        public DateTime? LastPOAccrualDate
        {
            get
            {
                return this.Entity != null ? this.Entity.LastPOAccrualDate : null;
            }
            // A null assignment is accepted and stored because the property is nullable; nothing
            // here requires a date to be present.
            set
            {
                if (this.Entity != null)
                {
                    // Two DateTime values are equal here only when their ticks match, so the same
                    // day with a different time of day counts as a change.
                    if (object.Equals(this.Entity.LastPOAccrualDate, value) == false)
                    {
                        // The full DateTime, time of day included, is written as given; nothing
                        // truncates it to the date.
                        this.Entity.LastPOAccrualDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastPOAccrualDate);
                }
            }
        }

        /// <summary>
        /// The financial year start and end are set one at a time and never compared. A start later
        /// than the end is stored as is, and setting one never moves the other.
        /// </summary>
        public DateTime? FinancialYearStartDate
        {
            get
            {
                return this.Entity != null ? this.Entity.FinancialYearStartDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality looks only at ticks and ignores DateTimeKind. Assigning
                    // the same instant marked as UTC instead of local therefore counts as equal:
                    // the write is skipped and the entity keeps its old Kind.
                    if (object.Equals(this.Entity.FinancialYearStartDate, value) == false)
                    {
                        this.Entity.FinancialYearStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FinancialYearStartDate);
                }
            }
        }

        /// <summary>
        /// Clearing this end date while the start date stays set is allowed, because each nullable
        /// date may be null on its own.
        /// </summary>
        public DateTime? FinancialYearEndDate
        {
            get
            {
                return this.Entity != null ? this.Entity.FinancialYearEndDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Example: stored 31 December 00:00 and assigned 31 December 00:00 again. The
                    // ticks match, so there is no write and no dirty call, yet the notice below
                    // still fires.
                    if (object.Equals(this.Entity.FinancialYearEndDate, value) == false)
                    {
                        this.Entity.FinancialYearEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FinancialYearEndDate);
                }
            }
        }

        /// <summary>
        /// Plain Boolean flags report false when no entity is attached, which cannot be told apart
        /// from an entity holding false.
        /// </summary>
        public Boolean IsInactive
        {
            get
            {
                return this.Entity != null ? this.Entity.IsInactive : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The boxed bools compare by value, so toggling back to the stored value after
                    // a change does not clear the dirty flag; this setter never clears it.
                    if (object.Equals(this.Entity.IsInactive, value) == false)
                    {
                        // Only the stored flag changes. Nothing in this wrapper reacts to the
                        // company being inactive, for instance by refusing edits to the other
                        // properties.
                        this.Entity.IsInactive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsInactive);
                }
            }
        }

        public DateTime? ManagementStartDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ManagementStartDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.ManagementStartDate, value) == false)
                    {
                        this.Entity.ManagementStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ManagementStartDate);
                }
            }
        }

        /// <summary>
        /// The ledger cut-off dates below are independent setters; nothing here checks them against
        /// the financial-year dates or against each other, so any order or gap is accepted.
        /// </summary>
        public DateTime? GeneralLedgerCutOffDate
        {
            get
            {
                return this.Entity != null ? this.Entity.GeneralLedgerCutOffDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.GeneralLedgerCutOffDate, value) == false)
                    {
                        this.Entity.GeneralLedgerCutOffDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GeneralLedgerCutOffDate);
                }
            }
        }

        public DateTime? SalesLedgerCutOffDate
        {
            get
            {
                return this.Entity != null ? this.Entity.SalesLedgerCutOffDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.SalesLedgerCutOffDate, value) == false)
                    {
                        this.Entity.SalesLedgerCutOffDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SalesLedgerCutOffDate);
                }
            }
        }

        public DateTime? PurchaseLedgerCutOffDate
        {
            get
            {
                return this.Entity != null ? this.Entity.PurchaseLedgerCutOffDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.PurchaseLedgerCutOffDate, value) == false)
                    {
                        this.Entity.PurchaseLedgerCutOffDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PurchaseLedgerCutOffDate);
                }
            }
        }

        public DateTime? AgentsLedgerCutoffDate
        {
            get
            {
                return this.Entity != null ? this.Entity.AgentsLedgerCutoffDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.AgentsLedgerCutoffDate, value) == false)
                    {
                        this.Entity.AgentsLedgerCutoffDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // The lambda refers to the property itself rather than to a string. Renaming
                    // the property without updating the lambda fails to compile instead of sending
                    // a stale name.
                    this.RaisePropertyChanged(() => this.AgentsLedgerCutoffDate);
                }
            }
        }

        /// <summary>
        /// The date is only stored. Assigning it starts nothing beyond the dirty call and the
        /// notice, and it is not checked against the cut-off dates.
        /// </summary>
        public DateTime? LastDepreciationRunDate
        {
            get
            {
                return this.Entity != null ? this.Entity.LastDepreciationRunDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.LastDepreciationRunDate, value) == false)
                    {
                        this.Entity.LastDepreciationRunDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastDepreciationRunDate);
                }
            }
        }

        /// <summary>
        /// Kept apart from LastPOAccrualDate, with no ordering rule between the two accrual dates.
        /// </summary>
        public DateTime? LastInvoiceAccrualDate
        {
            get
            {
                return this.Entity != null ? this.Entity.LastInvoiceAccrualDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.LastInvoiceAccrualDate, value) == false)
                    {
                        this.Entity.LastInvoiceAccrualDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastInvoiceAccrualDate);
                }
            }
        }

        /// <summary>
        /// The commitment dates pair with the control account properties further down, but each is
        /// set on its own and no rule here links a date to its account.
        /// </summary>
        public DateTime? CrewTravelCommitDate
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewTravelCommitDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.CrewTravelCommitDate, value) == false)
                    {
                        this.Entity.CrewTravelCommitDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewTravelCommitDate);
                }
            }
        }

        public DateTime? CrewWagesCommitDate
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewWagesCommitDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.CrewWagesCommitDate, value) == false)
                    {
                        this.Entity.CrewWagesCommitDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewWagesCommitDate);
                }
            }
        }

        /// <summary>
        /// Stored by itself. IsMultiVesselCompany and VesselName have no bearing on this date in
        /// the shown setters.
        /// </summary>
        public DateTime? VesselCashCommitDate
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselCashCommitDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselCashCommitDate, value) == false)
                    {
                        this.Entity.VesselCashCommitDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselCashCommitDate);
                }
            }
        }

        public DateTime? DisbursementsCommitDate
        {
            get
            {
                return this.Entity != null ? this.Entity.DisbursementsCommitDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.DisbursementsCommitDate, value) == false)
                    {
                        this.Entity.DisbursementsCommitDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DisbursementsCommitDate);
                }
            }
        }

        /// <summary>
        /// The member name is kept as the entity spells it, since the expression in
        /// RaisePropertyChanged must name this exact property for the binding to refresh.
        /// </summary>
        public DateTime? SundyCommitDate
        {
            get
            {
                return this.Entity != null ? this.Entity.SundyCommitDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.SundyCommitDate, value) == false)
                    {
                        this.Entity.SundyCommitDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SundyCommitDate);
                }
            }
        }

        /// <summary>
        /// Stored as a plain flag. Nothing in this class filters or changes anything based on it,
        /// so its effect lies wholly with code that reads the record.
        /// </summary>
        public Boolean POReceivedOnly
        {
            get
            {
                return this.Entity != null ? this.Entity.POReceivedOnly : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.POReceivedOnly, value) == false)
                    {
                        this.Entity.POReceivedOnly = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.POReceivedOnly);
                }
            }
        }

        /// <summary>
        /// Held as a string the wrapper does not interpret. It is neither validated nor tied to
        /// WelnerenDeleted further down.
        /// </summary>
        public string WELNERENOwner
        {
            get
            {
                return this.Entity != null ? this.Entity.WELNERENOwner : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.WELNERENOwner, value) == false)
                    {
                        this.Entity.WELNERENOwner = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WELNERENOwner);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselName, value) == false)
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// This flag and VesselName are set independently: turning the flag on does not clear
        /// VesselName, and turning it off does not require one.
        /// </summary>
        public Boolean IsMultiVesselCompany
        {
            get
            {
                return this.Entity != null ? this.Entity.IsMultiVesselCompany : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.IsMultiVesselCompany, value) == false)
                    {
                        this.Entity.IsMultiVesselCompany = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMultiVesselCompany);
                }
            }
        }

        /// <summary>
        /// Control account values are stored as given; an empty string differs from null under
        /// object.Equals, so switching between the two marks the record dirty.
        /// </summary>
        public string InvoiceAccrualControlAccount
        {
            get
            {
                return this.Entity != null ? this.Entity.InvoiceAccrualControlAccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.InvoiceAccrualControlAccount, value) == false)
                    {
                        this.Entity.InvoiceAccrualControlAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceAccrualControlAccount);
                }
            }
        }

        /// <summary>
        /// Control account codes are not looked up against any list of accounts here. Any string,
        /// including one that matches no account, is written when it differs from the stored one.
        /// </summary>
        public string CrewTravelCommitControlAccount
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewTravelCommitControlAccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.CrewTravelCommitControlAccount, value) == false)
                    {
                        this.Entity.CrewTravelCommitControlAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewTravelCommitControlAccount);
                }
            }
        }

        public string CrewWagesCommitControlAccount
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewWagesCommitControlAccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.CrewWagesCommitControlAccount, value) == false)
                    {
                        this.Entity.CrewWagesCommitControlAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewWagesCommitControlAccount);
                }
            }
        }

        /// <summary>
        /// Each commitment control account has its own setter and dirty check. Assigning the same
        /// code to several of them is accepted, and each differing write counts separately.
        /// </summary>
        public string VesselCashCommitControlAccount
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselCashCommitControlAccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselCashCommitControlAccount, value) == false)
                    {
                        this.Entity.VesselCashCommitControlAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselCashCommitControlAccount);
                }
            }
        }

        public string DisbursementsCommitControlAccount
        {
            get
            {
                return this.Entity != null ? this.Entity.DisbursementsCommitControlAccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.DisbursementsCommitControlAccount, value) == false)
                    {
                        this.Entity.DisbursementsCommitControlAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DisbursementsCommitControlAccount);
                }
            }
        }

        public string SundryCommitControlAccount
        {
            get
            {
                return this.Entity != null ? this.Entity.SundryCommitControlAccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.SundryCommitControlAccount, value) == false)
                    {
                        this.Entity.SundryCommitControlAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SundryCommitControlAccount);
                }
            }
        }

        /// <summary>
        /// Order and invoice accrual accounts are separate fields, and the same code in both is
        /// accepted.
        /// </summary>
        public string OrderAccrualControlAccount
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderAccrualControlAccount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.OrderAccrualControlAccount, value) == false)
                    {
                        this.Entity.OrderAccrualControlAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderAccrualControlAccount);
                }
            }
        }

        /// <summary>
        /// LocalCurrency and BaseCurrency have separate setters. Nothing here compares them or
        /// derives one from the other, so either can change alone, and they may be equal or differ.
        /// </summary>
        public string LocalCurrency
        {
            get
            {
                return this.Entity != null ? this.Entity.LocalCurrency : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.LocalCurrency, value) == false)
                    {
                        this.Entity.LocalCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LocalCurrency);
                }
            }
        }

        /// <summary>
        /// The discount account id is stored as given. There is no check that it names an existing
        /// account or that it differs from any control account.
        /// </summary>
        public string DiscountAccountId
        {
            get
            {
                return this.Entity != null ? this.Entity.DiscountAccountId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.DiscountAccountId, value) == false)
                    {
                        this.Entity.DiscountAccountId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DiscountAccountId);
                }
            }
        }

        /// <summary>
        /// Start and end dates for management and purchasing are not compared, so an end date
        /// earlier than its start is stored without complaint.
        /// </summary>
        public DateTime? PurchMgmtStartDate
        {
            get
            {
                return this.Entity != null ? this.Entity.PurchMgmtStartDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.PurchMgmtStartDate, value) == false)
                    {
                        this.Entity.PurchMgmtStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PurchMgmtStartDate);
                }
            }
        }

        public DateTime? ManagementEndDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ManagementEndDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.ManagementEndDate, value) == false)
                    {
                        this.Entity.ManagementEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ManagementEndDate);
                }
            }
        }

        /// <summary>
        /// The purchasing end date can be set with no purchasing start date at all, since every
        /// date here may be null independently.
        /// </summary>
        public DateTime? PurchMgmtEndDate
        {
            get
            {
                return this.Entity != null ? this.Entity.PurchMgmtEndDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.PurchMgmtEndDate, value) == false)
                    {
                        this.Entity.PurchMgmtEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PurchMgmtEndDate);
                }
            }
        }

        /// <summary>
        /// Unlike the other flags this one is nullable, so with no entity it returns null rather
        /// than false, and null, false and true are three distinct values for the dirty check.
        /// </summary>
        public Boolean? WelnerenDeleted
        {
            get
            {
                // With no entity the getter gives null, exactly as for an attached entity whose
                // flag holds no value. A null from this property alone therefore does not show
                // whether an entity is attached.
                return this.Entity != null ? this.Entity.WelnerenDeleted : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed nullable bools compare by value, so setting null over false, or false
                    // over null, counts as a change.
                    if (object.Equals(this.Entity.WelnerenDeleted, value) == false)
                    {
                        // Writing null is a real write: an entity that held true or false ends up
                        // with no value at all, not with false.
                        this.Entity.WelnerenDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WelnerenDeleted);
                }
            }
        }

        #endregion
    }
}
