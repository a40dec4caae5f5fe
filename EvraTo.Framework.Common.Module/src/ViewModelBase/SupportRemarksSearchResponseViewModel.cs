/*
 * Presents one row of a support-remark search result for binding, with nearly every property
 * reading through to the wrapped SupportRemarksSearchResponse. Each entity-backed setter acts only
 * when an entity exists, in three steps. It compares the old and new value with object.Equals,
 * writes and marks dirty on a difference, and then notifies either way. Without an entity, the ids
 * and IsResolved read 0, the text fields and ChangedOn read null, and CreatedOn reads
 * default(DateTime). ResolvedStatus alone is kept on the view model itself, outside both the
 * entity and dirty tracking. Ids and their display names are separate columns that are written
 * independently.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one SupportRemarksSearchResponse result row. Getters fall back to 0, null or
    /// DateTime.MinValue when there is no entity, and setters then do nothing.
    /// </summary>
    public class SupportRemarksSearchResponseViewModel : BaseEntityWrapper<SupportRemarksSearchResponse>
    {
        /// <summary>
        /// Held only on the view model, never on the entity. Setting it notifies on every
        /// assignment and never marks the wrapper dirty, and nothing in this file derives it from
        /// IsResolved.
        /// </summary>
        private string _resolvedStatus;

        public string ResolvedStatus
        {
            get { return _resolvedStatus; }
            set
            {
                _resolvedStatus = value;
                RaisePropertyChanged(() => ResolvedStatus);
            }
        }


        /// <summary>
        /// Reads 0 when there is no entity.
        /// </summary>
        public int SupportIssueId
        {
            // A row that holds id 0 reads the same as a missing entity, so 0 alone cannot show
            // whether a row is wrapped.
            get { return Entity != null ? Entity.SupportIssueId : 0; }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value. Writing the current id back therefore leaves
                    // the entity and the dirty state as they are, and the notification below still
                    // follows.
                    if (!object.Equals(Entity.SupportIssueId, value))
                    {
                        Entity.SupportIssueId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportIssueId);
                }
            }
        }

        public int SiteId
        {
            // Falls back to 0 like SupportIssueId, so a site id of 0 and a missing entity read
            // alike.
            get { return Entity != null ? Entity.SiteId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        public string VesselName
        {
            // VesselName, ShortName, TransportType, ShipsureVersion and VesselProfile are plain
            // text columns. Each reads null without an entity and is compared with case-sensitive
            // ordinal equality, so changing only the letter case marks the row dirty.
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string ShortName
        {
            get { return Entity != null ? Entity.ShortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShortName, value))
                    {
                        Entity.ShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortName);
                }
            }
        }

        public string TransportType
        {
            get { return Entity != null ? Entity.TransportType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransportType, value))
                    {
                        Entity.TransportType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportType);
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
                    // Stored and compared exactly as given. No trimming or version parsing happens
                    // here, so "7.1 " with a trailing space is a different value from "7.1".
                    if (!object.Equals(Entity.ShipsureVersion, value))
                    {
                        Entity.ShipsureVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureVersion);
                }
            }
        }

        public string VesselProfile
        {
            get { return Entity != null ? Entity.VesselProfile : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselProfile, value))
                    {
                        Entity.VesselProfile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselProfile);
                }
            }
        }

        /// <summary>
        /// An int rather than a bool, so values other than 0 and 1 pass through unchanged. It reads
        /// 0 when there is no entity, the same as a row holding 0.
        /// </summary>
        public int IsResolved
        {
            get { return Entity != null ? Entity.IsResolved : 0; }
            set
            {
                if (Entity != null)
                {
                    // Compared as a plain int. Changing 1 to 2 marks dirty just as changing 1 to 0
                    // does, and no value is mapped to true or false here.
                    if (!object.Equals(Entity.IsResolved, value))
                    {
                        Entity.IsResolved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsResolved);
                }
            }
        }

        /// <summary>
        /// Reads 0 when there is no entity.
        /// </summary>
        public int SupportCategoryId
        {
            get { return Entity != null ? Entity.SupportCategoryId : 0; }
            set
            {
                if (Entity != null)
                {
                    // Example: a row that holds 3 and is set to 3 stays unchanged and clean. Set
                    // to 5, it is written and marked dirty. A notification follows in both cases.
                    if (!object.Equals(Entity.SupportCategoryId, value))
                    {
                        Entity.SupportCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportCategoryId);
                }
            }
        }

        /// <summary>
        /// The name is stored separately from SupportCategoryId, and nothing here keeps the two in
        /// step.
        /// </summary>
        public string SupportCategoryName
        {
            get { return Entity != null ? Entity.SupportCategoryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportCategoryName, value))
                    {
                        Entity.SupportCategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportCategoryName);
                }
            }
        }

        public int SupportIssueTypeId
        {
            // With no entity this reads 0 while SupportIssueTypeName reads null, so the id and the
            // name fall back differently.
            get { return Entity != null ? Entity.SupportIssueTypeId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportIssueTypeId, value))
                    {
                        Entity.SupportIssueTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportIssueTypeId);
                }
            }
        }

        /// <summary>
        /// The name is stored separately from SupportIssueTypeId, and nothing here keeps the two in
        /// step.
        /// </summary>
        public string SupportIssueTypeName
        {
            get { return Entity != null ? Entity.SupportIssueTypeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportIssueTypeName, value))
                    {
                        Entity.SupportIssueTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportIssueTypeName);
                }
            }
        }

        public string SupportRemarks
        {
            // An empty string held by the entity stays "", so null and "" are distinct here, and
            // moving between them marks the row dirty.
            get { return Entity != null ? Entity.SupportRemarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportRemarks, value))
                    {
                        Entity.SupportRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportRemarks);
                }
            }
        }

        public string CreatedBy
        {
            // Unlike CreatedOn, this falls back to null, so a row with no entity shows no creator
            // rather than a date-like default.
            get { return Entity != null ? Entity.CreatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        /// <summary>
        /// Not nullable. With no entity this reads default(DateTime), which is 0001-01-01 00:00.
        /// </summary>
        public DateTime CreatedOn
        {
            get { return Entity != null ? Entity.CreatedOn : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so the same instant with a different
                    // Kind counts as unchanged.
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        /// <summary>
        /// Null both when there is no entity and when the entity holds null.
        /// </summary>
        public string ChangedBy
        {
            get { return Entity != null ? Entity.ChangedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChangedBy, value))
                    {
                        Entity.ChangedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChangedBy);
                }
            }
        }

        /// <summary>
        /// Nullable, unlike CreatedOn, so a row that was never changed can read null.
        /// </summary>
        public DateTime? ChangedOn
        {
            get { return Entity != null ? Entity.ChangedOn : null; }
            set
            {
                if (Entity != null)
                {
                    // For DateTime?, null versus any date counts as a change, and two dates
                    // compare as DateTime does.
                    if (!object.Equals(Entity.ChangedOn, value))
                    {
                        Entity.ChangedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChangedOn);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Same as the three-argument form with isStartMarkingDirty passed as true.
        /// </summary>
        public SupportRemarksSearchResponseViewModel(SupportRemarksSearchResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given row as it is. This form passes false as the third base argument, where
        /// the context-only form, which builds its own empty response, passes true.
        /// </summary>
        public SupportRemarksSearchResponseViewModel(SupportRemarksSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SupportRemarksSearchResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new SupportRemarksSearchResponse, so the getters read from that new object
        /// instead of using the no-entity fallbacks.
        /// </summary>
        public SupportRemarksSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SupportRemarksSearchResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity of its own. Whenever Entity is null, every entity-backed getter uses
        /// its fallback, and every setter for those properties does nothing.
        /// </summary>
        public SupportRemarksSearchResponseViewModel()
        {
        }

        #endregion
    }
}
