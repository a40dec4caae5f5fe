/*
 * Wraps a SearchPartRequest in bindable properties, each of which reads from and writes to the
 * Entity held by BaseEntityWrapper. When there is no entity, a getter falls back to null, false or
 * default(SpareSource), and a setter does nothing. When an entity is present, a setter compares
 * the old and new values with object.Equals, writes the value and calls AddConditionalIsDirty only
 * if they differ, and raises PropertyChanged in either case. The constructors chain so that
 * isStartMarkingDirty defaults to true, with overloads that either wrap a given request or create
 * a new one.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using System.ComponentModel.DataAnnotations;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Resource.PlannedMaintenance;
    
    /// <summary>
    /// The class is not partial, so this body is all it adds over BaseEntityWrapper: pass-through
    /// properties and constructors, with no validation and no logic linking one property to
    /// another.
    /// </summary>
    public class SearchPartRequestViewModel : BaseEntityWrapper<SearchPartRequest>
    {
        /// <summary>
        /// Passes through to Entity.VesselId and caches nothing, so a change made directly on the
        /// entity appears on the next read, though without a change notification.
        /// </summary>
        public string VesselId
        {
            get
            {
                // Null means either that there is no entity or that the entity has no vessel set,
                // and callers cannot tell which through this getter.
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings are compared by value, so assigning "V1" when the entity already
                    // holds "V1" skips both the write and the dirty call.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Runs after the write, so the entity already holds the new value when
                        // AddConditionalIsDirty executes.
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment that reaches an entity, whether or not the value
                    // changed, so bound controls read the value again even after an assignment
                    // that changed nothing.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselInventoryId
        {
            get
            {
                return Entity == null ? null : Entity.VesselInventoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }
        /// <summary>
        /// JobId, ComponentId and PartId follow the same pattern. Each is a separate string on the
        /// request, and nothing here keeps them consistent with one another.
        /// </summary>
        public string JobId
        {
            get
            {
                return Entity == null ? null : Entity.JobId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }
        public string ComponentId
        {
            get
            {
                return Entity == null ? null : Entity.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string PartId
        {
            get
            {
                return Entity == null ? null : Entity.PartId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }
        public string PartName
        {
            get
            {
                return Entity == null ? null : Entity.PartName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get
            {
                return Entity == null ? null : Entity.MakerReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        public string PlateSheetNumber
        {
            get
            {
                return Entity == null ? null : Entity.PlateSheetNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get
            {
                return Entity == null ? null : Entity.DrawingPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        /// <summary>
        /// Bool flags like this one are boxed before the comparison. object.Equals compares the
        /// boxed values, so only a real switch from false to true, or back, counts as a change.
        /// </summary>
        public bool IsStoreConsumables
        {
            get
            {
                // Reports false when there is no entity.
                return Entity == null ? false : Entity.IsStoreConsumables;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsStoreConsumables, value))
                    {
                        Entity.IsStoreConsumables = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsStoreConsumables);
                }
            }
        }
        public bool LinkSpareToComponent
        {
            get
            {
                return Entity == null ? false : Entity.LinkSpareToComponent;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkSpareToComponent, value))
                    {
                        Entity.LinkSpareToComponent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkSpareToComponent);
                }
            }
        }
        public bool IsFullTextSearch
        {
            get
            {
                return Entity == null ? false : Entity.IsFullTextSearch;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFullTextSearch, value))
                    {
                        Entity.IsFullTextSearch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFullTextSearch);
                }
            }
        }
        /// <summary>
        /// Declared with the fully qualified name of the SpareSource enumeration, although that
        /// namespace is also imported above.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.SpareSource Source
        {
            get
            {
                // default(SpareSource) is the enum value whose underlying number is 0, whether or
                // not a named member has that value.
                return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Vessel.SpareSource) : Entity.Source;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed enum values of the same type compare by underlying value, so assigning
                    // the current Source again counts as no change.
                    if (!object.Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Source);
                }
            }
        }
        /// <summary>
        /// SourceId and SourceTypeId are stored separately from Source, and setting one does not
        /// clear or update the others.
        /// </summary>
        public string SourceId
        {
            get
            {
                return Entity == null ? null : Entity.SourceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        public string SourceTypeId
        {
            get
            {
                return Entity == null ? null : Entity.SourceTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceTypeId, value))
                    {
                        Entity.SourceTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }
        /// <summary>
        /// A plain string pass-through to Entity.PgrId.
        /// </summary>
        public string PgrId
        {
            get
            {
                return Entity == null ? null : Entity.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public string TopSystemAreaId
        {
            get
            {
                return Entity == null ? null : Entity.TopSystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TopSystemAreaId);
                }
            }
        }
        public string Location
        {
            get
            {
                return Entity == null ? null : Entity.Location;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }
        public string BarcodeText
        {
            get
            {
                return Entity == null ? null : Entity.BarcodeText;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BarcodeText, value))
                    {
                        Entity.BarcodeText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BarcodeText);
                }
            }
        }
        /// <summary>
        /// A plain string pass-through to Entity.MlaIdPartType, with the same rules for a missing
        /// entity and for changes as the other properties.
        /// </summary>
        public string MlaIdPartType
        {
            get
            {
                return Entity == null ? null : Entity.MlaIdPartType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdPartType, value))
                    {
                        Entity.MlaIdPartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdPartType);
                }
            }
        }
        /// <summary>
        /// Wraps an existing request and fixes isStartMarkingDirty to true by chaining to the next
        /// overload.
        /// </summary>
        public SearchPartRequestViewModel(SearchPartRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }
        
        /// <summary>
        /// For a supplied request, passes false as the base's third argument. The overload that
        /// takes only a context passes true instead, and both pass true as the last argument.
        /// </summary>
        public SearchPartRequestViewModel(SearchPartRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        
        /// <summary>
        /// Takes only a context and chains with isStartMarkingDirty set to true, on to the overload
        /// that builds its own request.
        /// </summary>
        public SearchPartRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        
        /// <summary>
        /// Builds a new, empty SearchPartRequest, so the caller need not supply one and the base
        /// receives an entity that is not null.
        /// </summary>
        public SearchPartRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SearchPartRequest(), context, true, isStartMarkingDirty, true)
        {
        }
        
        /// <summary>
        /// Uses the base's parameterless constructor and passes neither entity nor context. If
        /// Entity stays null, every getter returns its fallback and every setter is ignored.
        /// </summary>
        public SearchPartRequestViewModel()
        {
        }
    }
}
