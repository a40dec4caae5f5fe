/*
 * Wraps a VesselDeliveryFeedbackDetailResponse entity so its order, vessel and receipt fields can
 * be bound. Each property reads from and writes to the entity directly. Setters flag a change
 * through AddConditionalIsDirty only when the new value differs, and they raise a notification on
 * every set while an entity is present. No validation rules are registered, unlike the request
 * wrapper above.
 */
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for VesselDeliveryFeedbackDetailResponse.
    /// Wraps the VesselDeliveryFeedbackDetailResponse entity.
    /// </summary>
    public class VesselDeliveryFeedbackDetailResponseViewModel : BaseEntityWrapper<VesselDeliveryFeedbackDetailResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public VesselDeliveryFeedbackDetailResponseViewModel(VesselDeliveryFeedbackDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public VesselDeliveryFeedbackDetailResponseViewModel(VesselDeliveryFeedbackDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public VesselDeliveryFeedbackDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public VesselDeliveryFeedbackDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselDeliveryFeedbackDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public VesselDeliveryFeedbackDetailResponseViewModel()
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the Accounting Company Id.
        /// </summary>
        public string AccountingCompanyId
        {
            // Returns null when no entity is wrapped, the same as an unset id.
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" is flagged, and null versus an empty string also counts as a change.
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification goes out even for an identical value, so listeners cannot
                    // use it as a sign of change.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Order Number.
        /// </summary>
        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                // With no entity wrapped the value is discarded and nothing is raised, so a later
                // read still gives null.
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Vessel Id.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    // Follows the same write-through pattern; VesselName is set on its own and is
                    // not derived from this id.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Order Id.
        /// </summary>
        public string OrderId
        {
            get => Entity?.OrderId;
            set
            {
                if (Entity != null)
                {
                    // Kept separate from OrderNumber; setting one leaves the other untouched.
                    if (!Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Vessel Name.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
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

        /// <summary>
        /// Gets or sets the Received Port.
        /// </summary>
        public string ReceivedPort
        {
            get => Entity?.ReceivedPort;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedPort, value))
                    {
                        Entity.ReceivedPort = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceivedPort);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Received Date.
        /// </summary>
        public DateTime? ReceivedDate
        {
            // Read as-is, including any time part; nothing here truncates to the day as the
            // request wrapper's date rules do.
            get => Entity?.ReceivedDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value differing just in Kind is
                    // treated as unchanged and is neither written nor flagged.
                    if (!Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after the write, so handlers read the new value through this getter.
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        #endregion Public Properties
    }
}
