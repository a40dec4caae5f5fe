/*
 * Binds the fields of a RechargeRecoveryInvoiceSummary to properties that read and write the held
 * Entity directly. With no entity, getters return null or the type's default and setters are
 * ignored without notification. A setter writes only when the value differs, then calls
 * AddConditionalIsDirty, and raises a change notification on every assignment. Constructors either
 * wrap a supplied summary or create a new one; both paths default isStartMarkingDirty to true and
 * pass true as the fifth base argument.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Counts and totals are stored values on the entity, not computed here; nothing in this class
    /// keeps them in step with any detail lines.
    /// </summary>
    public class RechargeRecoveryInvoiceSummaryViewModel : BaseEntityWrapper<RechargeRecoveryInvoiceSummary>
    {
        /// <summary>
        /// Gets or sets the InvoicedCompanyName
        /// </summary>
        public String InvoicedCompanyName
        {
            // Returns null with no entity; the setter compares names ordinally, so a case-only
            // edit counts as a change.
            get { return this.Entity != null ? this.Entity.InvoicedCompanyName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InvoicedCompanyName, value))
                    {
                        this.Entity.InvoicedCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoicedCompanyName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the InvoicedCompanyCoyId
        /// </summary>
        public String InvoicedCompanyCoyId
        {
            get { return this.Entity != null ? this.Entity.InvoicedCompanyCoyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InvoicedCompanyCoyId, value))
                    {
                        this.Entity.InvoicedCompanyCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoicedCompanyCoyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the InvoicedCompanyId
        /// </summary>
        public String InvoicedCompanyId
        {
            get { return this.Entity != null ? this.Entity.InvoicedCompanyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InvoicedCompanyId, value))
                    {
                        this.Entity.InvoicedCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoicedCompanyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the VesselName
        /// </summary>
        public String VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the MinimumDateEntered
        /// </summary>
        public DateTime MinimumDateEntered
        {
            // Reads DateTime.MinValue when no entity is held.
            get { return this.Entity != null ? this.Entity.MinimumDateEntered : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Ticks decide equality and Kind is ignored, so a Kind-only difference is
                    // neither written nor marked dirty.
                    if (!Object.Equals(this.Entity.MinimumDateEntered, value))
                    {
                        this.Entity.MinimumDateEntered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MinimumDateEntered);
                }
            }
        }
        /// <summary>
        /// Gets or sets the FlaggedLinesCount
        /// </summary>
        public Int32 FlaggedLinesCount
        {
            // With no entity this reads 0, the same as a summary with no flagged lines.
            get { return this.Entity != null ? this.Entity.FlaggedLinesCount : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FlaggedLinesCount, value))
                    {
                        this.Entity.FlaggedLinesCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FlaggedLinesCount);
                }
            }
        }
        /// <summary>
        /// Gets or sets the FlaggedLinesTotalBaseAmount
        /// </summary>
        public Decimal FlaggedLinesTotalBaseAmount
        {
            // Reads 0 when no entity is held, indistinguishable from a real zero total.
            get { return this.Entity != null ? this.Entity.FlaggedLinesTotalBaseAmount : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality compares value, not scale: 100 and 100.00 are equal, so the
                    // stored form is kept and AddConditionalIsDirty is skipped.
                    if (!Object.Equals(this.Entity.FlaggedLinesTotalBaseAmount, value))
                    {
                        this.Entity.FlaggedLinesTotalBaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FlaggedLinesTotalBaseAmount);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true for an existing summary.
        /// </summary>
        public RechargeRecoveryInvoiceSummaryViewModel(RechargeRecoveryInvoiceSummary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument; only the path that creates a new summary passes
        /// true.
        /// </summary>
        public RechargeRecoveryInvoiceSummaryViewModel(RechargeRecoveryInvoiceSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and leads to the constructor that creates a new
        /// RechargeRecoveryInvoiceSummary, so every call wraps its own fresh instance.
        /// </summary>
        public RechargeRecoveryInvoiceSummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new RechargeRecoveryInvoiceSummary.
        /// </summary>
        public RechargeRecoveryInvoiceSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RechargeRecoveryInvoiceSummary(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public RechargeRecoveryInvoiceSummaryViewModel()
        {
        }
    }
}
