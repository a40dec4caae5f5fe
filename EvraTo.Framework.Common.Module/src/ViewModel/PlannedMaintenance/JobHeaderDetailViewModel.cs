/*
 * Wraps a JobHeaderDetail entity so its seven string fields can be bound and edited as view-model
 * properties. Each getter reads straight from the entity and gives null when no entity is wrapped.
 * Each setter ignores the value when there is no entity. Otherwise it writes the value only if it
 * differs, marks the wrapper dirty through AddConditionalIsDirty, and raises a change notification
 * for that property.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Common;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.Contracts.Custom.Job;
    using EvraTo.DataServices.Shared;
    using EvraTo.Framework.Common.Command;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Command;
    using EvraTo.Framework.Resource.Resources.PlannedMaintenance;
    public class JobHeaderDetailViewModel : BaseEntityWrapper<JobHeaderDetail>
    {
        /// <summary>
        /// Creates a wrapper without an entity argument; while Entity is null, reads return null
        /// and writes are dropped.
        /// </summary>
        public JobHeaderDetailViewModel()
        {
        }

        /// <summary>
        /// Hands the entity and navigation context to the base wrapper, which exposes the entity as
        /// Entity.
        /// </summary>
        public JobHeaderDetailViewModel(JobHeaderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public string JobId
        {
            get => Entity != null ? Entity.JobId : null;
            // With no entity the value is discarded and no notification is raised.
            set
            {
                if (Entity != null)
                {
                    // object.Equals copes with null on either side, so writing null over null, or
                    // the same text again, causes no dirty mark.
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        // Reached only for a real change, so re-entering an unchanged value does
                        // not flag the record as modified.
                        AddConditionalIsDirty();
                    }
                    // Raised even when nothing changed, so bound controls re-read the entity's
                    // current value.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobName
        {
            get => Entity != null ? Entity.JobName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }


        public string JobTypeId
        {
            get => Entity != null ? Entity.JobTypeId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        // Only the id is written; JobTypeShortCode and JobTypeName keep their old
                        // values unless set separately.
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        public string JobTypeShortCode
        {
            get => Entity != null ? Entity.JobTypeShortCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        public string JobTypeName
        {
            get => Entity != null ? Entity.JobTypeName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeName, value))
                    {
                        Entity.JobTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeName);
                }
            }
        }


        /// <summary>
        /// Uses the same compare, dirty-mark and notify steps as JobId.
        /// </summary>
        public string CbtId
        {
            get => Entity != null ? Entity.CbtId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CbtId, value))
                    {
                        Entity.CbtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CbtId);
                }
            }
        }


        public string JobSubTypeName
        {
            get => Entity != null ? Entity.JobSubTypeName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobSubTypeName, value))
                    {
                        // Changing the sub-type name marks the record dirty like any other field
                        // here.
                        Entity.JobSubTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobSubTypeName);
                }
            }
        }


    }
}
