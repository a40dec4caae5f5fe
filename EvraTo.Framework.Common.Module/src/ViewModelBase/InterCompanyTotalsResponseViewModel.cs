/*
 * Presents the fields of one InterCompanyTotalsResponse as bindable properties for a view: company
 * and accounting-company ids and names, an invoice status, a currency, six posted or unposted
 * receivable and payable amounts, and an auxiliary code. Every setter runs the same sequence:
 * check that an entity is attached, compare the stored value with the new one, write and call
 * AddConditionalIsDirty only on a difference, then raise change notification. The class computes
 * nothing from the amounts and only relays them. The constructors forward to BaseEntityWrapper,
 * passing false as the third argument for a caller-supplied entity and true for a freshly created
 * one.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one InterCompanyTotalsResponse for binding. Every property follows one pattern: reads
    /// fall back to null when no entity is attached, and writes with no entity are dropped with no
    /// notification.
    /// </summary>
    public class InterCompanyTotalsResponseViewModel : BaseEntityWrapper<InterCompanyTotalsResponse>
    {
        #region Constructors

        /// <summary>
        /// Delegates to the three-argument overload with isStartMarkingDirty set to true. No
        /// context-only or parameterless constructor exists here, so a caller without an entity
        /// must use the overload that takes the flag explicitly.
        /// </summary>
        public InterCompanyTotalsResponseViewModel(InterCompanyTotalsResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The caller's entity goes to the base with false as the third argument, and the setters
        /// below write directly into whatever object the base exposes as Entity.
        /// </summary>
        public InterCompanyTotalsResponseViewModel(InterCompanyTotalsResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds a new, empty InterCompanyTotalsResponse and passes true as the third base
        /// argument, the opposite of the entity-taking overload; the last argument is true in both.
        /// </summary>
        public InterCompanyTotalsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InterCompanyTotalsResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        #endregion

        /// <summary>
        /// This property shows the setter pattern repeated by every property in the class; only the
        /// field name and type change from one to the next.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                // Null here means either that no entity is attached or that the field itself is
                // null; the screen cannot tell the two apart.
                return Entity != null ? Entity.AccountingCompanyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares by value for strings and boxed nullables, so writing
                    // back an equal value does not mark the record dirty.
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        // Assigning before calling AddConditionalIsDirty means the entity already
                        // holds the new value by the time the base is told about the change.
                        Entity.AccountingCompanyId = value;
                        // Dirty marking goes through the base class, which decides whether marking
                        // is currently active; it is not unconditional.
                        AddConditionalIsDirty();
                    }
                    // Change notification is raised even when the value is unchanged. Bindings
                    // that push the same value back therefore still refresh.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Names are stored independently of ids: setting AccountingCompanyId does not touch
        /// AccountingCompanyName, so a caller that changes one must set the other itself to keep
        /// them matched.
        /// </summary>
        public string AccountingCompanyName
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }

        public string CompanyId
        {
            get
            {
                return Entity != null ? Entity.CompanyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification name is taken from the lambda rather than a string literal,
                    // so renaming the property keeps the raised name in step.
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string CompanyName
        {
            get
            {
                return Entity != null ? Entity.CompanyName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        /// <summary>
        /// Nullable so a status can be absent. For example, setting 2 when null is stored marks the
        /// record dirty, while setting null when null is stored only raises notification.
        /// </summary>
        public int? InvoiceStatus
        {
            get
            {
                // The null-conditional operator yields null both for a missing entity and for a
                // missing status.
                return Entity?.InvoiceStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceStatus, value))
                    {
                        Entity.InvoiceStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceStatus);
                }
            }
        }

        /// <summary>
        /// Object.Equals on two strings uses ordinal, case-sensitive comparison, so replacing "eur"
        /// with "EUR" counts as a change and marks the record dirty.
        /// </summary>
        public string CurrencyId
        {
            get
            {
                return Entity != null ? Entity.CurrencyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        /// <summary>
        /// The posted and unposted amounts are nullable. Null means no figure, which is different
        /// from zero; a setter storing 0 where null was held counts as a change and marks the
        /// record dirty.
        /// </summary>
        public decimal? AccountedCompanyAccRecivablePosted
        {
            get
            {
                // Returns null without an entity, so a bound total shows blank rather than zero
                // when nothing is attached.
                return Entity?.AccountedCompanyAccRecivablePosted;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare with decimal equality, so 1.0m and 1.00m count as
                    // equal and leave the record clean.
                    if (!Object.Equals(Entity.AccountedCompanyAccRecivablePosted, value))
                    {
                        Entity.AccountedCompanyAccRecivablePosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountedCompanyAccRecivablePosted);
                }
            }
        }

        /// <summary>
        /// Each of the six amounts is read and written on its own; nothing here adds posted and
        /// unposted figures together or checks them against one another.
        /// </summary>
        public decimal? UnaccountedCompanyAccRecivablePosted
        {
            get
            {
                return Entity?.UnaccountedCompanyAccRecivablePosted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UnaccountedCompanyAccRecivablePosted, value))
                    {
                        Entity.UnaccountedCompanyAccRecivablePosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnaccountedCompanyAccRecivablePosted);
                }
            }
        }

        public decimal? AccountedCompanyAccPayableUnposted
        {
            get
            {
                return Entity?.AccountedCompanyAccPayableUnposted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountedCompanyAccPayableUnposted, value))
                    {
                        Entity.AccountedCompanyAccPayableUnposted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountedCompanyAccPayableUnposted);
                }
            }
        }

        /// <summary>
        /// Setting a value here raises notification for this property only, so a view showing a
        /// total derived from several amounts must refresh that total separately.
        /// </summary>
        public decimal? AccountedCompanyAccPayablePosted
        {
            get
            {
                return Entity?.AccountedCompanyAccPayablePosted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountedCompanyAccPayablePosted, value))
                    {
                        Entity.AccountedCompanyAccPayablePosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountedCompanyAccPayablePosted);
                }
            }
        }

        public decimal? UnaccountedCompanyAccPayableUnposted
        {
            get
            {
                return Entity?.UnaccountedCompanyAccPayableUnposted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UnaccountedCompanyAccPayableUnposted, value))
                    {
                        Entity.UnaccountedCompanyAccPayableUnposted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnaccountedCompanyAccPayableUnposted);
                }
            }
        }

        public decimal? UnaccountedCompanyAccPayablePosted
        {
            get
            {
                return Entity?.UnaccountedCompanyAccPayablePosted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UnaccountedCompanyAccPayablePosted, value))
                    {
                        Entity.UnaccountedCompanyAccPayablePosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnaccountedCompanyAccPayablePosted);
                }
            }
        }

        /// <summary>
        /// Follows the same string pattern as the ids; an empty string and null are different
        /// values to Object.Equals, so switching between them marks the record dirty.
        /// </summary>
        public string AuxCode
        {
            get
            {
                return Entity != null ? Entity.AuxCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxCode, value))
                    {
                        Entity.AuxCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxCode);
                }
            }
        }
    }
}
