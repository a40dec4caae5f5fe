using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a SupportingJobHistoryRequest. Edits go straight to the entity, and an edit made while
    /// there is no entity is discarded without notification.
    /// </summary>
    public class SupportingJobHistoryRequestViewModel : BaseEntityWrapper<SupportingJobHistoryRequest>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the ParentComponentId.
        /// </summary>
        public string ParentComponentId
        {
            get
            {
                return Entity == null ? null : Entity.ParentComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselId.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobName.
        /// </summary>
        public string JobName
        {
            get
            {
                return Entity == null ? null : Entity.JobName;
            }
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

        /// <summary>
        /// Gets or sets the JobTypeId.
        /// </summary>
        public string JobTypeId
        {
            get
            {
                return Entity == null ? null : Entity.JobTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromDate.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                // FromDate and ToDate are set independently. Nothing here keeps them in order, so
                // a range with FromDate after ToDate is stored as given.
                return Entity == null ? default(DateTime?) : Entity.FromDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Date equality compares ticks only, so changing just the Kind counts as no
                    // change and leaves the row clean.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToDate.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ToDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsCritical.
        /// </summary>
        public bool? IsCritical
        {
            get
            {
                // Null comes back both when the flag is unset and when there is no entity. Null
                // and false are different values, so moving between them marks the row dirty.
                return Entity == null ? default(bool?) : Entity.IsCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        #endregion  Properties

        #region Constructors

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public SupportingJobHistoryRequestViewModel(SupportingJobHistoryRequest entity, INavigationContext context) : this(entity, context, true) { }

        public SupportingJobHistoryRequestViewModel(SupportingJobHistoryRequest entity, INavigationContext context, bool isStartMarkingDirty)
        : base(entity, context, false, isStartMarkingDirty, true)
        {
            ;
        }

        public SupportingJobHistoryRequestViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Wraps a newly created request rather than a supplied one. Only this path passes true as
        /// the third base argument.
        /// </summary>
        public SupportingJobHistoryRequestViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new SupportingJobHistoryRequest(), context, true, isStartMarkingDirty, true)
        {
            ;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SupportingJobHistoryRequestViewModel"/> class.
        /// </summary>
        public SupportingJobHistoryRequestViewModel()
        {
            ;
        }

        #endregion Constructors
    }
}
