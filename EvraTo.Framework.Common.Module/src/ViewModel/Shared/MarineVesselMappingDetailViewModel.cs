/*
 * Wraps a MarineVesselMappingDetail entity for binding, exposing its source id, estimated start
 * and end and copy-from-vessel flag as properties that read and write the entity directly. Each
 * setter runs a changing hook that may rewrite the value, updates the entity and marks it dirty
 * only on a real change, then raises change notification. Construction either wraps a supplied
 * entity or creates a new one and runs the creation hooks.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.Shared
{
    public partial class MarineVesselMappingDetailViewModel : BaseEntityWrapper<MarineVesselMappingDetail>
    {
        /// <summary>
        /// Creates a new entity with dirty marking started, by chaining to the two-argument
        /// constructor further down.
        /// </summary>
        public MarineVesselMappingDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity; unlike the creating path it passes false as the base's third
        /// argument and does not call OnCreated or OnInitialised.
        /// </summary>
        public MarineVesselMappingDetailViewModel(MarineVesselMappingDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public MarineVesselMappingDetailViewModel(MarineVesselMappingDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region PROPERTIES

        #region SourceId property



        public string SourceId
        {
            // With no wrapped entity the property reads as null.
            get => Entity == null ? null : Entity.SourceId;
            set
            {
                if (Entity != null)
                {
                    // Runs before the comparison so a hook implemented in another part of this
                    // partial class can replace the incoming value.
                    OnSourceIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so setting null over null leaves
                    // the entity untouched and not dirty.
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    // Raised even when nothing changed, but skipped entirely when Entity is null.
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        #endregion

        #region EstStart property



        public DateTime? EstStart
        {
            get => Entity == null ? null : Entity.EstStart;
            set
            {
                if (Entity != null)
                {
                    OnEstStartChanging(ref value);
                    // Comparison works on nullable values, so null against any date counts as a
                    // change and marks the entity dirty.
                    if (!object.Equals(Entity.EstStart, value))
                    {
                        Entity.EstStart = value;
                        AddConditionalIsDirty();
                        OnEstStartChanged();
                    }
                    RaisePropertyChanged(() => EstStart);
                }
            }
        }

        #endregion

        #region EstEnd property



        public DateTime? EstEnd
        {
            get => Entity == null ? null : Entity.EstEnd;
            set
            {
                if (Entity != null)
                {
                    OnEstEndChanging(ref value);
                    if (!object.Equals(Entity.EstEnd, value))
                    {
                        Entity.EstEnd = value;
                        AddConditionalIsDirty();
                        OnEstEndChanged();
                    }
                    RaisePropertyChanged(() => EstEnd);
                }
            }
        }

        #endregion

        #region CopyFromVessel property



        public bool CopyFromVessel
        {
            // Reads as false, not null, when no entity is wrapped.
            get => Entity == null ? false : Entity.CopyFromVessel;
            set
            {
                if (Entity != null)
                {
                    OnCopyFromVesselChanging(ref value);
                    if (!object.Equals(Entity.CopyFromVessel, value))
                    {
                        Entity.CopyFromVessel = value;
                        AddConditionalIsDirty();
                        OnCopyFromVesselChanged();
                    }
                    RaisePropertyChanged(() => CopyFromVessel);
                }
            }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Supplies a freshly constructed entity, then runs OnCreated before OnInitialised.
        /// </summary>
        public MarineVesselMappingDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MarineVesselMappingDetail(), context, true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion
        /// <summary>
        /// Changing hooks receive the value by ref and run on every set with an entity; Changed
        /// hooks run only after an actual update.
        /// </summary>
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnEstStartChanging(ref DateTime? value);
        partial void OnEstStartChanged();
        partial void OnEstEndChanging(ref DateTime? value);
        partial void OnEstEndChanged();
        partial void OnCopyFromVesselChanging(ref bool value);
        partial void OnCopyFromVesselChanged();
    }
}
