/*
 * Wraps a MaterialPlanningSearchResponse so its inventory and stock fields can be bound and
 * edited, forwarding each property to the same-named member of Entity. Every setter does nothing
 * without an entity; otherwise it stores the value and calls AddConditionalIsDirty only when the
 * value changes, then always raises the change notification. Getters differ in what they return
 * when no entity is wrapped. Strings, IsCritical and RemainingOnBoard return null, and the plain
 * int quantities return 0. TechnicalMin, OperationalMin, LeadTime and TotalAllocatedQuantity
 * return 0 even though their type is nullable. OperationalMinFilter is a read-only view of
 * OperationalMin that turns null into 0.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MaterialPlanningSearchResponseViewModel : BaseEntityWrapper<MaterialPlanningSearchResponse>
    {
        #region Public Properties

        /// <summary>
        /// The identifier and name pairs below are stored independently, so setting
        /// VesselInventoryId does not update VesselInventoryName, and MakerId does not update
        /// MakerName.
        /// </summary>
        public string VesselInventoryId
        {
            get { return Entity?.VesselInventoryId; }
            set
            {
                if (Entity != null)
                {
                    // String comparison is value-based and case-sensitive, so only an actual
                    // change in text triggers AddConditionalIsDirty.
                    if (!Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, even when the value
                    // matches the stored one.
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }

        public string VesselInventoryName
        {
            get { return Entity?.VesselInventoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryName);
                }
            }
        }

        public string MakerId
        {
            get { return Entity?.MakerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        public string MakerName
        {
            get { return Entity?.MakerName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get { return Entity?.MakerReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get { return Entity?.DrawingPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public string PlateSheetNumber
        {
            get { return Entity?.PlateSheetNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }

        public bool? IsCritical
        {
            // Three-state value: null covers both a missing entity and an entity with no flag set.
            // Assigning false over null counts as a change.
            get { return Entity?.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public int? RemainingOnBoard
        {
            get { return Entity?.RemainingOnBoard; }
            set
            {
                if (Entity != null)
                {
                    // Equality on boxed nullable ints: null against null is unchanged, while null
                    // against 0 is a change.
                    if (!Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }

        public int RequierdQuantity
        {
            // RequierdQuantity is spelled to match the entity member; being non-nullable, it reads
            // 0 when no entity is wrapped.
            get { return Entity?.RequierdQuantity ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequierdQuantity, value))
                    {
                        Entity.RequierdQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequierdQuantity);
                }
            }
        }

        public int PendingOrderQuantity
        {
            // Same fallback as RequierdQuantity: 0 with no entity, otherwise the stored count as
            // is.
            get { return Entity?.PendingOrderQuantity ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOrderQuantity, value))
                    {
                        Entity.PendingOrderQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrderQuantity);
                }
            }
        }

        public int? TechnicalMin
        {
            // The conditional yields 0 when no entity is wrapped, but an entity whose TechnicalMin
            // is null still yields null. A reading of 0 can therefore mean either no entity or a
            // real minimum of 0, while null always means an entity is present.
            get { return Entity != null ? Entity.TechnicalMin : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalMin, value))
                    {
                        Entity.TechnicalMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalMin);
                }
            }
        }

        public int? OperationalMin
        {
            // Same split as TechnicalMin: 0 with no entity, otherwise the entity's own value,
            // which may be null.
            get { return Entity != null ? Entity.OperationalMin : 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalMin, value))
                    {
                        Entity.OperationalMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalMin);
                }
            }
        }
        public int? LeadTime
        {
            // Same rule again: no entity reads 0, and an entity with no lead time reads null.
            get { return Entity != null ? Entity.LeadTime : 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LeadTime, value))
                    {
                        Entity.LeadTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeadTime);
                }
            }
        }

        public int? TotalAllocatedQuantity
        {
            // Same rule: no entity reads 0, and an entity with no allocation recorded reads null.
            get { return Entity != null ? Entity.TotalAllocatedQuantity : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAllocatedQuantity, value))
                    {
                        Entity.TotalAllocatedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAllocatedQuantity);
                }
            }
        }

        /// <summary>
        /// ComponentId and ComponentName are forwarded separately, so a caller changing the
        /// component must set both.
        /// </summary>
        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        #endregion

        #region Fitler For recommended Order Data
        /// <summary>
        /// operational minimum filter for recommended order data
        /// </summary>

        public int OperationalMinFilter
        {
            get
            {
                // Collapses both null cases to 0: no entity reads 0, and an entity whose
                // OperationalMin is null also reads 0 here, while the OperationalMin property
                // returns null. An OperationalMin of 5 reads 5 through both. There is no setter,
                // so the value changes only through OperationalMin.
                return Entity?.OperationalMin ?? 0;
            }
        }


        #endregion
    }
}
