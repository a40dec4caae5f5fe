/*
 * Wraps a SiteDetail record for binding, and each property reads from and writes to the wrapped
 * entity, so the view model keeps no copies of its own. Every setter follows one pattern. It does
 * nothing when there is no entity. It writes and calls AddConditionalIsDirty only when the new
 * value differs from the stored one. It then raises PropertyChanged even when nothing changed. The
 * constructors either wrap an existing SiteDetail or create a fresh one, and they forward a flag
 * that says whether dirty tracking starts at once.
 */
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SiteDetailViewModel : BaseEntityWrapper<SiteDetail>
    {
        public int SiteId
        {
            // With no entity the getter reports 0 rather than throwing, so a binding shows 0 until
            // an entity is present.
            get { return Entity != null ? Entity.SiteId : 0; }
            set
            {
                // A value assigned while there is no entity is dropped, and no notification is
                // raised for it.
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so assigning 5 over
                    // 5 skips both the write and the dirty call.
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the comparison, so bound controls are notified after
                    // every assignment, including one that leaves the value unchanged.
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }
        public string SiteName
        {
            // Strings read as null when there is no entity.
            get { return Entity != null ? Entity.SiteName : null; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value and two nulls count as equal, so clearing a name
                    // that is already null does not call AddConditionalIsDirty. An empty string
                    // and null still count as different values.
                    if (!object.Equals(Entity.SiteName, value))
                    {
                        Entity.SiteName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteName);
                }
            }
        }
        public string SiteShortName
        {
            get { return Entity != null ? Entity.SiteShortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteShortName, value))
                    {
                        Entity.SiteShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteShortName);
                }
            }
        }
        public string SiteNo
        {
            get { return Entity != null ? Entity.SiteNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteNo, value))
                    {
                        Entity.SiteNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteNo);
                }
            }
        }
        public int TransportTypeId
        {
            get { return Entity != null ? Entity.TransportTypeId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransportTypeId, value))
                    {
                        Entity.TransportTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportTypeId);
                }
            }
        }
        public string TransportDesc
        {
            get { return Entity != null ? Entity.TransportDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransportDesc, value))
                    {
                        Entity.TransportDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportDesc);
                }
            }
        }
        public int VesselProfileId
        {
            get { return Entity != null ? Entity.VesselProfileId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselProfileId, value))
                    {
                        Entity.VesselProfileId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselProfileId);
                }
            }
        }
        public string VesselProfileName
        {
            get { return Entity != null ? Entity.VesselProfileName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselProfileName, value))
                    {
                        Entity.VesselProfileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselProfileName);
                }
            }
        }
        public bool? IsFileSync
        {
            // This flag is nullable, and null stands both for a missing entity and for an entity
            // whose value is unset; the getter does not tell the two apart.
            get { return Entity != null ? Entity.IsFileSync : null; }
            set
            {
                if (Entity != null)
                {
                    // Null over null counts as equal, while switching between null and false
                    // counts as a change that marks the entity dirty.
                    if (!object.Equals(Entity.IsFileSync, value))
                    {
                        Entity.IsFileSync = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFileSync);
                }
            }
        }
        public bool? IsProfileActive
        {
            get { return Entity != null ? Entity.IsProfileActive : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsProfileActive, value))
                    {
                        Entity.IsProfileActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProfileActive);
                }
            }
        }
        public string ShipsureVersion
        {
            get { return Entity != null ? Entity.ShipsureVersion : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipsureVersion, value))
                    {
                        Entity.ShipsureVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureVersion);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and starts dirty tracking at once by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public SiteDetailViewModel(SiteDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the constructors that build a new
        /// SiteDetail pass true; the last argument is true on every path.
        /// </summary>
        public SiteDetailViewModel(SiteDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SiteDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty SiteDetail for the wrapper to hold, so every property starts from the
        /// entity's own defaults.
        /// </summary>
        public SiteDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SiteDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Unlike the other constructors, this one passes nothing to the base, so no entity or
        /// navigation context is supplied here.
        /// </summary>
        public SiteDetailViewModel()
        {
        }

        #endregion
    }
}
