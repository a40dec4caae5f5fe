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
    public class TrainingOverlapServiceDetailViewModel : BaseEntityWrapper<TrainingOverlapServiceDetail>
    {
        /// <summary>
        /// Every wrapped property follows one pattern. With no entity the setter does nothing and
        /// raises nothing. The entity is written and marked dirty only when the value differs.
        /// PropertyChanged is raised even when the value is unchanged.
        /// </summary>
        public int? ServiceActiveStatusId
        {
            get { return Entity?.ServiceActiveStatusId; }
            set
            {
                if (Entity == null) return;
                if (Entity.ServiceActiveStatusId.Equals(value) == false)
                {
                    Entity.ServiceActiveStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<int?>(() => ServiceActiveStatusId);
            }
        }
        public DateTime? ServiceStartDate
        {
            get { return Entity?.ServiceStartDate; }
            set
            {
                if (Entity == null) return;
                if (Entity.ServiceStartDate.Equals(value) == false)
                {
                    Entity.ServiceStartDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<DateTime?>(() => ServiceStartDate);
            }
        }
        public DateTime? ServiceEndDate
        {
            get { return Entity?.ServiceEndDate; }
            set
            {
                if (Entity == null) return;
                if (Entity.ServiceEndDate.Equals(value) == false)
                {
                    Entity.ServiceEndDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<DateTime?>(() => ServiceEndDate);
            }
        }
        public string PlanningStatusId
        {
            get { return Entity?.PlanningStatusId; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.PlanningStatusId, value) == false)
                {
                    Entity.PlanningStatusId = value;
                    AddConditionalIsDirty();
                }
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
            get { return Entity?.AllowOverlap ?? false; }
            set
            {
                if (Entity == null) return;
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
            OnInitialised();
        }

        public TrainingOverlapServiceDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public TrainingOverlapServiceDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TrainingOverlapServiceDetail(), context, true, isStartMarkingDirty)
        {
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
        /// SetPlanningStatusShortCode must run first, because the Training branch of the tooltip
        /// reads PlanningStatusDescription.
        /// </summary>
        private void OnInitialised()
        {
            SetPlanningStatusShortCode();
            // Training records show the planning status description as their tooltip; every other
            // status shows the service status description. A null ServiceActiveStatusId never
            // equals the converted key, so it takes the service description.
            StatusTooltip = ServiceActiveStatusId == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Training)) 
                             ? PlanningStatusDescription : ServiceStatusDescription;
            // Only the date part counts and the comparison is strict. An onshore start dated
            // tomorrow is future, but one later today is not. The flag is only ever set here,
            // never cleared.
            if (ServiceStartDate.HasValue && ServiceStartDate.Value.Date > DateTime.Today && ServiceActiveStatusId == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Onshore)))
            {
                IsFutureOnshoreRecord = true;
            }
        }

        private string _planningStatusShortCode;
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set { Set(() => PlanningStatusShortCode, ref _planningStatusShortCode, value); }
        }

        private string _planningStatusDescription;
        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set { Set(() => PlanningStatusDescription, ref _planningStatusDescription, value); }
        }
        private string _statusTooltip;
        public string StatusTooltip
        {
            get { return _statusTooltip; }
            set { Set(() => StatusTooltip, ref _statusTooltip, value); }
        }
        /// <summary>
        /// Stays false unless OnInitialised finds an onshore record starting after today.
        /// </summary>
        private bool _isFutureOnshoreRecord = false;
        public bool IsFutureOnshoreRecord
        {
            get { return _isFutureOnshoreRecord; }
            set { Set(() => IsFutureOnshoreRecord, ref _isFutureOnshoreRecord, value); }
        }

        /// <summary>
        /// Maps PlanningStatusId to a short code and a description. The checks run in order and the
        /// first match wins, using ordinal, case-sensitive string comparison. A null or unmatched
        /// id leaves both properties at their previous values rather than clearing them.
        /// </summary>
        public void SetPlanningStatusShortCode()
        {
            if (PlanningStatusId != null)
            {
                if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Propose))
                {
                    // For planning statuses the short code comes from the enum description and the
                    // description is the enum member name.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Propose);
                    PlanningStatusDescription = CrewPlanningStatus.Propose.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Options))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Options);
                    PlanningStatusDescription = CrewPlanningStatus.Options.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Firm))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Firm);
                    PlanningStatusDescription = CrewPlanningStatus.Firm.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OnHold))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OnHold);
                    PlanningStatusDescription = CrewPlanningStatus.OnHold.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.UnableToConfirm))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.UnableToConfirm);
                    PlanningStatusDescription = CrewPlanningStatus.UnableToConfirm.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Released))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Released);
                    PlanningStatusDescription = CrewPlanningStatus.Released.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Cancelled))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Cancelled);
                    PlanningStatusDescription = CrewPlanningStatus.Cancelled.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Rejected))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Rejected);
                    PlanningStatusDescription = CrewPlanningStatus.Rejected.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Deleted))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Deleted);
                    PlanningStatusDescription = CrewPlanningStatus.Deleted.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Personnal))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Personnal);
                    PlanningStatusDescription = CrewPlanningStatus.Personnal.ToString();
                }
                else if (PlanningStatusId.Equals(EnumsHelper.GetKeyValue(CrewStatus.Onboard)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetKeyValue(CrewStatus.Onboard);
                    PlanningStatusDescription = EnumsHelper.GetDescription(CrewStatus.Onboard);

                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Legal))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Legal);
                    PlanningStatusDescription = CrewPlanningStatus.Legal.ToString();
                }
                else if (PlanningStatusId.Equals(EnumsHelper.GetKeyValue(OptimiserPublishDiscardStatus.Optimised)))
                {
                    PlanningStatusShortCode = "O";
                    PlanningStatusDescription = "Optimised";
                }
            }
        }

        #endregion
    }
}
