/*
 * Wraps a JobSafetyAnalysis entity so its five risk and approval counts can be bound and edited,
 * and holds five LandingPageDetails tiles for those figures. Constructors that take an entity hand
 * it to the base with false. Context-only ones create a new JobSafetyAnalysis and pass true. Both
 * then call OnInitialised. Each count getter returns 0 while no entity is wrapped. Each setter
 * writes through to the entity, marks it dirty only on a real change and raises PropertyChanged on
 * every write.
 */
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
        #region Constructors
        /// <summary>
        /// Delegates to the three-argument form, so OnInitialised still runs once for this path.
        /// </summary>
        public JobSafetyAnalysisViewModel(JobSafetyAnalysis entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised runs only after the base constructor has finished with the entity and
        /// flags.
        /// </summary>
        public JobSafetyAnalysisViewModel(JobSafetyAnalysis entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public JobSafetyAnalysisViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Because a fresh entity is always supplied here, Entity is not null and the count getters
        /// read it instead of falling back to 0.
        /// </summary>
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
            // For example, with no entity LowCount reads 0, and assigning 5 is dropped silently
            // with no dirty mark and no notification.
            get { return Entity == null ? 0 : Entity.LowCount; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares by value, so writing 3 over 3
                    // leaves dirty state untouched but still raises the notification below.
                    if (!object.Equals(Entity.LowCount, value))
                    {
                        Entity.LowCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LowCount);
                }
            }
        }

        /// <summary>
        /// The other four counts repeat LowCount's rules exactly, so a change to one setter's
        /// behaviour needs the same change in all five.
        /// </summary>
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
        /// These are plain auto-properties, so assigning a new tile raises no PropertyChanged and a
        /// binding keeps the tile it first read.
        /// </summary>
        public LandingPageDetails Low { get; set; }
        public LandingPageDetails MediumHigh { get; set; }

        public LandingPageDetails VesselAwaitingApproval { get; set; }
        public LandingPageDetails OfficeAwaitingApproval { get; set; }

        /// <summary>
        /// Like the other tiles, this stays null until something assigns it.
        /// </summary>
        public LandingPageDetails AwaitingClosure { get; set; }
    }
}
