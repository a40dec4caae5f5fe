/*
 * Exposes six fields of a wrapped JobDescriptionRequest, four strings and two flags, as bindable
 * properties that read and write the entity directly. Each setter compares the incoming value with
 * the entity's and calls AddConditionalIsDirty only when they differ. It raises a change
 * notification on every write as long as an entity exists. Without an entity, getters return null
 * or false and setters do nothing. The constructors wrap an existing request or create an empty
 * one, then hand off to the base wrapper.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Reporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class JobDescriptionRequestViewModel : BaseEntityWrapper<JobDescriptionRequest>
    {
        #region properties

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                // A missing entity makes this write a no-op with no notification, the same as in
                // every setter here.
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string JobName
        {
            get => Entity?.JobName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public bool IsFullTextSearch
        {
            // Reports false when no entity is wrapped, which a view cannot tell apart from an
            // unset flag.
            get => Entity?.IsFullTextSearch ?? default;
            set
            {
                if (Entity != null)
                {
                    // Boxed bools compare by value, so switching true to false reaches
                    // AddConditionalIsDirty, while assigning true again only re-notifies.
                    if (!Equals(Entity.IsFullTextSearch, value))
                    {
                        Entity.IsFullTextSearch = value;
                        AddConditionalIsDirty();
                    }

                    // Notifies even for an unchanged value, so bindings re-read the flag after
                    // each write.
                    RaisePropertyChanged(() => IsFullTextSearch);
                }
            }
        }

        public string JobTypeId
        {
            get => Entity?.JobTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        public string JobDescriptionKeyword
        {
            get => Entity?.JobDescriptionKeyword;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescriptionKeyword, value))
                    {
                        Entity.JobDescriptionKeyword = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescriptionKeyword);
                }
            }
        }

        public bool RequiredJobInterval
        {
            // Like IsFullTextSearch, this reads as false when no entity is wrapped.
            get => Entity?.RequiredJobInterval ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequiredJobInterval, value))
                    {
                        Entity.RequiredJobInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequiredJobInterval);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Wraps a supplied request, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public JobDescriptionRequestViewModel(JobDescriptionRequest entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        public JobDescriptionRequestViewModel(JobDescriptionRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public JobDescriptionRequestViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Builds an empty JobDescriptionRequest and passes true as the third base argument, where
        /// the entity-taking overload passes false.
        /// </summary>
        public JobDescriptionRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JobDescriptionRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies nothing to the base wrapper.
        /// </summary>
        public JobDescriptionRequestViewModel()
        {
        }

        #endregion
    }
}
