/*
 * Exposes a ManagementVesselDetail entity as a bindable view model. Every property reads straight
 * from the wrapped Entity and writes straight back to it, so the entity holds all state and the
 * wrapper keeps no fields of its own. Each setter follows the same three steps: it does nothing
 * when Entity is null; it stores the value and calls AddConditionalIsDirty only when the value
 * differs from the stored one; then it raises a change notification for that property. The
 * constructors decide whether the entity comes from the caller or is created here, and they
 * forward the isStartMarkingDirty flag to the base class.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity, AddConditionalIsDirty and RaisePropertyChanged are not declared here, so they come
    /// from BaseEntityWrapper, and every property below depends on all three.
    /// </summary>
    public class ManagementVesselDetailViewModel : BaseEntityWrapper<ManagementVesselDetail>, IDragData
    {
        public string VesselId
        {
            // With no entity wrapped, the getter yields null instead of throwing; every string and
            // nullable-date property in this class behaves the same way.
            get { return Entity?.VesselId; }
            set
            {
                // With no entity, the setter has no effect at all: the value is discarded and no
                // notification is raised.
                if (Entity != null)
                {
                    // The two-argument Equals treats two nulls as equal and compares strings by
                    // value and case-sensitively. Assigning "ABC" over "ABC" leaves
                    // AddConditionalIsDirty uncalled, while "abc" over "ABC" counts as a change.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the inequality check, so it fires on every
                    // assignment while an entity is wrapped, including one that repeats the
                    // current value.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Nullable dates are boxed for the comparison, and null against null is unchanged. Two
        /// dates compare by tick value alone, so the same clock time with a different DateTimeKind
        /// is not treated as a change.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get { return Entity?.ManagementStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }

        /// <summary>
        /// Stored without reference to ManagementStartDate, so any ordering between the two dates
        /// is left to the caller.
        /// </summary>
        public DateTime? ManagementEndDate
        {
            get { return Entity?.ManagementEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }

        public string TechnicalOfficeId
        {
            get { return Entity?.TechnicalOfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalOfficeId, value))
                    {
                        Entity.TechnicalOfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOfficeId);
                }
            }
        }

        public string VesselManagementId
        {
            get { return Entity?.VesselManagementId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }

        /// <summary>
        /// The purchasing end and start dates are independent write-through values; neither setter
        /// reads or constrains the other.
        /// </summary>
        public DateTime? VesselManagementPurchasingDateEnd
        {
            get { return Entity?.VesselManagementPurchasingDateEnd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementPurchasingDateEnd, value))
                    {
                        Entity.VesselManagementPurchasingDateEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementPurchasingDateEnd);
                }
            }
        }

        public DateTime? VesselManagementPurchasingDateStart
        {
            get { return Entity?.VesselManagementPurchasingDateStart; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementPurchasingDateStart, value))
                    {
                        Entity.VesselManagementPurchasingDateStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementPurchasingDateStart);
                }
            }
        }

        public string VesselManagementOfficeTypeDescription
        {
            get { return Entity?.VesselManagementOfficeTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementOfficeTypeDescription, value))
                    {
                        Entity.VesselManagementOfficeTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementOfficeTypeDescription);
                }
            }
        }

        public string ResponsibleOffice
        {
            get { return Entity?.ResponsibleOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleOffice, value))
                    {
                        Entity.ResponsibleOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleOffice);
                }
            }
        }

        /// <summary>
        /// VesselMgmtAcctStartDate and VesselMgmtAcctsEndDate are spelled differently ("Acct"
        /// versus "Accts"). Each matches the entity member it forwards to, and the notification
        /// uses that same name, so bindings must use these exact spellings.
        /// </summary>
        public DateTime? VesselMgmtAcctStartDate
        {
            get { return Entity?.VesselMgmtAcctStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselMgmtAcctStartDate, value))
                    {
                        Entity.VesselMgmtAcctStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselMgmtAcctStartDate);
                }
            }
        }

        public DateTime? VesselMgmtAcctsEndDate
        {
            get { return Entity?.VesselMgmtAcctsEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselMgmtAcctsEndDate, value))
                    {
                        Entity.VesselMgmtAcctsEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselMgmtAcctsEndDate);
                }
            }
        }

        public string VesType
        {
            get { return Entity?.VesType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesType, value))
                    {
                        Entity.VesType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesType);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Wraps a caller-supplied entity by delegating to the three-argument overload with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public ManagementVesselDetailViewModel(ManagementVesselDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes the caller's entity to the base with false as the third argument, whereas the
        /// overload that creates its own entity passes true there; the fifth argument is true in
        /// both.
        /// </summary>
        public ManagementVesselDetailViewModel(ManagementVesselDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the overload below with isStartMarkingDirty set to true, so a context alone is
        /// enough to get a fresh entity.
        /// </summary>
        public ManagementVesselDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new, empty ManagementVesselDetail to wrap, so Entity is set and the setters
        /// take effect from the start.
        /// </summary>
        public ManagementVesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ManagementVesselDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Uses the base parameterless constructor and supplies no entity or context here; the
        /// setters only take effect once Entity is non-null.
        /// </summary>
        public ManagementVesselDetailViewModel()
        {
        }

        #endregion
    }
}
