/*
 * Lets a view read and edit a crew service record's planning status, service status, vessel,
 * lineup and the training and overlap flags, writing each edit through to the wrapped entity. It
 * also keeps four display values in fields of its own. Entity setters return early with no entity,
 * mark dirty only on a real change and then raise a typed PropertyChanged. The display properties
 * use Set and touch neither the entity nor the dirty state. Constructors either wrap a given
 * entity or create a new one, then call OnInitialised.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Wraps a crew service record for the training-overlap view. The planning short code,
    /// description, tooltip and future-onshore flag are worked out once, at construction. Changing
    /// PlanningStatusId or ServiceActiveStatusId later does not refresh them. Calling
    /// SetPlanningStatusShortCode again refreshes only the short code and description, not the
    /// tooltip or the flag.
    /// </summary>
    public partial class TrainingOverlapServiceDetailViewModel : BaseEntityWrapper<TrainingOverlapServiceDetail>
    {
        public string PlanningStatusId
        {
            // The null-conditional yields null when no entity is wrapped.
            get { return Entity?.PlanningStatusId; }
            set
            {
                if (Entity == null) return;
                // object.Equals compares string contents and handles null on either side.
                if (object.Equals(Entity.PlanningStatusId, value) == false)
                {
                    Entity.PlanningStatusId = value;
                    AddConditionalIsDirty();
                }
                // The explicit type argument matches the property type, string.
                RaisePropertyChanged<string>(() => PlanningStatusId);
            }
        }

        public string ServiceStatusShortCode
        {
            get { return Entity?.ServiceStatusShortCode; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.ServiceStatusShortCode, value) == false)
                {
                    Entity.ServiceStatusShortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => ServiceStatusShortCode);
            }
        }

        public string ServiceStatusDescription
        {
            get { return Entity?.ServiceStatusDescription; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.ServiceStatusDescription, value) == false)
                {
                    Entity.ServiceStatusDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => ServiceStatusDescription);
            }
        }

        /// <summary>
        /// Reads as false when no entity is wrapped.
        /// </summary>
        public bool IsAllowTraining
        {
            get { return Entity?.IsAllowTraining ?? false; }
            set
            {
                if (Entity == null) return;
                // bool.Equals compares the two values directly. Assigning false over false raises
                // the change but does not mark dirty.
                if (Entity.IsAllowTraining.Equals(value) == false)
                {
                    Entity.IsAllowTraining = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<bool>(() => IsAllowTraining);
            }
        }
       
        public string VesselId
        {
            // Vessel id and name are stored separately, and setting one does not update the other.
            get { return Entity?.VesselId; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.VesselId, value) == false)
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => VesselId);
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.VesselName, value) == false)
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => VesselName);
            }
        }

        public string LineupId
        {
            // The lineup id and name pair works like the vessel pair, with no link between them.
            get { return Entity?.LineupId; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.LineupId, value) == false)
                {
                    Entity.LineupId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => LineupId);
            }
        }
        public string LineupName
        {
            get { return Entity?.LineupName; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.LineupName, value) == false)
                {
                    Entity.LineupName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => LineupName);
            }
        }
        public string StsId
        {
            // A plain string pass-through with the same dirty and notify pattern.
            get { return Entity?.StsId; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.StsId, value) == false)
                {
                    Entity.StsId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => StsId);
            }
        }
        public bool AllowOverlap
        {
            // Like IsAllowTraining, this reads false when there is no entity.
            get { return Entity?.AllowOverlap ?? false; }
            set
            {
                if (Entity == null) return;
                // A value comparison on bool, so only a real flip marks the record dirty.
                if (Entity.AllowOverlap.Equals(value) == false)
                {
                    Entity.AllowOverlap = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<bool>(() => AllowOverlap);
            }
        }

        #region Constructors

        /// <summary>
        /// Dirty marking starts enabled unless the caller says otherwise.
        /// </summary>
        public TrainingOverlapServiceDetailViewModel(TrainingOverlapServiceDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity goes to the base with false as the third argument; the constructors
        /// that create a fresh entity pass true.
        /// </summary>
        public TrainingOverlapServiceDetailViewModel(TrainingOverlapServiceDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // OnInitialised runs after the base constructor has taken the entity, so it can read
            // entity fields.
            OnInitialised();
        }

        /// <summary>
        /// Dirty marking starts enabled unless the caller passes false.
        /// </summary>
        public TrainingOverlapServiceDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public TrainingOverlapServiceDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TrainingOverlapServiceDetail(), context, true, isStartMarkingDirty)
        {
            // Runs against the freshly created, empty entity.
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so the short code, description and tooltip stay null and
        /// IsFutureOnshoreRecord stays false.
        /// </summary>
        public TrainingOverlapServiceDetailViewModel()
        {
        }
        /// <summary>
        /// Backed by a view model field. Nothing here copies it to the entity, so setting it never
        /// marks the record dirty.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set { Set(() => PlanningStatusShortCode, ref _planningStatusShortCode, value); }
        }
        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set { Set(() => PlanningStatusDescription, ref _planningStatusDescription, value); }
        }
        /// <summary>
        /// Held only on the view model, like the short code and description.
        /// </summary>
        public string StatusTooltip
        {
            get { return _statusTooltip; }
            set { Set(() => StatusTooltip, ref _statusTooltip, value); }
        }
        /// <summary>
        /// A bool field, so it reads false until something sets it.
        /// </summary>
        public bool IsFutureOnshoreRecord
        {
            get { return _isFutureOnshoreRecord; }
            set { Set(() => IsFutureOnshoreRecord, ref _isFutureOnshoreRecord, value); }
        }

        #endregion
    }
}
