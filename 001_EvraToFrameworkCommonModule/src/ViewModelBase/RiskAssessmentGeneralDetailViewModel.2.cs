using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messages;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model over RiskAssessmentGeneralDetail. Each property reads and writes the wrapped
    /// entity directly. ActivityDescription and SystemAreaId are required, and saving goes through
    /// SaveRAGeneralDetail.
    /// </summary>
    public class RiskAssessmentGeneralDetailViewModel : BaseEntityWrapper<RiskAssessmentGeneralDetail>
    {
        #region On changing property
        /// <summary>
        /// Recomputes NextAssessment as LastAssessment plus the new interval in months. A null
        /// interval counts as 0, so the next date then equals the last one. AddMonths clamps to the
        /// end of the month, so 31 Jan plus 1 gives 28 Feb, or 29 Feb in a leap year. It throws
        /// ArgumentOutOfRangeException when the result leaves the DateTime range, for example a
        /// negative interval while LastAssessment is still DateTime.MinValue.
        /// </summary>
        private void OnIntervalChanging(ref int? value)
        {
            // Assigned through the property rather than the entity, so the new date marks the view
            // model dirty and raises PropertyChanged for its binding.
            NextAssessment = LastAssessment.AddMonths(value.GetValueOrDefault());
        }
        #endregion

        public string VesselId
        {
            get => Entity?.VesselId;
            // This pattern is shared by every entity-backed setter. The view model is marked dirty
            // only when the value really differs, but PropertyChanged is raised either way so
            // bindings refresh. With no Entity the assignment is dropped and nothing is raised.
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

        public string RavId
        {
            get => Entity?.RavId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RavId);
                }
            }
        }

        public int? RefNo
        {
            get => Entity?.RefNo;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RefNo, value))
                    {
                        Entity.RefNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RefNo);
                }
            }
        }

        public string Originator
        {
            get => Entity?.Originator;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        public string WorkActivityId
        {
            get => Entity?.WorkActivityId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkActivityId, value))
                    {
                        Entity.WorkActivityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkActivityId);
                }
            }
        }

        public string ActivityDescription
        {
            get => Entity?.ActivityDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityDescription, value))
                    {
                        Entity.ActivityDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActivityDescription);
                }
            }
        }

        public string SystemAreaId
        {
            get => Entity?.SystemAreaId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get => Entity?.SystemAreaDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaDescription, value))
                    {
                        Entity.SystemAreaDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        public int? Interval
        {
            get => Entity?.Interval;
            set
            {
                if (Entity != null)
                {
                    // This runs before the equality check. Re-entering the same interval therefore
                    // still overwrites NextAssessment with LastAssessment plus that interval,
                    // replacing a date set directly on NextAssessment. Only this setter
                    // recalculates the next date; changing LastAssessment alone leaves
                    // NextAssessment as it was.
                    OnIntervalChanging(ref value);
                    if (!object.Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public DateTime LastAssessment
        {
            // With no entity the date reads as DateTime.MinValue rather than null. The same holds
            // for NextAssessment.
            get => Entity?.LastAssessment ?? DateTime.MinValue;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastAssessment, value))
                    {
                        Entity.LastAssessment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAssessment);
                }
            }
        }

        public DateTime NextAssessment
        {
            get => Entity?.NextAssessment ?? DateTime.MinValue;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextAssessment, value))
                    {
                        Entity.NextAssessment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextAssessment);
                }
            }
        }

        public bool Active
        {
            get => Entity?.Active ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Active, value))
                    {
                        Entity.Active = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Active);
                }
            }
        }

        public bool CRM
        {
            get => Entity?.CRM ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CRM, value))
                    {
                        Entity.CRM = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CRM);
                }
            }
        }

        public bool Moc
        {
            get => Entity?.Moc ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Moc, value))
                    {
                        Entity.Moc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Moc);
                }
            }
        }

        public string ReviewTeam
        {
            get => Entity?.ReviewTeam;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewTeam, value))
                    {
                        Entity.ReviewTeam = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReviewTeam);
                }
            }
        }

        public int MaxResidualRisk
        {
            get => Entity?.MaxResidualRisk ?? default(int);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxResidualRisk, value))
                    {
                        Entity.MaxResidualRisk = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxResidualRisk);
                }
            }
        }

        public decimal AverageResidualRisk
        {
            get => Entity?.AverageResidualRisk ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AverageResidualRisk, value))
                    {
                        Entity.AverageResidualRisk = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AverageResidualRisk);
                }
            }
        }

        public string CreatedBy
        {
            get => Entity?.CreatedBy;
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

        public RiskAssessmentGeneralDetailViewModel(RiskAssessmentGeneralDetail entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Wraps an existing entity. The overload without isStartMarkingDirty passes true.
        /// </summary>
        public RiskAssessmentGeneralDetailViewModel(RiskAssessmentGeneralDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public RiskAssessmentGeneralDetailViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Starts from a new, empty RiskAssessmentGeneralDetail. The base receives true here, where
        /// the existing-entity overload passes false.
        /// </summary>
        public RiskAssessmentGeneralDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new RiskAssessmentGeneralDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so no validation rules are registered for an instance built this
        /// way.
        /// </summary>
        public RiskAssessmentGeneralDetailViewModel() { }

        private void OnInitialised()
        {
            CreateValidation();
        }

        #region Validation
        /// <summary>
        /// A rule that returns an empty string means the field is valid. Whitespace-only text
        /// counts as blank.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => ActivityDescription, () => string.IsNullOrWhiteSpace(ActivityDescription) ? "Work/Activity title cannot be blank." : string.Empty);
            AddPropertyValidation(() => SystemAreaId, () => string.IsNullOrWhiteSpace(SystemAreaId) ? "System/Area cannot be blank." : string.Empty);
        }
        #endregion

        protected override async Task<UpdateResponse<RiskAssessmentGeneralDetail>> ExecuteSave(RiskAssessmentGeneralDetail entity, CancellationToken token)
        {
            return await VMService.DataService.VesselServiceCoreAPI.SaveRAGeneralDetail(entity, true, token);
        }
        /// <summary>
        /// Only the save message is overridden here. The other messages come from the base class.
        /// </summary>
        protected override string GetSuccessSaveMessage(RiskAssessmentGeneralDetail entity)
        {
            return "Risk assessment general details saved successfully.";
        }
    }
}
