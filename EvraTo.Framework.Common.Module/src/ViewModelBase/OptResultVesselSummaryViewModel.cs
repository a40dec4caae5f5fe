/*
 * Wraps one OptResultVesselSummary entity for binding, exposing its vessel, vessel type, client
 * and office identifiers and names, plus a crew complement count. Every property reads through to
 * the entity with a null or zero fallback. Every setter writes only when an entity exists, calls
 * AddConditionalIsDirty only on a real change, and then raises a notification. Only one
 * constructor is declared, so the class cannot be created without arguments. Callers must pass the
 * entity, the navigation context and the dirty-marking flag.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one vessel summary row; without an entity, reads give null or 0 and writes do nothing.
    /// </summary>
    public class OptResultVesselSummaryViewModel : BaseEntityWrapper<OptResultVesselSummary>
    {
        public string VesselId
        {
            get
            {
                // Before an entity exists this reads null, the same value an entity with no vessel
                // id would give, so callers cannot tell the two cases apart here.
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                // A missing entity skips both the write and the notification, so no binding hears
                // about a write that was dropped.
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty; the notification is raised
                    // either way.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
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
        public string VesselTypeId
        {
            get
            {
                return Entity != null ? Entity.VesselTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The strings are compared ordinally and case-sensitively, so "tanker" written
                    // over "Tanker" counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }
        public string VesselTypeDesc
        {
            get
            {
                return Entity != null ? Entity.VesselTypeDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselTypeDesc, value))
                    {
                        Entity.VesselTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTypeDesc);
                }
            }
        }
        public string ClientId
        {
            get
            {
                return Entity != null ? Entity.ClientId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Changing the client id does not touch ClientName. The id and the name are
                    // stored independently and can disagree.
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }
        public string ClientName
        {
            get
            {
                return Entity != null ? Entity.ClientName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }
        public string OfficeId
        {
            get
            {
                return Entity != null ? Entity.OfficeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // As with the client fields, OfficeName is not refreshed when the id changes.
                    if (!Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }
        public string OfficeName
        {
            get
            {
                return Entity != null ? Entity.OfficeName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }
        /// <summary>
        /// Returns 0 rather than null when no entity is wrapped.
        /// </summary>
        public int CrewComplementCount
        {
            get
            {
                return Entity != null ? Entity.CrewComplementCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints are compared by value, so writing 12 over a stored 12 leaves both
                    // the entity and the dirty state alone.
                    if (!Equals(Entity.CrewComplementCount, value))
                    {
                        Entity.CrewComplementCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewComplementCount);
                }
            }
        }

        /// <summary>
        /// Nothing here checks entity for null. If a null entity is passed, the null checks in each
        /// property govern reads and writes instead.
        /// </summary>
        public OptResultVesselSummaryViewModel(OptResultVesselSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
