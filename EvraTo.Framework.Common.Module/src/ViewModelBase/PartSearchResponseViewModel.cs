/*
 * Wraps a PartSearchResponse entity so a view can bind to and edit its fields, with one property
 * for each entity field. Each getter reads straight from the entity. Each setter writes back to
 * the entity, passes a real change to the base class's dirty tracking, and then announces the
 * property to bindings. The three constructors differ only in the entity they wrap and the flags
 * they pass to BaseEntityWrapper, which defines what those flags mean. With no entity, every
 * getter yields null (PendingOrderCount yields 0) and every setter does nothing.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PartSearchResponseViewModel : BaseEntityWrapper<PartSearchResponse>
    {
        /// <summary>
        /// Passes the caller's isStartMarkingDirty through as the fourth base argument and fixes
        /// the third to false and the fifth to true.
        /// </summary>
        public PartSearchResponseViewModel(PartSearchResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shortcut for the first constructor with isStartMarkingDirty set to true.
        /// </summary>
        public PartSearchResponseViewModel(PartSearchResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Creates a fresh, empty PartSearchResponse to wrap. Unlike the other two constructors, it
        /// passes true for the third base flag as well as the fourth.
        /// </summary>
        public PartSearchResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new PartSearchResponse(), context, true, true, true)
        {
        }

        public string PartId
        {
            // The null-conditional read returns null instead of throwing when no entity is
            // wrapped.
            get { return Entity?.PartId; }
            set
            {
                // A null entity makes the whole setter a no-op: no value is stored and no change
                // notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning an identical string,
                    // or null over null, skips the dirty marking.
                    if (!Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        // Only reached on an actual change, so rebinding the same text does not
                        // flag the record as edited.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so the view re-reads after every
                    // assignment. The lambda names the property without a string literal, so a
                    // rename keeps the notification in step.
                    RaisePropertyChanged(() => PartId);
                }
            }
        }

        public string PartName
        {
            get { return Entity?.PartName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string MakersReference
        {
            get { return Entity?.MakersReference; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakersReference, value))
                    {
                        Entity.MakersReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakersReference);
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

        public string UnitOfMeasurement
        {
            get { return Entity?.UnitOfMeasurement; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitOfMeasurement, value))
                    {
                        Entity.UnitOfMeasurement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitOfMeasurement);
                }
            }
        }

        public int? RecommendedQuantity
        {
            // The int? comparison treats null and 0 as different, so clearing a stored 0 to null
            // counts as a change and marks the record dirty.
            get { return Entity?.RecommendedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecommendedQuantity, value))
                    {
                        Entity.RecommendedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecommendedQuantity);
                }
            }
        }

        public string VesselInventoryId
        {
            get { return Entity?.VesselInventoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }

        public string Comment
        {
            get { return Entity?.Comment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        // Comment text is stored exactly as entered, with no trimming. Trailing
                        // spaces therefore make a value differ from the stored one and mark the
                        // record dirty.
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        public bool? IsCritical
        {
            get { return Entity?.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    // bool? has three states here: going from null to false is a change that marks
                    // the record dirty, while false to false is not.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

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

        public ComponentDetail Component
        {
            get { return Entity?.Component; }
            set
            {
                if (Entity != null)
                {
                    // ComponentDetail is compared with its own Equals. Unless that type overrides
                    // it, a different instance holding the same data still counts as a change.
                    if (!Equals(Entity.Component, value))
                    {
                        Entity.Component = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Component);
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
                    if (!Equals(Entity.RemainingOnBoard, value))
                    {
                        // Stored as given. Nothing here checks it against RecommendedQuantity or
                        // MaxReorderLevelQuantity, so any int, including a negative one, is
                        // accepted.
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }

        public bool? CertificateRequired
        {
            get { return Entity?.CertificateRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateRequired, value))
                    {
                        Entity.CertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateRequired);
                }
            }
        }

        public bool? DangerousGoods
        {
            get { return Entity?.DangerousGoods; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DangerousGoods, value))
                    {
                        Entity.DangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DangerousGoods);
                }
            }
        }

        public int PendingOrderCount
        {
            // Unlike the nullable properties, this one reports 0 rather than null when there is no
            // entity, so bindings always receive a number.
            get { return Entity?.PendingOrderCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOrderCount, value))
                    {
                        Entity.PendingOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrderCount);
                }
            }
        }

        public decimal? EstimatedPrice
        {
            get { return Entity?.EstimatedPrice; }
            set
            {
                if (Entity != null)
                {
                    // decimal equality ignores trailing zeros. Changing 12.5 to 12.50 compares
                    // equal, so the new scale is not stored and the record is not marked dirty.
                    if (!Equals(Entity.EstimatedPrice, value))
                    {
                        Entity.EstimatedPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedPrice);
                }
            }
        }

        public bool? IsMarketPlacePart
        {
            get { return Entity?.IsMarketPlacePart; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMarketPlacePart, value))
                    {
                        Entity.IsMarketPlacePart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMarketPlacePart);
                }
            }
        }

        public bool? IsMarketPlaceComponent
        {
            get { return Entity?.IsMarketPlaceComponent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMarketPlaceComponent, value))
                    {
                        Entity.IsMarketPlaceComponent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMarketPlaceComponent);
                }
            }
        }

        public string CatalogItemSourceId
        {
            get { return Entity?.CatalogItemSourceId; }
            set
            {
                if (Entity != null)
                {
                    // String identifiers compare ordinally and case-sensitively, so changing "ab"
                    // to "AB" is treated as a change and marks the record dirty.
                    if (!Equals(Entity.CatalogItemSourceId, value))
                    {
                        Entity.CatalogItemSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CatalogItemSourceId);
                }
            }
        }

        public int? MaxReorderLevelQuantity
        {
            get { return Entity?.MaxReorderLevelQuantity; }
            set
            {
                if (Entity != null)
                {
                    // Setting null clears the level on the entity. As with every nullable int
                    // here, null over null is not a change.
                    if (!Equals(Entity.MaxReorderLevelQuantity, value))
                    {
                        Entity.MaxReorderLevelQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxReorderLevelQuantity);
                }
            }
        }

        public string InternalRefNo
        {
            get { return Entity?.InternalRefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InternalRefNo, value))
                    {
                        // The entity is the only store for the value and this wrapper keeps no
                        // copy. Reading the property after someone else changes the entity returns
                        // the new value, but no notification is raised for that change.
                        Entity.InternalRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InternalRefNo);
                }
            }
        }

        public Action OnJobSelected;
        private bool _isSelected;
        private string _sectionId;
    }
}
