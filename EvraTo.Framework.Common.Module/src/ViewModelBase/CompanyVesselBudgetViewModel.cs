/*
 * Wraps a CompanyVesselBudget entity as a bindable view model, exposing each entity field as a
 * property that reads from the entity and writes back into it. Every property follows one pattern.
 * The getter falls back to a type default when no entity is held. The setter writes the entity
 * field, marks the wrapper dirty only when the value actually differs, and then raises change
 * notification for the bound UI. No property is computed from another, so a value such as
 * TotalAccruals changes only when it is set directly.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructor, so the compiler supplies only a parameterless one that calls the
    /// base parameterless constructor. Entity, AddConditionalIsDirty and RaisePropertyChanged all
    /// come from the base wrapper.
    /// </summary>
    public class CompanyVesselBudgetViewModel : BaseEntityWrapper<CompanyVesselBudget>
    {
        private decimal _ytdAmount;

        public string VesselId
        {
            get
            {
                // Null when no entity is wrapped, so a binding shows an empty value instead of
                // throwing.
                return this.Entity == null ? null : this.Entity.VesselId;
            }
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised,
                // so a value set before an entity exists is lost.
                if (this.Entity != null)
                {
                    // object.Equals handles null on either side, so clearing an id that is already
                    // null counts as no change.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        // Only a real change reaches dirty tracking. For example, assigning "V1"
                        // when the entity already holds "V1" leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }

                    // Raised after the write, and raised even when the value was unchanged, so a
                    // bound control is refreshed every time the setter runs with an entity
                    // present.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string AccountId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        public string BudgetDetailId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BudgetDetailId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetDetailId, value))
                    {
                        this.Entity.BudgetDetailId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetDetailId);
                }
            }
        }

        public DateTime BudgetStartDate
        {
            get
            {
                // A missing entity yields default(DateTime), which is DateTime.MinValue, because
                // the property is not nullable. UI code cannot tell this apart from a stored
                // minimum value.
                return this.Entity == null ? new DateTime() : this.Entity.BudgetStartDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed DateTime equality compares ticks only. A value that differs just in
                    // DateTimeKind counts as unchanged, so it is neither written nor marked dirty.
                    if (!object.Equals(this.Entity.BudgetStartDate, value))
                    {
                        this.Entity.BudgetStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetStartDate);
                }
            }
        }

        /// <summary>
        /// Stored independently of BudgetStartDate and not checked against it. An end earlier than
        /// the start is accepted as given.
        /// </summary>
        public DateTime BudgetStartEnd
        {
            get
            {
                return this.Entity == null ? new DateTime() : this.Entity.BudgetStartEnd;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetStartEnd, value))
                    {
                        this.Entity.BudgetStartEnd = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetStartEnd);
                }
            }
        }

        public string BudgetCurrencyId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BudgetCurrencyId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetCurrencyId, value))
                    {
                        this.Entity.BudgetCurrencyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetCurrencyId);
                }
            }
        }

        public decimal BudgetAmountAllocated
        {
            get
            {
                // Amounts default to 0 without an entity, which looks the same as a real zero
                // amount.
                return this.Entity == null ? 0 : this.Entity.BudgetAmountAllocated;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores scale. Setting 100.00m over a stored 100m is no
                    // change: nothing is written and nothing is marked dirty, yet the notification
                    // below still fires.
                    if (!object.Equals(this.Entity.BudgetAmountAllocated, value))
                    {
                        this.Entity.BudgetAmountAllocated = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetAmountAllocated);
                }
            }
        }

        public decimal BudgetActualSpend
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.BudgetActualSpend;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetActualSpend, value))
                    {
                        this.Entity.BudgetActualSpend = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetActualSpend);
                }
            }
        }

        public decimal BudgetInvoiceAccrual
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.BudgetInvoiceAccrual;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetInvoiceAccrual, value))
                    {
                        this.Entity.BudgetInvoiceAccrual = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetInvoiceAccrual);
                }
            }
        }

        public decimal BudgetPurchaseOrderAccrual
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.BudgetPurchaseOrderAccrual;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetPurchaseOrderAccrual, value))
                    {
                        this.Entity.BudgetPurchaseOrderAccrual = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetPurchaseOrderAccrual);
                }
            }
        }

        /// <summary>
        /// Held as its own field. Setting BudgetInvoiceAccrual or BudgetPurchaseOrderAccrual does
        /// not update it, and setting it does not update them.
        /// </summary>
        public decimal TotalAccruals
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.TotalAccruals;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalAccruals, value))
                    {
                        this.Entity.TotalAccruals = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalAccruals);
                }
            }
        }

        public int? BudgetJustificationReasonId
        {
            get
            {
                // Null here covers both "no entity" and "no reason chosen".
                return this.Entity == null ? null : this.Entity.BudgetJustificationReasonId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxing a null int? gives a null reference. So null-to-null is no change,
                    // while null-to-1 is a change that writes the value and marks the wrapper
                    // dirty.
                    if (!object.Equals(this.Entity.BudgetJustificationReasonId, value))
                    {
                        this.Entity.BudgetJustificationReasonId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetJustificationReasonId);
                }
            }
        }

        /// <summary>
        /// Kept separately from BudgetJustificationReasonId. Changing the id does not refresh this
        /// text, so the two can disagree unless both are set.
        /// </summary>
        public string BudgetJustificationReasonDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BudgetJustificationReasonDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetJustificationReasonDescription, value))
                    {
                        this.Entity.BudgetJustificationReasonDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetJustificationReasonDescription);
                }
            }
        }

        public string OrderBudgetJustification
        {
            get
            {
                return this.Entity == null ? null : this.Entity.OrderBudgetJustification;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderBudgetJustification, value))
                    {
                        this.Entity.OrderBudgetJustification = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderBudgetJustification);
                }
            }
        }

        public bool? IsOrderExcludedFromBudget
        {
            get
            {
                // Three states: true, false or null. Null is also what comes back when no entity
                // is wrapped.
                return this.Entity == null ? null : this.Entity.IsOrderExcludedFromBudget;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOrderExcludedFromBudget, value))
                    {
                        this.Entity.IsOrderExcludedFromBudget = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsOrderExcludedFromBudget);
                }
            }
        }

        /// <summary>
        /// Stored as the given string; no check against a fixed set of statuses happens here.
        /// </summary>
        public string BudgetStatus
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BudgetStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetStatus, value))
                    {
                        this.Entity.BudgetStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetStatus);
                }
            }
        }
    }
}
