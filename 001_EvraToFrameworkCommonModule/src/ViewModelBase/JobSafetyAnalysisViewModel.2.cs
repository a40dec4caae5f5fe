using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VesselDashboard;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JobSafetyAnalysisViewModel : BaseEntityWrapper<JobSafetyAnalysis>
    {
        /// <summary>
        /// The hosting screen sets this to receive tile clicks. The tiles hold ActionMethod, not
        /// this field, so a handler assigned after construction is still reached. While it is null,
        /// clicks are ignored.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #region Constructors
        public JobSafetyAnalysisViewModel(JobSafetyAnalysis entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public JobSafetyAnalysisViewModel(JobSafetyAnalysis entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public JobSafetyAnalysisViewModel(INavigationContext context) : this(context, true)
        {
        }

        public JobSafetyAnalysisViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new JobSafetyAnalysis(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// No entity is set and OnInitialised is not run, so all five tiles stay null here.
        /// </summary>
        public JobSafetyAnalysisViewModel() { }
        #endregion

        #region Property

        public int LowCount
        {
            get { return Entity == null ? 0 : Entity.LowCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LowCount, value))
                    {
                        Entity.LowCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LowCount);
                }
            }
        }

        public int MediumHighCount
        {
            get { return Entity == null ? 0 : Entity.MediumHighCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MediumHighCount, value))
                    {
                        Entity.MediumHighCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediumHighCount);
                }
            }
        }

        public int VesselAwaitingApprovalCount
        {
            get { return Entity == null ? 0 : Entity.VesselAwaitingApprovalCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselAwaitingApprovalCount, value))
                    {
                        Entity.VesselAwaitingApprovalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselAwaitingApprovalCount);
                }
            }
        }
        public int OfficeAwaitingApprovalCount
        {
            get { return Entity == null ? 0 : Entity.OfficeAwaitingApprovalCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeAwaitingApprovalCount, value))
                    {
                        Entity.OfficeAwaitingApprovalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeAwaitingApprovalCount);
                }
            }
        }

        public int OverdueForClosureCount
        {
            get { return Entity == null ? 0 : Entity.OverdueForClosureCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverdueForClosureCount, value))
                    {
                        Entity.OverdueForClosureCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverdueForClosureCount);
                }
            }
        }
        #endregion

      

        /// <summary>
        /// Builds five tiles that share ActionMethod; the hosting screen tells them apart by Type.
        /// That Type is either a risk level or an approval status. Each ValueData is a copy taken
        /// now, so later count changes through the setters leave the tiles unchanged. MediumHigh
        /// carries MediumHighCount under RiskAssessment.High, and AwaitingClosure carries
        /// OverdueForClosureCount under JSAStatus.OverdueForClosure.
        /// </summary>
        private void OnInitialised()
        {
            Low = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.LowCount),
                CommandData = ActionMethod,
                Type = EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessment.Low
            };

            MediumHigh = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.MediumHighCount),
                CommandData = ActionMethod,
                Type = EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessment.High
            };

            VesselAwaitingApproval = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.VesselAwaitingApprovalCount),
                CommandData = ActionMethod,
                Type = EvraTo.DataServices.Shared.Enumerations.Vessel.JSAStatus.VesselAwaitingApproval
            };
            OfficeAwaitingApproval = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.OfficeAwaitingApprovalCount),
                CommandData = ActionMethod,
                Type = EvraTo.DataServices.Shared.Enumerations.Vessel.JSAStatus.OfficeAwaitingApproval
            };

            AwaitingClosure = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.OverdueForClosureCount),
                CommandData = ActionMethod,
                Type = EvraTo.DataServices.Shared.Enumerations.Vessel.JSAStatus.OverdueForClosure
            };
        }

        public LandingPageDetails Low { get; set; }
        public LandingPageDetails MediumHigh { get; set; }

        public LandingPageDetails VesselAwaitingApproval { get; set; }
        public LandingPageDetails OfficeAwaitingApproval { get; set; }

        public LandingPageDetails AwaitingClosure { get; set; }

        /// <summary>
        /// Reads ActionCommandMethod at click time, so the handler in place when the tile is
        /// clicked is the one called.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        public override void Cleanup()
        {
            // The handler is dropped first, so a click arriving during teardown stops at the null
            // check in ActionMethod.
            if (ActionCommandMethod != null)
                ActionCommandMethod = null;
            if (Low != null)
            {
                Low.Cleanup();
                Low = null;
            }

            if (MediumHigh != null)
            {
                MediumHigh.Cleanup();
                MediumHigh = null;
            }
            if (VesselAwaitingApproval != null)
            {
                VesselAwaitingApproval.Cleanup();
                VesselAwaitingApproval = null;
            }

            if (OfficeAwaitingApproval != null)
            {
                OfficeAwaitingApproval.Cleanup();
                OfficeAwaitingApproval = null;
            }
            base.Cleanup();
        }
    }
}
