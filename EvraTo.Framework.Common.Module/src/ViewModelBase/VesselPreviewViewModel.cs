/*
 * Exposes a vessel summary entity to bindings through pass-through properties, one per entity
 * field, all written to the same template. The constructors choose between wrapping a given entity
 * and creating an empty one, and whether dirty tracking starts at once, by forwarding
 * isStartMarkingDirty, which defaults to true. A setter writes to the entity and calls
 * AddConditionalIsDirty only when static object.Equals finds the new value different. It still
 * raises PropertyChanged for its own name on every assignment. No property reads another, so no
 * setter notifies any other property.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselPreview summary for binding. Every property reads through to Entity, returns
    /// null when no entity is attached, and marks the wrapper dirty only when a value actually
    /// changes.
    /// </summary>
    public class VesselPreviewViewModel : BaseEntityWrapper<VesselPreview>
    {
        /// <summary>
        /// Defaults isStartMarkingDirty to true and wraps the caller's entity instance itself.
        /// </summary>
        public VesselPreviewViewModel(VesselPreview entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the empty-entity constructor passes true;
        /// the other base arguments match.
        /// </summary>
        public VesselPreviewViewModel(VesselPreview entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base and creates no entity, unlike the other four constructors.
        /// </summary>
        public VesselPreviewViewModel()
        {
        }

        /// <summary>
        /// Creates a new empty VesselPreview, with dirty tracking starting at once.
        /// </summary>
        public VesselPreviewViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created VesselPreview and passes true as the third base argument.
        /// </summary>
        public VesselPreviewViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselPreview(), context, true, isStartMarkingDirty, true)
        {
        }

        #region Public Properties

        /// <summary>
        /// With no entity attached, a setter is ignored entirely and no PropertyChanged event is
        /// raised.
        /// </summary>
        public string Id
        {
            // Changes made to Entity directly, not through these setters, show on the next read,
            // but they raise no PropertyChanged and do not mark the wrapper dirty.
            get { return Entity != null ? Entity.Id : null; }
            set
            {
                if (Entity != null)
                {
                    // For strings, Equals compares content ordinally. "abc" to "abc" leaves the
                    // wrapper clean, while "abc" to "ABC", or null to "", marks it dirty.
                    if (!Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        // Called only after the entity holds the new value, so anything it
                        // triggers already sees that value.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so an equal assignment still
                    // refreshes bindings.
                    RaisePropertyChanged(() => Id);
                }
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : null; }
            set
            {
                // Null is stored like any other value, so clearing a name that had a value marks
                // the wrapper dirty.
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string Type
        {
            get { return Entity != null ? Entity.Type : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string Imo
        {
            get { return Entity != null ? Entity.Imo : null; }
            set
            {
                if (Entity != null)
                {
                    // Any string is accepted; no format or length check runs before it reaches the
                    // entity.
                    if (!Equals(Entity.Imo, value))
                    {
                        Entity.Imo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Imo);
                }
            }
        }

        /// <summary>
        /// Equals on nullable dates compares values. Reassigning the same date therefore leaves the
        /// wrapper clean, while null to a date or a date to null counts as a change.
        /// </summary>
        public DateTime? MangagementStart
        {
            get { return Entity != null ? Entity.MangagementStart : null; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. A value that differs from the stored
                    // one only in DateTimeKind counts as unchanged and is not written.
                    if (!Equals(Entity.MangagementStart, value))
                    {
                        Entity.MangagementStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MangagementStart);
                }
            }
        }

        /// <summary>
        /// The getter returns null both when no entity is attached and when the entity holds no end
        /// date. Bindings cannot tell these two cases apart.
        /// </summary>
        public DateTime? MangagementEnd
        {
            get { return Entity != null ? Entity.MangagementEnd : null; }
            set
            {
                if (Entity != null)
                {
                    // Nothing compares this with MangagementStart, so an end before the start is
                    // stored as given.
                    if (!Equals(Entity.MangagementEnd, value))
                    {
                        Entity.MangagementEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MangagementEnd);
                }
            }
        }

        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    // Status is a free string; any value, including an empty one, is stored as
                    // given.
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string RegisteredOwner
        {
            get { return Entity != null ? Entity.RegisteredOwner : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RegisteredOwner, value))
                    {
                        Entity.RegisteredOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RegisteredOwner);
                }
            }
        }

        /// <summary>
        /// The cast to DateTime? is needed so both branches of the conditional share one type.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get { return Entity != null ? Entity.VesselBuiltDate : null; }
            set
            {
                if (Entity != null)
                {
                    // Time of day is part of the comparison, so the same date at a different time
                    // marks the wrapper dirty.
                    if (!Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        
        public string VgtId
        {
            get { return Entity != null ? Entity.VgtId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VgtId, value))
                    {
                        Entity.VgtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VgtId);
                }
            }
        }

        public string Flag
        {
            get { return Entity != null ? Entity.Flag : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Flag, value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Flag);
                }
            }
        }

        public string VtyId
        {
            get { return Entity != null ? Entity.VtyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VtyId, value))
                    {
                        Entity.VtyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VtyId);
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
                    if (!Equals(Entity.ShipsureVersion, value))
                    {
                        Entity.ShipsureVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureVersion);
                }
            }
        }

        public DateTime? LatestVersionInstalledDate
        {
            get { return Entity != null ? Entity.LatestVersionInstalledDate : null; }
            set
            {
                if (Entity != null)
                {
                    // This date is independent of the version string property; updating one
                    // neither touches nor notifies the other.
                    if (!Equals(Entity.LatestVersionInstalledDate, value))
                    {
                        Entity.LatestVersionInstalledDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatestVersionInstalledDate);
                }
            }
        }

        /// <summary>
        /// The rating and its two colour strings are separate fields. Nothing here keeps them
        /// consistent, so set them together.
        /// </summary>
        public string GHGRating
        {
            get { return Entity != null ? Entity.GHGRating : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GHGRating, value))
                    {
                        Entity.GHGRating = value;
                        AddConditionalIsDirty();
                    }
                    // Only GHGRating is notified; bindings on the two colour properties are not
                    // refreshed when the rating changes.
                    RaisePropertyChanged(() => GHGRating);
                }
            }
        }

        /// <summary>
        /// The colour is passed to bindings exactly as stored, with no parsing or fallback colour
        /// in this wrapper.
        /// </summary>
        public string GHGRatingBackgroundColor
        {
            get { return Entity != null ? Entity.GHGRatingBackgroundColor : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GHGRatingBackgroundColor, value))
                    {
                        // An empty string and null are different values here, so switching between
                        // them marks the wrapper dirty.
                        Entity.GHGRatingBackgroundColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GHGRatingBackgroundColor);
                }
            }
        }

        public string GHGRatingFontColor
        {
            get { return Entity != null ? Entity.GHGRatingFontColor : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GHGRatingFontColor, value))
                    {
                        Entity.GHGRatingFontColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GHGRatingFontColor);
                }
            }
        }

        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Null here means either no entity or no value on the entity. Nothing in this wrapper
        /// treats null as true or false.
        /// </summary>
        public bool? ComponentDualModeApplicable
        {
            get { return Entity != null ? Entity.ComponentDualModeApplicable : null; }
            set
            {
                if (Entity != null)
                {
                    // Assigning false when the entity holds null counts as a change and is
                    // written. Assigning null when it already holds null does not.
                    if (!Equals(Entity.ComponentDualModeApplicable, value))
                    {
                        Entity.ComponentDualModeApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentDualModeApplicable);
                }
            }
        }

        public string VesselReplicationProfileName
        {
            get { return Entity != null ? Entity.VesselReplicationProfileName : null; }
            set
            {
                if (Entity != null)
                {
                    // A whitespace-only name is not trimmed and counts as different from an empty
                    // one.
                    if (!Equals(Entity.VesselReplicationProfileName, value))
                    {
                        Entity.VesselReplicationProfileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselReplicationProfileName);
                }
            }
        }

        /// <summary>
        /// Like the other flags, this one is three-state, and only a change between null, true and
        /// false marks the wrapper dirty.
        /// </summary>
        public bool? IsIceClass
        {
            get { return Entity != null ? Entity.IsIceClass : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsIceClass, value))
                    {
                        Entity.IsIceClass = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIceClass);
                }
            }
        }

        private int _vesselAge;


        private string _vcsId;

        #endregion Public Properties
    }
}
