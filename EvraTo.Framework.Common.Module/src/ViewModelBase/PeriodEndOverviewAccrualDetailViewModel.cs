/*
 * Wraps a period-end accrual detail entity so that a view can bind to it, exposing the entity's
 * fields as properties and several values derived from them. Every stored property follows the
 * same pattern. The getter reads straight from Entity, or returns the type's default when there is
 * no entity. The setter writes through to Entity, calls AddConditionalIsDirty only when the value
 * really differs, and then raises a change notification. The computed properties at the end read
 * those same getters, so they also fall back to defaults when no entity is wrapped.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The constructors that take an existing entity pass false as the third base argument, and the
    /// one that creates a fresh PeriodEndOverviewAccrualDetail passes true. Both forward
    /// isStartMarkingDirty unchanged, and the two-argument overloads default it to true.
    /// </summary>
    public class PeriodEndOverviewAccrualDetailViewModel : BaseEntityWrapper<PeriodEndOverviewAccrualDetail>
    {
        /// <summary>
        /// Does no setup of its own, so Entity is whatever the base parameterless constructor
        /// leaves, and every getter below returns defaults while it is null.
        /// </summary>
        public PeriodEndOverviewAccrualDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PeriodEndOverviewAccrualDetailViewModel(PeriodEndOverviewAccrualDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PeriodEndOverviewAccrualDetailViewModel(PeriodEndOverviewAccrualDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PeriodEndOverviewAccrualDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PeriodEndOverviewAccrualDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PeriodEndOverviewAccrualDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// A getter and setter pair that the other stored properties in this class repeat field for
        /// field, differing only in the entity member and its type.
        /// </summary>
        public string AccountingCompanyId
        {
            // Returns null rather than throwing when no entity is wrapped, so bindings can read it
            // before an entity is attached.
            get => Entity == null ? null : Entity.AccountingCompanyId;
            set
            {
                // With no entity, an assigned value is dropped: nothing is stored, marked dirty or
                // notified.
                if (Entity != null)
                {
                    // Object.Equals also handles nulls, so assigning null over null counts as no
                    // change.
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        // Dirty tracking runs only on a real change, so assigning the current
                        // value again leaves the dirty state untouched.
                        AddConditionalIsDirty();
                    }

                    // Sits outside the equality check, so the notification fires on every
                    // assignment while an entity exists, even when the value did not change.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string VesselName
        {
            get => Entity == null ? null : Entity.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string Currency
        {
            get => Entity == null ? null : Entity.Currency;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// The values are boxed and compared as decimals, so assigning 1.00 over a stored 1.0
        /// counts as equal and does not call AddConditionalIsDirty.
        /// </summary>
        public decimal ReceivedAmount
        {
            get => Entity == null ? default(decimal) : Entity.ReceivedAmount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReceivedAmount, value))
                    {
                        Entity.ReceivedAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceivedAmount);
                }
            }
        }
        public decimal NotReceivedAmount
        {
            get => Entity == null ? default(decimal) : Entity.NotReceivedAmount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NotReceivedAmount, value))
                    {
                        Entity.NotReceivedAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NotReceivedAmount);
                }
            }
        }

        /// <summary>
        /// For nullable dates, clearing a stored date to null, or setting one where null was
        /// stored, counts as a change and triggers dirty tracking.
        /// </summary>
        public DateTime? LastCoyPoDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LastCoyPoDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCoyPoDate, value))
                    {
                        Entity.LastCoyPoDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCoyPoDate);
                }
            }
        }
        public DateTime? LastCoyInvDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LastCoyInvDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCoyInvDate, value))
                    {
                        Entity.LastCoyInvDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCoyInvDate);
                }
            }
        }
        public decimal AccrualAmount
        {
            get => Entity == null ? default(decimal) : Entity.AccrualAmount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccrualAmount, value))
                    {
                        Entity.AccrualAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccrualAmount);
                }
            }
        }

        public DateTime? LastCoySundryDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LastCoySundryDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCoySundryDate, value))
                    {
                        Entity.LastCoySundryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCoySundryDate);
                }
            }
        }
        public DateTime? LastCoyVesselCashDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LastCoyVesselCashDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCoyVesselCashDate, value))
                    {
                        Entity.LastCoyVesselCashDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCoyVesselCashDate);
                }
            }
        }
        public DateTime? LastCoyCrewWagesDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LastCoyCrewWagesDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCoyCrewWagesDate, value))
                    {
                        Entity.LastCoyCrewWagesDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCoyCrewWagesDate);
                }
            }
        }
        public DateTime? LastCoyCrewTravelDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LastCoyCrewTravelDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCoyCrewTravelDate, value))
                    {
                        Entity.LastCoyCrewTravelDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCoyCrewTravelDate);
                }
            }
        }
        public DateTime? LastCoyDisbursementDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LastCoyDisbursementDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCoyDisbursementDate, value))
                    {
                        Entity.LastCoyDisbursementDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCoyDisbursementDate);
                }
            }
        }
        /// <summary>
        /// This flag decides how POAmountTotal is computed, but setting it raises a notification
        /// only for itself.
        /// </summary>
        public bool IsPOGoodsReceivedOnly
        {
            get => Entity == null ? default(bool) : Entity.IsPOGoodsReceivedOnly;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsPOGoodsReceivedOnly, value))
                    {
                        Entity.IsPOGoodsReceivedOnly = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPOGoodsReceivedOnly);
                }
            }
        }

        /// <summary>
        /// For example, "A1" with vessel "Sea" gives "A1 - Sea", while an empty or null vessel
        /// gives just "A1". A null company with vessel "Sea" gives " - Sea", because concatenating
        /// null adds nothing.
        /// </summary>
        public string DisplayName => !string.IsNullOrEmpty(VesselName) ? AccountingCompanyId + " - " + VesselName : AccountingCompanyId;
        /// <summary>
        /// Chooses the amount source by the flag. With the flag set, received 100 plus not-received
        /// 50 gives 150 and AccrualAmount is ignored. With the flag clear, the result is
        /// AccrualAmount. With no entity, the result is 0.
        /// </summary>
        public decimal POAmountTotal => IsPOGoodsReceivedOnly ? ReceivedAmount + NotReceivedAmount : AccrualAmount;
        /// <summary>
        /// True only when the entity holds a PO date, and false when no entity is wrapped, because
        /// the getter then returns null.
        /// </summary>
        public bool IsPoAccrualDateAvailable => LastCoyPoDate.HasValue;
        public bool IsInvoiceAccrualDatesAvailable => LastCoyInvDate.HasValue;
        /// <summary>
        /// True as soon as any one of the five dates has a value; both PO and invoice dates are
        /// ignored here.
        /// </summary>
        public bool IsOtherAccrualDatesAvailable => LastCoySundryDate.HasValue || LastCoyVesselCashDate.HasValue || LastCoyCrewWagesDate.HasValue || LastCoyCrewTravelDate.HasValue || LastCoyDisbursementDate.HasValue;
    }
}
